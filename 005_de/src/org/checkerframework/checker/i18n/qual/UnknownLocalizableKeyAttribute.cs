/*
 * Exposes the UnknownLocalizableKey annotation, which has no elements, as a sealed .NET attribute.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.checker.i18n.qual
{
	[AttributeUsage(default(AttributeTargets)), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.checker.i18n.qual.UnknownLocalizableKey"})]
	public sealed class UnknownLocalizableKeyAttribute : AnnotationAttributeBase, org.checkerframework.checker.i18n.qual.UnknownLocalizableKey
	{[EditorBrowsable(EditorBrowsableState.Never)]
public UnknownLocalizableKeyAttribute(object[] a) : this()
	{
		// The chained this() has already bound the base to the UnknownLocalizableKey class
		// literal, so only the definition array is applied here.
		this.setDefinition(a);
	}

public UnknownLocalizableKeyAttribute() : base(ClassLiteral<UnknownLocalizableKey>.Value)
	{
	}

	}
}
