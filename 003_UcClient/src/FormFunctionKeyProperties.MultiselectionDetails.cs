using System.Collections.Generic;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.Data;
using DevExpress.Data.Mask;
using DevExpress.XtraExport;
using DevExpress.XtraExport.Helpers;
using DevExpress.XtraPrinting;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Popup;
using IO.Swagger.Model;

namespace UcClient
{
    public partial class FormFunctionKeyProperties : DevExpress.XtraEditors.XtraForm
    {
        private static readonly NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();
    }

    internal class BlfMultiselectionDetails
    {
        internal BlfMultiselectionDetails(string name, IO.Swagger.Model.Account assignedAccount)
        {
            AssignedAccount = assignedAccount;
            m_functionKeyName = string.IsNullOrEmpty(name) ? AssignedAccount.DisplayInformation : name;
        }

        internal IO.Swagger.Model.Account AssignedAccount;
        internal string m_functionKeyName;

        public string FunctionKeyName { get { return m_functionKeyName; } set { m_functionKeyName = value; } }

        public string CallNumber { get { return AssignedAccount.PrimaryInternalPhoneNumber; } }
    }


    internal class PoMultiselectionDetails
    {
        internal PoMultiselectionDetails(string name, string assignedPoNumber)
        {
            PoNumber = assignedPoNumber;
            FunctionKeyName = name;
        }

        public string PoNumber { get; set; }

        public string FunctionKeyName { get; set; }
    }

    public class SignalNumberMultiselectionDetails
    {
        private IO.Swagger.Model.PhoneNumber m_assignedPhoneNumber;
        internal string m_functionKeyName;
        private string m_formattedNumber;

        public SignalNumberMultiselectionDetails(string name, IO.Swagger.Model.PhoneNumber assignedPhoneNumber)
        {
            AssignedPhoneNumber = assignedPhoneNumber;
            // if no name supplied use number as default
            m_functionKeyName = string.IsNullOrEmpty(name) ? m_formattedNumber : name;
        }

        internal IO.Swagger.Model.PhoneNumber AssignedPhoneNumber
        {
            get
            {
                return m_assignedPhoneNumber;
            }
            set
            {
                m_assignedPhoneNumber = value;
                m_formattedNumber = FormFunctionKeySelectSignalNumber.GetDisplayPhoneNumber(m_assignedPhoneNumber);
            }
        }

        public string FunctionKeyName { get { return m_functionKeyName; } set { m_functionKeyName = value; } }
        public string FormattedNumber { get { return m_formattedNumber; } }
        public int NumberId { get { return m_assignedPhoneNumber.Id.GetValueOrDefault(0); } }
    }

}
