/*
 * Carries the Java Holding annotation for methods and constructors; its only element, a string
 * array, is kept under the key "value" in base-class storage, written by the typed constructor and
 * returned by the explicit interface method.
 */
#pragma warning disable 1591
namespace org.checkerframework.checker.@lock.qual
{
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
	[global::IKVM.Attributes.Implements(new string[] {
		"org.checkerframework.checker.lock.qual.Holding"})]
	[System.AttributeUsage(System.AttributeTargets.Constructor | System.AttributeTargets.Method)]
	public sealed class HoldingAttribute : global::ikvm.@internal.AnnotationAttributeBase, global::org.checkerframework.checker.@lock.qual.Holding
	{
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public HoldingAttribute(object[] a)
			: this()
		{
			setDefinition(a);
		}

		// Kept private so a C# use cannot omit the string-array element.
		private HoldingAttribute()
			: base(global::ikvm.@internal.ClassLiteral<global::org.checkerframework.checker.@lock.qual.Holding>.Value)
		{
		}

		[global::IKVM.Attributes.HideFromJava]
		public HoldingAttribute(string[] value)
			: this()
		{
			setValue("value", (object)value);
		}

		string[] org.checkerframework.checker.@lock.qual.Holding.value()
		{
			return (string[])getValue("value");
		}
	}
}
#pragma warning restore 1591
