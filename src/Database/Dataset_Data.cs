/*
 * Defines the Dataset_Data entity of MTDBModel, an EntityObject that holds a long key and a binary
 * payload. Its writes are tracked through the same ReportPropertyChanging and
 * ReportPropertyChanged pattern as Dataset. Its Datasets collection is the many side of
 * FK_Dataset_0, whose single-valued end is Dataset.Data.
 */
namespace LORRIRIA.Database
{
    
    [global::System.Serializable()]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="MTDBModel", Name="Dataset_Data")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public class Dataset_Data : global::System.Data.Objects.DataClasses.EntityObject
    {
        /// <summary>
        /// Create a new Dataset_Data object.
        /// </summary>
        /// <param name="index">Initial value of the Index property.</param>
        /// <param name="data">Initial value of the Data property.</param>
        public static Dataset_Data CreateDataset_Data(long index, byte[] data)
        {
            // Both values pass through the setters. A null data array throws a
            // ConstraintException, and an index of 0 leaves the key field at its default without
            // notifications.
            Dataset_Data dataset_Data = new Dataset_Data();
            dataset_Data.Index = index;
            dataset_Data.Data = data;
            return dataset_Data;
        }
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public long Index
        {
            get
            {
                return this._Index;
            }
            set
            {
                // The key setter compares first, so reassigning the current key on a tracked
                // entity does not hit EF's key-change check.
                if (this._Index != value)
                {
                    this.ReportPropertyChanging("Index");
                    this._Index = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Index");
                }
            }
        }
        private long _Index;
        
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Data
        {
            get
            {
                // GetValidValue hands back a copy of the array, so changing the returned bytes
                // does not alter the entity. Changes must be written back through the setter to be
                // tracked.
                return global::System.Data.Objects.DataClasses.StructuralObject.GetValidValue(this._Data);
            }
            set
            {
                this.ReportPropertyChanging("Data");
                // This column is non-nullable. A null array throws here, and the previous bytes
                // are kept.
                this._Data = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Data");
            }
        }
        private byte[] _Data;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("MTDBModel", "FK_Dataset_0", "Dataset")]
        public global::System.Data.Objects.DataClasses.EntityCollection<Dataset> Datasets
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Dataset>("MTDBModel.FK_Dataset_0", "Dataset");
            }
            set
            {
                // Null assignments are ignored. A non-null collection is installed through
                // InitializeRelatedCollection.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Dataset>("MTDBModel.FK_Dataset_0", "Dataset", value);
                }
            }
        }
    }
}
