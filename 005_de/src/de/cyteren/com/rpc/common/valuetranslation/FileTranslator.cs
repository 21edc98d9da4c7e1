/*
 * Declares a two-way mapping between RpcFile objects and String file identifiers.
 */
using System;

namespace de.cyteren.com.rpc.common.valuetranslation {
    public interface FileTranslator {
        String translateFileToFileId(de.cyteren.com.rpc.services.filetransfer.RpcFile rf);
        de.cyteren.com.rpc.services.filetransfer.RpcFile translateFileIdToFile(String str);
    }
}
