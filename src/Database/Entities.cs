using System;
using System.ComponentModel;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace LORRIRIA.Database {
    #region Contexts
    
    public partial class MTDBEntities : ObjectContext {
        private ObjectSet<Collection> _Collections;
        private ObjectSet<DatasetViewState> _DatasetViewStates;
        private ObjectSet<Report> _Reports;
        private ObjectSet<Directory> _Directories;
        private ObjectSet<Channel> _Channels;
        private ObjectSet<Dataset> _Datasets;
        private ObjectSet<RealTimePoint> _RealTimePoints;
        private ObjectSet<Annotation> _Annotations;
        private ObjectSet<Dataset_Data> _Dataset_Data;
        private ObjectSet<Report_Data> _Report_Data;
        private ObjectSet<Property> _Properties;

        #region ObjectSet Properties
    
        public ObjectSet<Collection> Collections {
            get {
                // Each set is created once on first access and then reused for the lifetime of the
                // context.
                if ((_Collections == null)) {
                    _Collections = CreateObjectSet<Collection>("Collections");
                }
                return _Collections;
            }
        }
        public ObjectSet<DatasetViewState> DatasetViewStates {
            get {
                if ((_DatasetViewStates == null)) {
                    _DatasetViewStates = CreateObjectSet<DatasetViewState>("DatasetViewStates");
                }
                return _DatasetViewStates;
            }
        }
        public ObjectSet<Report> Reports {
            get {
                if ((_Reports == null)) {
                    _Reports = CreateObjectSet<Report>("Reports");
                }
                return _Reports;
            }
        }
        public ObjectSet<Directory> Directories {
            get {
                if ((_Directories == null)) {
                    // The entity set name here differs from the property name; it must match the
                    // set declared in the model, and AddToDirectories uses the same string, so
                    // both must change together if the set is renamed.
                    _Directories = CreateObjectSet<Directory>("Daata_Directory");
                }
                return _Directories;
            }
        }
        public ObjectSet<Channel> Channels {
            get {
                if ((_Channels == null)) {
                    _Channels = CreateObjectSet<Channel>("Channels");
                }
                return _Channels;
            }
        }
        public ObjectSet<Dataset> Datasets {
            get {
                if ((_Datasets == null)) {
                    _Datasets = CreateObjectSet<Dataset>("Datasets");
                }
                return _Datasets;
            }
        }
        public ObjectSet<RealTimePoint> RealTimePoints {
            get {
                if ((_RealTimePoints == null)) {
                    _RealTimePoints = CreateObjectSet<RealTimePoint>("RealTimePoints");
                }
                return _RealTimePoints;
            }
        }
        public ObjectSet<Annotation> Annotations {
            get {
                if ((_Annotations == null)) {
                    _Annotations = CreateObjectSet<Annotation>("Annotations");
                }
                return _Annotations;
            }
        }
        public ObjectSet<Dataset_Data> Dataset_Data {
            get {
                if ((_Dataset_Data == null)) {
                    _Dataset_Data = CreateObjectSet<Dataset_Data>("Dataset_Data");
                }
                return _Dataset_Data;
            }
        }
        public ObjectSet<Report_Data> Report_Data {
            get {
                if ((_Report_Data == null)) {
                    _Report_Data = CreateObjectSet<Report_Data>("Report_Data");
                }
                return _Report_Data;
            }
        }
        public ObjectSet<Property> Properties {
            get {
                if ((_Properties == null)) {
                    _Properties = CreateObjectSet<Property>("Properties");
                }
                return _Properties;
            }
        }

        #endregion
        #region AddTo Methods
    
        /// <summary>
        /// Deprecated Method for adding a new object to the Collections EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToCollections(Collection collection) {
            // The string must equal the entity set name in the model; a mismatch fails at call
            // time, not at compile time.
            base.AddObject("Collections", collection);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the DatasetViewStates EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToDatasetViewStates(DatasetViewState datasetViewState) {
            base.AddObject("DatasetViewStates", datasetViewState);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the Reports EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToReports(Report report) {
            base.AddObject("Reports", report);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the DataDirectory EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToDirectories(Directory directory) {
            // Must use the same entity set name as the Directories property, or objects added here
            // land in a set the property does not query.
            base.AddObject("Daata_Directory", directory);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the Channels EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToChannels(Channel channel) {
            base.AddObject("Channels", channel);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the Datasets EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToDatasets(Dataset dataset) {
            base.AddObject("Datasets", dataset);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the RealTimePoints EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToRealTimePoints(RealTimePoint realTimePoint) {
            base.AddObject("RealTimePoints", realTimePoint);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the Annotations EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToAnnotations(Annotation annotation) {
            base.AddObject("Annotations", annotation);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the Dataset_Data EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToDataset_Data(Dataset_Data dataset_Data) {
            base.AddObject("Dataset_Data", dataset_Data);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the Report_Data EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToReport_Data(Report_Data report_Data) {
            base.AddObject("Report_Data", report_Data);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the Properties EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToProperties(Property property) {
            base.AddObject("Properties", property);
        }

        #endregion
    }

    #endregion
    #region Entities
    [EdmEntityTypeAttribute(NamespaceName="MTDBModel", Name="Property")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Property : EntityObject {
        /// <summary>
        /// Create a new Property object.
        /// </summary>
        /// <param name="propertyID">Initial value of the PropertyID property.</param>
        /// <param name="propertyName">Initial value of the PropertyName property.</param>
        /// <param name="propertyValue">Initial value of the PropertyValue property.</param>
        public static Property CreateProperty(global::System.Int64 propertyID, global::System.String propertyName, global::System.String propertyValue) {
            Property property = new Property();
            property.PropertyID = propertyID;
            property.PropertyName = propertyName;
            property.PropertyValue = propertyValue;
            return property;
        }
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 PropertyID {
            get {
                return this._PropertyID;
            }
            set {
                // Events fire only when the key actually changes, so reassigning the same ID to an
                // attached entity leaves its state untouched; changing it on an attached entity is
                // a key change.
                if (this._PropertyID != value) {
                    this.ReportPropertyChanging("PropertyID");
                    this._PropertyID = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PropertyID");
                }
            }
        }
        private global::System.Int64 _PropertyID;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String PropertyName {
            get {
                return this._PropertyName;
            }
            set {
                // String setters raise change events even when the value is unchanged, so any
                // assignment marks the entity modified.
                this.ReportPropertyChanging("PropertyName");
                // False makes SetValidValue reject null, matching the non-nullable column; an
                // empty string is accepted.
                this._PropertyName = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("PropertyName");
            }
        }
        private global::System.String _PropertyName;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String PropertyValue {
            get {
                return this._PropertyValue;
            }
            set {
                this.ReportPropertyChanging("PropertyValue");
                this._PropertyValue = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("PropertyValue");
            }
        }
        private global::System.String _PropertyValue;
    }
    
    [EdmEntityTypeAttribute(NamespaceName="MTDBModel", Name="RealTimePoint")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class RealTimePoint : EntityObject {
        /// <summary>
        /// Create a new RealTimePoint object.
        /// </summary>
        /// <param name="datasetID">Initial value of the DatasetID property.</param>
        /// <param name="pointID">Initial value of the PointID property.</param>
        /// <param name="data">Initial value of the Data property.</param>
        public static RealTimePoint CreateRealTimePoint(global::System.Int64 datasetID, global::System.Int64 pointID, global::System.Byte[] data) {
            RealTimePoint realTimePoint = new RealTimePoint();
            realTimePoint.DatasetID = datasetID;
            realTimePoint.PointID = pointID;
            realTimePoint.Data = data;
            return realTimePoint;
        }
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 DatasetID {
            get {
                return this._DatasetID;
            }
            set {
                if (this._DatasetID != value) {
                    this.ReportPropertyChanging("DatasetID");
                    this._DatasetID = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("DatasetID");
                }
            }
        }
        private global::System.Int64 _DatasetID;
        /// <summary>
        /// PointID is a key together with DatasetID and Data; the same PointID may repeat under
        /// different datasets.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 PointID {
            get {
                return this._PointID;
            }
            set {
                if (this._PointID != value) {
                    this.ReportPropertyChanging("PointID");
                    this._PointID = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PointID");
                }
            }
        }
        private global::System.Int64 _PointID;
        /// <summary>
        /// Data is the third key member, so two points with the same DatasetID and PointID but
        /// different bytes are distinct entities; changing Data on an attached point changes its
        /// identity.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Byte[] Data {
            get {
                // The getter returns through GetValidValue instead of the field itself, so callers
                // receive a copy and editing the returned array does not change the stored Data
                // without going through the setter.
                return StructuralObject.GetValidValue(this._Data);
            }
            set {
                // Byte arrays are compared by content with BinaryEquals, so assigning a new array
                // that holds the same bytes raises no change events and does not mark the entity
                // modified.
                if (!StructuralObject.BinaryEquals(this._Data, value)) {
                    this.ReportPropertyChanging("Data");
                    // Passing false rejects null: Data is non-nullable and part of the key, so
                    // every point must carry a byte array.
                    this._Data = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Data");
                }
            }
        }
        private global::System.Byte[] _Data;

        #region Navigation Properties
    
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("MTDBModel", "FK_RealTimePoints_0", "Dataset")]
        public Dataset Dataset {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Dataset>("MTDBModel.FK_RealTimePoints_0", "Dataset").Value;
            }
            // Assigning here updates the FK_RealTimePoints_0 relationship rather than DatasetID
            // directly; the two must agree when the point is saved.
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Dataset>("MTDBModel.FK_RealTimePoints_0", "Dataset").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Dataset> DatasetReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Dataset>("MTDBModel.FK_RealTimePoints_0", "Dataset");
            }
            set {
                // A null value is ignored, so the reference object cannot be cleared through this
                // setter; set Dataset to null to break the link.
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Dataset>("MTDBModel.FK_RealTimePoints_0", "Dataset", value);
                }
            }
        }

        #endregion
    }
    #endregion
}
