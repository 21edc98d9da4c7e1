/*
 * Exposes the UI annotation, which has no elements, as a sealed .NET attribute.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.checker.guieffect.qual
{
	[AttributeUsage(default(AttributeTargets)), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.checker.guieffect.qual.UI"})]
	public sealed class UIAttribute : AnnotationAttributeBase, org.checkerframework.checker.guieffect.qual.UI
	{[EditorBrowsable(EditorBrowsableState.Never)]
public UIAttribute(object[] a) : this()
	{
		// Applies the definition once this() has tied the base to the UI class literal.
		this.setDefinition(a);
	}

public UIAttribute() : base(ClassLiteral<UI>.Value)
	{
	}

	}
}
