/*
 * Wraps the EnsuresQualifier annotation as a sealed attribute for methods and constructors with
 * two elements, an expression string array and a qualifier type. Values are kept in the base under
 * string keys, and each explicit interface method reads back its own key, so the keys in the
 * setters and getters must match exactly.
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
	[global::System.AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method)]
	[global::IKVM.Attributes.Implements(new string[]
	{
		"org.checkerframework.framework.qual.EnsuresQualifier"
	})]
	public sealed class EnsuresQualifierAttribute : AnnotationAttributeBase, global::org.checkerframework.framework.qual.EnsuresQualifier
	{
	    [EditorBrowsable(EditorBrowsableState.Never)]
        public EnsuresQualifierAttribute(object[] a) : this()
		{
			base.setDefinition(a);
		}

		// Private: an instance is built either from a raw definition array or from both element
		// values.
		private EnsuresQualifierAttribute() : base(global::ikvm.@internal.ClassLiteral<EnsuresQualifier>.Value)
		{
		}
        [IKVM.Attributes.HideFromJavaAttribute]
		public EnsuresQualifierAttribute(string[] expression, global::System.Type qualifier) : this()
		{
			base.setValue("expression", expression);
			base.setValue("qualifier", qualifier);
		}

		string[] global::org.checkerframework.framework.qual.EnsuresQualifier.expression()
		{
			return (string[])base.getValue("expression");
		}

		// The cast to java.lang.Class throws if the entry under "qualifier" holds any other type.
		global::java.lang.Class global::org.checkerframework.framework.qual.EnsuresQualifier.qualifier()
		{
			return (global::java.lang.Class)base.getValue("qualifier");
		}
	}
}
