/*
 * Exposes the SwingHorizontalOrientation annotation, which has no elements, as a sealed .NET
 * attribute.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.checker.fenum.qual
{
	[AttributeUsage(default(AttributeTargets)), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.checker.fenum.qual.SwingHorizontalOrientation"})]
	public sealed class SwingHorizontalOrientationAttribute : AnnotationAttributeBase, org.checkerframework.checker.fenum.qual.SwingHorizontalOrientation
	{[EditorBrowsable(EditorBrowsableState.Never)]
public SwingHorizontalOrientationAttribute(object[] a) : this()
	{
		this.setDefinition(a);
	}

// Passes the SwingHorizontalOrientation class literal to the base. The array constructor relies on
// this step running before its own body.
public SwingHorizontalOrientationAttribute() : base(ClassLiteral<SwingHorizontalOrientation>.Value)
	{
	}

	}
}
