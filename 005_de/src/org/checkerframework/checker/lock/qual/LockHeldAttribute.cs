/*
 * Presents the Java annotation LockHeld, which has no elements, as a .NET attribute that also
 * implements the Java interface, so the same object works in C# attribute syntax and for Java code
 * reading it.
 */
#pragma warning disable 1591
namespace org.checkerframework.checker.@lock.qual
{
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
	[global::IKVM.Attributes.Implements(new string[] {
		"org.checkerframework.checker.lock.qual.LockHeld"})]
	[System.AttributeUsage(default(System.AttributeTargets))]
	public sealed class LockHeldAttribute : global::ikvm.@internal.AnnotationAttributeBase, global::org.checkerframework.checker.@lock.qual.LockHeld
	{
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public LockHeldAttribute(object[] a)
			: this()
		{
			setDefinition(a);
		}

		public LockHeldAttribute()
			: base(global::ikvm.@internal.ClassLiteral<global::org.checkerframework.checker.@lock.qual.LockHeld>.Value)
		{
		}
	}
}
#pragma warning restore 1591
