/*
 * Wraps the FromByteCode annotation interface as a sealed .NET attribute with no elements that may
 * be placed on type declarations, methods and constructors.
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
	[global::System.AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Delegate)]
	[global::IKVM.Attributes.Implements(new string[]
	{
		"org.checkerframework.framework.qual.FromByteCode"
	})]
	public sealed class FromByteCodeAttribute : AnnotationAttributeBase, global::org.checkerframework.framework.qual.FromByteCode
	{
	    [EditorBrowsable(EditorBrowsableState.Never)]
        public FromByteCodeAttribute(object[] a) : this()
		{
			// Runs after this() binds the FromByteCode class literal; the array then supplies the
			// definition the base keeps for this instance.
			base.setDefinition(a);
		}

		public FromByteCodeAttribute() : base(global::ikvm.@internal.ClassLiteral<FromByteCode>.Value)
		{
		}
	}
}
