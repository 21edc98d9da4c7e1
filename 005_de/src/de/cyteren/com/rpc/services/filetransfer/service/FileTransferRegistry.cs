/*
 * Keeps a table of running uploads and drops each one once it finishes, fails, is cancelled or
 * stops making progress. Client calls, made directly or through the string-based legacy adapter,
 * look a transfer up by id and pass it blocks or the end record. Each call unregisters the
 * transfer as soon as its state leaves IN_PROGRESS. While the registry holds any transfer it keeps
 * a background timer that checks each transfer periodically and times it out if its byte count did
 * not change over a whole period. The timer is discarded when the table empties, and all timer
 * work runs under one lock shared across registries.
 */
using System;
using System.Threading;

namespace de.cyteren.com.rpc.services.filetransfer.service {
  /// <summary>
  /// This class handles the registry of active file transfers.
  /// It manages the timeout timer too.
  /// </summary>
  public class FileTransferRegistry : global::java.lang.Object {
    public FileTransferRegistry() : base() {
      // A concurrent map lets request threads look up transfers while the timer thread removes
      // them, without either taking the timer lock.
      registeredFileTransfers = new global::java.util.concurrent.ConcurrentHashMap();
      return;
    }
    
    /// <summary>
    /// Adds or replaces the transfer under its id, makes sure the timer exists, then schedules the
    /// transfer's progress check to run first after timeout milliseconds and then every timeout
    /// milliseconds. The put must come first: with an empty map, createOrDestroyTimeoutTimer would
    /// tear the timer down and the check would not be scheduled. java.util.Timer rejects a negative
    /// delay or a period that is not positive, so timeout must be greater than zero.
    /// </summary>
    public virtual void registerFileTransfer(global::de.cyteren.com.rpc.services.filetransfer.common.FileTransferBase fileTransfer, long timeout) {
      registeredFileTransfers.put(fileTransfer.getId(), fileTransfer);
      createOrDestroyTimeoutTimer();
      createNewTimoutTask(fileTransfer, timeout);
      return;
    }
    
    /// <summary>
    /// Returns null for an id never registered or already removed; the upload methods turn that
    /// null into State.UNKNOWN.
    /// </summary>
    public virtual global::de.cyteren.com.rpc.services.filetransfer.common.FileTransferBase getFileTransfer(string fileTransferId) {
      return (global::de.cyteren.com.rpc.services.filetransfer.common.FileTransferBase)registeredFileTransfers.get(fileTransferId);
    }

    /// <summary>
    /// If this leaves the map empty, the timer is cancelled along with every pending check of this
    /// registry. If other transfers remain, this transfer's check stays scheduled until its next
    /// run, which sees a state other than IN_PROGRESS and cancels itself.
    /// </summary>
    public virtual void unregisterFileTransfer(global::de.cyteren.com.rpc.services.filetransfer.common.FileTransferBase fileTransfer) {
      registeredFileTransfers.remove(fileTransfer.getId());
      createOrDestroyTimeoutTimer();
      return;
    }
    
    /// <summary>
    /// Timer.cancel discards every scheduled task. purge then clears the queue. A cancelled Timer
    /// cannot take new tasks, so the field is nulled to let createTimeoutTimer build a fresh one
    /// later.
    /// </summary>
    private void destroyTimeoutTimer() {
      object @lock;
      Monitor.Enter(@lock = syncTimeoutTimer);
      try {
        if (timeoutTimer != null) {
          timeoutTimer.cancel();
          timeoutTimer.purge();
          timeoutTimer = null;
        }
      } finally {
        Monitor.Exit(@lock);
      }
    }
    
    private void createTimeoutTimer() {
      object @lock;
      Monitor.Enter(@lock = syncTimeoutTimer);
      try {
        if (timeoutTimer == null) {
          // Daemon thread, so a pending timeout check does not keep the process alive.
          timeoutTimer = new global::java.util.Timer("XML-RPC File transfer timeout", true);
          // Every 3,600,000 ms (one hour), starting one hour from now, removes cancelled checks of
          // finished transfers from the timer's queue so they do not pile up while the timer
          // lives.
          timeoutTimer.schedule(new global::de.cyteren.com.rpc.services.filetransfer.service.FileTransferRegistry.PurgeTask(this), 3600000L, 3600000L);
        }
      } finally {
        Monitor.Exit(@lock);
      }
    }
    
