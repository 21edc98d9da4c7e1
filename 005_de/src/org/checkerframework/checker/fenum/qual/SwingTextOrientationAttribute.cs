/*
 * Exposes the SwingTextOrientation annotation, which has no elements, as a sealed .NET attribute.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.checker.fenum.qual
{
	[AttributeUsage(default(AttributeTargets)), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.checker.fenum.qual.SwingTextOrientation"})]
	public sealed class SwingTextOrientationAttribute : AnnotationAttributeBase, org.checkerframework.checker.fenum.qual.SwingTextOrientation
	{[EditorBrowsable(EditorBrowsableState.Never)]
public SwingTextOrientationAttribute(object[] a) : this()
	{
		this.setDefinition(a);
	}

// Gives the base the SwingTextOrientation class literal. The object-array constructor chains here
// before it applies its definition.
public SwingTextOrientationAttribute() : base(ClassLiteral<SwingTextOrientation>.Value)
	{
	}

	}
}
