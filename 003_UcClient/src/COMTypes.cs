using System;
using System.Runtime.InteropServices;

/// <summary>The COM class factory interface the client registers with CoRegisterClassObject.</summary>
[ComImport]
[Guid(COMNative.GuidIClassFactory)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IClassFactory
{
    [PreserveSig]
    int CreateInstance(IntPtr pUnkOuter, ref Guid riid, out IntPtr ppvObject);

    [PreserveSig]
    int LockServer(bool fLock);
}

/// <summary>Execution contexts of a COM class object (CoRegisterClassObject).</summary>
[Flags]
public enum CLSCTX : uint
{
    LOCAL_SERVER = 0x4
}

/// <summary>How a registered COM class object may be connected to.</summary>
[Flags]
public enum REGCLS : uint
{
    MULTIPLEUSE = 1,
    SUSPENDED = 4
}

/// <summary>Parameter types of CoInitializeSecurity.</summary>
public enum RPC_C_AUTHN_LEVEL : uint
{
}

public enum RPC_C_IMP_LEVEL : uint
{
}

[Flags]
public enum EOLE_AUTHENTICATION_CAPABILITIES : uint
{
}
