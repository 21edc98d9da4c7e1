/*
 * Exposes the PolyFenum annotation, which has no elements, as a sealed .NET attribute.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.checker.fenum.qual
{
	[AttributeUsage(default(AttributeTargets)), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.checker.fenum.qual.PolyFenum"})]
	public sealed class PolyFenumAttribute : AnnotationAttributeBase, org.checkerframework.checker.fenum.qual.PolyFenum
	{[EditorBrowsable(EditorBrowsableState.Never)]
public PolyFenumAttribute(object[] a) : this()
	{
		// Forwards the raw definition array after this() has given the base the PolyFenum class
		// literal.
		this.setDefinition(a);
	}

public PolyFenumAttribute() : base(ClassLiteral<PolyFenum>.Value)
	{
	}

	}
}
