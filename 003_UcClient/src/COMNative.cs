/*
 * P/Invoke declarations and HRESULT constants from ole32 for hosting a COM class factory in this
 * process: setting process-wide COM security, registering and revoking a factory object, and
 * resuming activation.
 */
using System;
using System.Runtime.InteropServices;

class COMNative {

    public const string GuidIClassFactory = "00000001-0000-0000-C000-000000000046";
    public const string GuidIUnknown = "00000000-0000-0000-C000-000000000046";
    /// <summary>
    /// HRESULT a class factory returns from CreateInstance when a non-null outer unknown asks for
    /// aggregation.
    /// </summary>
    public const int CLASS_E_NOAGGREGATION = unchecked((int)0x80040110);
    public const int E_NOINTERFACE = unchecked((int)0x80004002);

    /// <summary>
    /// COM allows this only once per process and before any interface is marshalled; later calls
    /// fail with an error HRESULT.
    /// </summary>
    [DllImport("ole32.dll")]
    public static extern int CoInitializeSecurity(
        IntPtr securityDescriptor,
        int cAuthSvc,
        IntPtr asAuthSvc,
        IntPtr pReserved1,
        RPC_C_AUTHN_LEVEL level,
        RPC_C_IMP_LEVEL impers,
        IntPtr pAuthList,
        EOLE_AUTHENTICATION_CAPABILITIES dwCapabilities,
        IntPtr pReserved3);

    /// <summary>
    /// The cookie written to lpdwRegister is the value CoRevokeClassObject needs to remove this
    /// registration.
    /// </summary>
    [DllImport("ole32.dll")]
    public static extern int CoRegisterClassObject(
        ref Guid rclsid,
        [MarshalAs(UnmanagedType.Interface)]IClassFactory pUnk,
        CLSCTX dwClsContext,
        REGCLS flags,
        out int lpdwRegister);

    [DllImport("ole32.dll")]
    public static extern uint CoRevokeClassObject(int dwRegister);

    /// <summary>
    /// Classes registered with REGCLS_SUSPENDED get no activation requests until this is called.
    /// </summary>
    [DllImport("ole32.dll")]
    public static extern int CoResumeClassObjects();
}
