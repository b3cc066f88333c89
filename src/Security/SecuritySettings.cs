/*
 * Holds the security policy: login attempt limit, lockout and inactivity timing, password
 * complexity rules, and password expiry with its warning period. Each setting has a default, and a
 * setter notifies through the base class only when the new value differs from the stored one.
 */
using MTCommon;
using System;

namespace LORRIRIA.Security
{
	/// <summary>
	/// The Serializable attribute lets runtime serialization copy these private fields, defaults
	/// included, directly.
	/// </summary>
	[Serializable]
	public class SecuritySettings : NotifyPropertyChangedBase
	{
		/// <summary>
		/// Three attempts by default; nothing here enforces a lower bound, so zero or negative
		/// values are stored as given.
		/// </summary>
		private int _loginAttempts = 3;

		private TimeSpan _lockoutTime = TimeSpan.FromMinutes(30.0);

		/// <summary>
		/// Inactivity lockout is on by default, and InactivityDuration keeps its value even while
		/// this flag is off.
		/// </summary>
		private bool _isInactivityLockoutEnabled = true;

		private TimeSpan _inactivityDuration = TimeSpan.FromMinutes(30.0);

		/// <summary>
		/// Minimum length 6 by default; the three include flags below are independent rules, each
		/// true by default.
		/// </summary>
		private int _minimumPasswordLength = 6;

		private bool _passMustIncludeSpecial = true;

		private bool _passMustIncludeNumber = true;

		private bool _passMustIncludeCapLetter = true;

		private bool _isPasswordExpirationEnabled = true;

		private TimeSpan _passwordExpiration = TimeSpan.FromDays(30.0);

		/// <summary>
		/// No check ties the warning period to PasswordExpiration, so a warning longer than the
		/// expiry period is accepted.
		/// </summary>
		private TimeSpan _passwordWarning = TimeSpan.FromDays(3.0);

		public int LoginAttempts
		{
			get
			{
				return this._loginAttempts;
			}
			set
			{
				// Assigning the stored value again raises nothing: setting 3 to 3 does nothing,
				// while 3 to 5 stores 5 and notifies once.
				if (this._loginAttempts != value)
				{
					this._loginAttempts = value;
					// The argument comes from StringLookup.A by number rather than as literal
					// text, and each setter passes its own number.
					base.OnPropertyChanged(StringLookup.A(1974585371));
				}
			}
		}

		public TimeSpan LockoutTime
		{
			get
			{
				return this._lockoutTime;
			}
			set
			{
				// TimeSpan equality compares tick counts, so 30 minutes and 0.5 hours count as
				// equal and raise no notification.
				if (this._lockoutTime != value)
				{
					this._lockoutTime = value;
					base.OnPropertyChanged(StringLookup.A(1974585591));
				}
			}
		}

		public bool IsInactivityLockoutEnabled
		{
			get
			{
				return this._isInactivityLockoutEnabled;
			}
			set
			{
				if (this._isInactivityLockoutEnabled != value)
				{
					this._isInactivityLockoutEnabled = value;
					base.OnPropertyChanged(StringLookup.A(1974716649));
				}
			}
		}

		public TimeSpan InactivityDuration
		{
			get
			{
				return this._inactivityDuration;
			}
			set
			{
				if (this._inactivityDuration != value)
				{
					this._inactivityDuration = value;
					base.OnPropertyChanged(StringLookup.A(1974716616));
				}
			}
		}

		public int MinimumPasswordLength
		{
			get
			{
				return this._minimumPasswordLength;
			}
			set
			{
				if (this._minimumPasswordLength != value)
				{
					this._minimumPasswordLength = value;
					base.OnPropertyChanged(StringLookup.A(1974585541));
				}
			}
		}

		public bool PasswordMustIncludeSpecialChar
		{
			get
			{
				return this._passMustIncludeSpecial;
			}
			set
			{
				if (this._passMustIncludeSpecial != value)
				{
					this._passMustIncludeSpecial = value;
					base.OnPropertyChanged(StringLookup.A(1974585561));
				}
			}
		}

		public bool PasswordMustIncludeNumber
		{
			get
			{
				return this._passMustIncludeNumber;
			}
			set
			{
				if (this._passMustIncludeNumber != value)
				{
					this._passMustIncludeNumber = value;
					base.OnPropertyChanged(StringLookup.A(1974585476));
				}
			}
		}

		public bool PasswordMustIncludeCapitalLetter
		{
			get
			{
				return this._passMustIncludeCapLetter;
			}
			set
			{
				if (this._passMustIncludeCapLetter != value)
				{
					this._passMustIncludeCapLetter = value;
					base.OnPropertyChanged(StringLookup.A(1974585700));
				}
			}
		}

		public bool IsPasswordExpirationEnabled
		{
			get
			{
				return this._isPasswordExpirationEnabled;
			}
			set
			{
				if (this._isPasswordExpirationEnabled != value)
				{
					this._isPasswordExpirationEnabled = value;
					base.OnPropertyChanged(StringLookup.A(1974585677));
				}
			}
		}

		public TimeSpan PasswordExpiration
		{
			get
			{
				return this._passwordExpiration;
			}
			set
			{
				if (this._passwordExpiration != value)
				{
					this._passwordExpiration = value;
					base.OnPropertyChanged(StringLookup.A(1974585643));
				}
			}
		}

		public TimeSpan PasswordWarning
		{
			get
			{
				return this._passwordWarning;
			}
			set
			{
				if (this._passwordWarning != value)
				{
					this._passwordWarning = value;
					base.OnPropertyChanged(StringLookup.A(1974585602));
				}
			}
		}
	}
}
