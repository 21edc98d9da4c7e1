/*
 * Runs the registry service's WCF host in process and drives it through the generated proxy over
 * net.tcp with Windows transport security. Results are checked directly on the registrar object
 * the host was given. The host publishes its endpoint address in the registry, and the test reads
 * it back to build the proxy. Registering, re-registering one user and unregistering are checked
 * in sequence, and the host is closed whatever the outcome.
 */
using System.ServiceModel;
using Microsoft.Win32;
using UccAPI.UccRegistryServiceReference;
using UccApiRegistryService;
using UccClientInformation = UccAPI.UccRegistryServiceReference.UccClientInformation;
using Xunit;

namespace Tests.UccApiRegistryService
{
    public class RegistrarTests
    {
        // The service's own host publishes its net.tcp address in the registry, where 006 reads it.
        [Fact]
        public void ClientsRegisterThroughTheClientsProxyAndAreFound()
        {
            // CreateSubKey also opens an existing key; disposing it at once leaves just the key in
            // place.
            Registry.LocalMachine.CreateSubKey( @"SOFTWARE\CYTEREN\UC_CLIENT" ).Dispose();
            var registrar = new UccClientRegistrar();
            var host = new WcfServiceHost();
            host.CreateWcfServiceHost( registrar, new UccRegistryServiceListener( registrar ) );
            try
            {
                // Reading the published address means the proxy connects to the very URI the host
                // listens on.
                string binding = (string) Registry.LocalMachine.OpenSubKey( @"SOFTWARE\CYTEREN\UC_CLIENT" ).GetValue( "RegistryServiceTcpBinding" );
                // The proxy's binding must match the service's security mode and credential type,
                // or the channel fails to open.
                var tcp = new NetTcpBinding( SecurityMode.Transport );
                tcp.Security.Transport.ClientCredentialType = TcpClientCredentialType.Windows;
                var client = new UccClientRegistrarClient( tcp, new EndpointAddress( binding ) );

                client.RegisterClient( new UccClientInformation { TcpPort = 4711, WindowsUserName = "alice" } );
                client.RegisterClient( new UccClientInformation { TcpPort = 4800, WindowsUserName = "bob" } );
                // The in-process registrar's list shows the effect of each completed proxy call,
                // so no lookup through the service is needed.
                var alice = registrar.GetClients().Find( c => c.WindowsUserName == "alice" );
                Assert.Equal( 4711, alice.TcpPort );

                // A second registration of the same user replaces the first and keeps its line.
                client.RegisterClient( new UccClientInformation { TcpPort = 4712, WindowsUserName = "alice" } );
                var again = registrar.GetClients().FindAll( c => c.WindowsUserName == "alice" );
                Assert.Single( again );
                Assert.Equal( 4712, again[0].TcpPort );
                // The line id read after the first registration must survive the replacement.
                Assert.Equal( alice.PermanentLineId, again[0].PermanentLineId );

                client.UnregisterClient( new UccClientInformation { TcpPort = 4800, WindowsUserName = "bob" } );
                Assert.DoesNotContain( registrar.GetClients(), c => c.WindowsUserName == "bob" );
                client.Close();
            }
            finally
            {
                host.CloseWcfServiceHost();
            }
        }
    }
}
