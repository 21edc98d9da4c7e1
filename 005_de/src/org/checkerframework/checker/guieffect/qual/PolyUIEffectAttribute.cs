/*
 * Exposes the PolyUIEffect annotation as a sealed .NET attribute that carries no element values.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.checker.guieffect.qual
{
	/// <summary>
	/// The target mask allows methods, constructors and fields only. Any other placement fails at
	/// compile time.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Field), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.checker.guieffect.qual.PolyUIEffect"})]
	public sealed class PolyUIEffectAttribute : AnnotationAttributeBase, org.checkerframework.checker.guieffect.qual.PolyUIEffect
	{[EditorBrowsable(EditorBrowsableState.Never)]
public PolyUIEffectAttribute(object[] a) : this()
	{
		this.setDefinition(a);
	}

public PolyUIEffectAttribute() : base(ClassLiteral<PolyUIEffect>.Value)
	{
	}

	}
}