    /// <summary>
    /// Monitor locks are reentrant, so destroy and create can take the same lock again here.
    /// Holding the lock across the emptiness test and the action keeps other threads from swapping
    /// the timer between the two.
    /// </summary>
    private void createOrDestroyTimeoutTimer() {
      object @lock;
      Monitor.Enter(@lock = syncTimeoutTimer);
      try {
        if (registeredFileTransfers.isEmpty()) {
          destroyTimeoutTimer();
        } else {
          createTimeoutTimer();
        }
      } finally {
        Monitor.Exit(@lock);
      }
    }
    
    /// <summary>
    /// The task is built before taking the lock and records the transfer's current byte count as
    /// the baseline for its first check. If the timer is null at this point, no check is scheduled
    /// for this transfer.
    /// </summary>
    private void createNewTimoutTask(global::de.cyteren.com.rpc.services.filetransfer.common.FileTransferBase fileTransfer, long timeout) {
      global::de.cyteren.com.rpc.services.filetransfer.service.FileTransferRegistry.TimeoutTask timeoutTask = new global::de.cyteren.com.rpc.services.filetransfer.service.FileTransferRegistry.TimeoutTask(this, fileTransfer);
      object @lock;
      Monitor.Enter(@lock = syncTimeoutTimer);
      try {
        if (timeoutTimer != null) {
          timeoutTimer.schedule(timeoutTask, timeout, timeout);
        }
      } finally {
        Monitor.Exit(@lock);
      }
    }

    /// <summary>
    /// Each registry instance has its own timer. Only the lock is static and shared by all
    /// instances.
    /// </summary>
    private global::java.util.Timer timeoutTimer;
    
    private static object syncTimeoutTimer;
    
    /// <summary>
    /// Keys are the ids returned by getId; values are the transfers.
    /// </summary>
    private global::java.util.Map registeredFileTransfers;

    static FileTransferRegistry() {
      syncTimeoutTimer = new global::java.lang.Object();
    }

    /// <summary>
    /// Runs on the registry's own timer thread. It takes the shared lock so it never reads
    /// timeoutTimer while destroyTimeoutTimer is clearing it.
    /// </summary>
    internal class PurgeTask : global::java.util.TimerTask {
      internal PurgeTask(global::de.cyteren.com.rpc.services.filetransfer.service.FileTransferRegistry registry) : base() {
        this.registry = registry;
      }
      
      public override void run() {
        object @lock;
        Monitor.Enter(@lock = FileTransferRegistry.syncTimeoutTimer);
        try {
          if (registry.timeoutTimer != null) {
            registry.timeoutTimer.purge();
          }
        } finally {
          Monitor.Exit(@lock);
        }
      }
      
      internal readonly global::de.cyteren.com.rpc.services.filetransfer.service.FileTransferRegistry registry;
    }

    /// <summary>
    /// Watchdog for one transfer: a transfer times out if its byte count stays the same from one
    /// run to the next.
    /// </summary>
    internal class TimeoutTask : global::java.util.TimerTask {
      private global::de.cyteren.com.rpc.services.filetransfer.common.FileTransferBase fileTransfer;
      
      /// <summary>
      /// Byte count seen at the previous run; starts at the count read when the task was created.
      /// </summary>
      private long sendBytes;

      public TimeoutTask(global::de.cyteren.com.rpc.services.filetransfer.service.FileTransferRegistry registry, global::de.cyteren.com.rpc.services.filetransfer.common.FileTransferBase fileTransfer) : base() {
        this.registry = registry;
        this.fileTransfer = fileTransfer;
        sendBytes = fileTransfer.getTransferredBytes();
      }
      
