/*
 * Deletes application files from the Windows system folders and removes three product subfolders
 * under Program Files. Each removal is independent, and a removal is logged only when it
 * completes; failures such as locked files are swallowed.
 */
using System;
using System.IO;

namespace CleanupInstallation
{
    /// <summary>
    /// Our own solution for uninstalling the application, which is so broken.
    /// </summary>
    class BruteForceUninstallFiles
    {
        internal static void RemoveApplicationFiles()
        {
            // On 64-bit Windows these are the native and the 32-bit system folders, and the same
            // file names are tried in both; on 32-bit Windows SystemX86 resolves to the same
            // folder, so the second pair finds nothing.
            string                                      systemFolderFromEnvironment                 = System.Environment.GetFolderPath( System.Environment.SpecialFolder.System );
            string                                      systemX86FolderFromEnvironment              = System.Environment.GetFolderPath( System.Environment.SpecialFolder.SystemX86 );

            RemoveFromDirectory( systemFolderFromEnvironment,"CYTEREN.tsp" );
            RemoveFromDirectory( systemFolderFromEnvironment,"NLog4UccApi.dll" );
            RemoveFromDirectory( systemX86FolderFromEnvironment,"CYTEREN.tsp" );
            RemoveFromDirectory( systemX86FolderFromEnvironment,"NLog4UccApi.dll" );

            // ProgramFiles resolves according to the bitness of the current process. Only the
            // three subfolders are deleted; their parent folder stays.
            string                                      programFileFolder                           = System.Environment.GetFolderPath( System.Environment.SpecialFolder.ProgramFiles );
            string                                      folder                                      = Path.Combine( programFileFolder, "CYTEREN" );
            var                                         faxFolder                                   = Path.Combine( folder, "Fax" );
            var                                         outlookConnectorFolder                      = Path.Combine( folder, "Outlook Connector" );
            var                                         ucClientFolder                              = Path.Combine( folder, "UC Client" );

            RemoveDirectory( faxFolder );
            RemoveDirectory( outlookConnectorFolder );
            RemoveDirectory( ucClientFolder );
        }
        
        internal static void RemoveFromDirectory( string path, string filename )
        {
            // GetFolderPath returns an empty string when the folder is unavailable; the guard then
            // skips the delete instead of combining the file name with an empty path.
            if ( string.IsNullOrEmpty( path ) )
            {
                return;
            }

            var                                         fullpath                                    = Path.Combine( path, filename );

            // An absent file returns before the delete, so no log line is written for it.
            if ( !File.Exists( fullpath ) )
            {
                return;
            }

            try
            {
                File.Delete( fullpath );
                CleanupProtocol.WriteProtocolEntry( "Removed file " + fullpath );
            }
            catch ( Exception )
            {
                // Ignored
            }
        }
        
        internal static void RemoveDirectory( string path )
        {
            if ( !Directory.Exists( path ) )
            {
                return;
            }

            try
            {
                // Recursive delete; a locked or read-only file makes the call throw part-way
                // through, which can leave the rest of the tree in place with no log line.
                Directory.Delete( path, true );
                CleanupProtocol.WriteProtocolEntry( "Removed directory " + path );
            }
            catch ( Exception )
            {
                // Ignored
            }
        }
    }
}
