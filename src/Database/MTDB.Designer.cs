namespace LORRIRIA.Database {
    using System;
    using System.ComponentModel;
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [EdmEntityTypeAttribute(NamespaceName = "MTDBModel", Name = "Report")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public class Report : EntityObject {
        #region Factory Method
        
        /// <summary>
        /// Create a new Report object.
        /// </summary>
        /// <param name="reportID">Initial value of the ReportID property.</param>
        /// <param name="collectionID">Initial value of the CollectionID property.</param>
        /// <param name="comment">Initial value of the Comment property.</param>
        /// <param name="created">Initial value of the Created property.</param>
        /// <param name="modified">Initial value of the Modified property.</param>
        /// <param name="createUser">Initial value of the CreateUser property.</param>
        /// <param name="modifiedUser">Initial value of the ModifiedUser property.</param>
        /// <param name="title">Initial value of the Title property.</param>
        /// <param name="directoryID">Initial value of the DirectoryID property.</param>
        /// <param name="type">Initial value of the Type property.</param>
        /// <param name="dataID">Initial value of the DataID property.</param>
        public static Report CreateReport(global::System.Int64 reportID, global::System.Int64 collectionID, global::System.String comment, global::System.Int64 created, global::System.Int64 modified, global::System.String createUser, global::System.String modifiedUser, global::System.String title, global::System.Int64 directoryID, global::System.Int64 type, global::System.Int64 dataID) {
            Report report = new Report();
            report.ReportID = reportID;
            report.CollectionID = collectionID;
            report.Comment = comment;
            report.Created = created;
            report.Modified = modified;
            report.CreateUser = createUser;
            report.ModifiedUser = modifiedUser;
            report.Title = title;
            report.DirectoryID = directoryID;
            report.Type = type;
            report.DataID = dataID;
            return report;
        }

        #endregion


        #region Primitive Properties
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 ReportID {
            get {
                return this._ReportID;
            }
            set {
                if (_ReportID != value) {
                    this.ReportPropertyChanging(global::StringLookup.A(1974725288));
                    _ReportID = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged(global::StringLookup.A(1974725288));
                }
            }
        }
        private global::System.Int64 _ReportID;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 CollectionID {
            get {
                return this._CollectionID;
            }
            set {
                this.ReportPropertyChanging(global::StringLookup.A(1974726321));
                this._CollectionID = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged(global::StringLookup.A(1974726321));
            }
        }
        private global::System.Int64 _CollectionID;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Comment {
            get {
                return this._Comment;
            }
            set {
                this.ReportPropertyChanging(global::StringLookup.A(1974717497));
                this._Comment = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged(global::StringLookup.A(1974717497));
            }
        }
        private global::System.String _Comment;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 Created {
            get {
                return this._Created;
            }
            set {
                this.ReportPropertyChanging(global::StringLookup.A(1974725305));
                this._Created = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged(global::StringLookup.A(1974725305));
            }
        }
        private global::System.Int64 _Created;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 Modified {
            get {
                return this._Modified;
            }
            set {
                this.ReportPropertyChanging(global::StringLookup.A(1974725259));
                this._Modified = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged(global::StringLookup.A(1974725259));
            }
        }
        private global::System.Int64 _Modified;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String CreateUser {
            get {
                return this._CreateUser;
            }
            set {
                this.ReportPropertyChanging(global::StringLookup.A(1974725276));
                this._CreateUser = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged(global::StringLookup.A(1974725276));
            }
        }
        private global::System.String _CreateUser;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String ModifiedUser {
            get {
                return this._ModifiedUser;
            }
            set {
                this.ReportPropertyChanging(global::StringLookup.A(1974725483));
                this._ModifiedUser = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged(global::StringLookup.A(1974725483));
            }
        }
        private global::System.String _ModifiedUser;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Title {
            get {
                return this._Title;
            }
            set {
                this.ReportPropertyChanging(global::StringLookup.A(1974725997));
                this._Title = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged(global::StringLookup.A(1974725997));
            }
        }
        private global::System.String _Title;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 DirectoryID {
            get {
                return this._DirectoryID;
            }
            set {
                this.ReportPropertyChanging(global::StringLookup.A(1974726406));
                this._DirectoryID = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged(global::StringLookup.A(1974726406));
            }
        }
        private global::System.Int64 _DirectoryID;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 Type {
            get {
                return this._Type;
            }
            set {
                this.ReportPropertyChanging(global::StringLookup.A(1974725496));
                this._Type = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged(global::StringLookup.A(1974725496));
            }
        }
        private global::System.Int64 _Type;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String OldDirectory {
            get {
                return this._OldDirectory;
            }
            set {
                this.ReportPropertyChanging(global::StringLookup.A(1974726578));
                this._OldDirectory = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged(global::StringLookup.A(1974726578));
            }
        }
        private global::System.String _OldDirectory;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Byte[] Signatures {
            get {
                return StructuralObject.GetValidValue(this._Signatures);
            }
            set {
                this.ReportPropertyChanging(global::StringLookup.A(1974725453));
                this._Signatures = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged(global::StringLookup.A(1974725453));
            }
        }
        private global::System.Byte[] _Signatures;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 DataID {
            get {
                return this._DataID;
            }
            set {
                this.ReportPropertyChanging(global::StringLookup.A(1974725739));
                this._DataID = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged(global::StringLookup.A(1974725739));
            }
        }
        private global::System.Int64 _DataID;

        #endregion

    
        #region Navigation Properties
        
        /// <summary>
        /// The collection this report belongs to.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("MTDBModel", "FK_Report_0", "Collection")]
        public Collection Collection {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Collection>(global::StringLookup.A(1974726291), global::StringLookup.A(1974726001)).Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Collection>(global::StringLookup.A(1974726291), global::StringLookup.A(1974726001)).Value = value;
            }
        }

        /// <summary>
        /// The collection this report belongs to.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Collection> CollectionReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Collection>(global::StringLookup.A(1974726291), global::StringLookup.A(1974726001));
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Collection>(global::StringLookup.A(1974726291), global::StringLookup.A(1974726001), value);
                }
            }
        }

        /// <summary>
        /// The directory this report resides in.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("MTDBModel", "RPTDirectoryReport", "RPTDirectory")]
        public RPTDirectory Directory {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<RPTDirectory>(global::StringLookup.A(1974725468), global::StringLookup.A(1974725433)).Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<RPTDirectory>(global::StringLookup.A(1974725468), global::StringLookup.A(1974725433)).Value = value;
            }
        }

        /// <summary>
        /// The directory this report resides in.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<RPTDirectory> DirectoryReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<RPTDirectory>(global::StringLookup.A(1974725468), global::StringLookup.A(1974725433));
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<RPTDirectory>(global::StringLookup.A(1974725468), global::StringLookup.A(1974725433), value);
                }
            }
        }

        /// <summary>
        /// The report_data represented by this report.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("MTDBModel", "FK_Report_01", "Report_Data")]
        public Report_Data Data {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Report_Data>(global::StringLookup.A(1974725398), global::StringLookup.A(1974725121)).Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Report_Data>(global::StringLookup.A(1974725398), global::StringLookup.A(1974725121)).Value = value;
            }
        }

        /// <summary>
        /// The report_data represented by this report.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Report_Data> DataReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Report_Data>(global::StringLookup.A(1974725398), global::StringLookup.A(1974725121));
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Report_Data>(global::StringLookup.A(1974725398), global::StringLookup.A(1974725121), value);
                }
            }
        }

        #endregion

    }
    
    [EdmEntityTypeAttribute(NamespaceName = "MTDBModel", Name = "Report_Data")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public class Report_Data : EntityObject {
        #region Factory Method
        
        /// <summary>
        /// Create a new Report_Data object.
        /// </summary>
        /// <param name="index">Initial value of the Index property.</param>
        /// <param name="data">Initial value of the Data property.</param>
        public static Report_Data CreateReport_Data(global::System.Int64 index, global::System.Byte[] data) {
            Report_Data report_Data = new Report_Data();
            report_Data.Index = index;
            report_Data.Data = data;
            return report_Data;
        }

        #endregion


        #region Primitive Properties
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 Index {
            get {
                return this._Index;
            }
            set {
                if (_Index != value) {
                    this.ReportPropertyChanging(global::StringLookup.A(1974725773));
                    _Index = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged(global::StringLookup.A(1974725773));
                }
            }
        }
        private global::System.Int64 _Index;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Byte[] Data {
            get {
                return StructuralObject.GetValidValue(this._Data);
            }
            set {
                this.ReportPropertyChanging(global::StringLookup.A(1974726286));
                this._Data = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged(global::StringLookup.A(1974726286));
            }
        }
        private global::System.Byte[] _Data;

        #endregion

    
        #region Navigation Properties
        
        /// <summary>
        /// The reports pointing to this data.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("MTDBModel", "FK_Report_01", "Report")]
        public EntityCollection<Report> Reports {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Report>(global::StringLookup.A(1974725398), global::StringLookup.A(1974726519));
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Report>(global::StringLookup.A(1974725398), global::StringLookup.A(1974726519), value);
                }
            }
        }

        #endregion

    }
    
    [EdmEntityTypeAttribute(NamespaceName = "MTDBModel", Name = "RPTCollectionDirectory")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public class RPTCollectionDirectory : RPTDirectory {
        #region Factory Method
        
        /// <summary>
        /// Create a new RPTCollectionDirectory object.
        /// </summary>
        /// <param name="directoryID">Initial value of the DirectoryID property.</param>
        /// <param name="parentID">Initial value of the ParentID property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="specialFolder">Initial value of the SpecialFolder property.</param>
        /// <param name="isReadOnly">Initial value of the IsReadOnly property.</param>
        public static RPTCollectionDirectory CreateRPTCollectionDirectory(global::System.Int64 directoryID, global::System.Int64 parentID, global::System.String name, global::System.Int64 specialFolder, global::System.Boolean isReadOnly) {
            RPTCollectionDirectory rPTCollectionDirectory = new RPTCollectionDirectory();
            rPTCollectionDirectory.DirectoryID = directoryID;
            rPTCollectionDirectory.ParentID = parentID;
            rPTCollectionDirectory.Name = name;
            rPTCollectionDirectory.SpecialFolder = specialFolder;
            rPTCollectionDirectory.IsReadOnly = isReadOnly;
            return rPTCollectionDirectory;
        }

        #endregion

    }
    
    [EdmEntityTypeAttribute(NamespaceName = "MTDBModel", Name = "RPTDirectory")]
    [KnownType(typeof(RPTHiddenRoot))]
    [KnownType(typeof(RPTRootDirectory))]
    [KnownType(typeof(RPTRecycleDirectory))]
    [KnownType(typeof(RPTCollectionDirectory))]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    [KnownType(typeof(RPTSearchDirectory))]
    public class RPTDirectory : Directory {
        #region Factory Method
        
        /// <summary>
        /// Create a new RPTDirectory object.
        /// </summary>
        /// <param name="directoryID">Initial value of the DirectoryID property.</param>
        /// <param name="parentID">Initial value of the ParentID property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="specialFolder">Initial value of the SpecialFolder property.</param>
        /// <param name="isReadOnly">Initial value of the IsReadOnly property.</param>
        public static RPTDirectory CreateRPTDirectory(global::System.Int64 directoryID, global::System.Int64 parentID, global::System.String name, global::System.Int64 specialFolder, global::System.Boolean isReadOnly) {
            RPTDirectory rPTDirectory = new RPTDirectory();
            rPTDirectory.DirectoryID = directoryID;
            rPTDirectory.ParentID = parentID;
            rPTDirectory.Name = name;
            rPTDirectory.SpecialFolder = specialFolder;
            rPTDirectory.IsReadOnly = isReadOnly;
            return rPTDirectory;
        }

        #endregion

    
        #region Navigation Properties
        
        /// <summary>
        /// The reports residing in this directory.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("MTDBModel", "RPTDirectoryReport", "Report")]
        public EntityCollection<Report> Reports {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Report>(global::StringLookup.A(1974725468), global::StringLookup.A(1974726519));
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Report>(global::StringLookup.A(1974725468), global::StringLookup.A(1974726519), value);
                }
            }
        }

        #endregion

    }
    
    [EdmEntityTypeAttribute(NamespaceName = "MTDBModel", Name = "RPTHiddenRoot")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public class RPTHiddenRoot : RPTDirectory {
        #region Factory Method
        
        /// <summary>
        /// Create a new RPTHiddenRoot object.
        /// </summary>
        /// <param name="directoryID">Initial value of the DirectoryID property.</param>
        /// <param name="parentID">Initial value of the ParentID property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="specialFolder">Initial value of the SpecialFolder property.</param>
        /// <param name="isReadOnly">Initial value of the IsReadOnly property.</param>
        public static RPTHiddenRoot CreateRPTHiddenRoot(global::System.Int64 directoryID, global::System.Int64 parentID, global::System.String name, global::System.Int64 specialFolder, global::System.Boolean isReadOnly) {
            RPTHiddenRoot rPTHiddenRoot = new RPTHiddenRoot();
            rPTHiddenRoot.DirectoryID = directoryID;
            rPTHiddenRoot.ParentID = parentID;
            rPTHiddenRoot.Name = name;
            rPTHiddenRoot.SpecialFolder = specialFolder;
            rPTHiddenRoot.IsReadOnly = isReadOnly;
            return rPTHiddenRoot;
        }

        #endregion

    }
    
    [EdmEntityTypeAttribute(NamespaceName = "MTDBModel", Name = "RPTRecycleDirectory")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public class RPTRecycleDirectory : RPTDirectory {
        #region Factory Method
        
        /// <summary>
        /// Create a new RPTRecycleDirectory object.
        /// </summary>
        /// <param name="directoryID">Initial value of the DirectoryID property.</param>
        /// <param name="parentID">Initial value of the ParentID property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="specialFolder">Initial value of the SpecialFolder property.</param>
        /// <param name="isReadOnly">Initial value of the IsReadOnly property.</param>
        public static RPTRecycleDirectory CreateRPTRecycleDirectory(global::System.Int64 directoryID, global::System.Int64 parentID, global::System.String name, global::System.Int64 specialFolder, global::System.Boolean isReadOnly) {
            RPTRecycleDirectory rPTRecycleDirectory = new RPTRecycleDirectory();
            rPTRecycleDirectory.DirectoryID = directoryID;
            rPTRecycleDirectory.ParentID = parentID;
            rPTRecycleDirectory.Name = name;
            rPTRecycleDirectory.SpecialFolder = specialFolder;
            rPTRecycleDirectory.IsReadOnly = isReadOnly;
            return rPTRecycleDirectory;
        }

        #endregion

    }
    
    [EdmEntityTypeAttribute(NamespaceName = "MTDBModel", Name = "RPTRootDirectory")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public class RPTRootDirectory : RPTDirectory {
        #region Factory Method
        
        /// <summary>
        /// Create a new RPTRootDirectory object.
        /// </summary>
        /// <param name="directoryID">Initial value of the DirectoryID property.</param>
        /// <param name="parentID">Initial value of the ParentID property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="specialFolder">Initial value of the SpecialFolder property.</param>
        /// <param name="isReadOnly">Initial value of the IsReadOnly property.</param>
        public static RPTRootDirectory CreateRPTRootDirectory(global::System.Int64 directoryID, global::System.Int64 parentID, global::System.String name, global::System.Int64 specialFolder, global::System.Boolean isReadOnly) {
            RPTRootDirectory rPTRootDirectory = new RPTRootDirectory();
            rPTRootDirectory.DirectoryID = directoryID;
            rPTRootDirectory.ParentID = parentID;
            rPTRootDirectory.Name = name;
            rPTRootDirectory.SpecialFolder = specialFolder;
            rPTRootDirectory.IsReadOnly = isReadOnly;
            return rPTRootDirectory;
        }

        #endregion

    }
    
    [EdmEntityTypeAttribute(NamespaceName = "MTDBModel", Name = "RPTSearchDirectory")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public class RPTSearchDirectory : RPTDirectory {
        #region Factory Method
        
        /// <summary>
        /// Create a new RPTSearchDirectory object.
        /// </summary>
        /// <param name="directoryID">Initial value of the DirectoryID property.</param>
        /// <param name="parentID">Initial value of the ParentID property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="specialFolder">Initial value of the SpecialFolder property.</param>
        /// <param name="isReadOnly">Initial value of the IsReadOnly property.</param>
        public static RPTSearchDirectory CreateRPTSearchDirectory(global::System.Int64 directoryID, global::System.Int64 parentID, global::System.String name, global::System.Int64 specialFolder, global::System.Boolean isReadOnly) {
            RPTSearchDirectory rPTSearchDirectory = new RPTSearchDirectory();
            rPTSearchDirectory.DirectoryID = directoryID;
            rPTSearchDirectory.ParentID = parentID;
            rPTSearchDirectory.Name = name;
            rPTSearchDirectory.SpecialFolder = specialFolder;
            rPTSearchDirectory.IsReadOnly = isReadOnly;
            return rPTSearchDirectory;
        }

        #endregion

    }
}
