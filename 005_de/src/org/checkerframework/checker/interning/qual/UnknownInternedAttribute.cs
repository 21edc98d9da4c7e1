/*
 * Represents the element-free Java annotation UnknownInterned as a sealed .NET attribute; the base
 * class receives the interface's class literal, and the instance can be cast to the Java
 * interface.
 */
#pragma warning disable 1591
namespace org.checkerframework.checker.interning.qual
{
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
	[global::IKVM.Attributes.Implements(new string[] {
		"org.checkerframework.checker.interning.qual.UnknownInterned"})]
	[System.AttributeUsage(default(System.AttributeTargets))]
	public sealed class UnknownInternedAttribute : global::ikvm.@internal.AnnotationAttributeBase, global::org.checkerframework.checker.interning.qual.UnknownInterned
	{
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public UnknownInternedAttribute(object[] a)
			: this()
		{
			setDefinition(a);
		}

		// Public because the annotation has no elements, so a bare attribute use is complete.
		public UnknownInternedAttribute()
			: base(global::ikvm.@internal.ClassLiteral<global::org.checkerframework.checker.interning.qual.UnknownInterned>.Value)
		{
		}
	}
}
#pragma warning restore 1591
