/*
 * Attribute tied to the radians annotation interface, carrying a single element stored by the base
 * class under "value". The typed constructor fills that key from a Prefix.__Enum, and the explicit
 * radians.value() reads it back, so both sides depend on the same key string.
 */
namespace org.checkerframework.checker.units.qual
{
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
    [global::IKVM.Attributes.Implements(new string[] {
        "org.checkerframework.checker.units.qual.radians"})]
    [global::System.AttributeUsage((global::System.AttributeTargets)0)]
    public sealed class radiansAttribute : global::ikvm.@internal.AnnotationAttributeBase, radians
    {
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public radiansAttribute(object[] a) : this()
        {
            base.setDefinition(a);
        }

        public radiansAttribute() : base(ikvm.@internal.ClassLiteral<global::org.checkerframework.checker.units.qual.radians>.Value)
        {
        }

        [global::IKVM.Attributes.HideFromJava]
        public radiansAttribute(global::org.checkerframework.checker.units.qual.Prefix.__Enum value) : this()
        {
            // Runs after this() has given the base the radians class literal; the cast to object
            // boxes the enum for the untyped store.
            base.setValue("value", (object)value);
        }

        global::org.checkerframework.checker.units.qual.Prefix radians.value()
        {
            // Being explicit, this is reached through a radians reference rather than on
            // radiansAttribute.
            return (global::org.checkerframework.checker.units.qual.Prefix)base.getValue("value");
        }
    }
}
