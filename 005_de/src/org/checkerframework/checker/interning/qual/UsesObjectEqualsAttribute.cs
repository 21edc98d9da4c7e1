/*
 * Bridges the Java marker annotation UsesObjectEquals to .NET, restricting it to type declarations
 * (classes, structs, enums, interfaces and delegates) while keeping the Java interface implemented
 * for code that inspects it.
 */
#pragma warning disable 1591
namespace org.checkerframework.checker.interning.qual
{
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
	[global::IKVM.Attributes.Implements(new string[] {
		"org.checkerframework.checker.interning.qual.UsesObjectEquals"})]
	[System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Struct | System.AttributeTargets.Enum | System.AttributeTargets.Interface | System.AttributeTargets.Delegate)]
	public sealed class UsesObjectEqualsAttribute : global::ikvm.@internal.AnnotationAttributeBase, global::org.checkerframework.checker.interning.qual.UsesObjectEquals
	{
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public UsesObjectEqualsAttribute(object[] a)
			: this()
		{
			// The array form bypasses the typed constructors; setDefinition receives it after the
			// base has been given the annotation type.
			setDefinition(a);
		}

		public UsesObjectEqualsAttribute()
			: base(global::ikvm.@internal.ClassLiteral<global::org.checkerframework.checker.interning.qual.UsesObjectEquals>.Value)
		{
		}
	}
}
#pragma warning restore 1591
