using System;
using ikvm.@internal;

namespace de.cyteren.com.rpc.annotation
{
	/// <summary>
	/// Names a remote interface; the name is the prefix of the wire names of its methods.
	/// </summary>
	public interface RpcInterface : global::java.lang.annotation.Annotation
	{
		string value();
	}

	[AttributeUsage(AttributeTargets.Interface)]
	public sealed class RpcInterfaceAttribute : AnnotationAttributeBase, RpcInterface
	{
		public RpcInterfaceAttribute(object[] definition) : this()
		{
			this.setDefinition(definition);
		}

		public RpcInterfaceAttribute(string value) : this()
		{
			this.setValue("value", value);
		}

		private RpcInterfaceAttribute() : base(ClassLiteral<RpcInterface>.Value)
		{
		}

		string RpcInterface.value()
		{
			return this.getValue("value") as string ?? "";
		}
	}
}
