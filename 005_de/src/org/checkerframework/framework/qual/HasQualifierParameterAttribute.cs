/*
 * Wraps the HasQualifierParameter annotation as a sealed attribute for type declarations, holding
 * one array of qualifier types under "value". Its parameterless constructor is private, so an
 * instance comes from either a definition array or an explicit type array.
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
		"org.checkerframework.framework.qual.HasQualifierParameter"
	})]
	public sealed class HasQualifierParameterAttribute : AnnotationAttributeBase, global::org.checkerframework.framework.qual.HasQualifierParameter
	{
	    [EditorBrowsable(EditorBrowsableState.Never)]
        public HasQualifierParameterAttribute(object[] a) : this()
		{
			base.setDefinition(a);
		}

		private HasQualifierParameterAttribute() : base(global::ikvm.@internal.ClassLiteral<HasQualifierParameter>.Value)
		{
		}
        [IKVM.Attributes.HideFromJavaAttribute]
		public HasQualifierParameterAttribute(global::System.Type[] value) : this()
		{
			base.setValue("value", value);
		}

		// Explicit interface implementation; it returns the stored entry cast to a java.lang.Class
		// array, which throws if the entry has another type.
		global::java.lang.Class[] global::org.checkerframework.framework.qual.HasQualifierParameter.value()
		{
			return (global::java.lang.Class[])base.getValue("value");
		}
	}
}
