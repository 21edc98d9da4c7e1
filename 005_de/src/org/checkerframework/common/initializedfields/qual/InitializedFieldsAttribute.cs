/*
 * Attribute tied to the InitializedFields annotation interface with one string-array element under
 * the key "value". It can be built empty, from a definition array, or from a string array that the
 * typed constructor stores under that key and the explicit value() reads back.
 */
namespace org.checkerframework.common.initializedfields.qual
{
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
    [global::IKVM.Attributes.Implements(new string[] {
        "org.checkerframework.common.initializedfields.qual.InitializedFields"})]
    [global::System.AttributeUsage((global::System.AttributeTargets)0)]
    public sealed class InitializedFieldsAttribute : global::ikvm.@internal.AnnotationAttributeBase, InitializedFields
    {
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public InitializedFieldsAttribute(object[] a) : this()
        {
            base.setDefinition(a);
        }

        public InitializedFieldsAttribute() : base(ikvm.@internal.ClassLiteral<global::org.checkerframework.common.initializedfields.qual.InitializedFields>.Value)
        {
        }

        [global::IKVM.Attributes.HideFromJava]
        public InitializedFieldsAttribute(string[] value) : this()
        {
            // this() runs first and binds the InitializedFields class literal before the array is
            // stored.
            base.setValue("value", (object)value);
        }

        string[] InitializedFields.value()
        {
            // Casts the stored object to string[]; reachable only through an InitializedFields
            // reference.
            return (string[])base.getValue("value");
        }
    }
}
