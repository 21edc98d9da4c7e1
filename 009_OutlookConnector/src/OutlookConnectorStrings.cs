/*
 * Gives typed access to the add-in's resource texts. Each property looks its key up in the
 * embedded resources on every read, using Culture.
 */
namespace OutlookConnector
{
    /// <summary>
    /// The add-in's texts (OutlookConnectorStrings.resx); Culture picks the language.
    /// </summary>
    internal class OutlookConnectorStrings
    {
        /// <summary>
        /// Created on first use.
        /// </summary>
        private static System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// The base name must match the embedded resource name, or every lookup fails.
        /// </summary>
        internal static System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new System.Resources.ResourceManager("OutlookConnector.OutlookConnectorStrings", typeof(OutlookConnectorStrings).Assembly));

        /// <summary>
        /// When this is null, ResourceManager falls back to the current UI culture. Because
        /// properties read it on each access, a change applies to every text read afterwards.
        /// </summary>
        internal static System.Globalization.CultureInfo Culture { get; set; }

        /// <summary>
        /// The text and tooltip of the call list's row for loading more entries.
        /// </summary>
        internal static string CallListMoreItemsButton => ResourceManager.GetString("CallListMoreItemsButton", Culture);

        internal static string CallListMoreItemsTooltip => ResourceManager.GetString("CallListMoreItemsTooltip", Culture);

        /// <summary>
        /// The captions of the synchronization button for its two states.
        /// </summary>
        internal static string CaptionSyncButtonCancel => ResourceManager.GetString("CaptionSyncButtonCancel", Culture);

        internal static string CaptionSyncButtonStart => ResourceManager.GetString("CaptionSyncButtonStart", Culture);

        /// <summary>
        /// Labels for incoming and outgoing calls, and for numbers found in a mail.
        /// </summary>
        internal static string LabelIncomingCall => ResourceManager.GetString("LabelIncomingCall", Culture);

        internal static string LabelMailParserDetectedPhoneNumbers => ResourceManager.GetString("LabelMailParserDetectedPhoneNumbers", Culture);

        internal static string LabelOutgoingCall => ResourceManager.GetString("LabelOutgoingCall", Culture);

        /// <summary>
        /// Display names for the kinds of phone number.
        /// </summary>
        internal static string PhoneNumberPager => ResourceManager.GetString("PhoneNumberPager", Culture);

        internal static string PhoneNumberPrimary => ResourceManager.GetString("PhoneNumberPrimary", Culture);

        internal static string PhoneNumberRadioPhone => ResourceManager.GetString("PhoneNumberRadioPhone", Culture);

        internal static string PhoneNumberTty => ResourceManager.GetString("PhoneNumberTty", Culture);

        internal static string PhoneNumberTypeAssistant => ResourceManager.GetString("PhoneNumberTypeAssistant", Culture);

        internal static string PhoneNumberTypeBusiness => ResourceManager.GetString("PhoneNumberTypeBusiness", Culture);

        internal static string PhoneNumberTypeBusiness2 => ResourceManager.GetString("PhoneNumberTypeBusiness2", Culture);

        internal static string PhoneNumberTypeBusinessFax => ResourceManager.GetString("PhoneNumberTypeBusinessFax", Culture);

        internal static string PhoneNumberTypeCallback => ResourceManager.GetString("PhoneNumberTypeCallback", Culture);

        internal static string PhoneNumberTypeCarTelephone => ResourceManager.GetString("PhoneNumberTypeCarTelephone", Culture);

        internal static string PhoneNumberTypeCompanyMain => ResourceManager.GetString("PhoneNumberTypeCompanyMain", Culture);

        internal static string PhoneNumberTypeHome => ResourceManager.GetString("PhoneNumberTypeHome", Culture);

        internal static string PhoneNumberTypeHome2 => ResourceManager.GetString("PhoneNumberTypeHome2", Culture);

        internal static string PhoneNumberTypeHomeFax => ResourceManager.GetString("PhoneNumberTypeHomeFax", Culture);

        internal static string PhoneNumberTypeMobile => ResourceManager.GetString("PhoneNumberTypeMobile", Culture);

        internal static string PhoneNumberTypeOther => ResourceManager.GetString("PhoneNumberTypeOther", Culture);

        internal static string PhoneNumberTypeOtherFax => ResourceManager.GetString("PhoneNumberTypeOtherFax", Culture);

        /// <summary>
        /// Prefixes for incoming and outgoing calls.
        /// </summary>
        internal static string PrefixIncomingCall => ResourceManager.GetString("PrefixIncomingCall", Culture);

        internal static string PrefixOutgoingCall => ResourceManager.GetString("PrefixOutgoingCall", Culture);

        /// <summary>
        /// The text of the ribbon menu item that shows the panel. A key missing from the resources
        /// gives null.
        /// </summary>
        internal static string RibbonMenuShowPanel => ResourceManager.GetString("RibbonMenuShowPanel", Culture);
    }
}
