/*
 * Defines the Annotation entity for the MTDBModel Entity Framework model: a text value stored
 * under a two-part key of DSVS_ID and DS_Index, with a reference to its DatasetViewState through
 * FK_Annotations_0. Each scalar setter calls a partial "Changing" hook, reports the change to the
 * entity's change tracker, stores the value, reports completion, then calls a partial "Changed"
 * hook. Any of these hooks that has no implementation in another part of the partial class is
 * compiled away. The navigation properties read and write through the entity's
 * RelationshipManager.
 */
namespace LORRIRIA.Database
{
    using System;
    using System.ComponentModel;
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    /// <summary>
    /// There are no comments for Annotation in the schema.
    /// </summary>
    /// <KeyProperties>
    /// DSVS_ID, DS_Index
    /// </KeyProperties>
    [EdmEntityTypeAttribute(NamespaceName="MTDBModel", Name="Annotation")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Annotation : EntityObject
    {
        /// <summary>
        /// Create a new Annotation object.
        /// </summary>
        /// <param name="annotationText">Initial value of the AnnotationText property.</param>
        /// <param name="dSVS_ID">Initial value of the DSVS_ID property.</param>
        /// <param name="dS_Index">Initial value of the DS_Index property.</param>
        public static Annotation CreateAnnotation(global::System.String annotationText, global::System.Int64 dSVS_ID, global::System.Int64 dS_Index)
        {
            // Sets every non-nullable scalar. AnnotationText must be non-null here, or the
            // property setter throws.
            Annotation annotation = new Annotation();
            annotation.AnnotationText = annotationText;
            annotation.DSVS_ID = dSVS_ID;
            // With both key parts set, the object can be identified once it is attached; a new
            // annotation typically gets its DatasetViewState assigned after this call.
            annotation.DS_Index = dS_Index;
            return annotation;
        }
        #region Primitive Properties
        /// <summary>
        /// There are no comments for Property AnnotationText in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String AnnotationText
        {
            get
            {
                return _AnnotationText;
            }
            set
            {
                // The hook runs first, so a partial implementation can inspect or reject the
                // incoming value before the tracker records anything.
                OnAnnotationTextChanging(value);
                ReportPropertyChanging("AnnotationText");
                // The false argument marks the value as non-nullable, so assigning null throws
                // instead of storing it.
                _AnnotationText = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("AnnotationText");
                // Runs only after the new value is stored and reported, so a hook implementation
                // sees the updated state.
                OnAnnotationTextChanged();
            }
        }
        /// <summary>
        /// Backing store read directly by the getter; write it only through the setter, or the
        /// change tracker never learns of the edit.
        /// </summary>
        private global::System.String _AnnotationText;
        partial void OnAnnotationTextChanging(global::System.String value);
        partial void OnAnnotationTextChanged();
    
        /// <summary>
        /// There are no comments for Property DSVS_ID in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 DSVS_ID
        {
            get
            {
                return _DSVS_ID;
            }
            set
            {
                // Unlike the AnnotationText setter, the key setters do nothing when the value is
                // unchanged. Assigning the same key fires no hooks and no change reports.
                if (_DSVS_ID != value)
                {
                    OnDSVS_IDChanging(value);
                    ReportPropertyChanging("DSVS_ID");
                    // A long has no null case, so this call only passes the value through into the
                    // field.
                    _DSVS_ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DSVS_ID");
                    OnDSVS_IDChanged();
                }
            }
        }
        private global::System.Int64 _DSVS_ID;
        partial void OnDSVS_IDChanging(global::System.Int64 value);
        partial void OnDSVS_IDChanged();
    
        /// <summary>
        /// There are no comments for Property DS_Index in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 DS_Index
        {
            get
            {
                return _DS_Index;
            }
            set
            {
                // DS_Index follows the same rule as DSVS_ID. Only a different value triggers the
                // hooks and change reports.
                if (_DS_Index != value)
                {
                    OnDS_IndexChanging(value);
                    ReportPropertyChanging("DS_Index");
                    _DS_Index = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DS_Index");
                    OnDS_IndexChanged();
                }
            }
        }
        private global::System.Int64 _DS_Index;
        partial void OnDS_IndexChanging(global::System.Int64 value);
        partial void OnDS_IndexChanged();

        #endregion

    
        #region Navigation Properties
    
        /// <summary>
        /// There are no comments for DatasetViewState in the schema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("MTDBModel", "FK_Annotations_0", "DatasetViewState")]
        public DatasetViewState DatasetViewState
        {
            get
            {
                // The relationship and role strings must match the navigation attribute and the
                // model. Value is null when no related DatasetViewState is set or loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DatasetViewState>("MTDBModel.FK_Annotations_0", "DatasetViewState").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DatasetViewState>("MTDBModel.FK_Annotations_0", "DatasetViewState").Value = value;
            }
        }

        /// <summary>
        /// There are no comments for DatasetViewState in the schema.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<DatasetViewState> DatasetViewStateReference
        {
            get
            {
                // Exposes the reference object itself, for work beyond getting the entity, such as
                // checking its key or loading it.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DatasetViewState>("MTDBModel.FK_Annotations_0", "DatasetViewState");
            }
            set
            {
                // A null assignment is ignored, and the existing reference stays in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DatasetViewState>("MTDBModel.FK_Annotations_0", "DatasetViewState", value);
                }
            }
        }

        #endregion

    }
}
