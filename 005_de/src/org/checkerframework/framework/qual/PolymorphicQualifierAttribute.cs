/*
 * Exposes the PolymorphicQualifier annotation, allowed only on interface declarations, as a sealed
 * .NET attribute with one element under the key "value".
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.framework.qual
{
	[AttributeUsage(AttributeTargets.Interface), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.framework.qual.PolymorphicQualifier"})]
	public sealed class PolymorphicQualifierAttribute : AnnotationAttributeBase, org.checkerframework.framework.qual.PolymorphicQualifier
	{[EditorBrowsable(EditorBrowsableState.Never)]
public PolymorphicQualifierAttribute(object[] a) : this()
	{
		// Runs after this() has bound the base to the PolymorphicQualifier class literal.
		this.setDefinition(a);
	}

public PolymorphicQualifierAttribute() : base(ClassLiteral<PolymorphicQualifier>.Value)
	{
	}


// Stores the .NET Type under "value". The explicit value() implementation below reads that same
// key and casts it to java.lang.Class.
[HideFromJava]public PolymorphicQualifierAttribute(Type value) : this()
	=> this.setValue("value", value);
	// Attribute methods

java.lang.Class org.checkerframework.framework.qual.PolymorphicQualifier.value()
		{
			// Because this is an explicit interface implementation, it can be called only through
			// a PolymorphicQualifier reference, not on the attribute type itself.
			return (java.lang.Class)this.getValue("value");
		}}
}
