/*
 * Exposes the UnknownLocalized annotation, which has no elements, as a sealed .NET attribute.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.checker.i18n.qual
{
	[AttributeUsage(default(AttributeTargets)), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.checker.i18n.qual.UnknownLocalized"})]
	public sealed class UnknownLocalizedAttribute : AnnotationAttributeBase, org.checkerframework.checker.i18n.qual.UnknownLocalized
	{[EditorBrowsable(EditorBrowsableState.Never)]
public UnknownLocalizedAttribute(object[] a) : this()
	{
		this.setDefinition(a);
	}

// Gives the base the UnknownLocalized class literal. The object-array constructor chains here
// first, then calls setDefinition.
public UnknownLocalizedAttribute() : base(ClassLiteral<UnknownLocalized>.Value)
	{
	}

	}
}
