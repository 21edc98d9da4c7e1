/*
 * Marker attribute tied to the InitializedFieldsBottom annotation interface, with no elements;
 * instances come from the empty constructor or from a raw definition array, and the AttributeUsage
 * mask sets no target bits.
 */
namespace org.checkerframework.common.initializedfields.qual
{
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
    [global::IKVM.Attributes.Implements(new string[] {
        "org.checkerframework.common.initializedfields.qual.InitializedFieldsBottom"})]
    [global::System.AttributeUsage((global::System.AttributeTargets)0)]
    public sealed class InitializedFieldsBottomAttribute : global::ikvm.@internal.AnnotationAttributeBase, InitializedFieldsBottom
    {
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public InitializedFieldsBottomAttribute(object[] a) : this()
        {
            // The chained this() has already handed the InitializedFieldsBottom class literal to
            // the base.
            base.setDefinition(a);
        }

        public InitializedFieldsBottomAttribute() : base(ikvm.@internal.ClassLiteral<global::org.checkerframework.common.initializedfields.qual.InitializedFieldsBottom>.Value)
        {
        }
    }
}
