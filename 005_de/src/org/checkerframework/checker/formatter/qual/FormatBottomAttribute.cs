/*
 * Exposes the FormatBottom annotation, which has no elements, as a sealed .NET attribute.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.checker.formatter.qual
{
	[AttributeUsage(default(AttributeTargets)), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.checker.formatter.qual.FormatBottom"})]
	public sealed class FormatBottomAttribute : AnnotationAttributeBase, org.checkerframework.checker.formatter.qual.FormatBottom
	{[EditorBrowsable(EditorBrowsableState.Never)]
public FormatBottomAttribute(object[] a) : this()
	{
		// The chained this() has already passed the FormatBottom class literal to the base, so
		// only the definition array remains to apply.
		this.setDefinition(a);
	}

public FormatBottomAttribute() : base(ClassLiteral<FormatBottom>.Value)
	{
	}

	}
}
