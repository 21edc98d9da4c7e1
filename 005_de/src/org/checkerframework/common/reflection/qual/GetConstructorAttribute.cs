/*
 * Element-free attribute tied to the GetConstructor annotation interface and permitted only on
 * methods; instances are built empty or from a definition array.
 */
namespace org.checkerframework.common.reflection.qual
{
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
    [global::IKVM.Attributes.Implements(new string[] {
        "org.checkerframework.common.reflection.qual.GetConstructor"})]
    [global::System.AttributeUsage(global::System.AttributeTargets.Method)]
    public sealed class GetConstructorAttribute : global::ikvm.@internal.AnnotationAttributeBase, GetConstructor
    {
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public GetConstructorAttribute(object[] a) : this()
        {
            // Called after this() has given the base the GetConstructor class literal.
            base.setDefinition(a);
        }

        public GetConstructorAttribute() : base(ikvm.@internal.ClassLiteral<global::org.checkerframework.common.reflection.qual.GetConstructor>.Value)
        {
        }
    }
}
