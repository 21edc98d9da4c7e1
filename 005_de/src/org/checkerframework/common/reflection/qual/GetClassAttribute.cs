/*
 * Marker attribute tied to the GetClass annotation interface, limited to methods, with no
 * elements; it is created empty or from a raw definition array.
 */
namespace org.checkerframework.common.reflection.qual
{
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
    [global::IKVM.Attributes.Implements(new string[] {
        "org.checkerframework.common.reflection.qual.GetClass"})]
    [global::System.AttributeUsage(global::System.AttributeTargets.Method)]
    public sealed class GetClassAttribute : global::ikvm.@internal.AnnotationAttributeBase, GetClass
    {
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public GetClassAttribute(object[] a) : this()
        {
            // this() has already bound the GetClass class literal before the array is handed on.
            base.setDefinition(a);
        }

        public GetClassAttribute() : base(ikvm.@internal.ClassLiteral<global::org.checkerframework.common.reflection.qual.GetClass>.Value)
        {
        }
    }
}
