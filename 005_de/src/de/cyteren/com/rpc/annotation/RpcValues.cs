using System;
using ikvm.@internal;

namespace de.cyteren.com.rpc.annotation
{
	/// <summary>
	/// Holds several RpcValue annotations for one field, one per range of protocol versions.
	/// </summary>
	public interface RpcValues : global::java.lang.annotation.Annotation
	{
		RpcValue[] value();
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RpcValuesAttribute : AnnotationAttributeBase, RpcValues
	{
		public RpcValuesAttribute(object[] definition) : base(ClassLiteral<RpcValues>.Value)
		{
			this.setDefinition(definition);
		}

		RpcValue[] RpcValues.value()
		{
			// The nested RpcValue annotations arrive as an array of their attribute objects.
			object[] values = (object[])this.getValue("value");
			RpcValue[] result = new RpcValue[values.Length];
			global::System.Array.Copy(values, result, values.Length);
			return result;
		}
	}
}
