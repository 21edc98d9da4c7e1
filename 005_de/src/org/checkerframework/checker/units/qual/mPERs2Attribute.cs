/*
 * Attribute tied to the mPERs2 annotation interface, holding one element under the key "value" in
 * the base class's store. The typed constructor writes that key from a Prefix.__Enum, and
 * mPERs2.value() reads it back, so both must use the same string.
 */
namespace org.checkerframework.checker.units.qual
{
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
    [global::IKVM.Attributes.Implements(new string[] {
        "org.checkerframework.checker.units.qual.mPERs2"})]
    [global::System.AttributeUsage((global::System.AttributeTargets)0)]
    public sealed class mPERs2Attribute : global::ikvm.@internal.AnnotationAttributeBase, mPERs2
    {
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public mPERs2Attribute(object[] a) : this()
        {
            base.setDefinition(a);
        }

        public mPERs2Attribute() : base(ikvm.@internal.ClassLiteral<global::org.checkerframework.checker.units.qual.mPERs2>.Value)
        {
        }

        [global::IKVM.Attributes.HideFromJava]
        public mPERs2Attribute(global::org.checkerframework.checker.units.qual.Prefix.__Enum value) : this()
        {
            // Stored only after this() has bound the mPERs2 class literal; the cast to object
            // boxes the enum.
            base.setValue("value", (object)value);
        }

        global::org.checkerframework.checker.units.qual.Prefix mPERs2.value()
        {
            // Explicit interface member, so callers reach it through an mPERs2 reference.
            return (global::org.checkerframework.checker.units.qual.Prefix)base.getValue("value");
        }
    }
}