      /// <summary>
      /// Holds the transfer's monitor while reading state and count and calling timeout, so the
      /// check does not interleave with other code synchronizing on the same transfer.
      /// Unregistering then also takes the shared timer lock, in that order.
      /// </summary>
      public override void run() {
        lock (fileTransfer) {
          if (fileTransfer.getState() == global::de.cyteren.com.rpc.services.filetransfer.FileTransfer.State.IN_PROGRESS) {
            long transferredBytes = fileTransfer.getTransferredBytes();
            // Example with timeout 60000: created at 0 bytes, the check at 60 s sees 4096 and
            // stores it. At 120 s it still sees 4096 and times the transfer out. A stall is
            // therefore caught between one and two periods after the last progress.
            if (transferredBytes == sendBytes) {
              fileTransfer.timeout();
              // Cancels this task before unregistering. Unregistering may destroy the registry's
              // timer, and this task must not be scheduled again.
              cancel();
              registry.unregisterFileTransfer(fileTransfer);
            } else {
              sendBytes = transferredBytes;
            }
          } else {
            // The transfer already left IN_PROGRESS, for example completed, failed or cancelled.
            // Stop checking and make sure it is removed; removing an id that is already gone
            // changes nothing.
            cancel();
            registry.unregisterFileTransfer(fileTransfer);
          }
        }
      }

      internal readonly global::de.cyteren.com.rpc.services.filetransfer.service.FileTransferRegistry registry;
    }
  }

  /// <summary>
  /// Handles upload transfers from clients.
  /// </summary>
  public class RpcFileUploadImpl : global::java.lang.Object, global::de.cyteren.com.rpc.services.filetransfer.common.RpcFileUpload {
    /// <summary>
    /// timeout is in milliseconds and is used both as delay and period for every registered upload.
    /// The registry belongs to this instance, so each instance runs its own timer thread.
    /// </summary>
    public RpcFileUploadImpl(long timeout) : base() {
      // Listeners added here receive events through the distributor that every incoming transfer
      // gets as its listener.
      eventsSupport = new global::de.cyteren.com.rpc.common.events.EventsProviderSupport(global::ikvm.@internal.ClassLiteral<global::de.cyteren.com.rpc.services.filetransfer.FileTransferEventListener>.Value);
      fileTransferRegistry = new global::de.cyteren.com.rpc.services.filetransfer.service.FileTransferRegistry();
      this.timeout = timeout;
    }
    
    public virtual void addEventListener(global::de.cyteren.com.rpc.services.filetransfer.FileTransferEventListener listener) {
      eventsSupport.subscribeEvents(listener);
    }
    
    public virtual void removeEventListener(global::de.cyteren.com.rpc.services.filetransfer.FileTransferEventListener listener) {
      eventsSupport.unsubscribeEvents(listener);
    }
    
    public virtual global::de.cyteren.com.rpc.services.filetransfer.common.InitializeUploadResult initializeUpload(global::de.cyteren.com.rpc.services.filetransfer.FileInfo fileInfo, global::de.cyteren.com.rpc.services.filetransfer.FileTransfer.HashMethod hashMethod) {
      global::de.cyteren.com.rpc.services.filetransfer.RpcFile fileDescription = new global::de.cyteren.com.rpc.services.filetransfer.RpcFile(fileInfo);
      // The transfer id is the id of the file description built from fileInfo.
      global::de.cyteren.com.rpc.services.filetransfer.common.IncomingFileTransfer incomingFileTransfer = new global::de.cyteren.com.rpc.services.filetransfer.common.IncomingFileTransfer(fileDescription.getId(), fileDescription, hashMethod, (global::de.cyteren.com.rpc.services.filetransfer.FileTransferEventListener)eventsSupport.getEventsDistributor(), true);
      try {
        incomingFileTransfer.initializeTransfer();
        // Registration happens only if initialization did not throw. After a failure the transfer
        // is never in the registry, so later calls with its id get UNKNOWN, and the result carries
        // whatever state initializeTransfer left.
        fileTransferRegistry.registerFileTransfer(incomingFileTransfer, timeout);
      } catch (global::de.cyteren.com.rpc.services.filetransfer.FileTransferFailedException ex) {
        RpcFileUploadImpl.log.info("File upload failed.", ex);
      }
      return new global::de.cyteren.com.rpc.services.filetransfer.common.InitializeUploadResult(incomingFileTransfer.getId(), incomingFileTransfer.getState());
    }
    
