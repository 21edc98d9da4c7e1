/*
 * Declares the UciService annotation with its single value, plus the attribute that places it on
 * interfaces and reads it back as that annotation.
 */
using System;
using ikvm.@internal;

namespace de.cyteren.integration.uci.java.v22
{
	/// <summary>
	/// Names the UCI service a request or events interface belongs to.
	/// </summary>
	public interface UciService : global::java.lang.annotation.Annotation
	{
		string value();
	}

	[AttributeUsage(AttributeTargets.Interface)]
	public sealed class UciServiceAttribute : AnnotationAttributeBase, UciService
	{
		public UciServiceAttribute(object[] definition) : this()
		{
			this.setDefinition(definition);
		}

		public UciServiceAttribute(string value) : this()
		{
			this.setValue("value", value);
		}

		private UciServiceAttribute() : base(ClassLiteral<UciService>.Value)
		{
		}

		string UciService.value()
		{
			// An attribute created without a value reads as an empty string, not null.
			return this.getValue("value") as string ?? "";
		}
	}
}
