/*
 * Carries the Java AssertNonNullIfNonNull annotation, restricted to methods, with a single
 * string-array element under the key "value". The typed constructor stores the array and the
 * explicit value() implementation casts it back, so the key must stay the same in both places.
 */
#pragma warning disable 1591
namespace org.checkerframework.checker.nullness.qual
{
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
	[global::IKVM.Attributes.Implements(new string[] {
		"org.checkerframework.checker.nullness.qual.AssertNonNullIfNonNull"})]
	[System.AttributeUsage(System.AttributeTargets.Method)]
	public sealed class AssertNonNullIfNonNullAttribute : global::ikvm.@internal.AnnotationAttributeBase, global::org.checkerframework.checker.nullness.qual.AssertNonNullIfNonNull
	{
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public AssertNonNullIfNonNullAttribute(object[] a)
			: this()
		{
			setDefinition(a);
		}

		// Private so that C# uses must supply the string array through the public constructor.
		private AssertNonNullIfNonNullAttribute()
			: base(global::ikvm.@internal.ClassLiteral<global::org.checkerframework.checker.nullness.qual.AssertNonNullIfNonNull>.Value)
		{
		}

		[global::IKVM.Attributes.HideFromJava]
		public AssertNonNullIfNonNullAttribute(string[] value)
			: this()
		{
			setValue("value", (object)value);
		}

		string[] org.checkerframework.checker.nullness.qual.AssertNonNullIfNonNull.value()
		{
			return (string[])getValue("value");
		}
	}
}
#pragma warning restore 1591
