/*
 * Exposes the SwingCompassDirection annotation, which has no elements, as a sealed .NET attribute.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.checker.fenum.qual
{
	[AttributeUsage(default(AttributeTargets)), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.checker.fenum.qual.SwingCompassDirection"})]
	public sealed class SwingCompassDirectionAttribute : AnnotationAttributeBase, org.checkerframework.checker.fenum.qual.SwingCompassDirection
	{[EditorBrowsable(EditorBrowsableState.Never)]
public SwingCompassDirectionAttribute(object[] a) : this()
	{
		this.setDefinition(a);
	}

// Both constructors pass through here: code can call the parameterless form directly, and the
// object-array form chains to it before calling setDefinition.
public SwingCompassDirectionAttribute() : base(ClassLiteral<SwingCompassDirection>.Value)
	{
	}

	}
}
