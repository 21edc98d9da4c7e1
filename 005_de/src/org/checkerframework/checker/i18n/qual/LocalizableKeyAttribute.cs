/*
 * Exposes the LocalizableKey annotation, which has no elements, as a sealed .NET attribute.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.checker.i18n.qual
{
	[AttributeUsage(default(AttributeTargets)), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.checker.i18n.qual.LocalizableKey"})]
	public sealed class LocalizableKeyAttribute : AnnotationAttributeBase, org.checkerframework.checker.i18n.qual.LocalizableKey
	{[EditorBrowsable(EditorBrowsableState.Never)]
public LocalizableKeyAttribute(object[] a) : this()
	{
		// The chained this() has already given the base the LocalizableKey class literal before
		// this call applies the definition array.
		this.setDefinition(a);
	}

public LocalizableKeyAttribute() : base(ClassLiteral<LocalizableKey>.Value)
	{
	}

	}
}
