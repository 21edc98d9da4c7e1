/*
 * Defines a Java-style enum with three constants, data, mimeType and hash, holding ordinals 0, 1
 * and 2. The static constructor creates each instance once and stores them in fields and in an
 * array. values() hands out a copy of that array, and valueOf finds a constant by its exact name
 * through java.lang.Enum. The static properties return the same shared instances, and the nested
 * __Enum lists the same names for .NET callers.
 */
namespace de.cyteren.integration.uci.java.v22.values
{
	[global::IKVM.Attributes.Signature(@"Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v22/values/ImageProperties;>;")]
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	[global::System.Serializable]
	public sealed class ImageProperties : global::java.lang.Enum
	{
		/// <summary>
		/// Set once by the static constructor. It is internal, so code in the same assembly can
		/// read it directly, while other code goes through the data property.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
		internal static ImageProperties dataValue;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
		internal static ImageProperties mimeTypeValue;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
		internal static ImageProperties hashValue;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static ImageProperties[] allValues;

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void cvu()
		{
		}

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("()V")]
		[global::IKVM.Attributes.LineNumberTable(13)]
		private ImageProperties(string a, int b) : 
				base(a, b)
		{
			global::System.GC.KeepAlive(this);
		}

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(13)]
		public static ImageProperties[] values()
		{
			// Array Clone makes a shallow copy. Each caller gets a new array it may change freely,
			// but the elements are the same shared constants.
			return (ImageProperties[])allValues.Clone();
		}

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(13)]
		public static ImageProperties valueOf(string name)
		{
			// The name must match exactly, so "mimeType" returns mimeTypeValue. Java's
			// Enum.valueOf throws IllegalArgumentException for an unknown name and
			// NullPointerException for null.
			return (ImageProperties)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<ImageProperties>.Value, name);
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 157, 176, 176, 240, 56 })]
		static ImageProperties()
		{
			dataValue = new ImageProperties("data", 0);
			mimeTypeValue = new ImageProperties("mimeType", 1);
			hashValue = new ImageProperties("hash", 2);
			// The array order matches the ordinals, so values()[1] is mimeType.
			allValues = new ImageProperties[]
				{
					dataValue, 
					mimeTypeValue, 
					hashValue
				};
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
		public static ImageProperties data
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return dataValue;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
		public static ImageProperties mimeType
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return mimeTypeValue;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
		public static ImageProperties hash
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return hashValue;
			}
		}

		/// <summary>
		/// The member order gives numeric values 0, 1 and 2, which equal the ordinals of the Java
		/// constants with the same names.
		/// </summary>
		[global::IKVM.Attributes.HideFromJava]
		[global::System.Serializable]
		public enum __Enum
		{
			data,
			mimeType,
			hash
		}
	}
}
