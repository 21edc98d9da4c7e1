/*
 * Exposes the FenumUnqualified annotation interface as a sealed .NET attribute with no elements of
 * its own.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.checker.fenum.qual
{
	[AttributeUsage(default(AttributeTargets)), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.checker.fenum.qual.FenumUnqualified"})]
	public sealed class FenumUnqualifiedAttribute : AnnotationAttributeBase, org.checkerframework.checker.fenum.qual.FenumUnqualified
	{[EditorBrowsable(EditorBrowsableState.Never)]
public FenumUnqualifiedAttribute(object[] a) : this()
	{
		// Runs only after this() has bound the base to the FenumUnqualified class literal, so the
		// definition applies to that annotation type.
		this.setDefinition(a);
	}

public FenumUnqualifiedAttribute() : base(ClassLiteral<FenumUnqualified>.Value)
	{
	}

	}
}
