// Stand-in for IKVM.Runtime's IKVM.Attributes: the metadata attributes IKVM puts on Java classes compiled to .NET.
using System;

namespace IKVM.Attributes
{
    [Flags]
    public enum Modifiers : ushort
    {
        Public = 0x0001,
        Private = 0x0002,
        Protected = 0x0004,
        Static = 0x0008,
        Final = 0x0010,
        Super = 0x0020,
        Synchronized = 0x0020,
        Volatile = 0x0040,
        Bridge = 0x0040,
        Transient = 0x0080,
        VarArgs = 0x0080,
        Native = 0x0100,
        Interface = 0x0200,
        Abstract = 0x0400,
        Strictfp = 0x0800,
        Synthetic = 0x1000,
        Annotation = 0x2000,
        Enum = 0x4000,
    }

    [Flags]
    public enum HideFromJavaFlags
    {
        All = -1,
        None = 0,
        Code = 1,
        Reflection = 2,
        StackWalk = 4,
        StackTrace = 8,
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class ModifiersAttribute : Attribute
    {
        public ModifiersAttribute(Modifiers modifiers) { Modifiers = modifiers; }
        public ModifiersAttribute(Modifiers modifiers, bool isEnum) { Modifiers = modifiers; IsEnum = isEnum; }
        public Modifiers Modifiers { get; }
        public bool IsEnum { get; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class LineNumberTableAttribute : Attribute
    {
        public LineNumberTableAttribute(byte[] table) { Table = table; }
        public LineNumberTableAttribute(ushort lineNumber) { LineNumber = lineNumber; }
        public byte[] Table { get; }
        public ushort LineNumber { get; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class HideFromJavaAttribute : Attribute
    {
        public HideFromJavaAttribute() { Flags = HideFromJavaFlags.All; }
        public HideFromJavaAttribute(HideFromJavaFlags flags) { Flags = flags; }
        public HideFromJavaFlags Flags { get; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class SignatureAttribute : Attribute
    {
        public SignatureAttribute(string signature) { Signature = signature; }
        public string Signature { get; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class ThrowsAttribute : Attribute
    {
        public ThrowsAttribute(params string[] classes) { Classes = classes; }
        public ThrowsAttribute(params Type[] types) { Types = types; }
        public string[] Classes { get; }
        public Type[] Types { get; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class ImplementsAttribute : Attribute
    {
        public ImplementsAttribute(string[] interfaces) { Interfaces = interfaces; }
        public string[] Interfaces { get; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class InnerClassAttribute : Attribute
    {
        public InnerClassAttribute(string innerClassName, Modifiers modifiers) { InnerClassName = innerClassName; Modifiers = modifiers; }
        public string InnerClassName { get; }
        public Modifiers Modifiers { get; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class EnclosingMethodAttribute : Attribute
    {
        public EnclosingMethodAttribute(string className, string methodName, string signature)
        {
            ClassName = className; MethodName = methodName; Signature = signature;
        }
        public string ClassName { get; }
        public string MethodName { get; }
        public string Signature { get; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class SourceFileAttribute : Attribute
    {
        public SourceFileAttribute(string file) { File = file; }
        public string File { get; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class RemappedClassAttribute : Attribute
    {
        public RemappedClassAttribute(string name, Type remappedType) { Name = name; RemappedType = remappedType; }
        public string Name { get; }
        public Type RemappedType { get; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class RemappedInterfaceMethodAttribute : Attribute
    {
        public RemappedInterfaceMethodAttribute(string name, string mappedTo, string[] throws) { Name = name; MappedTo = mappedTo; Throws = throws; }
        public string Name { get; }
        public string MappedTo { get; }
        public string[] Throws { get; }
    }
}
