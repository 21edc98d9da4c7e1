/*
 * Exposes the LocalizableKeyBottom annotation, which has no elements, as a sealed .NET attribute.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.checker.i18n.qual
{
	[AttributeUsage(default(AttributeTargets)), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.checker.i18n.qual.LocalizableKeyBottom"})]
	public sealed class LocalizableKeyBottomAttribute : AnnotationAttributeBase, org.checkerframework.checker.i18n.qual.LocalizableKeyBottom
	{[EditorBrowsable(EditorBrowsableState.Never)]
public LocalizableKeyBottomAttribute(object[] a) : this()
	{
		// Runs after this() has bound the base to the LocalizableKeyBottom class literal, so the
		// array fills in that annotation.
		this.setDefinition(a);
	}

public LocalizableKeyBottomAttribute() : base(ClassLiteral<LocalizableKeyBottom>.Value)
	{
	}

	}
}
