/*
 * Wraps the TerminatesExecution annotation interface as a sealed .NET attribute with no elements,
 * whose targets are restricted to methods and constructors.
 */
namespace org.checkerframework.dataflow.qual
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
		"org.checkerframework.dataflow.qual.TerminatesExecution"
	})]
	public sealed class TerminatesExecutionAttribute : AnnotationAttributeBase, global::org.checkerframework.dataflow.qual.TerminatesExecution
	{
	    [EditorBrowsable(EditorBrowsableState.Never)]
		public TerminatesExecutionAttribute(object[] a) : this()
		{
			// Order matters: this() has already passed the TerminatesExecution class literal to
			// the base, and the definition array is applied after that.
			base.setDefinition(a);
		}

		public TerminatesExecutionAttribute() : base(global::ikvm.@internal.ClassLiteral<TerminatesExecution>.Value)
		{
		}
	}
}
