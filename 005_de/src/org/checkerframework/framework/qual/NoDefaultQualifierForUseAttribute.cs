/*
 * Wraps the NoDefaultQualifierForUse annotation as a sealed attribute for type declarations with
 * one type array element under "value". The parameterless constructor is public, so an instance
 * can exist without that element, while the Type array constructor stores it for the interface
 * accessor to read back.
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
		"org.checkerframework.framework.qual.NoDefaultQualifierForUse"
	})]
	public sealed class NoDefaultQualifierForUseAttribute : AnnotationAttributeBase, global::org.checkerframework.framework.qual.NoDefaultQualifierForUse
	{
	    [EditorBrowsable(EditorBrowsableState.Never)]
        public NoDefaultQualifierForUseAttribute(object[] a) : this()
		{
			base.setDefinition(a);
		}

		public NoDefaultQualifierForUseAttribute() : base(global::ikvm.@internal.ClassLiteral<NoDefaultQualifierForUse>.Value)
		{
		}
        // Chains to this() first, so the base holds the annotation class before the array is
        // stored under "value".
        [IKVM.Attributes.HideFromJavaAttribute]
		public NoDefaultQualifierForUseAttribute(global::System.Type[] value) : this()
		{
			base.setValue("value", value);
		}

		// Explicit implementation; the cast to a java.lang.Class array throws if the entry under
		// "value" holds another type.
		global::java.lang.Class[] global::org.checkerframework.framework.qual.NoDefaultQualifierForUse.value()
		{
			return (global::java.lang.Class[])base.getValue("value");
		}
	}
}
