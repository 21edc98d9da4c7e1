namespace de.cyteren.integration.uci.java.v22.values
{
	/// <summary>
	/// Java enum of the sort orders of list requests; the callers read the constants through the
	/// fields cym (ASCENDING) and cyn (DESCENDING).
	/// </summary>
	[global::System.Serializable]
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	public sealed class OrderDirection : global::java.lang.Enum
	{
		internal static readonly OrderDirection cym = new OrderDirection("ASCENDING", 0);

		internal static readonly OrderDirection cyn = new OrderDirection("DESCENDING", 1);

		private OrderDirection(string name, int ordinal) : base(name, ordinal)
		{
		}

		public static OrderDirection ASCENDING => cym;

		public static OrderDirection DESCENDING => cyn;

		public static OrderDirection[] values()
		{
			return new OrderDirection[] { cym, cyn };
		}

		public static OrderDirection valueOf(string name)
		{
			return (OrderDirection)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<OrderDirection>.Value, name);
		}
	}
}
