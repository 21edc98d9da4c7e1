using System;
using ikvm.@internal;

namespace de.cyteren.com.rpc.annotation
{
	/// <summary>
	/// Marks a class whose RpcValue fields are exchanged as an XML-RPC struct.
	/// </summary>
	public interface RpcValueObject : global::java.lang.annotation.Annotation
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class RpcValueObjectAttribute : AnnotationAttributeBase, RpcValueObject
	{
		public RpcValueObjectAttribute(object[] definition) : this()
		{
			this.setDefinition(definition);
		}

		public RpcValueObjectAttribute() : base(ClassLiteral<RpcValueObject>.Value)
		{
		}
	}
}
