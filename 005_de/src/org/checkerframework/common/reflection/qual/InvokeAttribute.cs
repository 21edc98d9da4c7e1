/*
 * Element-free attribute tied to the Invoke annotation interface and limited to methods; instances
 * are created empty or from a raw definition array.
 */
namespace org.checkerframework.common.reflection.qual
{
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
    [global::IKVM.Attributes.Implements(new string[] {
        "org.checkerframework.common.reflection.qual.Invoke"})]
    [global::System.AttributeUsage(global::System.AttributeTargets.Method)]
    public sealed class InvokeAttribute : global::ikvm.@internal.AnnotationAttributeBase, Invoke
    {
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public InvokeAttribute(object[] a) : this()
        {
            // The chained this() has already handed the Invoke class literal to the base.
            base.setDefinition(a);
        }

        public InvokeAttribute() : base(ikvm.@internal.ClassLiteral<global::org.checkerframework.common.reflection.qual.Invoke>.Value)
        {
        }
    }
}
