/*
 * Exposes the Pure annotation as a sealed .NET attribute that carries no element values.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.dataflow.qual
{
	/// <summary>
	/// Permitted only on methods and constructors, at most once each, because AllowMultiple keeps
	/// its default of false.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.dataflow.qual.Pure"})]
	public sealed class PureAttribute : AnnotationAttributeBase, org.checkerframework.dataflow.qual.Pure
	{[EditorBrowsable(EditorBrowsableState.Never)]
public PureAttribute(object[] a) : this()
	{
		this.setDefinition(a);
	}

public PureAttribute() : base(ClassLiteral<Pure>.Value)
	{
	}

	}
}
