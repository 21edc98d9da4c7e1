/*
 * Attribute tied to the mPERs annotation interface, with one element kept by the base class under
 * the key "value". A Prefix.__Enum passed to the typed constructor is written to that key, and the
 * explicit mPERs.value() reads the same key and casts the result to Prefix.
 */
namespace org.checkerframework.checker.units.qual
{
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
    [global::IKVM.Attributes.Implements(new string[] {
        "org.checkerframework.checker.units.qual.mPERs"})]
    [global::System.AttributeUsage((global::System.AttributeTargets)0)]
    public sealed class mPERsAttribute : global::ikvm.@internal.AnnotationAttributeBase, mPERs
    {
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public mPERsAttribute(object[] a) : this()
        {
            base.setDefinition(a);
        }

        public mPERsAttribute() : base(ikvm.@internal.ClassLiteral<global::org.checkerframework.checker.units.qual.mPERs>.Value)
        {
        }

        [global::IKVM.Attributes.HideFromJava]
        public mPERsAttribute(global::org.checkerframework.checker.units.qual.Prefix.__Enum value) : this()
        {
            // this() has already run and given the base the mPERs class literal; the enum is boxed
            // for the untyped store.
            base.setValue("value", (object)value);
        }

        global::org.checkerframework.checker.units.qual.Prefix mPERs.value()
        {
            // Only visible through an mPERs reference, since it is an explicit implementation.
            return (global::org.checkerframework.checker.units.qual.Prefix)base.getValue("value");
        }
    }
}
