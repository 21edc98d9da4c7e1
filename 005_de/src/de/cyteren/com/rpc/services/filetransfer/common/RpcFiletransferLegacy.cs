/*
 * Declares a transfer interface marked obsolete for .NET and deprecated for Java.
 * initializeTransfer takes five strings and returns one, sendBlock takes a string, an int and two
 * byte arrays, and finishTransfer takes a string and one byte array; each may throw RpcException.
 */
using System;

namespace de.cyteren.com.rpc.services.filetransfer.common {
    [System.Obsolete]
    [java.lang.DeprecatedAttribute(new object[] { (byte) 64, "Ljava/lang/Deprecated;" })]
    public interface RpcFiletransferLegacy {
        [IKVM.Attributes.ThrowsAttribute(new string[] { "de.cyteren.com.rpc.RpcException" })]
        String initializeTransfer(String str1, String str2, String str3, String str4, String str5);
        [IKVM.Attributes.ThrowsAttribute(new string[] { "de.cyteren.com.rpc.RpcException" })]
        bool sendBlock(String str, int i, byte[] barr1, byte[] barr2);
        [IKVM.Attributes.ThrowsAttribute(new string[] { "de.cyteren.com.rpc.RpcException" })]
        bool finishTransfer(String str, byte[] barr);
    }
}
