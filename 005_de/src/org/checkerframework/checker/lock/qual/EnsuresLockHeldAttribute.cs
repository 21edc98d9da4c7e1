/*
 * Carries the Java EnsuresLockHeld annotation, limited to methods and constructors, with one
 * string-array element stored under the key "value". The typed constructor writes that key and the
 * explicit interface method reads it back, so both must use the same name.
 */
#pragma warning disable 1591
namespace org.checkerframework.checker.@lock.qual
{
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
	[global::IKVM.Attributes.Implements(new string[] {
		"org.checkerframework.checker.lock.qual.EnsuresLockHeld"})]
	[System.AttributeUsage(System.AttributeTargets.Constructor | System.AttributeTargets.Method)]
	public sealed class EnsuresLockHeldAttribute : global::ikvm.@internal.AnnotationAttributeBase, global::org.checkerframework.checker.@lock.qual.EnsuresLockHeld
	{
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public EnsuresLockHeldAttribute(object[] a)
			: this()
		{
			setDefinition(a);
		}

		// Private so that a C# use must go through a constructor that supplies the element.
		private EnsuresLockHeldAttribute()
			: base(global::ikvm.@internal.ClassLiteral<global::org.checkerframework.checker.@lock.qual.EnsuresLockHeld>.Value)
		{
		}

		[global::IKVM.Attributes.HideFromJava]
		public EnsuresLockHeldAttribute(string[] value)
			: this()
		{
			setValue("value", (object)value);
		}

		string[] org.checkerframework.checker.@lock.qual.EnsuresLockHeld.value()
		{
			return (string[])getValue("value");
		}
	}
}
#pragma warning restore 1591
