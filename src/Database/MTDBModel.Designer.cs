using System;
using System.Data.Objects.DataClasses;

namespace LORRIRIA.Database
{
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="MTDBModel", Name="DatasetViewState")]
    public partial class DatasetViewState : EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new DatasetViewState object.
        /// </summary>
        /// <param name="datasetViewID">Initial value of the DatasetViewID property.</param>
        /// <param name="title">Initial value of the Title property.</param>
        /// <param name="data">Initial value of the Data property.</param>
        public static DatasetViewState CreateDatasetViewState(global::System.Int64 datasetViewID, global::System.String title, global::System.Byte[] data)
        {
            DatasetViewState datasetViewState = new DatasetViewState();
            datasetViewState.DatasetViewID = datasetViewID;
            datasetViewState.Title = title;
            datasetViewState.Data = data;
            return datasetViewState;
        }
        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 DatasetViewID
        {
            get
            {
                return _DatasetViewID;
            }
            set
            {
                if (_DatasetViewID != value)
                {
                    OnDatasetViewIDChanging(value);
                    ReportPropertyChanging("DatasetViewID");
                    _DatasetViewID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DatasetViewID");
                    OnDatasetViewIDChanged();
                }
            }
        }
        private global::System.Int64 _DatasetViewID;
        /// <summary>
        /// Partial Method for handling changes to DatasetViewID property.
        /// </summary>
        partial void OnDatasetViewIDChanging(global::System.Int64 value);

        /// <summary>
        /// Partial Method for handling post changes to DatasetViewID property.
        /// </summary>
        partial void OnDatasetViewIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int64> DatasetID
        {
            get
            {
                return _DatasetID;
            }
            set
            {
                OnDatasetIDChanging(value);
                ReportPropertyChanging("DatasetID");
                _DatasetID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DatasetID");
                OnDatasetIDChanged();
            }
        }
        private Nullable<global::System.Int64> _DatasetID;
        /// <summary>
        /// Partial Method for handling changes to DatasetID property.
        /// </summary>
        partial void OnDatasetIDChanging(global::System.Nullable<global::System.Int64> value);

        /// <summary>
        /// Partial Method for handling post changes to DatasetID property.
        /// </summary>
        partial void OnDatasetIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Title
        {
            get
            {
                return _Title;
            }
            set
            {
                OnTitleChanging(value);
                ReportPropertyChanging("Title");
                _Title = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Title");
                OnTitleChanged();
            }
        }
        private global::System.String _Title;
        /// <summary>
        /// Partial Method for handling changes to Title property.
        /// </summary>
        partial void OnTitleChanging(global::System.String value);

        /// <summary>
        /// Partial Method for handling post changes to Title property.
        /// </summary>
        partial void OnTitleChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Byte[] Data
        {
            get
            {
                return StructuralObject.GetValidValue(_Data);
            }
            set
            {
                OnDataChanging(value);
                ReportPropertyChanging("Data");
                _Data = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Data");
                OnDataChanged();
            }
        }
        private global::System.Byte[] _Data;
        /// <summary>
        /// Partial Method for handling changes to Data property.
        /// </summary>
        partial void OnDataChanging(global::System.Byte[] value);

        /// <summary>
        /// Partial Method for handling post changes to Data property.
        /// </summary>
        partial void OnDataChanged();
        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("MTDBModel", "Assoc_DSVSCollection", "Collection")]
        public EntityCollection<Collection> Collections
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Collection>("MTDBModel.Assoc_DSVSCollection", "Collection");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Collection>("MTDBModel.Assoc_DSVSCollection", "Collection", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public EntityReference<Dataset> DatasetReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Dataset>("MTDBModel.FK_DatasetViewState_0", "Dataset");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Dataset>("MTDBModel.FK_DatasetViewState_0", "Dataset", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("MTDBModel", "FK_DatasetViewState_0", "Dataset")]
        public Dataset Dataset
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Dataset>("MTDBModel.FK_DatasetViewState_0", "Dataset").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Dataset>("MTDBModel.FK_DatasetViewState_0", "Dataset").Value = value;
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("MTDBModel", "FK_Annotations_0", "Annotation")]
        public EntityCollection<Annotation> Annotations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Annotation>("MTDBModel.FK_Annotations_0", "Annotation");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Annotation>("MTDBModel.FK_Annotations_0", "Annotation", value);
                }
            }
        }

        #endregion

    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(DSDirectory))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(RPTDirectory))]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="MTDBModel", Name="Directory")]
    public abstract partial class Directory : EntityObject
    {
        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 DirectoryID
        {
            get
            {
                return _DirectoryID;
            }
            set
            {
                if (_DirectoryID != value)
                {
                    OnDirectoryIDChanging(value);
                    ReportPropertyChanging("DirectoryID");
                    _DirectoryID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DirectoryID");
                    OnDirectoryIDChanged();
                }
            }
        }
        private global::System.Int64 _DirectoryID;
        /// <summary>
        /// Partial Method for handling changes to DirectoryID property.
        /// </summary>
        partial void OnDirectoryIDChanging(global::System.Int64 value);

        /// <summary>
        /// Partial Method for handling post changes to DirectoryID property.
        /// </summary>
        partial void OnDirectoryIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 ParentID
        {
            get
            {
                return _ParentID;
            }
            set
            {
                OnParentIDChanging(value);
                ReportPropertyChanging("ParentID");
                _ParentID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ParentID");
                OnParentIDChanged();
            }
        }
        private global::System.Int64 _ParentID;
        /// <summary>
        /// Partial Method for handling changes to ParentID property.
        /// </summary>
        partial void OnParentIDChanging(global::System.Int64 value);

        /// <summary>
        /// Partial Method for handling post changes to ParentID property.
        /// </summary>
        partial void OnParentIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }
        private global::System.String _Name;
        /// <summary>
        /// Partial Method for handling changes to Name property.
        /// </summary>
        partial void OnNameChanging(global::System.String value);

        /// <summary>
        /// Partial Method for handling post changes to Name property.
        /// </summary>
        partial void OnNameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 SpecialFolder
        {
            get
            {
                return _SpecialFolder;
            }
            set
            {
                OnSpecialFolderChanging(value);
                ReportPropertyChanging("SpecialFolder");
                _SpecialFolder = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("SpecialFolder");
                OnSpecialFolderChanged();
            }
        }
        private global::System.Int64 _SpecialFolder;
        /// <summary>
        /// Partial Method for handling changes to SpecialFolder property.
        /// </summary>
        partial void OnSpecialFolderChanging(global::System.Int64 value);

        /// <summary>
        /// Partial Method for handling post changes to SpecialFolder property.
        /// </summary>
        partial void OnSpecialFolderChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean IsReadOnly
        {
            get
            {
                return _IsReadOnly;
            }
            set
            {
                OnIsReadOnlyChanging(value);
                ReportPropertyChanging("IsReadOnly");
                _IsReadOnly = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsReadOnly");
                OnIsReadOnlyChanged();
            }
        }
        private global::System.Boolean _IsReadOnly;
        /// <summary>
        /// Partial Method for handling changes to IsReadOnly property.
        /// </summary>
        partial void OnIsReadOnlyChanging(global::System.Boolean value);

        /// <summary>
        /// Partial Method for handling post changes to IsReadOnly property.
        /// </summary>
        partial void OnIsReadOnlyChanged();

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("MTDBModel", "FK_Directory_0", "Directory1")]
        public EntityCollection<Directory> Children
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Directory>("MTDBModel.FK_Directory_0", "Directory1");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Directory>("MTDBModel.FK_Directory_0", "Directory1", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("MTDBModel", "FK_Directory_0", "Directory")]
        public Directory Parent
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Directory>("MTDBModel.FK_Directory_0", "Directory").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Directory>("MTDBModel.FK_Directory_0", "Directory").Value = value;
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public EntityReference<Directory> ParentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Directory>("MTDBModel.FK_Directory_0", "Directory");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Directory>("MTDBModel.FK_Directory_0", "Directory", value);
                }
            }
        }

        #endregion

    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(DSRootDirectory))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(DSRecycleDirectory))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(DSHiddenRoot))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(DSSearchDirectory))]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="MTDBModel", Name="DSDirectory")]
    public class DSDirectory : Directory
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new DSDirectory object.
        /// </summary>
        /// <param name="directoryID">Initial value of the DirectoryID property.</param>
        /// <param name="parentID">Initial value of the ParentID property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="specialFolder">Initial value of the SpecialFolder property.</param>
        /// <param name="isReadOnly">Initial value of the IsReadOnly property.</param>
        public static DSDirectory CreateDSDirectory(global::System.Int64 directoryID, global::System.Int64 parentID, global::System.String name, global::System.Int64 specialFolder, global::System.Boolean isReadOnly)
        {
            DSDirectory dSDirectory = new DSDirectory();
            dSDirectory.DirectoryID = directoryID;
            dSDirectory.ParentID = parentID;
            dSDirectory.Name = name;
            dSDirectory.SpecialFolder = specialFolder;
            dSDirectory.IsReadOnly = isReadOnly;
            return dSDirectory;
        }

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("MTDBModel", "DSDirectoryDataset", "Dataset")]
        public EntityCollection<Dataset> Datasets
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Dataset>("MTDBModel.DSDirectoryDataset", "Dataset");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Dataset>("MTDBModel.DSDirectoryDataset", "Dataset", value);
                }
            }
        }

        #endregion

    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="MTDBModel", Name="DSHiddenRoot")]
    public class DSHiddenRoot : DSDirectory
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new DSHiddenRoot object.
        /// </summary>
        /// <param name="directoryID">Initial value of the DirectoryID property.</param>
        /// <param name="parentID">Initial value of the ParentID property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="specialFolder">Initial value of the SpecialFolder property.</param>
        /// <param name="isReadOnly">Initial value of the IsReadOnly property.</param>
        public static DSHiddenRoot CreateDSHiddenRoot(global::System.Int64 directoryID, global::System.Int64 parentID, global::System.String name, global::System.Int64 specialFolder, global::System.Boolean isReadOnly)
        {
            DSHiddenRoot dSHiddenRoot = new DSHiddenRoot();
            dSHiddenRoot.DirectoryID = directoryID;
            dSHiddenRoot.ParentID = parentID;
            dSHiddenRoot.Name = name;
            dSHiddenRoot.SpecialFolder = specialFolder;
            dSHiddenRoot.IsReadOnly = isReadOnly;
            return dSHiddenRoot;
        }

        #endregion

    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="MTDBModel", Name="DSRecycleDirectory")]
    public class DSRecycleDirectory : DSDirectory
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new DSRecycleDirectory object.
        /// </summary>
        /// <param name="directoryID">Initial value of the DirectoryID property.</param>
        /// <param name="parentID">Initial value of the ParentID property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="specialFolder">Initial value of the SpecialFolder property.</param>
        /// <param name="isReadOnly">Initial value of the IsReadOnly property.</param>
        public static DSRecycleDirectory CreateDSRecycleDirectory(global::System.Int64 directoryID, global::System.Int64 parentID, global::System.String name, global::System.Int64 specialFolder, global::System.Boolean isReadOnly)
        {
            DSRecycleDirectory dSRecycleDirectory = new DSRecycleDirectory();
            dSRecycleDirectory.DirectoryID = directoryID;
            dSRecycleDirectory.ParentID = parentID;
            dSRecycleDirectory.Name = name;
            dSRecycleDirectory.SpecialFolder = specialFolder;
            dSRecycleDirectory.IsReadOnly = isReadOnly;
            return dSRecycleDirectory;
        }

        #endregion

    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="MTDBModel", Name="DSRootDirectory")]
    public class DSRootDirectory : DSDirectory
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new DSRootDirectory object.
        /// </summary>
        /// <param name="directoryID">Initial value of the DirectoryID property.</param>
        /// <param name="parentID">Initial value of the ParentID property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="specialFolder">Initial value of the SpecialFolder property.</param>
        /// <param name="isReadOnly">Initial value of the IsReadOnly property.</param>
        public static DSRootDirectory CreateDSRootDirectory(global::System.Int64 directoryID, global::System.Int64 parentID, global::System.String name, global::System.Int64 specialFolder, global::System.Boolean isReadOnly)
        {
            DSRootDirectory dSRootDirectory = new DSRootDirectory();
            dSRootDirectory.DirectoryID = directoryID;
            dSRootDirectory.ParentID = parentID;
            dSRootDirectory.Name = name;
            dSRootDirectory.SpecialFolder = specialFolder;
            dSRootDirectory.IsReadOnly = isReadOnly;
            return dSRootDirectory;
        }

        #endregion

    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="MTDBModel", Name="DSSearchDirectory")]
    public class DSSearchDirectory : DSDirectory
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new DSSearchDirectory object.
        /// </summary>
        /// <param name="directoryID">Initial value of the DirectoryID property.</param>
        /// <param name="parentID">Initial value of the ParentID property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="specialFolder">Initial value of the SpecialFolder property.</param>
        /// <param name="isReadOnly">Initial value of the IsReadOnly property.</param>
        public static DSSearchDirectory CreateDSSearchDirectory(global::System.Int64 directoryID, global::System.Int64 parentID, global::System.String name, global::System.Int64 specialFolder, global::System.Boolean isReadOnly)
        {
            DSSearchDirectory dSSearchDirectory = new DSSearchDirectory();
            dSSearchDirectory.DirectoryID = directoryID;
            dSSearchDirectory.ParentID = parentID;
            dSSearchDirectory.Name = name;
            dSSearchDirectory.SpecialFolder = specialFolder;
            dSSearchDirectory.IsReadOnly = isReadOnly;
            return dSSearchDirectory;
        }

        #endregion

    }

    #endregion

}
