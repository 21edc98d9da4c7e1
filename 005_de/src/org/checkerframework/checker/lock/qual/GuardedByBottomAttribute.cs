/*
 * Exposes the element-free Java annotation GuardedByBottom as a sealed .NET attribute whose base
 * is bound to that interface's class literal; instances also satisfy the Java interface.
 */
#pragma warning disable 1591
namespace org.checkerframework.checker.@lock.qual
{
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
	[global::IKVM.Attributes.Implements(new string[] {
		"org.checkerframework.checker.lock.qual.GuardedByBottom"})]
	[System.AttributeUsage(default(System.AttributeTargets))]
	public sealed class GuardedByBottomAttribute : global::ikvm.@internal.AnnotationAttributeBase, global::org.checkerframework.checker.@lock.qual.GuardedByBottom
	{
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public GuardedByBottomAttribute(object[] a)
			: this()
		{
			// Lets callers build the attribute from a raw argument array rather than typed
			// constructors.
			setDefinition(a);
		}

		public GuardedByBottomAttribute()
			: base(global::ikvm.@internal.ClassLiteral<global::org.checkerframework.checker.@lock.qual.GuardedByBottom>.Value)
		{
		}
	}
}
#pragma warning restore 1591
