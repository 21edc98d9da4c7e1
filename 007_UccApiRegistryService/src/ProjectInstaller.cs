/*
 * Install-time entry found through RunInstaller; the designer part registers an automatic
 * NetworkService service.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace UccApiRegistryService
{
    [RunInstaller(true)]
    public partial class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            InitializeComponent();
        }
    }
}
