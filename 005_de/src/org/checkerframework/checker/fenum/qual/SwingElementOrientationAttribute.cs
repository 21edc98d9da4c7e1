/*
 * Exposes the SwingElementOrientation annotation, which has no elements, as a sealed .NET
 * attribute.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.checker.fenum.qual
{
	[AttributeUsage(default(AttributeTargets)), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.checker.fenum.qual.SwingElementOrientation"})]
	public sealed class SwingElementOrientationAttribute : AnnotationAttributeBase, org.checkerframework.checker.fenum.qual.SwingElementOrientation
	{[EditorBrowsable(EditorBrowsableState.Never)]
public SwingElementOrientationAttribute(object[] a) : this()
	{
		// The chained this() has already given the base the SwingElementOrientation class literal
		// before this call applies the definition array.
		this.setDefinition(a);
	}

public SwingElementOrientationAttribute() : base(ClassLiteral<SwingElementOrientation>.Value)
	{
	}

	}
}
