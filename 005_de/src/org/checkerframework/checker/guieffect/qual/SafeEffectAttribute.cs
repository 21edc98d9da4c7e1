/*
 * Exposes the SafeEffect annotation as a sealed .NET attribute that carries no element values.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.checker.guieffect.qual
{
	/// <summary>
	/// Permitted on methods, constructors and fields only, the same target set used by the other
	/// effect attributes in this namespace.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Field), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.checker.guieffect.qual.SafeEffect"})]
	public sealed class SafeEffectAttribute : AnnotationAttributeBase, org.checkerframework.checker.guieffect.qual.SafeEffect
	{[EditorBrowsable(EditorBrowsableState.Never)]
public SafeEffectAttribute(object[] a) : this()
	{
		this.setDefinition(a);
	}

public SafeEffectAttribute() : base(ClassLiteral<SafeEffect>.Value)
	{
	}

	}
}
