/*
 * Exposes the SwingSplitPaneOrientation annotation, which has no elements, as a sealed .NET
 * attribute.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.checker.fenum.qual
{
	[AttributeUsage(default(AttributeTargets)), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.checker.fenum.qual.SwingSplitPaneOrientation"})]
	public sealed class SwingSplitPaneOrientationAttribute : AnnotationAttributeBase, org.checkerframework.checker.fenum.qual.SwingSplitPaneOrientation
	{[EditorBrowsable(EditorBrowsableState.Never)]
public SwingSplitPaneOrientationAttribute(object[] a) : this()
	{
		// Applies the definition array only after the chained this() has bound the base to the
		// SwingSplitPaneOrientation class literal.
		this.setDefinition(a);
	}

public SwingSplitPaneOrientationAttribute() : base(ClassLiteral<SwingSplitPaneOrientation>.Value)
	{
	}

	}
}
