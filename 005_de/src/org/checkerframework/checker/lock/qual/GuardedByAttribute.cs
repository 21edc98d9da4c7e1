/*
 * Represents the Java GuardedBy annotation with one string-array element named "value"; unlike the
 * method-level lock attributes its parameterless constructor is public, so it may be applied bare
 * or with a list of strings.
 */
#pragma warning disable 1591
namespace org.checkerframework.checker.@lock.qual
{
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
	[global::IKVM.Attributes.Implements(new string[] {
		"org.checkerframework.checker.lock.qual.GuardedBy"})]
	[System.AttributeUsage(default(System.AttributeTargets))]
	public sealed class GuardedByAttribute : global::ikvm.@internal.AnnotationAttributeBase, global::org.checkerframework.checker.@lock.qual.GuardedBy
	{
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public GuardedByAttribute(object[] a)
			: this()
		{
			setDefinition(a);
		}

		public GuardedByAttribute()
			: base(global::ikvm.@internal.ClassLiteral<global::org.checkerframework.checker.@lock.qual.GuardedBy>.Value)
		{
		}

		[global::IKVM.Attributes.HideFromJava]
		public GuardedByAttribute(string[] value)
			: this()
		{
			setValue("value", (object)value);
		}

		string[] org.checkerframework.checker.@lock.qual.GuardedBy.value()
		{
			// The cast throws InvalidCastException if a non-null value of another type was stored
			// under this key.
			return (string[])getValue("value");
		}
	}
}
#pragma warning restore 1591
