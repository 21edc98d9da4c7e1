/*
 * Wraps the element-free Java annotation MayReleaseLocks as a .NET attribute that may only target
 * methods and constructors and that implements the Java interface for code reading it back.
 */
#pragma warning disable 1591
namespace org.checkerframework.checker.@lock.qual
{
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
	[global::IKVM.Attributes.Implements(new string[] {
		"org.checkerframework.checker.lock.qual.MayReleaseLocks"})]
	[System.AttributeUsage(System.AttributeTargets.Constructor | System.AttributeTargets.Method)]
	public sealed class MayReleaseLocksAttribute : global::ikvm.@internal.AnnotationAttributeBase, global::org.checkerframework.checker.@lock.qual.MayReleaseLocks
	{
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public MayReleaseLocksAttribute(object[] a)
			: this()
		{
			setDefinition(a);
		}

		// Binds the base class to the MayReleaseLocks class literal; both constructors route
		// through here.
		public MayReleaseLocksAttribute()
			: base(global::ikvm.@internal.ClassLiteral<global::org.checkerframework.checker.@lock.qual.MayReleaseLocks>.Value)
		{
		}
	}
}
#pragma warning restore 1591
