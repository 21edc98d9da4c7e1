/*
 * Represents the Java PreconditionAnnotation meta-annotation, which may only target interfaces,
 * with one element named "qualifier". The typed constructor takes a .NET Type and stores it under
 * that key; the explicit interface method reads the same key and casts the result to
 * java.lang.Class.
 */
#pragma warning disable 1591
namespace org.checkerframework.framework.qual
{
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
	[global::IKVM.Attributes.Implements(new string[] {
		"org.checkerframework.framework.qual.PreconditionAnnotation"})]
	[System.AttributeUsage(System.AttributeTargets.Interface)]
	public sealed class PreconditionAnnotationAttribute : global::ikvm.@internal.AnnotationAttributeBase, global::org.checkerframework.framework.qual.PreconditionAnnotation
	{
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public PreconditionAnnotationAttribute(object[] a)
			: this()
		{
			setDefinition(a);
		}

		private PreconditionAnnotationAttribute()
			: base(global::ikvm.@internal.ClassLiteral<global::org.checkerframework.framework.qual.PreconditionAnnotation>.Value)
		{
		}

		[global::IKVM.Attributes.HideFromJava]
		public PreconditionAnnotationAttribute(global::System.Type qualifier)
			: this()
		{
			// The key written here is the one qualifier() reads; the base class holds the value
			// between the two calls.
			setValue("qualifier", (object)qualifier);
		}

		global::java.lang.Class org.checkerframework.framework.qual.PreconditionAnnotation.qualifier()
		{
			return (global::java.lang.Class)getValue("qualifier");
		}
	}
}
#pragma warning restore 1591
