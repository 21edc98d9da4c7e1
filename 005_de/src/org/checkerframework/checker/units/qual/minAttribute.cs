/*
 * Element-free attribute tied to the min annotation interface; it is built empty or from a
 * definition array, and its AttributeUsage mask sets no target bits.
 */
namespace org.checkerframework.checker.units.qual
{
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
    [global::IKVM.Attributes.Implements(new string[] {
        "org.checkerframework.checker.units.qual.min"})]
    [global::System.AttributeUsage((global::System.AttributeTargets)0)]
    public sealed class minAttribute : global::ikvm.@internal.AnnotationAttributeBase, min
    {
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public minAttribute(object[] a) : this()
        {
            // The chained this() has already passed the min class literal to the base.
            base.setDefinition(a);
        }

        public minAttribute() : base(ikvm.@internal.ClassLiteral<global::org.checkerframework.checker.units.qual.min>.Value)
        {
        }
    }
}
