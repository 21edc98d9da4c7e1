using System;
using ikvm.@internal;

namespace de.cyteren.com.rpc.annotation
{
	/// <summary>
	/// Marks a remote method whose call is sent without waiting for its completion.
	/// </summary>
	public interface RpcAsynchronous : global::java.lang.annotation.Annotation
	{
	}

	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Interface)]
	public sealed class RpcAsynchronousAttribute : AnnotationAttributeBase, RpcAsynchronous
	{
		public RpcAsynchronousAttribute(object[] definition) : this()
		{
			this.setDefinition(definition);
		}

		public RpcAsynchronousAttribute() : base(ClassLiteral<RpcAsynchronous>.Value)
		{
		}
	}
}
