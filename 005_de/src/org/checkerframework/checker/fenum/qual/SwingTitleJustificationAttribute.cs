/*
 * Exposes the SwingTitleJustification annotation, which has no elements, as a sealed .NET
 * attribute.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.checker.fenum.qual
{
	[AttributeUsage(default(AttributeTargets)), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.checker.fenum.qual.SwingTitleJustification"})]
	public sealed class SwingTitleJustificationAttribute : AnnotationAttributeBase, org.checkerframework.checker.fenum.qual.SwingTitleJustification
	{[EditorBrowsable(EditorBrowsableState.Never)]
public SwingTitleJustificationAttribute(object[] a) : this()
	{
		// By this point the chained this() has bound the base to the SwingTitleJustification class
		// literal, so the array fills in that annotation.
		this.setDefinition(a);
	}

public SwingTitleJustificationAttribute() : base(ClassLiteral<SwingTitleJustification>.Value)
	{
	}

	}
}
