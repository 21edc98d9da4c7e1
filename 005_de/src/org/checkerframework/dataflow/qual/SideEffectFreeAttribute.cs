/*
 * Wraps the SideEffectFree annotation interface as a sealed .NET attribute with no elements,
 * usable only on methods and constructors.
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
		"org.checkerframework.dataflow.qual.SideEffectFree"
	})]
	public sealed class SideEffectFreeAttribute : AnnotationAttributeBase, global::org.checkerframework.dataflow.qual.SideEffectFree
	{
	    // Hidden from editor completion; this constructor takes a raw definition array, which is
	    // stored only after this() binds the class literal.
	    [EditorBrowsable(EditorBrowsableState.Never)]
        public SideEffectFreeAttribute(object[] a) : this()
		{
			base.setDefinition(a);
		}

		public SideEffectFreeAttribute() : base(global::ikvm.@internal.ClassLiteral<SideEffectFree>.Value)
		{
		}
	}
}
