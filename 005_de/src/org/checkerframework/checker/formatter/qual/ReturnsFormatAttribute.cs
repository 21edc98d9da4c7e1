/*
 * Exposes the ReturnsFormat annotation as a sealed .NET attribute that carries no element values.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.checker.formatter.qual
{
	/// <summary>
	/// AttributeUsage allows only method declarations as targets, so applying this attribute to
	/// anything else is a compile-time error.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.checker.formatter.qual.ReturnsFormat"})]
	public sealed class ReturnsFormatAttribute : AnnotationAttributeBase, org.checkerframework.checker.formatter.qual.ReturnsFormat
	{[EditorBrowsable(EditorBrowsableState.Never)]
public ReturnsFormatAttribute(object[] a) : this()
	{
		this.setDefinition(a);
	}

public ReturnsFormatAttribute() : base(ClassLiteral<ReturnsFormat>.Value)
	{
	}

	}
}
