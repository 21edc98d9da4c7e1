/*
 * Defines a closed set of three named constants, data, mimeType and hash, each a java.lang.Enum
 * instance with a fixed ordinal. The static constructor creates the constants in ordinal order and
 * then fills the private array that values() copies, while valueOf resolves a name through
 * java.lang.Enum. Public read-only properties hand out the same three instances, and the nested
 * __Enum mirrors their ordinals as a plain .NET enum. Unlike the other property sets in this
 * namespace, these constants carry no associated value class and have no getType.
 */
#pragma warning disable 1591

namespace de.cyteren.integration.uci.java.v30.values
{
	[global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/ImageProperties;>;")]
	[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	[global::System.Serializable]
	public sealed partial class ImageProperties : global::java.lang.Enum
	{
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
#pragma warning disable 0109
		internal new static readonly de.cyteren.integration.uci.java.v30.values.ImageProperties _data;
#pragma warning restore 0109
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
#pragma warning disable 0109
		internal new static readonly de.cyteren.integration.uci.java.v30.values.ImageProperties _mimeType;
#pragma warning restore 0109
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
#pragma warning disable 0109
		internal new static readonly de.cyteren.integration.uci.java.v30.values.ImageProperties _hash;
#pragma warning restore 0109
		/// <summary>
		/// Holds the constants in ordinal order; it is never returned directly, so its contents
		/// stay fixed after the static constructor.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static global::de.cyteren.integration.uci.java.v30.values.ImageProperties[] __values;
		
		/// <summary>
		/// Empty body; because the type has an explicit static constructor, calling this still
		/// forces that constructor to run first, so the constants exist afterwards.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void ClassInit()
		{
		}
		
		/// <summary>
		/// Private, so the three instances made in the static constructor are the only ones; name
		/// and ordinal go straight to java.lang.Enum.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.SignatureAttribute("()V")]
		[global::IKVM.Attributes.LineNumberTableAttribute(19)]
		private ImageProperties(string id, int ord) : 
				base(id, ord)
		{
			global::System.GC.KeepAlive(this);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(19)]
		public static de.cyteren.integration.uci.java.v30.values.ImageProperties[] values()
		{
			// Clone gives each caller a new array, so reordering or overwriting its slots cannot
			// change the shared order; the elements are still the shared constants.
			return (de.cyteren.integration.uci.java.v30.values.ImageProperties[])global::de.cyteren.integration.uci.java.v30.values.ImageProperties.__values.Clone();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(19)]
		public static de.cyteren.integration.uci.java.v30.values.ImageProperties valueOf(string name)
		{
			// Matches the exact constant name through java.lang.Enum.valueOf, e.g. "mimeType"
			// yields the ordinal-1 constant; a name that matches no constant, such as "MimeType",
			// throws IllegalArgumentException, and null throws NullPointerException.
			return (ImageProperties)global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<global::de.cyteren.integration.uci.java.v30.values.ImageProperties>.Value, name);
		}
		
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 163, 176, 176, 240, 56 })]
		static ImageProperties()
		{
			// Ordinals passed here must equal the positions in __values and the numbers in __Enum.
			_data = new de.cyteren.integration.uci.java.v30.values.ImageProperties("data", 0);
			_mimeType = new de.cyteren.integration.uci.java.v30.values.ImageProperties("mimeType", 1);
			_hash = new de.cyteren.integration.uci.java.v30.values.ImageProperties("hash", 2);
			// Must run after the three assignments above; built earlier, the array would hold
			// nulls.
			__values = new global::de.cyteren.integration.uci.java.v30.values.ImageProperties[]{_data, _mimeType, _hash};
		}

		/// <summary>
		/// Returns the same instance on every read, so identity comparison with == holds; the other
		/// two properties below work the same way.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static de.cyteren.integration.uci.java.v30.values.ImageProperties data
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.ImageProperties._data;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static de.cyteren.integration.uci.java.v30.values.ImageProperties mimeType
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.ImageProperties._mimeType;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static de.cyteren.integration.uci.java.v30.values.ImageProperties hash
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.ImageProperties._hash;
			}
		}

		/// <summary>
		/// Plain .NET view of the constants with the same numbers as their ordinals, e.g.
		/// __Enum.hash is 2 like the hash constant.
		/// </summary>
		[global::System.Serializable]
		[global::IKVM.Attributes.HideFromJavaAttribute]
		public enum __Enum
		{
			data = 0,
			mimeType = 1,
			hash = 2
		}
	}
}
