/*
 * Exposes the SafeType annotation as a sealed .NET attribute that carries no element values.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.checker.guieffect.qual
{
	/// <summary>
	/// Restricted to type declarations (classes, structs, interfaces, enums and delegates), the
	/// same targets that PolyUIType and UIType use.
	/// </summary>
	[AttributeUsage(AttributeTargets.Delegate | AttributeTargets.Enum | AttributeTargets.Interface | AttributeTargets.Struct | AttributeTargets.Class), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.checker.guieffect.qual.SafeType"})]
	public sealed class SafeTypeAttribute : AnnotationAttributeBase, org.checkerframework.checker.guieffect.qual.SafeType
	{[EditorBrowsable(EditorBrowsableState.Never)]
public SafeTypeAttribute(object[] a) : this()
	{
		this.setDefinition(a);
	}

public SafeTypeAttribute() : base(ClassLiteral<SafeType>.Value)
	{
	}

	}
}
