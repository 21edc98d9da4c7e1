/*
 * Declares download operations: initializeDownload takes a string and a FileTransfer.HashMethod,
 * while continue, complete and cancel each take one string, with a separate result type per step.
 */
using System;

namespace de.cyteren.com.rpc.services.filetransfer.common {
    [de.cyteren.com.rpc.annotation.RpcValueTranslationAttribute(new object[] { (byte) 64, "Lde/cyteren/com/rpc/annotation/RpcValueTranslation;" })]
    public interface RpcFileDownload {
        InitializeDownloadResult initializeDownload(String str, FileTransfer.HashMethod fthm);
        ContinueDownloadResult continueDownload(String str);
        CompleteDownloadResult completeDownload(String str);
        void cancelDownload(String str);
    }
}
