/*
 * Exposes the SwingTitlePosition annotation, which has no elements, as a sealed .NET attribute.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.checker.fenum.qual
{
	[AttributeUsage(default(AttributeTargets)), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.checker.fenum.qual.SwingTitlePosition"})]
	public sealed class SwingTitlePositionAttribute : AnnotationAttributeBase, org.checkerframework.checker.fenum.qual.SwingTitlePosition
	{[EditorBrowsable(EditorBrowsableState.Never)]
public SwingTitlePositionAttribute(object[] a) : this()
	{
		this.setDefinition(a);
	}

// Binds the base to the SwingTitlePosition class literal. The object-array constructor calls this
// first, then applies its definition.
public SwingTitlePositionAttribute() : base(ClassLiteral<SwingTitlePosition>.Value)
	{
	}

	}
}
