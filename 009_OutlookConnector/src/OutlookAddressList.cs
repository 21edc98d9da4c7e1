/*
 * Holds an address list's ID and display name, with value equality on both fields.
 */
using Microsoft.Office.Interop.Outlook;

namespace OutlookConnector
{
    public class OutlookAddressList
    {
        public string Id { get; set; }
        public string Name { get; set; }

        public OutlookAddressList()
        {
        }

        public OutlookAddressList(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public override bool Equals(object obj)
        {
            OutlookAddressList list = obj as OutlookAddressList;

            if (list == null)
            {
                return false;
            }
            else
            {
                // Two lists are equal only when both Id and Name match, and two nulls count as a
                // match.
                return list.Id == Id && list.Name == Name;
            }
        }

        public override int GetHashCode()
        {
            // Sums the two string hashes, skipping nulls, so objects that Equals treats as alike
            // share a hash code.
            int stringHashCode = 0;

            if (Id != null)
            {
                stringHashCode += Id.GetHashCode();
            }

            if (Name != null)
            {
                stringHashCode += Name.GetHashCode();
            }

            return stringHashCode;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
