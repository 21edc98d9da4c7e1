/*
 * Marker attribute tied to the km2 annotation interface, with no elements; it is made either empty
 * or from a raw definition array, and the mask passed to AttributeUsage sets no AttributeTargets
 * bits.
 */
namespace org.checkerframework.checker.units.qual
{
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
    [global::IKVM.Attributes.Implements(new string[] {
        "org.checkerframework.checker.units.qual.km2"})]
    [global::System.AttributeUsage((global::System.AttributeTargets)0)]
    public sealed class km2Attribute : global::ikvm.@internal.AnnotationAttributeBase, km2
    {
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public km2Attribute(object[] a) : this()
        {
            // By this point the this() chain has already given the base the km2 class literal.
            base.setDefinition(a);
        }

        public km2Attribute() : base(ikvm.@internal.ClassLiteral<global::org.checkerframework.checker.units.qual.km2>.Value)
        {
        }
    }
}
