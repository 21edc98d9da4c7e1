/*
 * Exposes the Java LockingFree annotation as a .NET attribute limited to methods and constructors;
 * with no elements, the public parameterless constructor is all that a C# use needs.
 */
#pragma warning disable 1591
namespace org.checkerframework.checker.@lock.qual
{
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
	[global::IKVM.Attributes.Implements(new string[] {
		"org.checkerframework.checker.lock.qual.LockingFree"})]
	[System.AttributeUsage(System.AttributeTargets.Constructor | System.AttributeTargets.Method)]
	public sealed class LockingFreeAttribute : global::ikvm.@internal.AnnotationAttributeBase, global::org.checkerframework.checker.@lock.qual.LockingFree
	{
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public LockingFreeAttribute(object[] a)
			: this()
		{
			// Applies a raw definition array to the base class once the annotation type is bound.
			setDefinition(a);
		}

		public LockingFreeAttribute()
			: base(global::ikvm.@internal.ClassLiteral<global::org.checkerframework.checker.@lock.qual.LockingFree>.Value)
		{
		}
	}
}
#pragma warning restore 1591
