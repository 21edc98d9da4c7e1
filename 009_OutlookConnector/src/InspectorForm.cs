/*
 * Adds a phone-number panel to Outlook inspector windows. Before each show, the form reads the two
 * parsing settings and hides its region when both are off. The first time it becomes visible, it
 * inspects the open item once. An e-mail gets a MailInspectorControl listing numbers parsed from
 * its body, and a contact gets a ContactInspectorControl listing its mapped phone fields. An
 * InspectorViewModel becomes the control's data context.
 */
using Microsoft.Office.Interop.Outlook;
using NLog;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using OutlookConnector.ViewModels.Inspector;

namespace OutlookConnector
{
    public partial class InspectorForm : AddinExpress.OL.ADXOlForm
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Set on the first visible change with the panel enabled, so detection runs at most once
        /// per form instance.
        /// </summary>
        private bool parsedPhoneNumbers;

        private bool parseContactsForPhoneNumbers;
        private bool parseEMailsForPhoneNumbers;
        private bool hasPhoneNumberPanel;

        public InspectorForm()
        {
            InitializeComponent();
            // Detaching and reattaching the hosted WPF child on every resize is how the cast error
            // noted below is avoided.
            Resize += (sender, e) => 
            {
                //fix issue: NLog3UccInspectorErr.log -> "Unable to cast COM object of type 'System.__ComObject' to interface type 'UCCLibs.NLog2Api.ISingleCall'. 
                //This operation failed because the QueryInterface call on the COM component for the interface with IID '{921BE076-053F-11DE-BE36-51D355D89593}' failed due to the following error
                var bkp = elementHost1.Child;
                elementHost1.Child = null;
                elementHost1.Child = bkp;
            };

            GetParsePhoneNumberSettings();
            ADXBeforeFormShow += InspectorForm_ADXBeforeFormShow;
            VisibleChanged += InspectorForm_VisibleChanged;
        }

        private void GetParsePhoneNumberSettings()
        {
            // When AddinModule is not this add-in's module, both flags stay false and the form
            // treats the panel as absent.
            var module = AddinModule as OutlookConnector.AddinModule;
            try
            {
                this.parseEMailsForPhoneNumbers = module?.Settings.ParseEMailsForPhoneNumbersInInspector ?? false;
                this.parseContactsForPhoneNumbers = module?.Settings.ParseContactsForPhoneNumbersInInspector ?? false;
                this.hasPhoneNumberPanel = this.parseEMailsForPhoneNumbers || this.parseContactsForPhoneNumbers;
            }
            catch (System.Exception ex)
            {
                Logger.ErrorException("", ex);
            }
        }

        private void InspectorForm_VisibleChanged(object sender, EventArgs e)
        {
            if (!this.Visible)
                return;

            // Settings are re-read here and in ADXBeforeFormShow, so a changed option applies the
            // next time the form appears.
            this.GetParsePhoneNumberSettings();

            if (!this.hasPhoneNumberPanel)
                return;

            if (this.parsedPhoneNumbers)
                return;

            this.parsedPhoneNumbers = true;

            this.DetectAndShowPhoneNumbers();
        }

        private void InspectorForm_ADXBeforeFormShow()
        {
            this.GetParsePhoneNumberSettings();

            // Hidden keeps the region from taking space in the inspector when neither e-mail nor
            // contact parsing is enabled.
            this.RegionState = this.hasPhoneNumberPanel ? AddinExpress.OL.ADXRegionState.Normal : AddinExpress.OL.ADXRegionState.Hidden;
        }

        private void DetectAndShowPhoneNumbers()
        {
            try
            {
                if (!(this.InspectorObj is Inspector inspector))
                    return;

                var inspectorItem = inspector.CurrentItem;

                var contactItem = inspectorItem as ContactItem;
                var mailItem = inspectorItem as MailItem;

                var viewModel = new InspectorViewModel();

                // The mail branch runs before the contact branch, and each replaces
                // elementHost1.Child, so the control shown matches the last branch taken.
                if (this.parseEMailsForPhoneNumbers && mailItem != null)
                {
                    Logger.Trace("Parse e-mail for phone numbers");

                    this.elementHost1.Child = new MailInspectorControl();

                    var email = Email.FromMailItem(mailItem);
                    var numbers = email.GetPhoneNumbersFromBody();

                    viewModel.Caption = OutlookConnectorStrings.LabelMailParserDetectedPhoneNumbers;
                    // Parsed mail numbers carry no type, so NumberName is null here. The contact
                    // branch fills it from the mapped number type.
                    viewModel.Numbers =
                        new System.Collections.ObjectModel.ObservableCollection<InspectorPhoneNumberViewModel>(
                            numbers.Select(x => new InspectorPhoneNumberViewModel
                            {
                                Number = x,
                                ParentViewModel = viewModel,
                                NumberName = null
                            }));
                }

                if (this.parseContactsForPhoneNumbers && contactItem != null)
                {
                    Logger.Trace("Extract phone numbers from contact");

                    this.elementHost1.Child = new ContactInspectorControl();

                    // Unlike ContactController, this call passes empty strings as the store and
                    // entry IDs to MapToContact.
                    var contact = contactItem.MapToContact(OutlookConnector.AddinModule.CurrentInstance.Settings.SearchFields, string.Empty, string.Empty, false, false);
                    viewModel.Caption = contact.FullName;
                    viewModel.Name = contactItem.FullName;
                    viewModel.Numbers =
                        new System.Collections.ObjectModel.ObservableCollection<InspectorPhoneNumberViewModel>(
                            contact.Numbers.Select(x => new InspectorPhoneNumberViewModel
                            {
                                Number = x.NumberValue,
                                ParentViewModel = viewModel,
                                NumberName = x.NumberType
                            }));
                }

                Logger.Trace("Release interop COM object");
                // The Outlook item is released once its data has been copied into the view model.
                // Only the view model is used after this point.
                Marshal.ReleaseComObject(inspectorItem);

                ((FrameworkElement)this.elementHost1.Child).DataContext = viewModel;
            }
            catch (System.Exception ex)
            {
                Logger.ErrorException("", ex);
            }
        }
    }
}
