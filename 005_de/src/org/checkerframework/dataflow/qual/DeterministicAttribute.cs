/*
 * Wraps the Deterministic annotation interface as a sealed .NET attribute with no elements, which
 * may only be placed on methods and constructors.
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
		"org.checkerframework.dataflow.qual.Deterministic"
	})]
	public sealed class DeterministicAttribute : AnnotationAttributeBase, global::org.checkerframework.dataflow.qual.Deterministic
	{
	    [EditorBrowsable(EditorBrowsableState.Never)]
        public DeterministicAttribute(object[] a) : this()
		{
			// The chained this() runs first and binds the Deterministic class literal; only then
			// is the raw definition array handed to the base.
			base.setDefinition(a);
		}

		public DeterministicAttribute() : base(global::ikvm.@internal.ClassLiteral<Deterministic>.Value)
		{
		}
	}
}
