/*
 * Marker attribute tied to the mm2 annotation interface with no elements, built either empty or
 * from a raw definition array; the AttributeUsage mask is zero.
 */
namespace org.checkerframework.checker.units.qual
{
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
    [global::IKVM.Attributes.Implements(new string[] {
        "org.checkerframework.checker.units.qual.mm2"})]
    [global::System.AttributeUsage((global::System.AttributeTargets)0)]
    public sealed class mm2Attribute : global::ikvm.@internal.AnnotationAttributeBase, mm2
    {
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public mm2Attribute(object[] a) : this()
        {
            // Called after this(), so the base already knows the mm2 annotation type.
            base.setDefinition(a);
        }

        public mm2Attribute() : base(ikvm.@internal.ClassLiteral<global::org.checkerframework.checker.units.qual.mm2>.Value)
        {
        }
    }
}
