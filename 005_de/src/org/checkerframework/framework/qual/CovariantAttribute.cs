/*
 * Wraps the Covariant annotation as a sealed attribute for type declarations, holding one int
 * array element under the key "value". Either public constructor fills that entry, and the
 * interface method reads it back through the same key.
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
		"org.checkerframework.framework.qual.Covariant"
	})]
	public sealed class CovariantAttribute : AnnotationAttributeBase, global::org.checkerframework.framework.qual.Covariant
	{
	    [EditorBrowsable(EditorBrowsableState.Never)]
        public CovariantAttribute(object[] a) : this()
		{
			base.setDefinition(a);
		}

		// Private, so code outside the class must supply the element through one of the public
		// constructors.
		private CovariantAttribute() : base(global::ikvm.@internal.ClassLiteral<Covariant>.Value)
		{
		}
        [IKVM.Attributes.HideFromJavaAttribute]
		public CovariantAttribute(int[] value) : this()
		{
			base.setValue("value", value);
		}

		// Explicit implementation, reachable only through the Covariant interface; the cast throws
		// if the stored entry is not an int array.
		int[] global::org.checkerframework.framework.qual.Covariant.value()
		{
			return (int[])base.getValue("value");
		}
	}
}
