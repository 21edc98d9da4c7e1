/*
 * Maps the element-free Java annotation LockPossiblyHeld onto a sealed .NET attribute; the base
 * class is bound to the interface type and any definition array is applied afterwards.
 */
#pragma warning disable 1591
namespace org.checkerframework.checker.@lock.qual
{
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
	[global::IKVM.Attributes.Implements(new string[] {
		"org.checkerframework.checker.lock.qual.LockPossiblyHeld"})]
	[System.AttributeUsage(default(System.AttributeTargets))]
	public sealed class LockPossiblyHeldAttribute : global::ikvm.@internal.AnnotationAttributeBase, global::org.checkerframework.checker.@lock.qual.LockPossiblyHeld
	{
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public LockPossiblyHeldAttribute(object[] a)
			: this()
		{
			// Runs only after this() has supplied the interface type to the base class.
			setDefinition(a);
		}

		public LockPossiblyHeldAttribute()
			: base(global::ikvm.@internal.ClassLiteral<global::org.checkerframework.checker.@lock.qual.LockPossiblyHeld>.Value)
		{
		}
	}
}
#pragma warning restore 1591
