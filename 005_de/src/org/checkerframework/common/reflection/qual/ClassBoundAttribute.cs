/*
 * Attribute tied to the ClassBound annotation interface with one string-array element under the
 * key "value". The parameterless constructor is private, so callers build it from a definition
 * array or from a string array that the typed constructor stores.
 */
namespace org.checkerframework.common.reflection.qual
{
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
    [global::IKVM.Attributes.Implements(new string[] {
        "org.checkerframework.common.reflection.qual.ClassBound"})]
    [global::System.AttributeUsage((global::System.AttributeTargets)0)]
    public sealed class ClassBoundAttribute : global::ikvm.@internal.AnnotationAttributeBase, ClassBound
    {
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public ClassBoundAttribute(object[] a) : this()
        {
            base.setDefinition(a);
        }

        // Private, so only the two public constructors below can reach it.
        private ClassBoundAttribute() : base(ikvm.@internal.ClassLiteral<global::org.checkerframework.common.reflection.qual.ClassBound>.Value)
        {
        }

        [global::IKVM.Attributes.HideFromJava]
        public ClassBoundAttribute(string[] value) : this()
        {
            // Stored after this() has bound the ClassBound class literal.
            base.setValue("value", (object)value);
        }

        string[] ClassBound.value()
        {
            // Casts the stored object back to string[]; reach it through a ClassBound reference.
            return (string[])base.getValue("value");
        }
    }
}
