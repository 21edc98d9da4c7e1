/*
 * Exposes the UIEffect annotation as a sealed .NET attribute that carries no element values.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.checker.guieffect.qual
{
	/// <summary>
	/// Permitted only on methods, constructors and fields. A single use per member, since
	/// AllowMultiple keeps its default.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Field), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.checker.guieffect.qual.UIEffect"})]
	public sealed class UIEffectAttribute : AnnotationAttributeBase, org.checkerframework.checker.guieffect.qual.UIEffect
	{[EditorBrowsable(EditorBrowsableState.Never)]
public UIEffectAttribute(object[] a) : this()
	{
		this.setDefinition(a);
	}

public UIEffectAttribute() : base(ClassLiteral<UIEffect>.Value)
	{
	}

	}
}
