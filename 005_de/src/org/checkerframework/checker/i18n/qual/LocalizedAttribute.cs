/*
 * Exposes the Localized annotation, which has no elements, as a sealed .NET attribute.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.checker.i18n.qual
{
	[AttributeUsage(default(AttributeTargets)), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.checker.i18n.qual.Localized"})]
	public sealed class LocalizedAttribute : AnnotationAttributeBase, org.checkerframework.checker.i18n.qual.Localized
	{[EditorBrowsable(EditorBrowsableState.Never)]
public LocalizedAttribute(object[] a) : this()
	{
		this.setDefinition(a);
	}

// Passes the Localized class literal to the base. The object-array constructor calls this before
// applying its definition.
public LocalizedAttribute() : base(ClassLiteral<Localized>.Value)
	{
	}

	}
}
