/*
 * Wraps the EnsuresQualifierIf annotation as a sealed method-only attribute with three elements:
 * expression strings, a qualifier type and a boolean result. The element constructor stores all
 * three under their names in the base, and each interface method reads one back by the same name.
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
	[global::System.AttributeUsage(AttributeTargets.Method)]
	[global::IKVM.Attributes.Implements(new string[]
	{
		"org.checkerframework.framework.qual.EnsuresQualifierIf"
	})]
	public sealed class EnsuresQualifierIfAttribute : AnnotationAttributeBase, global::org.checkerframework.framework.qual.EnsuresQualifierIf
	{
	    [EditorBrowsable(EditorBrowsableState.Never)]
		public EnsuresQualifierIfAttribute(object[] a) : this()
		{
			base.setDefinition(a);
		}

		// Private, so every instance gets its elements from a definition array or from the
		// three-argument constructor.
		private EnsuresQualifierIfAttribute() : base(global::ikvm.@internal.ClassLiteral<EnsuresQualifierIf>.Value)
		{
		}
        [IKVM.Attributes.HideFromJavaAttribute]
		public EnsuresQualifierIfAttribute(string[] expression, global::System.Type qualifier, bool result) : this()
		{
			base.setValue("expression", expression);
			base.setValue("qualifier", qualifier);
			// Stored like the other elements, but read back by the result accessor through
			// getBooleanValue rather than a cast.
			base.setValue("result", result);
		}

		string[] global::org.checkerframework.framework.qual.EnsuresQualifierIf.expression()
		{
			return (string[])base.getValue("expression");
		}

		global::java.lang.Class global::org.checkerframework.framework.qual.EnsuresQualifierIf.qualifier()
		{
			return (global::java.lang.Class)base.getValue("qualifier");
		}

		bool global::org.checkerframework.framework.qual.EnsuresQualifierIf.result()
		{
			return base.getBooleanValue("result");
		}
	}
}