    /// <summary>
    /// An unknown id includes ids already removed after completion, failure, cancellation or
    /// timeout. A failed block is only logged; the client learns of it from the returned state.
    /// </summary>
    public virtual global::de.cyteren.com.rpc.services.filetransfer.common.ContinueUploadResult continueUpload(string fileTransferId, global::de.cyteren.com.rpc.services.filetransfer.common.FileBlock fileBlock) {
      global::de.cyteren.com.rpc.services.filetransfer.common.IncomingFileTransfer incomingFileTransfer = (global::de.cyteren.com.rpc.services.filetransfer.common.IncomingFileTransfer)fileTransferRegistry.getFileTransfer(fileTransferId);
      if (incomingFileTransfer == null) {
        return new global::de.cyteren.com.rpc.services.filetransfer.common.ContinueUploadResult(global::de.cyteren.com.rpc.services.filetransfer.FileTransfer.State.UNKNOWN);
      }
      try {
        incomingFileTransfer.receiveBlock(fileBlock);
      } catch (global::de.cyteren.com.rpc.services.filetransfer.FileTransferFailedException e) {
        RpcFileUploadImpl.log.info("File upload failed.", e);
      }
      // Drops the transfer from the registry if this block ended it.
      updateRegistry(incomingFileTransfer);
      return new global::de.cyteren.com.rpc.services.filetransfer.common.ContinueUploadResult(incomingFileTransfer.getState());
    }
    
    public virtual global::de.cyteren.com.rpc.services.filetransfer.common.CompleteUploadResult completeUpload(string fileTransferId, global::de.cyteren.com.rpc.services.filetransfer.common.FileEnd fileEnd) {
      global::de.cyteren.com.rpc.services.filetransfer.common.IncomingFileTransfer incomingFileTransfer = (global::de.cyteren.com.rpc.services.filetransfer.common.IncomingFileTransfer)fileTransferRegistry.getFileTransfer(fileTransferId);
      if (incomingFileTransfer == null) {
        return new global::de.cyteren.com.rpc.services.filetransfer.common.CompleteUploadResult(global::de.cyteren.com.rpc.services.filetransfer.FileTransfer.State.UNKNOWN);
      }
      try {
        incomingFileTransfer.completeTransfer(fileEnd);
      } catch (global::de.cyteren.com.rpc.services.filetransfer.FileTransferFailedException e) {
        RpcFileUploadImpl.log.info("File upload failed.", e);
      }
      // After completion or failure the state is no longer IN_PROGRESS, so the transfer leaves the
      // registry here.
      updateRegistry(incomingFileTransfer);
      return new global::de.cyteren.com.rpc.services.filetransfer.common.CompleteUploadResult(incomingFileTransfer.getState());
    }
    
    /// <summary>
    /// An unknown id is ignored without any result or error.
    /// </summary>
    public virtual void cancelUpload(string fileTransferId) {
      global::de.cyteren.com.rpc.services.filetransfer.common.IncomingFileTransfer incomingFileTransfer = (global::de.cyteren.com.rpc.services.filetransfer.common.IncomingFileTransfer)fileTransferRegistry.getFileTransfer(fileTransferId);
      if (incomingFileTransfer != null) {
        incomingFileTransfer.cancelFromClientAndSendEvent();
        updateRegistry(incomingFileTransfer);
      }
    }
    
    /// <summary>
    /// Unregistering the last transfer also stops the timer.
    /// </summary>
    private void updateRegistry(global::de.cyteren.com.rpc.services.filetransfer.common.IncomingFileTransfer incomingFileTransfer) {
      if (incomingFileTransfer.getState() != global::de.cyteren.com.rpc.services.filetransfer.FileTransfer.State.IN_PROGRESS) {
        fileTransferRegistry.unregisterFileTransfer(incomingFileTransfer);
      }
    }

    private static global::org.apache.logging.log4j.Logger log;

    private global::de.cyteren.com.rpc.common.events.EventsProviderSupport eventsSupport;

    private global::de.cyteren.com.rpc.services.filetransfer.service.FileTransferRegistry fileTransferRegistry;
    
    private long timeout;

