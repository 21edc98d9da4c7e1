/*
 * Exposes the Format annotation as a sealed .NET attribute whose "value" element is an array of
 * conversion categories, stored in and read from the base by key.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.checker.formatter.qual
{
	[AttributeUsage(default(AttributeTargets)), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.checker.formatter.qual.Format"})]
	public sealed class FormatAttribute : AnnotationAttributeBase, org.checkerframework.checker.formatter.qual.Format
	{
[EditorBrowsable(EditorBrowsableState.Never)]
    public FormatAttribute(object[] a) : this()
	{
		// Runs after this() has bound the base to the Format class literal.
		this.setDefinition(a);
	}

    // This constructor is private, so outside code must supply either a definition array or a
    // category array to build the attribute.
    private FormatAttribute() : base(ClassLiteral<Format>.Value)
	{
	}

// Stores the given __Enum array under "value". The explicit value() implementation reads that same
// key and casts it to ConversionCategory[].
[HideFromJava]public FormatAttribute(global::org.checkerframework.checker.formatter.qual.ConversionCategory.__Enum[] value) : this()
	=> this.setValue("value", value);
	// Attribute methods

org.checkerframework.checker.formatter.qual.ConversionCategory[] org.checkerframework.checker.formatter.qual.Format.value()
        => (org.checkerframework.checker.formatter.qual.ConversionCategory[]) this.getValue("value");
	}
}
