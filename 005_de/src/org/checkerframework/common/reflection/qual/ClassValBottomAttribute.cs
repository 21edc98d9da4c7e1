/*
 * Marker attribute tied to the ClassValBottom annotation interface, with no elements; it is built
 * empty or from a raw definition array, and its AttributeUsage mask lists no targets.
 */
namespace org.checkerframework.common.reflection.qual
{
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
    [global::IKVM.Attributes.Implements(new string[] {
        "org.checkerframework.common.reflection.qual.ClassValBottom"})]
    [global::System.AttributeUsage((global::System.AttributeTargets)0)]
    public sealed class ClassValBottomAttribute : global::ikvm.@internal.AnnotationAttributeBase, ClassValBottom
    {
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public ClassValBottomAttribute(object[] a) : this()
        {
            // Runs after this(), so the base already holds the ClassValBottom annotation type.
            base.setDefinition(a);
        }

        public ClassValBottomAttribute() : base(ikvm.@internal.ClassLiteral<global::org.checkerframework.common.reflection.qual.ClassValBottom>.Value)
        {
        }
    }
}
