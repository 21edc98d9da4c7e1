/*
 * Maps the Java UpperBoundFor meta-annotation, limited to interfaces, onto a .NET attribute with
 * two array elements, "typeKinds" and "types". C# code sets them through write-only named
 * properties, each storing its array under a key, and the explicit interface methods read those
 * same keys back with casts to the Java array types.
 */
#pragma warning disable 1591
namespace org.checkerframework.framework.qual
{
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
	[global::IKVM.Attributes.Implements(new string[] {
		"org.checkerframework.framework.qual.UpperBoundFor"})]
	[System.AttributeUsage(System.AttributeTargets.Interface)]
	public sealed class UpperBoundForAttribute : global::ikvm.@internal.AnnotationAttributeBase, global::org.checkerframework.framework.qual.UpperBoundFor
	{
		// Write-only so it can serve as a named attribute argument; there is no C# getter, and
		// Java callers read the value through typeKinds().
		[global::IKVM.Attributes.HideFromJava]
		public global::javax.lang.model.type.TypeKind.__Enum[] typeKinds
		{
			[global::IKVM.Attributes.HideFromJava]
			set
			{
				setValue("typeKinds", value);
			}
			
		}
		
		[global::IKVM.Attributes.HideFromJava]
		public global::System.Type[] types
		{
			[global::IKVM.Attributes.HideFromJava]
			set
			{
				setValue("types", value);
			}
			
		}
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public UpperBoundForAttribute(object[] a)
			: this()
		{
			setDefinition(a);
		}

		public UpperBoundForAttribute()
			: base(global::ikvm.@internal.ClassLiteral<global::org.checkerframework.framework.qual.UpperBoundFor>.Value)
		{
		}

		global::javax.lang.model.type.TypeKind[] org.checkerframework.framework.qual.UpperBoundFor.typeKinds()
		{
			return (global::javax.lang.model.type.TypeKind[])getValue("typeKinds");
		}

		global::java.lang.Class[] org.checkerframework.framework.qual.UpperBoundFor.types()
		{
			return (global::java.lang.Class[])getValue("types");
		}

	}

}
#pragma warning restore 1591
