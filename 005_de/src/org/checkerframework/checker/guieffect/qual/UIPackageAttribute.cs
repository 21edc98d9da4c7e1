/*
 * Exposes the UIPackage annotation as a sealed .NET attribute that carries no element values.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.checker.guieffect.qual
{
	/// <summary>
	/// AttributeUsage allows only interface declarations as targets.
	/// </summary>
	[AttributeUsage(AttributeTargets.Interface), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.checker.guieffect.qual.UIPackage"})]
	public sealed class UIPackageAttribute : AnnotationAttributeBase, org.checkerframework.checker.guieffect.qual.UIPackage
	{[EditorBrowsable(EditorBrowsableState.Never)]
public UIPackageAttribute(object[] a) : this()
	{
		this.setDefinition(a);
	}

public UIPackageAttribute() : base(ClassLiteral<UIPackage>.Value)
	{
	}

	}
}
