/*
 * Represents one autocomplete suggestion that pairs a contact's name with one phone number and an
 * optional number field name. Equality and hashing use only the full name and the number, so two
 * suggestions that differ only in display name or field name count as the same entry. Sorting
 * orders by display name, then by number length, then by number text. Each setter also raises
 * change notices for the computed properties that read its field.
 */
using System;

namespace OutlookConnector
{
	public class AutoCompleteContactItemViewModel : ViewModelBase, IComparable
	{
		private string _fullName;
		private string _number;

		private string _displayName;
		public string DisplayName
		{
			get 
			{
				// With no display name set, the full name is shown; setting DisplayName back to
				// null restores that fallback.
				return _displayName ?? FullName;
			}
			set 
			{
				_displayName = value;
				this.NotifyPropertyChanged(() => DisplayName);
				this.NotifyPropertyChanged(() => FullName);
			}
		}

		public string FullName
		{
			get { return _fullName; }
			set
			{
				_fullName = value;
				this.NotifyPropertyChanged(() => FullName);
				this.NotifyPropertyChanged(() => DisplayName);
			}
		}
		public string Number
		{
			get { return _number; }
			set
			{
				_number = value;
				this.NotifyPropertyChanged(() => Number);
				this.NotifyPropertyChanged(() => NumberWithNumberName);
			}
		}
		public string NumberWithNumberName
		{
			get
			{
				// The field name is translated only when present; an empty translation gives the
				// bare number, otherwise the result looks like "123 (X)" with X the translated
				// name.
				string translatedNumberName = !string.IsNullOrEmpty(NumberName) ? ContactController.TranslatePhoneNumberField(NumberName) : string.Empty;
				return string.IsNullOrEmpty(translatedNumberName) ? _number : $"{_number} ({translatedNumberName})";
			}
		}

		private string _numberName;
		public string NumberName
		{
			get { return _numberName; }
			set 
			{
				_numberName = value;
				this.NotifyPropertyChanged(() => NumberName);
				this.NotifyPropertyChanged(() => NumberWithNumberName);
			}
		}

		public override string ToString()
		{
			string translatedNumberName = !string.IsNullOrEmpty(NumberName) ? ContactController.TranslatePhoneNumberField(NumberName) : string.Empty;
			return String.Format("{0} ({1}, {2})", (FullName ?? "null"), (Number ?? "null"), (translatedNumberName ?? "null"));
		}

		protected bool Equals(AutoCompleteContactItemViewModel other)
		{
			return string.Equals(_fullName, other._fullName) && string.Equals(_number, other._number);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != GetType()) return false;
			return Equals((AutoCompleteContactItemViewModel) obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				return ((_fullName != null ? _fullName.GetHashCode() : 0)*397) ^ (_number != null ? _number.GetHashCode() : 0);
			}
		}

		public int CompareTo(object obj)
		{
			AutoCompleteContactItemViewModel other = obj as AutoCompleteContactItemViewModel;
			// Objects of any other type compare as equal rather than throwing.
			if (other == null) return 0;

			int r = this.DisplayName.CompareTo(other.DisplayName);
			if (r != 0)
			{
				return r;
			}

			// Shorter numbers sort first: "1234" against "123456" gives -2 before any character
			// comparison.
			r = this.Number.Length - other.Number.Length;
			if (r != 0)
			{
				return r;
			}

			r = this.Number.CompareTo(other.Number);
			return r;
		}
	}
}
