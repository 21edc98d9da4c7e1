/*
 * Marker attribute tied to the MethodValBottom annotation interface, with no elements; it is built
 * empty or from a raw definition array, and the AttributeUsage mask sets no target bits.
 */
namespace org.checkerframework.common.reflection.qual
{
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
    [global::IKVM.Attributes.Implements(new string[] {
        "org.checkerframework.common.reflection.qual.MethodValBottom"})]
    [global::System.AttributeUsage((global::System.AttributeTargets)0)]
    public sealed class MethodValBottomAttribute : global::ikvm.@internal.AnnotationAttributeBase, MethodValBottom
    {
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public MethodValBottomAttribute(object[] a) : this()
        {
            // this() has already given the base the MethodValBottom class literal.
            base.setDefinition(a);
        }

        public MethodValBottomAttribute() : base(ikvm.@internal.ClassLiteral<global::org.checkerframework.common.reflection.qual.MethodValBottom>.Value)
        {
        }
    }
}
