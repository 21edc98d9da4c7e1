/*
 * Wraps the FieldInvariant annotation as a sealed attribute for type declarations, holding a
 * qualifier type array and a field name array. Both are written by the element constructor and
 * read back by the explicit interface methods under the keys "qualifier" and "field".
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
		"org.checkerframework.framework.qual.FieldInvariant"
	})]
	public sealed class FieldInvariantAttribute : AnnotationAttributeBase, global::org.checkerframework.framework.qual.FieldInvariant
	{
	    [EditorBrowsable(EditorBrowsableState.Never)]
        public FieldInvariantAttribute(object[] a) : this()
		{
			base.setDefinition(a);
		}

		private FieldInvariantAttribute() : base(global::ikvm.@internal.ClassLiteral<FieldInvariant>.Value)
		{
		}
        // Stores each array under its own key; the parameterless constructor it chains to is
        // private, so this or the definition-array constructor is the only way to create an
        // instance.
        [IKVM.Attributes.HideFromJavaAttribute]
		public FieldInvariantAttribute(global::System.Type[] qualifier, string[] field) : this()
		{
			base.setValue("qualifier", qualifier);
			base.setValue("field", field);
		}

		global::java.lang.Class[] global::org.checkerframework.framework.qual.FieldInvariant.qualifier()
		{
			return (global::java.lang.Class[])base.getValue("qualifier");
		}

		string[] global::org.checkerframework.framework.qual.FieldInvariant.@field()
		{
			return (string[])base.getValue("field");
		}
	}
}
