/*
 * Exposes the PolyUI annotation, which has no elements, as a sealed .NET attribute.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.checker.guieffect.qual
{
	[AttributeUsage(default(AttributeTargets)), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.checker.guieffect.qual.PolyUI"})]
	public sealed class PolyUIAttribute : AnnotationAttributeBase, org.checkerframework.checker.guieffect.qual.PolyUI
	{[EditorBrowsable(EditorBrowsableState.Never)]
public PolyUIAttribute(object[] a) : this()
	{
		this.setDefinition(a);
	}

// Gives the base the PolyUI class literal. The object-array constructor chains here before it
// applies its definition.
public PolyUIAttribute() : base(ClassLiteral<PolyUI>.Value)
	{
	}

	}
}
