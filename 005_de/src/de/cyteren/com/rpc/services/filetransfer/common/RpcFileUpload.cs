/*
 * Declares upload operations: initializeUpload takes a FileInfo and a HashMethod, continueUpload a
 * string with a FileBlock, completeUpload a string with a FileEnd, and cancelUpload just a string.
 */
using System;

namespace de.cyteren.com.rpc.services.filetransfer.common {
    [de.cyteren.com.rpc.annotation.RpcValueTranslationAttribute(new object[] { (byte) 64, "Lde/cyteren/com/rpc/annotation/RpcValueTranslation;" })]
    public interface RpcFileUpload {
        InitializeUploadResult initializeUpload(FileInfo fi, FileTransfer.HashMethod fthm);
        ContinueUploadResult continueUpload(String str, FileBlock fb);
        CompleteUploadResult completeUpload(String str, FileEnd fe);
        void cancelUpload(String str);
    }
}
