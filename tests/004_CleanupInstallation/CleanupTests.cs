/*
 * Runs the installation cleanup routines against a scratch folder tree and the local machine
 * registry, then checks what is gone and what is left. The folder test makes the scratch folder
 * the current directory, opens the cleanup protocol before removing files and closes it
 * afterwards. It restores the previous directory in a finally block, so later tests do not keep
 * running inside a folder that is deleted at the end.
 */
using System;
using System.IO;
using CleanupInstallation;
using Microsoft.Win32;
using Xunit;

namespace Tests.CleanupInstallation
{
    public class CleanupTests
    {
        // Mono returns "" for ProgramFiles, so the cleanup works on CYTEREN\... below the current directory.
        [Fact]
        public void RemovesTheInstalledProgramFoldersAndKeepsTheRest()
        {
            // This guards the premise of the test: the scratch tree is only the cleanup's target
            // while ProgramFiles resolves to an empty string.
            Assert.Equal( "", Environment.GetFolderPath( Environment.SpecialFolder.ProgramFiles ) );
            string previous = Environment.CurrentDirectory;
            string temp = Path.Combine( Path.GetTempPath(), "cleanup-" + Guid.NewGuid().ToString( "N" ) );
            Directory.CreateDirectory( Path.Combine( temp, "CYTEREN", "UC Client", "bin" ) );
            Directory.CreateDirectory( Path.Combine( temp, "CYTEREN", "Fax" ) );
            Directory.CreateDirectory( Path.Combine( temp, "CYTEREN", "Other" ) );
            File.WriteAllText( Path.Combine( temp, "CYTEREN", "UC Client", "bin", "UcClient.exe" ), "x" );
            try
            {
                // The paths are resolved against the current directory, so the scratch folder must
                // be current before the removal runs.
                Environment.CurrentDirectory = temp;
                CleanupProtocol.Initialize();
                BruteForceUninstallFiles.RemoveApplicationFiles();
                CleanupProtocol.Close();
            }
            finally
            {
                Environment.CurrentDirectory = previous;
            }
            Assert.False( Directory.Exists( Path.Combine( temp, "CYTEREN", "UC Client" ) ) );
            Assert.False( Directory.Exists( Path.Combine( temp, "CYTEREN", "Fax" ) ) );
            // Other is an unrelated sibling under CYTEREN, so it must survive while the program's
            // folders go.
            Assert.True( Directory.Exists( Path.Combine( temp, "CYTEREN", "Other" ) ) );
            Directory.Delete( temp, true );
        }

        [Fact]
        public void RemovesTheClientsRegistryKeys()
        {
            using ( var key = Registry.LocalMachine.CreateSubKey( @"SOFTWARE\CYTEREN\APP" ) )
            {
                key.SetValue( "RegistryServiceTcpBinding", "net.tcp://127.0.0.1:50000/x" );
            }
            BruteForceMsiUninstall.RemoveDiverseRegistryKeys();
            Assert.Null( Registry.LocalMachine.OpenSubKey( @"SOFTWARE\CYTEREN\APP" ) );
        }

        [Fact]
        public void MissingMsiUpgradeCodeIsReportedAsNothingRemoved()
        {
            // No MSI upgrade code is registered here, so the method returns false instead of
            // failing.
            Assert.False( BruteForceMsiUninstall.RemoveMsiRemainsFromRegistry() );
        }
    }
}
