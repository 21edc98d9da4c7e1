/*
 * Builds one PBX controller from the application settings and keeps it in static state for the
 * whole GUI. Callers store their event handlers with the Add methods first, then call
 * PrepareConnection, which creates and configures the controller and attaches the stored handlers.
 * GetController returns that controller and throws until PrepareConnection has set it. When both
 * connection flags are on, the TAPI controller replaces the Cyteren one.
 */
using CylaRio.Domain;
using CylaRio.ICyteren;
using CylaRio.TAPI;
using System;
using System.Windows.Forms;

namespace CylaRio.GUI {
    class PbxControllerFactory {
        /// <summary>
        /// Passed to the Cyteren controller along with the product name with spaces removed.
        /// </summary>
        private const string APPLICATION_PRESHARED_KEY = "YOUR_APPLICATION_PRESHARED_KEY";

        # region state
        /// <summary>
        /// Each handler field holds one delegate, so a second Add call replaces the first rather
        /// than combining them.
        /// </summary>
        private static PbxCallEventHandler PbxCallEventHandler;
        private static PbxCallIdChangedEventHandler PbxCallIdChangedEventHandler;
        private static PbxConnectionStateHandler PbxConnectionStateHandler;

        private static IPbxController PbxController;
        #endregion

        # region public methods
        public static IPbxController GetController() {
            if (PbxController != null) {
                return PbxController;
            } else {
                throw new Exception("You need to prepare the connection first.");
            }
        }

        public static void PrepareConnection() {
            if (Properties.Settings.Default.UseCyterenConnection) {
                int cyterenPort;
                int.TryParse(Properties.Settings.Default.CyterenPort, out cyterenPort);
                // TryParse leaves 0 when parsing fails, so the port is clamped to at least 1:
                // "abc" gives 0, which becomes 1, while "5060" stays 5060.
                cyterenPort = cyterenPort < 1 ? 1 : cyterenPort;
                int httpsPort;
                int.TryParse(Properties.Settings.Default.HttpsPort, out httpsPort);
                httpsPort = httpsPort < 1 ? 1 : httpsPort;

                PbxController = new CyterenController();

                var cyterenController = PbxController as CyterenController;
                if (cyterenController != null) {
                    cyterenController.PrepareConnection(
                            Properties.Settings.Default.CyterenAddress,
                            cyterenPort,
                            Properties.Settings.Default.CyterenLogin,
                            Properties.Settings.Default.CyterenPassword,
                            Application.ProductName.Replace(" ", string.Empty),
                            APPLICATION_PRESHARED_KEY,
                            httpsPort,
                            Properties.Settings.Default.DialPrefix);
                }
            }

            // Checked after the Cyteren branch, so if both settings are true this controller
            // overwrites the one created above.
            if (Properties.Settings.Default.UseTapiLine) {
                PbxController = new TapiController();

                var tapiController = PbxController as TapiController;
                if (tapiController != null) {
                    tapiController.PrepareConnection(Properties.Settings.Default.SelectedTapiLine);
                }
            }

            // Attaches the handlers stored at this moment; Add calls made after PrepareConnection
            // only update the static fields and never reach the controller.
            PbxController.AddCallEventHandler(PbxCallEventHandler);
            PbxController.AddCallIdChangedEventHandler(PbxCallIdChangedEventHandler);
            PbxController.AddConnectionStateHandler(PbxConnectionStateHandler);
        }

        public static void AddCallEventHandler(PbxCallEventHandler handler) {
            PbxCallEventHandler = handler;
        }

        public static void AddCallIdChangedEventHandler(PbxCallIdChangedEventHandler handler) {
            PbxCallIdChangedEventHandler = handler;
        }

        public static void AddConnectionStateHandler(PbxConnectionStateHandler handler) {
            PbxConnectionStateHandler = handler;
        }
        #endregion
    }
}
