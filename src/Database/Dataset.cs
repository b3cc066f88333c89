/*
 * Defines an Entity Framework entity for the Dataset type of the MTDBModel model. It derives from
 * EntityObject so that an object context can track it. Each scalar property keeps its value in a
 * private backing field and wraps every write in ReportPropertyChanging and ReportPropertyChanged,
 * which is how the context learns that a column changed. Relationship properties hold no fields of
 * their own; they ask the entity's RelationshipManager for the collection or reference named by an
 * association and a target role, so both ends of an association see the same related objects.
 * CreateDataset fills the non-nullable scalars in one call.
 */
namespace LORRIRIA.Database
{
    
    /// <summary>
    /// IsReference=true makes the DataContract serializer keep object identity. A Dataset reached
    /// twice through its relationships, such as back from a Dataset_Data's Datasets collection, is
    /// written once and referenced after that instead of looping.
    /// </summary>
    [global::System.Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="MTDBModel", Name="Dataset")]
    public class Dataset : global::System.Data.Objects.DataClasses.EntityObject
    {
        /// <summary>
        /// Create a new Dataset object.
        /// </summary>
        /// <param name="datasetID">Initial value of the DatasetID property.</param>
        /// <param name="timeZone">Initial value of the TimeZone property.</param>
        /// <param name="readings">Initial value of the Readings property.</param>
        /// <param name="directoryID">Initial value of the DirectoryID property.</param>
        /// <param name="startTime">Initial value of the StartTime property.</param>
        /// <param name="endTime">Initial value of the EndTime property.</param>
        /// <param name="deviceType">Initial value of the DeviceType property.</param>
        /// <param name="serial">Initial value of the Serial property.</param>
        /// <param name="user_DeviceID">Initial value of the User_DeviceID property.</param>
        /// <param name="last_Cal">Initial value of the Last_Cal property.</param>
        /// <param name="readingRate">Initial value of the ReadingRate property.</param>
        /// <param name="triggers">Initial value of the Triggers property.</param>
        /// <param name="isRealtime">Initial value of the IsRealtime property.</param>
        /// <param name="dataID">Initial value of the DataID property.</param>
        public static Dataset CreateDataset(long datasetID, global::System.String timeZone, long readings, long directoryID, long startTime, long endTime, global::System.String deviceType, global::System.String serial, global::System.String user_DeviceID, long last_Cal, double readingRate, long triggers, bool isRealtime, long dataID)
        {
            // The factory goes through the public setters rather than the fields, so each value
            // passes SetValidValue. A null timeZone, deviceType, serial or user_DeviceID throws a
            // ConstraintException before the object is returned. OldDirectory and DownloadTime are
            // not set and stay null.
            Dataset dataset = new Dataset();
            // With datasetID 0, the key setter sees no change from the field's default of 0 and
            // returns without raising notifications. The field still ends up 0.
            dataset.DatasetID = datasetID;
            dataset.TimeZone = timeZone;
            dataset.Readings = readings;
            dataset.DirectoryID = directoryID;
            dataset.StartTime = startTime;
            dataset.EndTime = endTime;
            dataset.DeviceType = deviceType;
            dataset.Serial = serial;
            dataset.User_DeviceID = user_DeviceID;
            dataset.Last_Cal = last_Cal;
            dataset.ReadingRate = readingRate;
            dataset.Triggers = triggers;
            dataset.IsRealtime = isRealtime;
            // DataID is only a scalar write here; the Data navigation property is not touched, so
            // no related Dataset_Data is attached by this factory.
            dataset.DataID = dataID;
            return dataset;
        }
        /// <summary>
        /// This is the entity key. Its setter differs from the other scalars by comparing before
        /// notifying, so writing the same value again does nothing.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public long DatasetID
        {
            get
            {
                return this._DatasetID;
            }
            set
            {
                // For an entity the context already tracks, EF rejects a key change inside
                // ReportPropertyChanging. This equality check keeps a reassignment of the current
                // key from reaching that call and throwing.
                if (this._DatasetID != value)
                {
                    this.ReportPropertyChanging("DatasetID");
                    // For a long, SetValidValue performs no check and returns the value unchanged.
                    this._DatasetID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("DatasetID");
                }
            }
        }
        /// <summary>
        /// The getter reads this backing field. Writing it directly would skip
        /// ReportPropertyChanging and ReportPropertyChanged, so the context would not see the
        /// change.
        /// </summary>
        private long _DatasetID;
        
        /// <summary>
        /// Non-key setters notify even when the new value equals the old one. Assigning an
        /// unchanged TimeZone therefore still reports a change for a tracked entity.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string TimeZone
        {
            get
            {
                return this._TimeZone;
            }
            set
            {
                this.ReportPropertyChanging("TimeZone");
                // The false argument marks the column as non-nullable. Assigning null throws a
                // ConstraintException after ReportPropertyChanging but before the field is
                // written, so the old value stays in place.
                this._TimeZone = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("TimeZone");
            }
        }
        private string _TimeZone;
        
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long Readings
        {
            get
            {
                return this._Readings;
            }
            set
            {
                this.ReportPropertyChanging("Readings");
                // No range check is applied; negative counts are stored as given.
                this._Readings = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Readings");
            }
        }
        private long _Readings;
        
        /// <summary>
        /// This is its own column value. Nothing in this class keeps it in step with the Directory
        /// navigation property further down.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long DirectoryID
        {
            get
            {
                return this._DirectoryID;
            }
            set
            {
                this.ReportPropertyChanging("DirectoryID");
                this._DirectoryID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("DirectoryID");
            }
        }
        private long _DirectoryID;
        
        /// <summary>
        /// No check relates StartTime to EndTime. Any long is accepted, including an end earlier
        /// than the start.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public long StartTime
        {
            get
            {
                return this._StartTime;
            }
            set
            {
                this.ReportPropertyChanging("StartTime");
                this._StartTime = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("StartTime");
            }
        }
        private long _StartTime;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public long EndTime
        {
            get
            {
                return this._EndTime;
            }
            set
            {
                this.ReportPropertyChanging("EndTime");
                this._EndTime = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("EndTime");
            }
        }
        private long _EndTime;
        
        /// <summary>
        /// Same non-nullable string pattern as TimeZone; an empty string passes, only null is
        /// rejected.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DeviceType
        {
            get
            {
                return this._DeviceType;
            }
            set
            {
                this.ReportPropertyChanging("DeviceType");
                this._DeviceType = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("DeviceType");
            }
        }
        private string _DeviceType;
        
        /// <summary>
        /// Non-nullable like DeviceType; a null serial throws and the previous value is kept.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Serial
        {
            get
            {
                return this._Serial;
            }
            set
            {
                this.ReportPropertyChanging("Serial");
                this._Serial = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Serial");
            }
        }
        private string _Serial;
        
        /// <summary>
        /// Non-nullable string, checked by SetValidValue with false exactly as the other required
        /// strings.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string User_DeviceID
        {
            get
            {
                return this._User_DeviceID;
            }
            set
            {
                this.ReportPropertyChanging("User_DeviceID");
                this._User_DeviceID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("User_DeviceID");
            }
        }
        private string _User_DeviceID;
        
        /// <summary>
        /// Plain long with no validation, stored exactly as assigned.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long Last_Cal
        {
            get
            {
                return this._Last_Cal;
            }
            set
            {
                this.ReportPropertyChanging("Last_Cal");
                this._Last_Cal = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Last_Cal");
            }
        }
        private long _Last_Cal;
        
        /// <summary>
        /// For a double, SetValidValue returns the value unchanged, so special values such as NaN
        /// are stored as given.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public double ReadingRate
        {
            get
            {
                return this._ReadingRate;
            }
            set
            {
                this.ReportPropertyChanging("ReadingRate");
                this._ReadingRate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ReadingRate");
            }
        }
        private double _ReadingRate;
        
        /// <summary>
        /// Plain long; every assignment reports a change, even when the value is unchanged.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public long Triggers
        {
            get
            {
                return this._Triggers;
            }
            set
            {
                this.ReportPropertyChanging("Triggers");
                this._Triggers = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Triggers");
            }
        }
        private long _Triggers;
        
        /// <summary>
        /// OldDirectory is one of the two nullable scalars. The true argument lets null through,
        /// and CreateDataset leaves it null.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public string OldDirectory
        {
            get
            {
                return this._OldDirectory;
            }
            set
            {
                this.ReportPropertyChanging("OldDirectory");
                this._OldDirectory = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("OldDirectory");
            }
        }
        private string _OldDirectory;
        
        /// <summary>
        /// This is a nullable long. A null is stored as it is, and no default is put in its place.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<long> DownloadTime
        {
            get
            {
                return this._DownloadTime;
            }
            set
            {
                this.ReportPropertyChanging("DownloadTime");
                this._DownloadTime = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("DownloadTime");
            }
        }
        private global::System.Nullable<long> _DownloadTime;
        
        /// <summary>
        /// Non-nullable bool; the false default applies until CreateDataset or a caller sets it.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsRealtime
        {
            get
            {
                return this._IsRealtime;
            }
            set
            {
                this.ReportPropertyChanging("IsRealtime");
                this._IsRealtime = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("IsRealtime");
            }
        }
        private bool _IsRealtime;
        
        /// <summary>
        /// This is a scalar column separate from the Data navigation property. This class contains
        /// no code that keeps the two in step.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public long DataID
        {
            get
            {
                return this._DataID;
            }
            set
            {
                this.ReportPropertyChanging("DataID");
                this._DataID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("DataID");
            }
        }
        private long _DataID;
        
        /// <summary>
        /// This is the collection end of FK_DatasetViewState_0. The getter returns the collection
        /// that the RelationshipManager keeps for this entity, so adding or removing items changes
        /// the relationship. XmlIgnore and SoapIgnore leave it out of XML and SOAP serialization,
        /// while DataMember keeps it in DataContract output.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("MTDBModel", "FK_DatasetViewState_0", "DatasetViewState")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<DatasetViewState> DatasetViewStates
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DatasetViewState>("MTDBModel.FK_DatasetViewState_0", "DatasetViewState");
            }
            set
            {
                // A null assignment is ignored and the existing collection stays. A non-null one
                // goes to InitializeRelatedCollection, which lets a deserializer install a
                // collection it rebuilt.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<DatasetViewState>("MTDBModel.FK_DatasetViewState_0", "DatasetViewState", value);
                }
            }
        }
        /// <summary>
        /// Follows the DatasetViewStates pattern for the FK_Channel_0 association with Channel as
        /// the target role. The association and role strings must match the MTDBModel metadata
        /// exactly.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("MTDBModel", "FK_Channel_0", "Channel")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<Channel> Channels
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Channel>("MTDBModel.FK_Channel_0", "Channel");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Channel>("MTDBModel.FK_Channel_0", "Channel", value);
                }
            }
        }
        /// <summary>
        /// This is the single-valued end of DSDirectoryDataset. The getter reads the Value of the
        /// EntityReference, which is null when no directory is related or none is loaded.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("MTDBModel", "DSDirectoryDataset", "DSDirectory")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public DSDirectory Directory
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DSDirectory>("MTDBModel.DSDirectoryDataset", "DSDirectory").Value;
            }
            // Unlike the DirectoryReference setter, assigning null here is not ignored. It sets
            // Value to null, which removes the relationship.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DSDirectory>("MTDBModel.DSDirectoryDataset", "DSDirectory").Value = value;
            }
        }
        /// <summary>
        /// Exposes the EntityReference itself, which is the object to call Load on or to read the
        /// related EntityKey from. Browsable(false) hides it from property grids and designers.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<DSDirectory> DirectoryReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DSDirectory>("MTDBModel.DSDirectoryDataset", "DSDirectory");
            }
            set
            {
                // As with the collections, only a non-null reference is installed. Assigning null
                // leaves the current reference in place.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DSDirectory>("MTDBModel.DSDirectoryDataset", "DSDirectory", value);
                }
            }
        }
        /// <summary>
        /// Collection end of FK_RealTimePoints_0. Note that the association name is plural while
        /// the role string is the singular RealTimePoint; both must be used exactly as written.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("MTDBModel", "FK_RealTimePoints_0", "RealTimePoint")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<RealTimePoint> RealTimePoints
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<RealTimePoint>("MTDBModel.FK_RealTimePoints_0", "RealTimePoint");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<RealTimePoint>("MTDBModel.FK_RealTimePoints_0", "RealTimePoint", value);
                }
            }
        }
        /// <summary>
        /// This is the single-valued end of FK_Dataset_0, pointing to Dataset_Data. From the other
        /// side, Dataset_Data.Datasets lists every Dataset related to that record, so several
        /// datasets can share one Dataset_Data.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("MTDBModel", "FK_Dataset_0", "Dataset_Data")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Dataset_Data Data
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Dataset_Data>("MTDBModel.FK_Dataset_0", "Dataset_Data").Value;
            }
            // Assigning null here clears the relationship, as with Directory.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Dataset_Data>("MTDBModel.FK_Dataset_0", "Dataset_Data").Value = value;
            }
        }
        /// <summary>
        /// This is the reference object behind Data, used to load or inspect the related
        /// Dataset_Data without going through its Value. It is hidden from property grids.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<Dataset_Data> DataReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Dataset_Data>("MTDBModel.FK_Dataset_0", "Dataset_Data");
            }
            set
            {
                // Only a non-null reference is installed; a null assignment is silently ignored.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Dataset_Data>("MTDBModel.FK_Dataset_0", "Dataset_Data", value);
                }
            }
        }
    }
}
