/*
 * Marker attribute tied to the GetMethod annotation interface, allowed only on methods, with no
 * elements; both constructors reach the base via the parameterless one.
 */
namespace org.checkerframework.common.reflection.qual
{
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
    [global::IKVM.Attributes.Implements(new string[] {
        "org.checkerframework.common.reflection.qual.GetMethod"})]
    [global::System.AttributeUsage(global::System.AttributeTargets.Method)]
    public sealed class GetMethodAttribute : global::ikvm.@internal.AnnotationAttributeBase, GetMethod
    {
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public GetMethodAttribute(object[] a) : this()
        {
            // By now this() has bound the GetMethod annotation type.
            base.setDefinition(a);
        }

        public GetMethodAttribute() : base(ikvm.@internal.ClassLiteral<global::org.checkerframework.common.reflection.qual.GetMethod>.Value)
        {
        }
    }
}
