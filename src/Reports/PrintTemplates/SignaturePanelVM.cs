/*
 * Holds the display values for one signature panel on a printed report and raises a change
 * notification when a value actually changes, so bound views refresh. The constructor fills the
 * values from a signature, or marks the panel unverified when none is given.
 */
using MTCommon;
using System;

namespace LORRIRIA.Reports.PrintTemplates
{
	public class SignaturePanelVM : NotifyPropertyChangedBase
	{
		private Security.Signature _signature;

		public SignaturePanelVM(Security.Signature signature)
		{
			this._signature = signature;
			// With no signature, only SignedString is set, so SignedTime keeps the default
			// DateTime and SignedName stays null.
			if (this._signature == null)
			{
				this.SignedString = LORRIRIA.Properties.Resources.UNVERIFIED;
				return;
			}
			this.SignedString = LORRIRIA.Properties.Resources.VERIFIED;
			this.SignedTime = signature.SignTime;
			this.SignedName = signature.FullName;
		}

		public DateTime SignedTime
		{
			get
			{
				return this._SignedTime;
			}
			set
			{
				// Assigning the current value again raises no event.
				if (value == this._SignedTime)
				{
					return;
				}
				this._SignedTime = value;
				base.OnPropertyChanged("SignedTime");
			}
		}

		public string SignedName
		{
			get
			{
				return this._SignedName;
			}
			set
			{
				if (value == this._SignedName)
				{
					return;
				}
				this._SignedName = value;
				base.OnPropertyChanged("SignedName");
			}
		}

		public string SignedString
		{
			get
			{
				return this._SignedString;
			}
			set
			{
				if (value == this._SignedString)
				{
					return;
				}
				this._SignedString = value;
				base.OnPropertyChanged("SignedString");
			}
		}

		private DateTime _SignedTime;

		private string _SignedName;

		private string _SignedString;
	}
}
