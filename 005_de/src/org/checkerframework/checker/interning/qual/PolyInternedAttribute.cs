/*
 * Wraps the Java marker annotation PolyInterned, which has no elements, as a .NET attribute that
 * also implements the Java interface, so one object serves both C# attribute syntax and Java code
 * that inspects the annotation.
 */
#pragma warning disable 1591
namespace org.checkerframework.checker.interning.qual
{
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
	[global::IKVM.Attributes.Implements(new string[] {
		"org.checkerframework.checker.interning.qual.PolyInterned"})]
	[System.AttributeUsage(default(System.AttributeTargets))]
	public sealed class PolyInternedAttribute : global::ikvm.@internal.AnnotationAttributeBase, global::org.checkerframework.checker.interning.qual.PolyInterned
	{
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public PolyInternedAttribute(object[] a)
			: this()
		{
			// The base-class state is filled from the raw argument array only after this() has
			// bound the base to the interface type.
			setDefinition(a);
		}

		public PolyInternedAttribute()
			: base(global::ikvm.@internal.ClassLiteral<global::org.checkerframework.checker.interning.qual.PolyInterned>.Value)
		{
		}
	}
}
#pragma warning restore 1591
