/*
 * Marker attribute tied to the Unique annotation interface, with no elements; both constructors
 * reach the base through the parameterless one, and no target bits are set.
 */
namespace org.checkerframework.common.aliasing.qual
{
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
    [global::IKVM.Attributes.Implements(new string[] {
        "org.checkerframework.common.aliasing.qual.Unique"})]
    [global::System.AttributeUsage((global::System.AttributeTargets)0)]
    public sealed class UniqueAttribute : global::ikvm.@internal.AnnotationAttributeBase, Unique
    {
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public UniqueAttribute(object[] a) : this()
        {
            // By now this() has bound the Unique annotation type.
            base.setDefinition(a);
        }

        public UniqueAttribute() : base(ikvm.@internal.ClassLiteral<global::org.checkerframework.common.aliasing.qual.Unique>.Value)
        {
        }
    }
}
