using System;
using ikvm.@internal;

namespace de.cyteren.com.rpc.annotation
{
	/// <summary>
	/// Time in milliseconds a caller waits for the answer of a remote method.
	/// </summary>
	public interface RpcTimeout : global::java.lang.annotation.Annotation
	{
		long value();
	}

	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Interface)]
	public sealed class RpcTimeoutAttribute : AnnotationAttributeBase, RpcTimeout
	{
		public RpcTimeoutAttribute(object[] definition) : this()
		{
			this.setDefinition(definition);
		}

		public RpcTimeoutAttribute(long value) : this()
		{
			this.setValue("value", value);
		}

		private RpcTimeoutAttribute() : base(ClassLiteral<RpcTimeout>.Value)
		{
		}

		long RpcTimeout.value()
		{
			return Convert.ToInt64(this.getValue("value"));
		}
	}
}
