/*
 * Exposes the UIType annotation as a sealed .NET attribute that carries no element values.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.checker.guieffect.qual
{
	/// <summary>
	/// Restricted to type declarations (classes, structs, interfaces, enums and delegates). Member
	/// placements are rejected at compile time.
	/// </summary>
	[AttributeUsage(AttributeTargets.Delegate | AttributeTargets.Enum | AttributeTargets.Interface | AttributeTargets.Struct | AttributeTargets.Class), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.checker.guieffect.qual.UIType"})]
	public sealed class UITypeAttribute : AnnotationAttributeBase, org.checkerframework.checker.guieffect.qual.UIType
	{[EditorBrowsable(EditorBrowsableState.Never)]
public UITypeAttribute(object[] a) : this()
	{
		this.setDefinition(a);
	}

public UITypeAttribute() : base(ClassLiteral<UIType>.Value)
	{
	}

	}
}
