/*
 * Exposes the FenumTop annotation, which has no elements, as a sealed .NET attribute.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.checker.fenum.qual
{
	[AttributeUsage(default(AttributeTargets)), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.checker.fenum.qual.FenumTop"})]
	public sealed class FenumTopAttribute : AnnotationAttributeBase, org.checkerframework.checker.fenum.qual.FenumTop
	{[EditorBrowsable(EditorBrowsableState.Never)]
public FenumTopAttribute(object[] a) : this()
	{
		this.setDefinition(a);
	}

// Binds the base to the FenumTop class literal. The object-array constructor chains here before it
// applies its definition.
public FenumTopAttribute() : base(ClassLiteral<FenumTop>.Value)
	{
	}

	}
}
