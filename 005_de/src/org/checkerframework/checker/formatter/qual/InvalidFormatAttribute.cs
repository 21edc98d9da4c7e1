/*
 * Exposes the InvalidFormat annotation as a sealed .NET attribute with one string element kept
 * under the key "value".
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.checker.formatter.qual
{
	[AttributeUsage(default(AttributeTargets)), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.checker.formatter.qual.InvalidFormat"})]
	public sealed class InvalidFormatAttribute : AnnotationAttributeBase, org.checkerframework.checker.formatter.qual.InvalidFormat
	{
[EditorBrowsable(EditorBrowsableState.Never)]
    public InvalidFormatAttribute(object[] a) : this()
	{
		this.setDefinition(a);
	}

    // This constructor is private, so outside code builds the attribute from either a definition
    // array or a string value.
    private InvalidFormatAttribute() : base(ClassLiteral<InvalidFormat>.Value)
	{
	}


// Stores the string under "value". value() reads that key back with a string cast, which throws if
// something other than a string or null is stored there.
[HideFromJava]public InvalidFormatAttribute(string value) : this()
	=> this.setValue("value", value);
	// Attribute methods

string org.checkerframework.checker.formatter.qual.InvalidFormat.value()
	=> (string) this.getValue("value");
	}
}