    static RpcFileUploadImpl() {
      RpcFileUploadImpl.log = global::org.apache.logging.log4j.LogManager.getLogger(global::ikvm.@internal.ClassLiteral<global::de.cyteren.com.rpc.services.filetransfer.service.RpcFileUploadImpl>.Value);
    }
  }

  /// <summary>
  /// Adapter to the old XmlRpc based filetransfer client add <see cref="RpcAccessClient.sendFile" />.
  /// </summary>
  public class RpcFiletransferLegacyAdapter : global::java.lang.Object, global::de.cyteren.com.rpc.services.filetransfer.common.RpcFiletransferLegacy {
    /// <summary>
    /// Wraps any RpcFileUpload and maps its result objects to the legacy strings and booleans.
    /// </summary>
    public RpcFiletransferLegacyAdapter(global::de.cyteren.com.rpc.services.filetransfer.common.RpcFileUpload fileUpload) : base() {
      this.fileUpload = fileUpload;
    }
    
    /// <summary>
    /// Returns the new transfer id, or an empty string for any failure the method handles.
    /// </summary>
    public virtual string initializeTransfer(string description, string fileName, string mimeType, string fileSize, string digestName) {
      // Parsed before the try, so a size that is not a number throws to the caller instead of
      // producing an empty string.
      long size = global::java.lang.Long.parseLong(fileSize);
      try {
        // Enum valueOf throws IllegalArgumentException for a name with no matching constant. That
        // exception is caught below, logged, and turned into an empty string.
        global::de.cyteren.com.rpc.services.filetransfer.FileTransfer.HashMethod hashMethod = global::de.cyteren.com.rpc.services.filetransfer.FileTransfer.HashMethod.valueOf(digestName);
        global::de.cyteren.com.rpc.services.filetransfer.common.InitializeUploadResult initializeUploadResult = fileUpload.initializeUpload(new global::de.cyteren.com.rpc.services.filetransfer.FileInfo(description, fileName, mimeType, size), hashMethod);
        // An upload that initialization did not leave IN_PROGRESS is also reported as an empty
        // string.
        if (global::de.cyteren.com.rpc.services.filetransfer.FileTransfer.State.IN_PROGRESS != initializeUploadResult.getFileTransferState()) {
          return "";
        }
        return initializeUploadResult.getFileTransferId();
      } catch (global::java.lang.IllegalArgumentException ex) {
        RpcFiletransferLegacyAdapter.log.info("Could not initialize file upload.", ex);
      }
      return "";
    }
    
    public virtual bool sendBlock(string fileId, int blockNumber, byte[] block, byte[] blockDigest) {
      global::de.cyteren.com.rpc.services.filetransfer.common.ContinueUploadResult continueUploadResult = fileUpload.continueUpload(fileId, new global::de.cyteren.com.rpc.services.filetransfer.common.FileBlock(block, blockDigest));
      // True only while the upload is still IN_PROGRESS; an unknown id (State.UNKNOWN) or a failed
      // block gives false.
      return global::de.cyteren.com.rpc.services.filetransfer.FileTransfer.State.IN_PROGRESS == continueUploadResult.getFileTransferState();
    }
    
    public virtual bool finishTransfer(string fileId, byte[] fileDigest) {
      global::de.cyteren.com.rpc.services.filetransfer.common.CompleteUploadResult completeUploadResult = fileUpload.completeUpload(fileId, new global::de.cyteren.com.rpc.services.filetransfer.common.FileEnd(fileDigest));
      // True only for State.COMPLETED; a failed, unknown or still running transfer gives false.
      return global::de.cyteren.com.rpc.services.filetransfer.FileTransfer.State.COMPLETED == completeUploadResult.getFileTransferState();
    }

    private static global::org.apache.logging.log4j.Logger log;

    private global::de.cyteren.com.rpc.services.filetransfer.common.RpcFileUpload fileUpload;

    static RpcFiletransferLegacyAdapter() {
      RpcFiletransferLegacyAdapter.log = global::org.apache.logging.log4j.LogManager.getLogger(global::ikvm.@internal.ClassLiteral<global::de.cyteren.com.rpc.services.filetransfer.service.RpcFiletransferLegacyAdapter>.Value);
    }
  }
}
