/*
 * Models the Java GuardSatisfied annotation with a single int element keyed "value". It has a
 * public parameterless constructor as well as the int one, so it can be applied from C# with or
 * without an argument.
 */
#pragma warning disable 1591
namespace org.checkerframework.checker.@lock.qual
{
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
	[global::IKVM.Attributes.Implements(new string[] {
		"org.checkerframework.checker.lock.qual.GuardSatisfied"})]
	[System.AttributeUsage(default(System.AttributeTargets))]
	public sealed class GuardSatisfiedAttribute : global::ikvm.@internal.AnnotationAttributeBase, global::org.checkerframework.checker.@lock.qual.GuardSatisfied
	{
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public GuardSatisfiedAttribute(object[] a)
			: this()
		{
			setDefinition(a);
		}

		public GuardSatisfiedAttribute()
			: base(global::ikvm.@internal.ClassLiteral<global::org.checkerframework.checker.@lock.qual.GuardSatisfied>.Value)
		{
		}

		[global::IKVM.Attributes.HideFromJava]
		public GuardSatisfiedAttribute(int value)
			: this()
		{
			setValue("value", (object)value);
		}

		int org.checkerframework.checker.@lock.qual.GuardSatisfied.value()
		{
			// Reads the boxed int written by the typed constructor through the base's integer
			// accessor.
			return getIntValue("value");
		}
	}
}
#pragma warning restore 1591
