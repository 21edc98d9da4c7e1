/*
 * Wraps the UnknownVal annotation interface as a sealed .NET attribute with no elements, so its
 * only state is the annotation type handed to the base.
 */
namespace org.checkerframework.common.value.qual
{
	using global::System;
	using global::System.ComponentModel;
	using global::System.Runtime.CompilerServices;
	using global::java.lang;
	using global::ikvm.@internal;
	using global::IKVM.Attributes;

	[Modifiers(global::IKVM.Attributes.Modifiers.Final)]
	[global::System.AttributeUsage(0)]
	[global::IKVM.Attributes.Implements(new string[]
	{
		"org.checkerframework.common.value.qual.UnknownVal"
	})]
	public sealed class UnknownValAttribute : AnnotationAttributeBase, global::org.checkerframework.common.value.qual.UnknownVal
	{
	    [EditorBrowsable(EditorBrowsableState.Never)]
		public UnknownValAttribute(object[] a) : this()
		{
			// Runs after the chained this() has bound the UnknownVal class literal, so the
			// definition is applied to an already initialized base.
			base.setDefinition(a);
		}

		public UnknownValAttribute() : base(global::ikvm.@internal.ClassLiteral<UnknownVal>.Value)
		{
		}
	}
}
