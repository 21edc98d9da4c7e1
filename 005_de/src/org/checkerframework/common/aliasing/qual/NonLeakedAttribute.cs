/*
 * Element-free attribute tied to the NonLeaked annotation interface; it is constructed empty or
 * from a raw definition array, with an AttributeUsage mask of zero.
 */
namespace org.checkerframework.common.aliasing.qual
{
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
    [global::IKVM.Attributes.Implements(new string[] {
        "org.checkerframework.common.aliasing.qual.NonLeaked"})]
    [global::System.AttributeUsage((global::System.AttributeTargets)0)]
    public sealed class NonLeakedAttribute : global::ikvm.@internal.AnnotationAttributeBase, NonLeaked
    {
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public NonLeakedAttribute(object[] a) : this()
        {
            // Called once this() has given the base the NonLeaked class literal.
            base.setDefinition(a);
        }

        public NonLeakedAttribute() : base(ikvm.@internal.ClassLiteral<global::org.checkerframework.common.aliasing.qual.NonLeaked>.Value)
        {
        }
    }
}
