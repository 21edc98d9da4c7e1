/*
 * Java-style enum of the five properties of a group setting, each tagged with the Java class of
 * its value but, unlike the fax and redirect property lists, with no default sort direction. The
 * static constructor creates the constants with ordinals 0 to 4 matching __Enum and keeps them in
 * _values, which values() copies and valueOf searches by name.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;

namespace de.cyteren.integration.uci.java.v22.values
{
	[Serializable]
	[Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v22/values/GroupSettingProperties;>;")]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	public sealed class GroupSettingProperties : global::java.lang.Enum
	{
		/// <summary>
		/// Numbers must match the ordinals passed in the static constructor; phoneNumbers = 4 pairs
		/// with the instance built with ordinal 4.
		/// </summary>
		[Serializable]
		[HideFromJava]
		public enum __Enum : int
		{
			id = 0,

			name = 1,

			loggedOn = 2,

			logonId = 3,

			phoneNumbers = 4
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static GroupSettingProperties _id;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static GroupSettingProperties _name;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static GroupSettingProperties _loggedOn;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static GroupSettingProperties _logonId;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static GroupSettingProperties _phoneNumbers;

		/// <summary>
		/// Value class: String for id, name and logonId, java.lang.Boolean for loggedOn and
		/// java.util.List for phoneNumbers.
		/// </summary>
		[Signature("Ljava/lang/Class<*>;")]
		private global::java.lang.Class type;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static GroupSettingProperties[] _values;

		/// <summary>
		/// Calling this runs the static constructor first if it has not yet run, which is its only
		/// effect.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void EnsureStaticInit()
		{
		}

		[Signature("(Ljava/lang/Class<*>;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 2, 106, 103 })]
		private GroupSettingProperties(string name, int ordinal, global::java.lang.Class type)
			: base(name, ordinal)
		{
			this.type = type;
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Hands out a copy so the shared _values array keeps its ordinal order no matter what the
		/// caller does with the result.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(31)]
		public static GroupSettingProperties[] values()
		{
			return (GroupSettingProperties[])_values.Clone();
		}

		/// <summary>
		/// Delegates to java.lang.Enum.valueOf; a name such as "loggedOn" must match exactly, and
		/// an unknown name raises IllegalArgumentException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(31)]
		public static GroupSettingProperties valueOf(string name)
		{
			return (GroupSettingProperties)global::java.lang.Enum.valueOf(ClassLiteral<GroupSettingProperties>.Value, name);
		}

		[Signature("()Ljava/lang/Class<*>;")]
		public global::java.lang.Class getType()
		{
			return type;
		}

		/// <summary>
		/// Constants are created before _values is filled; the array order, id through
		/// phoneNumbers, is the order values() returns.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 175, 181, 181, 181, 245, 70, 245, 47
		})]
		static GroupSettingProperties()
		{
			_id = new GroupSettingProperties("id", 0, ClassLiteral<string>.Value);
			_name = new GroupSettingProperties("name", 1, ClassLiteral<string>.Value);
			_loggedOn = new GroupSettingProperties("loggedOn", 2, ClassLiteral<global::java.lang.Boolean>.Value);
			_logonId = new GroupSettingProperties("logonId", 3, ClassLiteral<string>.Value);
			_phoneNumbers = new GroupSettingProperties("phoneNumbers", 4, ClassLiteral<global::java.util.List>.Value);
			_values = new GroupSettingProperties[]
			{
				_id, _name, _loggedOn, _logonId, _phoneNumbers
			};
		}

		/// <summary>
		/// Returns the single shared instance, so references compare equal with ==.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static GroupSettingProperties id
		{
			[HideFromJava]
			get
			{
				return _id;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static GroupSettingProperties name
		{
			[HideFromJava]
			get
			{
				return _name;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static GroupSettingProperties loggedOn
		{
			[HideFromJava]
			get
			{
				return _loggedOn;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static GroupSettingProperties logonId
		{
			[HideFromJava]
			get
			{
				return _logonId;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static GroupSettingProperties phoneNumbers
		{
			[HideFromJava]
			get
			{
				return _phoneNumbers;
			}
		}
	}
}
