/*
 * Attribute tied to the MethodVal annotation interface with three elements, className, methodName
 * and params, each under its own key in the base class's store. The private parameterless
 * constructor leaves only the definition-array form and the three-array form, which writes all
 * three keys that the explicit getters read.
 */
namespace org.checkerframework.common.reflection.qual
{
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
    [global::IKVM.Attributes.Implements(new string[] {
        "org.checkerframework.common.reflection.qual.MethodVal"})]
    [global::System.AttributeUsage((global::System.AttributeTargets)0)]
    public sealed class MethodValAttribute : global::ikvm.@internal.AnnotationAttributeBase, MethodVal
    {
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public MethodValAttribute(object[] a) : this()
        {
            base.setDefinition(a);
        }

        private MethodValAttribute() : base(ikvm.@internal.ClassLiteral<global::org.checkerframework.common.reflection.qual.MethodVal>.Value)
        {
        }

        [global::IKVM.Attributes.HideFromJava]
        public MethodValAttribute(string[] className, string[] methodName, int[] @params) : this()
        {
            base.setValue("className", (object)className);
            base.setValue("methodName", (object)methodName);
            // The C# parameter needs the @ prefix because params is a keyword, but the stored key
            // is the plain string "params".
            base.setValue("params", (object)@params);
        }

        string[] MethodVal.className()
        {
            // Explicit interface member, reached through a MethodVal reference.
            return (string[])base.getValue("className");
        }

        string[] MethodVal.methodName()
        {
            return (string[])base.getValue("methodName");
        }

        int[] MethodVal.@params()
        {
            // Casts to int[], unlike the two getters above, which return string[].
            return (int[])base.getValue("params");
        }
    }
}
