/*
 * Exposes the QualifierForLiterals annotation, allowed only on interface declarations, as a sealed
 * .NET attribute. It has two elements kept in the base by key: "value" for literal kinds and
 * "stringPatterns" for string arrays. Both the Java-facing interface methods and the .NET property
 * read those same keys.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.checkerframework.framework.qual
{
	[AttributeUsage(AttributeTargets.Interface), Modifiers(Modifiers.Final), Implements(new string[] {"org.checkerframework.framework.qual.QualifierForLiterals"})]
	public sealed class QualifierForLiteralsAttribute : AnnotationAttributeBase, org.checkerframework.framework.qual.QualifierForLiterals
	{
[EditorBrowsable(EditorBrowsableState.Never)]
    public QualifierForLiteralsAttribute(object[] a) : this()
	{
		// Runs after this() has bound the base to the QualifierForLiterals class literal, so the
		// definition array fills in that annotation.
		this.setDefinition(a);
	}

    // This constructor is public, unlike the parameterless constructors in the classes that take a
    // single value, so [QualifierForLiterals] with no arguments is valid and sets neither key.
    public QualifierForLiteralsAttribute() : base(ClassLiteral<QualifierForLiterals>.Value)
	{
	}

// Sets only "value". stringPatterns stays unset unless it is assigned through the property, for
// example as a named argument in the same attribute usage.
[HideFromJava]public QualifierForLiteralsAttribute(global::org.checkerframework.framework.qual.LiteralKind.__Enum[] value) : this()
	=> this.setValue("value", value);
	// Attribute methods

org.checkerframework.framework.qual.LiteralKind[] org.checkerframework.framework.qual.QualifierForLiterals.value()
	=> (org.checkerframework.framework.qual.LiteralKind[]) this.getValue("value");
	
// The Java-facing accessor reads the same "stringPatterns" key as the .NET property, so both views
// see one stored array.
string[] org.checkerframework.framework.qual.QualifierForLiterals.stringPatterns()
	=> (string[]) this.getValue("stringPatterns");
		
		// A public read-write string[] property can be set as a named argument, for example
		// [QualifierForLiterals(kinds, stringPatterns = new[] {"a"})], which combines literal
		// kinds with patterns.
		[HideFromJava]
		public string[] stringPatterns
		{
			[HideFromJava]
			get
            {
                return (string[]) this.getValue("stringPatterns");
            }
            [HideFromJava]
			set 
			{
				// Writes under the key that both the getter and the explicit stringPatterns()
				// method read, so an assignment here is visible through either path.
				this.setValue("stringPatterns", value);
			}
		}}
}
