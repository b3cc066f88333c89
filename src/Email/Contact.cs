/*
 * A serializable contact whose five string fields start out empty. Identity rests only on Email:
 * Equals and GetHashCode both use it, so two contacts with the same email but different names
 * count as equal and hash alike in sets and dictionaries. Clone copies each field into a new
 * Contact.
 */
using System;
using System.Data.SQLite;
using System.Runtime;
using System.Linq.Expressions;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Properties;

namespace LORRIRIA.Email
{
    #region Contact
    [Serializable]
    public class Contact : IEquatable<Contact>, ICloneable
    {
        public Contact()
        {
            // The chained assignment sets all five fields to empty, so a new contact never holds
            // null in Email, which equality and hashing read.
            Phone = Email = Display = Last = First = string.Empty;
        }

        #region AUTO-Generated

        private string _First;
        public string First
        {
            get { return _First; }
            set { _First = value; }
        }
        private string _Last;
        public string Last
        {
            get { return _Last; }
            set { _Last = value; }
        }
        private string _Display;
        public string Display
        {
            get { return _Display; }
            set { _Display = value; }
        }
        private string _Email;
        public string Email
        {
            get { return _Email; }
            set { _Email = value; }
        }
        private string _Phone;
        public string Phone
        {
            get { return _Phone; }
            set { _Phone = value; }
        }
        #endregion AUTO-Generated

        #region Object Overrides
        public override string ToString()
        {
            // For example, Display "Sales" and Email "s" give "Sales (s)".
            return string.Format("{0} ({1})", Display, Email);
        }

        public override bool Equals(object obj)
        {
            return obj is Contact other && Equals(other);
        }

        public override int GetHashCode()
        {
            return Email.GetHashCode();
        }
        #endregion Object Overrides

        #region IEquatable<Contact> Members
        public bool Equals(Contact other)
        {
            // Uses string.CompareTo, which is case-sensitive; both other and this Email must be
            // non-null.
            return Email.CompareTo(other.Email) == 0;
        }
        #endregion IEquatable<Contact> Members

        #region ICloneable Members
        /// <summary>
        /// Creates a deep clone of the current instance
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Copying the string references is enough for independence, because strings are
            // immutable.
            Contact clone = new Contact();
            clone.First = this.First;
            clone.Last = this.Last;
            clone.Display = this.Display;
            clone.Email = this.Email;
            clone.Phone = this.Phone;

            return clone;
        }
        #endregion ICloneable Members
    }
    #endregion Contact
}
