using System;
using ikvm.@internal;

namespace de.cyteren.com.rpc.annotation
{
	/// <summary>
	/// Switches value translation of a remote interface or method on or off, and gives the
	/// protocol version of the RpcValue fields and whether files are transferred automatically.
	/// </summary>
	public interface RpcValueTranslation : global::java.lang.annotation.Annotation
	{
		bool value();

		int version();

		bool automaticFileTransfer();
	}

	[AttributeUsage(AttributeTargets.Interface | AttributeTargets.Method)]
	public sealed class RpcValueTranslationAttribute : AnnotationAttributeBase, RpcValueTranslation
	{
		public RpcValueTranslationAttribute(object[] definition) : this()
		{
			this.setDefinition(definition);
		}

		public RpcValueTranslationAttribute() : base(ClassLiteral<RpcValueTranslation>.Value)
		{
		}

		public int version
		{
			get { return ((RpcValueTranslation)this).version(); }
			set { this.setValue("version", value); }
		}

		public bool automaticFileTransfer
		{
			get { return ((RpcValueTranslation)this).automaticFileTransfer(); }
			set { this.setValue("automaticFileTransfer", value); }
		}

		bool RpcValueTranslation.value()
		{
			return !(this.getValue("value") is bool translate) || translate;
		}

		int RpcValueTranslation.version()
		{
			return this.getValue("version") is int version ? version : 0;
		}

		bool RpcValueTranslation.automaticFileTransfer()
		{
			return this.getValue("automaticFileTransfer") is bool automatic && automatic;
		}
	}
}
