using System;
using System.Text;

using System.Runtime.Serialization;

using LORRIRIA.Helper_Classes;

namespace LORRIRIA.Security
{
    [Serializable]
    public class Signature : ISerializable
    {
        // Serialization objects
        private const String USERNAME = "UserName";
        /// <summary>
        /// These key names are part of the stored format. Renaming one means existing blobs in the
        /// database no longer fill that field.
        /// </summary>
        private const String FIRSTNAME = "FirstName";
        private const String LASTNAME = "LastName";
        private const String COMMENT = "Comment";
        private const String USERID = "UserID";
        private const String SIGNTIME = "SignTime";
        private const String ISLOCKED = "IsLocked";
        private const String CHANGESACCEPTED = "ChangesAccepted";

        /// <summary>
        /// The username of the user who signed
        /// </summary>
        public String UserName
        {
            get { return this._UserName; }
            private set { this._UserName = value; }
        }
        private String _UserName;

        /// <summary>
        /// The First Name of the user who signed
        /// </summary>
        public String FirstName
        {
            get { return this._FirstName; }
            private set { this._FirstName = value; }
        }
        private String _FirstName;

        /// <summary>
        /// The Last Name of the user who signed
        /// </summary>
        public String LastName
        {
            get { return this._LastName; }
            private set { this._LastName = value; }
        }
        private String _LastName;

        /// <summary>
        /// Comment containing the reason for signing
        /// </summary>
        public String Comment
        {
            get { return this._Comment; }
            private set { this._Comment = value; }
        }
        private String _Comment;

        /// <summary>
        /// The ID of the user in the security database
        /// </summary>
        private long UserID
        {
            // UserID is not exposed publicly. It is only carried through the blob alongside the
            // names.
            get { return this._UserID; }
            set { this._UserID = value; }
        }
        private long _UserID;

        /// <summary>
        /// The time the signature was made
        /// </summary>
        public DateTime SignTime
        {
            get { return this._SignTime; }
            private set { this._SignTime = value; }
        }
        private DateTime _SignTime;

        /// <summary>
        /// Full name of the person who signed the file.
        /// </summary>
        public String FullName
        {
            get
            {
                // A null first or last name shows as empty text, so the result can have a leading
                // or trailing space, e.g. "Ann ".
                return String.Format("{0} {1}", this.FirstName, this.LastName);
            }
        }

        /// <summary>
        /// Whether or not that signature is locked
        /// </summary>
        public bool IsLocked
        {
            get { return this._IsLocked; }
            private set { this._IsLocked = value; }
        }
        private bool _IsLocked;

        /// <summary>
        /// Whether or not any changes have been accepted to
        /// this document.
        /// </summary>
        public bool ChangesAccepted
        {
            get { return this._ChangesAccepted; }
            private set { this._ChangesAccepted = value; }
        }
        private bool _ChangesAccepted;

        /// <summary>
        /// The current user's signature, made now, accepting or rejecting the changes.
        /// </summary>
        public Signature(bool changesAccepted, String comment)
        {
            User user = Secure.CurrentUser;
            this.UserName = user.Username;
            this.FirstName = user.FirstName;
            this.LastName = user.LastName;
            this.UserID = user.UserID;
            this.Comment = comment;
            this.SignTime = DateTime.Now;
            this.ChangesAccepted = changesAccepted;
        }

        /// <summary>
        /// This is the constructor the formatter calls.
        /// </summary>
        private Signature(SerializationInfo info, StreamingContext context)
        {
            // Walking the stored entries, instead of reading each key directly, lets a blob that
            // lacks a key still load: that field keeps its default (null, 0, false or
            // DateTime.MinValue). Entries with unknown names are ignored.
            foreach (SerializationEntry theEntry in info)
            {
                switch (theEntry.Name)
                {
                    case USERNAME:
                        this.UserName = info.GetString(USERNAME);
                        break;

                    case FIRSTNAME:
                        this.FirstName = info.GetString(FIRSTNAME);
                        break;

                    case LASTNAME:
                        this.LastName = info.GetString(LASTNAME);
                        break;

                    case USERID:
                        this.UserID = info.GetInt64(USERID);
                        break;

                    case COMMENT:
                        this.Comment = info.GetString(COMMENT);
                        break;

                    case SIGNTIME:
                        DateTime time = info.GetDateTime(SIGNTIME);
                        // The stored time is UTC, so it is converted back to local time here.
                        // Without this, a signature would read back shifted by the machine's UTC
                        // offset.
                        this.SignTime = time.ToLocalTime();
                        break;

                    case ISLOCKED:
                        this.IsLocked = info.GetBoolean(ISLOCKED);
                        break;

                    case CHANGESACCEPTED:
                        this.ChangesAccepted = info.GetBoolean(CHANGESACCEPTED);
                        break;
                }
            }
        }

        /// <summary>
        /// Lock the signature so that it can't be changed
        /// </summary>
        internal void Lock()
        {
            // IsLocked is written to the blob, so the lock only lasts if the signature is
            // serialized again after this call.
            this.IsLocked = true;
        }

        /// <summary>
        /// Unlock the signature to allow it to be changed
        /// </summary>
        internal void Unlock()
        {
            this.IsLocked = false;
        }

        /// <summary>
        /// Serializes the object data from this signature object into the given streaming context.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(USERNAME, this.UserName);
            info.AddValue(FIRSTNAME, this.FirstName);
            info.AddValue(LASTNAME, this.LastName);
            info.AddValue(USERID, this.UserID);
            info.AddValue(COMMENT, this.Comment);
            // Stored as UTC so the blob means the same instant whatever time zone reads it. The
            // constructor converts it back to local time, so these two conversions must change
            // together.
            info.AddValue(SIGNTIME, this.SignTime.ToUniversalTime());
            info.AddValue(ISLOCKED, this.IsLocked);
            info.AddValue(CHANGESACCEPTED, this.ChangesAccepted);
        }

        /// <summary>
        /// Serializes the object into a blob of data.
        /// </summary>
        public byte[] Serialize()
        {
            return SerializerHelper.SerializeToDB(this);
        }

        /// <summary>
        /// Deserializes the data into a Signature object.
        /// </summary>
        public static Signature Deserialize(byte[] data)
        {
            // No blob means no signature. A null column reads back as a null Signature rather than
            // an error.
            if (data == null)
            {
                return null;
            }
            // If the blob holds some other type, `as` turns it into null rather than throwing, so
            // callers must check for null.
            return SerializerHelper.DeserializeFromDB(data) as Signature;
        }

        /// <summary>
        /// Serializes a signature to a byte array
        /// </summary>
        public static byte[] Serialize(Signature toSerialize)
        {
            // Mirrors Deserialize, so a null Signature is stored as a null blob and reads back as
            // null.
            if (toSerialize == null)
            {
                return null;
            }
            return toSerialize.Serialize();
        }

        /// <summary>
        /// Returns the first and last name of the user who signed.
        /// </summary>
        public override string ToString()
        {
            // Gives the same text as FullName, including the same handling of null names.
            return FirstName + " " + LastName;
        }
    }
}
