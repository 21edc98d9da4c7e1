/*
 * Provides the Java ReleasesNoLocks annotation in .NET attribute form for methods and
 * constructors; it carries no elements and is tied to its interface through the class literal
 * passed to the base.
 */
#pragma warning disable 1591
namespace org.checkerframework.checker.@lock.qual
{
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
	[global::IKVM.Attributes.Implements(new string[] {
		"org.checkerframework.checker.lock.qual.ReleasesNoLocks"})]
	[System.AttributeUsage(System.AttributeTargets.Constructor | System.AttributeTargets.Method)]
	public sealed class ReleasesNoLocksAttribute : global::ikvm.@internal.AnnotationAttributeBase, global::org.checkerframework.checker.@lock.qual.ReleasesNoLocks
	{
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public ReleasesNoLocksAttribute(object[] a)
			: this()
		{
			// Fills base state from an array instead of typed arguments, after this() has run.
			setDefinition(a);
		}

		public ReleasesNoLocksAttribute()
			: base(global::ikvm.@internal.ClassLiteral<global::org.checkerframework.checker.@lock.qual.ReleasesNoLocks>.Value)
		{
		}
	}
}
#pragma warning restore 1591
