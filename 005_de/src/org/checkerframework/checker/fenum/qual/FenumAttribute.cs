/*
 * Exposes the Fenum annotation interface as a sealed .NET attribute that holds one string element
 * under the key "value".
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.checker.fenum.qual
{
	[AttributeUsage(default(AttributeTargets)), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.checker.fenum.qual.Fenum"})]
	public sealed class FenumAttribute : AnnotationAttributeBase, org.checkerframework.checker.fenum.qual.Fenum
	{

[EditorBrowsable(EditorBrowsableState.Never)]
    public FenumAttribute(object[] a) : this()
	{
		// This body runs after the chained this(), so the base already holds the Fenum class
		// literal when the definition array is applied.
		this.setDefinition(a);
	}

    private FenumAttribute() : base(ClassLiteral<Fenum>.Value)
	{
	}


// Stores the string under "value", the same key that the explicit value() implementation reads
// back with a cast to string.
[HideFromJava]public FenumAttribute(string value) : this()
	=> this.setValue("value", value);
	// Attribute methods

string org.checkerframework.checker.fenum.qual.Fenum.value()
        => (string) this.getValue("value");
	}
}
