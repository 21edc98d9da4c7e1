/*
 * Exposes the FormatMethod annotation as a sealed .NET attribute that carries no element values.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.checker.formatter.qual
{
	/// <summary>
	/// AttributeUsage limits this attribute to methods and constructors, and because AllowMultiple
	/// keeps its default of false, it can appear only once on each member.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.checker.formatter.qual.FormatMethod"})]
	public sealed class FormatMethodAttribute : AnnotationAttributeBase, org.checkerframework.checker.formatter.qual.FormatMethod
	{[EditorBrowsable(EditorBrowsableState.Never)]
public FormatMethodAttribute(object[] a) : this()
	{
		this.setDefinition(a);
	}

public FormatMethodAttribute() : base(ClassLiteral<FormatMethod>.Value)
	{
	}

	}
}
