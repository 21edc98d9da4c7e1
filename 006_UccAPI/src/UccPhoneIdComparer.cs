using System;
using System.Collections.Generic;

namespace UccAPI
{
    /// <summary>
    /// Orders phone ids so the primary phone comes first, then Windows softphones by ordinal string
    /// order, then all other ids by string order.
    /// </summary>
    internal class UccPhoneIdComparer: IComparer<string>
    {
        private string m_primaryPhoneId = null;

        internal UccPhoneIdComparer(string primarPhoneId)
        {
            m_primaryPhoneId = primarPhoneId;
        } // end constructor

        public int Compare(string x, string y)
        {
            // The primary id wins before any softphone check, so a primary that is also a
            // softphone still sorts first.
            if (x == y)
                return 0;
            else if (x == m_primaryPhoneId)
                return -1;
            else if (y == m_primaryPhoneId)
                return 1;

            var xIsWindowsSoftphone = UccUtils.IsPhoneIdOfWindowsSoftphone(x);
            var yIsWindowsSoftphone = UccUtils.IsPhoneIdOfWindowsSoftphone(y);

            if (xIsWindowsSoftphone && yIsWindowsSoftphone)
                return String.Compare(x, y); // both are softphones, sort by name then
            else if (xIsWindowsSoftphone)
                return -1; // x is first since its a softphone
            else if (yIsWindowsSoftphone)
                return 1; // y is first since its a softphone

            return String.Compare(x, y);
        } // end method
    } // end class
} // end namespace
