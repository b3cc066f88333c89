/*
 * Keeps a summary record of one stored report: comment, dates, users, title, type, series count
 * and signature. Most properties raise a change event only when the new value differs. Construct
 * builds a record from a database report row, Update refreshes it from a loaded report, and
 * GetReport asks the owning collection for the full report. Records can be turned into bytes and
 * back through binary serialization.
 */
using MTCommon;
using MTCommon.Extensions;
using LORRIRIA.Database;
using LORRIRIA.Helper_Classes;
using System;
using LORRIRIA.Security;

namespace LORRIRIA.Reports
{
	[Serializable]
	public class ReportFileDB : NotifyPropertyChangedBase
	{
        private string _Comment;
		private DateTime _Created;
		private DateTime _Modified;
		private string _CreateUser;
		private string _ModifiedUser;
		private int _ID;
		private string _Title;
		private int _SeriesCount;
		private Signature _SignedUser;
		/// <summary>
		/// The owning collection is set only by the constructor. GetReport delegates to it, so it
		/// must be non-null when GetReport is called.
		/// </summary>
		private MTReportCollection _parent;
		private ReportType _type;

		public ReportFileDB(MTReportCollection parent)
		{
			_parent = parent;
		}

		public string Comment
		{
			get
			{
				return _Comment;
			}
			set
			{
				if (value == _Comment) return;
				_Comment = value;
				OnPropertyChanged("Comment");
			}
		}

		public DateTime Created
		{
			get { return _Created; }
			set
			{
				if (value == _Created) return;
				_Created = value;
				OnPropertyChanged("Created");
			}
		}

		public DateTime Modified
		{
			get { return _Modified; }
			set
			{
				if (value == _Modified) return;
				_Modified = value;
				OnPropertyChanged("Modified");
			}
		}

		public string CreateUser
		{
			get { return _CreateUser; }
			set
			{
				if (value == _CreateUser) return;
				_CreateUser = value;
				OnPropertyChanged("CreateUser");
			}
		}

		public string ModifiedUser
		{
			get { return _ModifiedUser; }
			set
			{
				if (value == _ModifiedUser) return;
				_ModifiedUser = value;
				OnPropertyChanged("ModifiedUser");
			}
		}

		/// <summary>
		/// Unlike the other properties, ReportID has no equality check and raises no change event.
		/// </summary>
		public int ReportID
		{
			get { return _ID; }
			set { _ID = value; }
		}

		public string Title
		{
			get { return _Title; }
			set
			{
				if (value == _Title) return;
				_Title = value;
				OnPropertyChanged("Title");
			}
		}

		public int SeriesCount
		{
			get { return _SeriesCount; }
			set
			{
				if (value == _SeriesCount) return;
				_SeriesCount = value;
				OnPropertyChanged("SeriesCount");
			}
		}

		public Signature SignedUser
		{
			get { return _SignedUser; }
			set
			{
				// Compares by reference, so assigning an equal but distinct Signature instance
				// still replaces the stored one and raises the event.
				if (ReferenceEquals(value, _SignedUser)) return;
				_SignedUser = value;
				OnPropertyChanged("SignedUser");
			}
		}

		public MTReport GetReport()
		{
			return _parent.GetReport(this);
		}

		public ReportType Type
		{
			get { return _type; }
			set
			{
				if (value == _type) return;
				_type = value;
				OnPropertyChanged("Type");
			}
		}

		/// <summary>
		/// Created and Modified are converted from their stored binary UTC form. SeriesCount is the
		/// number of dataset view states in the report's collection, and key becomes ReportID.
		/// </summary>
		public static ReportFileDB Construct(Report report, MTReportCollection parent, int key)
        {
            return new ReportFileDB(parent)
            {
                Comment = report.Comment,
                Created = report.Created.FromUTCBinary(),
                Modified = report.Modified.FromUTCBinary(),
                CreateUser = report.CreateUser,
                ModifiedUser = report.ModifiedUser,
                Title = report.Title,
                ReportID = key,
                Type = (ReportType)report.Type,
                SeriesCount = report.Collection.DatasetViewStates.Count,
                SignedUser = Signature.Deserialize(report.Signatures)
                
            };
        }
        /// <summary>
        /// ReportID, SeriesCount and SignedUser are left untouched, so they keep the values set
        /// when the record was built.
        /// </summary>
        public void Update(MTReport report)
		{
			Comment = report.Comment;
			Created = report.CreatedDate;
			Modified = report.ModifiedDate;
			CreateUser = report.CreationUser;
			ModifiedUser = report.LastModifiedUser;
			Title = report.Title;
			Type = report.Type;
		}
		/// <summary>
		/// Casts the deserialized object, so bytes holding any other type fail the cast.
		/// </summary>
		public static ReportFileDB Deserialize(byte[] inbytes)
		{
			return (ReportFileDB)inbytes.DeserializeFromFile();
		}

		public byte[] Serialize()
		{
			return SerializerHelper.SerializeToFile(this);
		}

      
    }
}
