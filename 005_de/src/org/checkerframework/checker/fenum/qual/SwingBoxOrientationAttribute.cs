/*
 * Exposes the SwingBoxOrientation annotation as a sealed .NET attribute that carries no element
 * values.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.checker.fenum.qual
{
	/// <summary>
	/// Modifiers.Final matches the sealed keyword, and Implements names the annotation interface by
	/// its full dotted name.
	/// </summary>
	[AttributeUsage(default(AttributeTargets)), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.checker.fenum.qual.SwingBoxOrientation"})]
	public sealed class SwingBoxOrientationAttribute : AnnotationAttributeBase, org.checkerframework.checker.fenum.qual.SwingBoxOrientation
	{[EditorBrowsable(EditorBrowsableState.Never)]
public SwingBoxOrientationAttribute(object[] a) : this()
	{
		this.setDefinition(a);
	}

public SwingBoxOrientationAttribute() : base(ClassLiteral<SwingBoxOrientation>.Value)
	{
	}

	}
}
