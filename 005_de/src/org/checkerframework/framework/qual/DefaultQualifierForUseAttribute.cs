/*
 * Wraps the DefaultQualifierForUse annotation as a sealed attribute for type declarations with one
 * array element stored under "value". The public parameterless constructor creates an instance
 * without setting it, the Type array constructor fills it, and the interface accessor reads that
 * key back as a java.lang.Class array.
 */
namespace org.checkerframework.framework.qual
{
	using global::System;
	using global::System.ComponentModel;
	using global::System.Runtime.CompilerServices;
	using global::java.lang;
	using global::ikvm.@internal;
	using global::IKVM.Attributes;

	[Modifiers(global::IKVM.Attributes.Modifiers.Final)]
	[global::System.AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface | AttributeTargets.Delegate)]
	[global::IKVM.Attributes.Implements(new string[]
	{
		"org.checkerframework.framework.qual.DefaultQualifierForUse"
	})]
	public sealed class DefaultQualifierForUseAttribute : AnnotationAttributeBase, global::org.checkerframework.framework.qual.DefaultQualifierForUse
	{
	    [EditorBrowsable(EditorBrowsableState.Never)]
        public DefaultQualifierForUseAttribute(object[] a) : this()
		{
			base.setDefinition(a);
		}

		public DefaultQualifierForUseAttribute() : base(global::ikvm.@internal.ClassLiteral<DefaultQualifierForUse>.Value)
		{
		}
        // Kept out of the Java view of the type; it chains to this() before storing the array, so
        // the base already knows the annotation class.
        [IKVM.Attributes.HideFromJavaAttribute]
		public DefaultQualifierForUseAttribute(global::System.Type[] value) : this()
		{
			base.setValue("value", value);
		}

		global::java.lang.Class[] global::org.checkerframework.framework.qual.DefaultQualifierForUse.value()
		{
			return (global::java.lang.Class[])base.getValue("value");
		}
	}
}
