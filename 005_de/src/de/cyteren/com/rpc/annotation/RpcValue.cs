using System;
using ikvm.@internal;

namespace de.cyteren.com.rpc.annotation
{
	/// <summary>
	/// Marks a field that is exchanged in RPC calls. An empty value keeps the field name; the
	/// versions bound (inclusively) the protocol versions the field is exchanged in.
	/// </summary>
	public interface RpcValue : global::java.lang.annotation.Annotation
	{
		string value();

		RpcValueType rpcType();

		int minVersion();

		int maxVersion();
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RpcValueAttribute : AnnotationAttributeBase, RpcValue
	{
		public RpcValueAttribute(object[] definition) : this()
		{
			this.setDefinition(definition);
		}

		public RpcValueAttribute() : base(ClassLiteral<RpcValue>.Value)
		{
		}

		string RpcValue.value()
		{
			return this.getValue("value") as string ?? "";
		}

		RpcValueType RpcValue.rpcType()
		{
			object type = this.getValue("rpcType");
			return type as RpcValueType ?? RpcValueType.Automatic;
		}

		int RpcValue.minVersion()
		{
			return this.getValue("minVersion") is int version ? version : 0;
		}

		int RpcValue.maxVersion()
		{
			return this.getValue("maxVersion") is int version ? version : int.MaxValue;
		}
	}
}
