using System;
using ikvm.@internal;

namespace de.cyteren.com.rpc.annotation
{
	/// <summary>
	/// Names the auth token type a caller must present to call a remote object or method.
	/// </summary>
	public interface RpcAuthRequired : global::java.lang.annotation.Annotation
	{
		global::java.lang.Class value();
	}

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method)]
	public sealed class RpcAuthRequiredAttribute : AnnotationAttributeBase, RpcAuthRequired
	{
		public RpcAuthRequiredAttribute(object[] definition) : this()
		{
			this.setDefinition(definition);
		}

		public RpcAuthRequiredAttribute(Type value) : this()
		{
			this.setValue("value", global::ikvm.runtime.Util.getClassFromTypeHandle(value.TypeHandle));
		}

		private RpcAuthRequiredAttribute() : base(ClassLiteral<RpcAuthRequired>.Value)
		{
		}

		global::java.lang.Class RpcAuthRequired.value()
		{
			return (global::java.lang.Class)this.getValue("value");
		}
	}
}
