/*
 * Defines the Collection entity for the MTDBModel Entity Framework model: a long key, an optional
 * byte array, and two one-to-many links, to Reports through FK_Report_0 and to DatasetViewStates
 * through Assoc_DSVSCollection. Scalar setters call a partial Changing hook, report to the change
 * tracker, store the value, report again, and call a partial Changed hook. Both collections are
 * obtained from and initialized through the entity's RelationshipManager.
 */
namespace LORRIRIA.Database
{
    using System;
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    /// <summary>
    /// There are no comments for Collection in the schema.
    /// </summary>
    /// <KeyProperties>
    /// CollectionID
    /// </KeyProperties>
    [EdmEntityTypeAttribute(NamespaceName="MTDBModel", Name="Collection")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Collection : EntityObject
    {
        /// <summary>
        /// Create a new Collection object.
        /// </summary>
        /// <param name="collectionID">Initial value of the CollectionID property.</param>
        public static Collection CreateCollection(global::System.Int64 collectionID)
        {
            // The factory sets only the key; Data stays null, and both collections start empty
            // until entities are added or loaded.
            Collection collection = new Collection();
            collection.CollectionID = collectionID;
            return collection;
        }
        #region Primitive Properties
        /// <summary>
        /// There are no comments for Property CollectionID in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 CollectionID
        {
            get
            {
                return _CollectionID;
            }
            set
            {
                // The key setter skips hooks and change reports when the value is unchanged, so
                // setting the same ID again fires nothing.
                if (_CollectionID != value)
                {
                    OnCollectionIDChanging(value);
                    ReportPropertyChanging("CollectionID");
                    _CollectionID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CollectionID");
                    OnCollectionIDChanged();
                }
            }
        }
        private global::System.Int64 _CollectionID;
        partial void OnCollectionIDChanging(global::System.Int64 value);
        partial void OnCollectionIDChanged();
    
        /// <summary>
        /// There are no comments for Property Data in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Byte[] Data
        {
            get
            {
                // Reads go through the framework helper rather than returning the field directly.
                return StructuralObject.GetValidValue(_Data);
            }
            set
            {
                OnDataChanging(value);
                ReportPropertyChanging("Data");
                // The true argument permits null, matching the nullable column. Unlike the key,
                // Data is reported even when the same array is assigned again.
                _Data = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Data");
                OnDataChanged();
            }
        }
        /// <summary>
        /// Backing store that holds null until Data is set. Write it only through the property so
        /// that changes are tracked.
        /// </summary>
        private global::System.Byte[] _Data;
        partial void OnDataChanging(global::System.Byte[] value);
        partial void OnDataChanged();

        #endregion

    
        #region Navigation Properties
    
        /// <summary>
        /// There are no comments for Reports in the schema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("MTDBModel", "FK_Report_0", "Report")]
        public EntityCollection<Report> Reports
        {
            get
            {
                // The collection is tied to this entity. Adding or removing Report items changes
                // the relationship rather than a separate list.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Report>("MTDBModel.FK_Report_0", "Report");
            }
            set
            {
                // Null assignments are ignored, so the current collection is never cleared by
                // setting null.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Report>("MTDBModel.FK_Report_0", "Report", value);
                }
            }
        }
    
        /// <summary>
        /// There are no comments for DatasetViewState in the schema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("MTDBModel", "Assoc_DSVSCollection", "DatasetViewState")]
        public EntityCollection<DatasetViewState> DatasetViewStates
        {
            get
            {
                // Same pattern as Reports, over the Assoc_DSVSCollection relationship and
                // DatasetViewState role; both strings must match the model.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DatasetViewState>("MTDBModel.Assoc_DSVSCollection", "DatasetViewState");
            }
            set
            {
                // A null assignment is dropped; a non-null collection is handed to
                // InitializeRelatedCollection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<DatasetViewState>("MTDBModel.Assoc_DSVSCollection", "DatasetViewState", value);
                }
            }
        }

        #endregion

    }
}
