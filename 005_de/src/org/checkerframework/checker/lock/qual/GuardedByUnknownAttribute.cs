/*
 * Gives the Java marker annotation GuardedByUnknown a .NET attribute form; it has no elements, so
 * the public parameterless constructor alone produces a complete instance.
 */
#pragma warning disable 1591
namespace org.checkerframework.checker.@lock.qual
{
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
	[global::IKVM.Attributes.Implements(new string[] {
		"org.checkerframework.checker.lock.qual.GuardedByUnknown"})]
	[System.AttributeUsage(default(System.AttributeTargets))]
	public sealed class GuardedByUnknownAttribute : global::ikvm.@internal.AnnotationAttributeBase, global::org.checkerframework.checker.@lock.qual.GuardedByUnknown
	{
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public GuardedByUnknownAttribute(object[] a)
			: this()
		{
			setDefinition(a);
		}

		// Passing the class literal tells the base which Java annotation type this instance
		// represents.
		public GuardedByUnknownAttribute()
			: base(global::ikvm.@internal.ClassLiteral<global::org.checkerframework.checker.@lock.qual.GuardedByUnknown>.Value)
		{
		}
	}
}
#pragma warning restore 1591
