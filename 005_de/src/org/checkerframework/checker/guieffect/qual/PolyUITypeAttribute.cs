/*
 * Exposes the PolyUIType annotation as a sealed .NET attribute that carries no element values.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.checker.guieffect.qual
{
	/// <summary>
	/// Restricted to type declarations (classes, structs, interfaces, enums and delegates). Placing
	/// it on members is a compile-time error.
	/// </summary>
	[AttributeUsage(AttributeTargets.Delegate | AttributeTargets.Enum | AttributeTargets.Interface | AttributeTargets.Struct | AttributeTargets.Class), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.checker.guieffect.qual.PolyUIType"})]
	public sealed class PolyUITypeAttribute : AnnotationAttributeBase, org.checkerframework.checker.guieffect.qual.PolyUIType
	{[EditorBrowsable(EditorBrowsableState.Never)]
public PolyUITypeAttribute(object[] a) : this()
	{
		this.setDefinition(a);
	}

public PolyUITypeAttribute() : base(ClassLiteral<PolyUIType>.Value)
	{
	}

	}
}
