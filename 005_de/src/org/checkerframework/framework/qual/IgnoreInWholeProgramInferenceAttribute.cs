/*
 * Wraps the IgnoreInWholeProgramInference annotation as a sealed .NET attribute with no elements,
 * allowed on fields and interfaces only.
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
	[global::System.AttributeUsage(AttributeTargets.Field | AttributeTargets.Interface)]
	[global::IKVM.Attributes.Implements(new string[]
	{
		"org.checkerframework.framework.qual.IgnoreInWholeProgramInference"
	})]
	public sealed class IgnoreInWholeProgramInferenceAttribute : AnnotationAttributeBase, global::org.checkerframework.framework.qual.IgnoreInWholeProgramInference
	{
	    [EditorBrowsable(EditorBrowsableState.Never)]
        public IgnoreInWholeProgramInferenceAttribute(object[] a) : this()
		{
			// The chained this() has already bound the class literal, so the definition array is
			// applied to an initialized base.
			base.setDefinition(a);
		}

		public IgnoreInWholeProgramInferenceAttribute() : base(global::ikvm.@internal.ClassLiteral<IgnoreInWholeProgramInference>.Value)
		{
		}
	}
}
