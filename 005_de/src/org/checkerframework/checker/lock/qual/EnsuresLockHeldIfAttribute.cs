/*
 * Holds the Java EnsuresLockHeldIf annotation for methods and constructors, with two elements: a
 * string array under "expression" and a boolean under "result". Each is written by the typed
 * constructor and read by the matching explicit interface method through the base class's keyed
 * storage.
 */
#pragma warning disable 1591
namespace org.checkerframework.checker.@lock.qual
{
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
	[global::IKVM.Attributes.Implements(new string[] {
		"org.checkerframework.checker.lock.qual.EnsuresLockHeldIf"})]
	[System.AttributeUsage(System.AttributeTargets.Constructor | System.AttributeTargets.Method)]
	public sealed class EnsuresLockHeldIfAttribute : global::ikvm.@internal.AnnotationAttributeBase, global::org.checkerframework.checker.@lock.qual.EnsuresLockHeldIf
	{
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public EnsuresLockHeldIfAttribute(object[] a)
			: this()
		{
			setDefinition(a);
		}

		private EnsuresLockHeldIfAttribute()
			: base(global::ikvm.@internal.ClassLiteral<global::org.checkerframework.checker.@lock.qual.EnsuresLockHeldIf>.Value)
		{
		}

		[global::IKVM.Attributes.HideFromJava]
		public EnsuresLockHeldIfAttribute(string[] expression, bool result)
			: this()
		{
			setValue("expression", (object)expression);
			// The bool is boxed here and read back by getBooleanValue in result(); the key strings
			// on both sides must match exactly.
			setValue("result", (object)result);
		}

		string[] org.checkerframework.checker.@lock.qual.EnsuresLockHeldIf.expression()
		{
			return (string[])getValue("expression");
		}

		bool org.checkerframework.checker.@lock.qual.EnsuresLockHeldIf.result()
		{
			return getBooleanValue("result");
		}
	}
}
#pragma warning restore 1591
