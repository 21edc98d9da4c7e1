/*
 * Attribute tied to the EnsuresInitializedFields annotation interface, allowed on constructors and
 * methods, holding two string-array elements under the keys "fields" and "value" in the base
 * class's store. The typed constructor fills only "fields". "value" is written only through the
 * value property setter, and both the property getter and the explicit interface value() read that
 * same key.
 */
namespace org.checkerframework.common.initializedfields.qual
{
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
    [global::IKVM.Attributes.Implements(new string[] {
        "org.checkerframework.common.initializedfields.qual.EnsuresInitializedFields"})]
    [global::System.AttributeUsage(global::System.AttributeTargets.Constructor | global::System.AttributeTargets.Method)]
    public sealed class EnsuresInitializedFieldsAttribute : global::ikvm.@internal.AnnotationAttributeBase, EnsuresInitializedFields
    {
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public EnsuresInitializedFieldsAttribute(object[] a) : this()
        {
            base.setDefinition(a);
        }

        // Private, so outside code must supply either a definition array or a fields array.
        private EnsuresInitializedFieldsAttribute() : base(ikvm.@internal.ClassLiteral<global::org.checkerframework.common.initializedfields.qual.EnsuresInitializedFields>.Value)
        {
        }

        [global::IKVM.Attributes.HideFromJava]
        public EnsuresInitializedFieldsAttribute(string[] fields) : this()
        {
            // Runs after this() has bound the EnsuresInitializedFields class literal; only the
            // "fields" key is set here.
            base.setValue("fields", (object)fields);
        }

        string[] EnsuresInitializedFields.value()
        {
            // Reads "value", which stays whatever the base holds unless the property setter below
            // has run.
            return (string[])base.getValue("value");
        }

        [global::IKVM.Attributes.HideFromJava]
        public string[] value
        {
            [global::IKVM.Attributes.HideFromJava]
            get
            {
                return (string[])base.getValue("value");
            }

            [global::IKVM.Attributes.HideFromJava]
            set
            {
                // Here value is the setter's incoming array, written under the "value" key rather
                // than the "fields" key the constructor uses.
                base.setValue("value", (object)value);
            }

        }

        string[] EnsuresInitializedFields.fields()
        {
            // Explicit interface member returning what the constructor stored under "fields".
            return (string[])base.getValue("fields");
        }
    }
}
