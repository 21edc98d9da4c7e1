using System;
using ikvm.@internal;

namespace de.cyteren.com.rpc.annotation
{
	/// <summary>
	/// Gives a method of a remote interface a wire name other than its Java name.
	/// </summary>
	public interface RpcProcedure : global::java.lang.annotation.Annotation
	{
		string value();
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RpcProcedureAttribute : AnnotationAttributeBase, RpcProcedure
	{
		public RpcProcedureAttribute(object[] definition) : this()
		{
			this.setDefinition(definition);
		}

		public RpcProcedureAttribute(string value) : this()
		{
			this.setValue("value", value);
		}

		private RpcProcedureAttribute() : base(ClassLiteral<RpcProcedure>.Value)
		{
		}

		string RpcProcedure.value()
		{
			return this.getValue("value") as string ?? "";
		}
	}
}
