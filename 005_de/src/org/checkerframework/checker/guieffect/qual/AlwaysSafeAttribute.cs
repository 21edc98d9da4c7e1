/*
 * Exposes the AlwaysSafe annotation, which has no elements, as a sealed .NET attribute.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.checker.guieffect.qual
{
	[AttributeUsage(default(AttributeTargets)), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.checker.guieffect.qual.AlwaysSafe"})]
	public sealed class AlwaysSafeAttribute : AnnotationAttributeBase, org.checkerframework.checker.guieffect.qual.AlwaysSafe
	{[EditorBrowsable(EditorBrowsableState.Never)]
public AlwaysSafeAttribute(object[] a) : this()
	{
		// Runs after this() has passed the AlwaysSafe class literal to the base, so the array
		// defines that annotation.
		this.setDefinition(a);
	}

public AlwaysSafeAttribute() : base(ClassLiteral<AlwaysSafe>.Value)
	{
	}

	}
}
