/*
 * Exposes the UnknownFormat annotation, which has no elements, as a sealed .NET attribute.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.checker.formatter.qual
{
	[AttributeUsage(default(AttributeTargets)), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.checker.formatter.qual.UnknownFormat"})]
	public sealed class UnknownFormatAttribute : AnnotationAttributeBase, org.checkerframework.checker.formatter.qual.UnknownFormat
	{[EditorBrowsable(EditorBrowsableState.Never)]
public UnknownFormatAttribute(object[] a) : this()
	{
		// The chained this() has already bound the base to the UnknownFormat class literal before
		// the definition array is applied here.
		this.setDefinition(a);
	}

public UnknownFormatAttribute() : base(ClassLiteral<UnknownFormat>.Value)
	{
	}

	}
}
