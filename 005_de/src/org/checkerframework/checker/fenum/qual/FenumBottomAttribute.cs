/*
 * Exposes the FenumBottom annotation, which has no elements, as a sealed .NET attribute tied to
 * its class literal.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.checker.fenum.qual
{
	[AttributeUsage(default(AttributeTargets)), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.checker.fenum.qual.FenumBottom"})]
	public sealed class FenumBottomAttribute : AnnotationAttributeBase, org.checkerframework.checker.fenum.qual.FenumBottom
	{[EditorBrowsable(EditorBrowsableState.Never)]
public FenumBottomAttribute(object[] a) : this()
	{
		// The chained constructor has already passed the class literal to the base, so only the
		// definition array is left to apply.
		this.setDefinition(a);
	}

public FenumBottomAttribute() : base(ClassLiteral<FenumBottom>.Value)
	{
	}

	}
}
