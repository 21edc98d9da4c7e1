/*
 * Writes and removes the HKEY_CLASSES_ROOT entries that make a CLR class activate as an
 * out-of-process COM server. Registration drops any InprocServer32 entry, points LocalServer32 at
 * the assembly containing this code, and links the class to an AppID. The AppID key, naming a
 * Windows service as its LocalService, is written only when a service name is given.
 * Unregistration deletes both the class and AppID trees.
 */
using System;
using Microsoft.Win32;

class COMHelper {

    public static void RegasmRegisterLocalService(Type t, Guid appId, string serviceName)   {
        GuardNullType(t, "t");
        GuardAppID(appId);

        using (RegistryKey key = Registry.ClassesRoot.CreateSubKey("CLSID\\" + t.GUID.ToString("B"))) {
            // Passing false means no exception when InprocServer32 is absent; removing it leaves
            // LocalServer32 as the only server entry for the class.
            key.DeleteSubKeyTree("InprocServer32", false);
            using (RegistryKey subKey = key.CreateSubKey("LocalServer32")) {
                subKey.SetValue("", System.Reflection.Assembly.GetExecutingAssembly().Location, RegistryValueKind.String);
            }
            key.SetValue("AppID", appId.ToString("B"), RegistryValueKind.String);
        }

        // A null or empty service name still leaves the CLSID entries in place; only the AppID key
        // is skipped.
        if (String.IsNullOrEmpty(serviceName)) {
            return;
        }

        GuardServiceName(serviceName);

        using (RegistryKey key = Registry.ClassesRoot.CreateSubKey("AppID\\" + appId.ToString("B"))) {
            key.SetValue("", serviceName, RegistryValueKind.String);
            key.SetValue("LocalService", serviceName, RegistryValueKind.String);
        }
    }

    public static void RegasmUnregisterLocalService(Type t, Guid appId) {
        GuardNullType(t, "t");
        GuardAppID(appId);

        // This DeleteSubKeyTree overload throws if the key is missing, so unregistering twice, or
        // after registering without a service name (no AppID key), raises an ArgumentException.
        Registry.ClassesRoot.DeleteSubKeyTree("CLSID\\" + t.GUID.ToString("B"));
        Registry.ClassesRoot.DeleteSubKeyTree("AppID\\" + appId.ToString("B"));
    }

    static void GuardNullType(Type t, string param)  {
        if (t == null) {
            throw new ArgumentException("The CLR type must be specified.", param);
        }
    }

    static void GuardAppID(Guid appId) {
    }

    static void GuardServiceName(string serviceName) {
        if (String.IsNullOrEmpty(serviceName)) {
            throw new ArgumentException("Service name must be valid.");
        }
    }
}
