/*
 * Exposes the SwingVerticalOrientation annotation, which has no elements, as a sealed .NET
 * attribute.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.checker.fenum.qual
{
	[AttributeUsage(default(AttributeTargets)), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.checker.fenum.qual.SwingVerticalOrientation"})]
	public sealed class SwingVerticalOrientationAttribute : AnnotationAttributeBase, org.checkerframework.checker.fenum.qual.SwingVerticalOrientation
	{[EditorBrowsable(EditorBrowsableState.Never)]
public SwingVerticalOrientationAttribute(object[] a) : this()
	{
		// Runs after the chained this() has handed the base the SwingVerticalOrientation class
		// literal, so the definition array fills in that annotation.
		this.setDefinition(a);
	}

public SwingVerticalOrientationAttribute() : base(ClassLiteral<SwingVerticalOrientation>.Value)
	{
	}

	}
}
