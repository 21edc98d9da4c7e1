/*
 * Element-free attribute tied to the kmPERh annotation interface; both constructors end in the
 * base class, and the AttributeUsage mask is zero, so no declaration kind is listed.
 */
namespace org.checkerframework.checker.units.qual
{
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
    [global::IKVM.Attributes.Implements(new string[] {
        "org.checkerframework.checker.units.qual.kmPERh"})]
    [global::System.AttributeUsage((global::System.AttributeTargets)0)]
    public sealed class kmPERhAttribute : global::ikvm.@internal.AnnotationAttributeBase, kmPERh
    {
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public kmPERhAttribute(object[] a) : this()
        {
            // Runs only after this() has handed the base the kmPERh class literal.
            base.setDefinition(a);
        }

        public kmPERhAttribute() : base(ikvm.@internal.ClassLiteral<global::org.checkerframework.checker.units.qual.kmPERh>.Value)
        {
        }
    }
}
