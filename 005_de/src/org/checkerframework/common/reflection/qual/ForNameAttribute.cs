/*
 * Element-free attribute tied to the ForName annotation interface and allowed only on methods;
 * both constructors reach the base through the parameterless one.
 */
namespace org.checkerframework.common.reflection.qual
{
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
    [global::IKVM.Attributes.Implements(new string[] {
        "org.checkerframework.common.reflection.qual.ForName"})]
    [global::System.AttributeUsage(global::System.AttributeTargets.Method)]
    public sealed class ForNameAttribute : global::ikvm.@internal.AnnotationAttributeBase, ForName
    {
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public ForNameAttribute(object[] a) : this()
        {
            // The chained this() has already passed the ForName class literal to the base.
            base.setDefinition(a);
        }

        public ForNameAttribute() : base(ikvm.@internal.ClassLiteral<global::org.checkerframework.common.reflection.qual.ForName>.Value)
        {
        }
    }
}
