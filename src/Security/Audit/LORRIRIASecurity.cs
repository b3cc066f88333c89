/*
 * Defines an Entity Framework ObjectContext for an audit trail and its two entity types,
 * AuditTrailEntry and Property. The context uses the connection returned by
 * SecurityDatabase.AuditTrailConnection under the container name AuditTrailEntities. It exposes
 * each entity set as a lazily created ObjectSet and offers AddTo methods that queue new entities
 * by set name. The entity classes hold scalar fields whose setters raise change notifications
 * through EntityObject, so the context can track modifications. Static Create methods build an
 * instance with every required field set.
 */
namespace LORRIRIA.Security.Audit
{
    public partial class AuditTrailEntities : global::System.Data.Objects.ObjectContext
    {
        /// <summary>
        /// Cached object sets, null until the matching property is first read.
        /// </summary>
        private System.Data.Objects.ObjectSet<AuditTrailEntry> _AuditTrailEntries;
        private System.Data.Objects.ObjectSet<Property> _Properties;

        /// <summary>
        /// The second argument names the entity container. The set names passed to CreateObjectSet
        /// and AddObject must exist in that container.
        /// </summary>
        public AuditTrailEntities()
            : base(SecurityDatabase.AuditTrailConnection(), "AuditTrailEntities")
        {
        }

        public System.Data.Objects.ObjectSet<AuditTrailEntry> AuditTrailEntries
        { 
            get 
            { 
                // Created on first access and reused afterwards, so repeated reads return the same
                // ObjectSet instance.
                if ((this._AuditTrailEntries == null))
                { 
                    this._AuditTrailEntries = base.CreateObjectSet<AuditTrailEntry>("AuditTrailEntries");
                } 
                return this._AuditTrailEntries;
            } 
        }
        public System.Data.Objects.ObjectSet<Property> Properties
        { 
            get 
            { 
                // Same lazy pattern as AuditTrailEntries, applied to the Properties set.
                if ((this._Properties == null))
                { 
                    this._Properties = base.CreateObjectSet<Property>("Properties");
                } 
                return this._Properties;
            } 
        }

        /// <summary>
        /// Adds the entry to the context under the AuditTrailEntries set. It is written to the
        /// store only when the context's changes are saved.
        /// </summary>
        public void AddToAuditTrailEntries(AuditTrailEntry auditTrailEntry) 
        {
            base.AddObject("AuditTrailEntries", auditTrailEntry); 
        }

        /// <summary>
        /// Same as AddToAuditTrailEntries, but for the Properties set.
        /// </summary>
        public void AddToProperties(Property property) 
        {
            base.AddObject("Properties", property); 
        }
    }
}

namespace LORRIRIA.Security.Audit
{
    /// <summary>
    /// Maps to the AuditTrailEntry type of the AuditTrailModel conceptual model. IsReference on the
    /// data contract makes serialization keep object identity instead of duplicating shared
    /// instances.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="AuditTrailModel", Name="AuditTrailEntry")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class AuditTrailEntry : global::System.Data.Objects.DataClasses.EntityObject
    {
        /// <summary>
        /// Create a new AuditTrailEntry object.
        /// </summary>
        /// <param name="entryID">Initial value of the EntryID property.</param>
        /// <param name="timestamp">Initial value of the Timestamp property.</param>
        /// <param name="description">Initial value of the Description property.</param>
        /// <param name="username">Initial value of the Username property.</param>
        public static AuditTrailEntry CreateAuditTrailEntry(long entryID, long timestamp, string description, string username)
        {
            // Every field is set through its property setter, so the same change notifications and
            // null checks apply as for later assignments.
            AuditTrailEntry auditTrailEntry = new AuditTrailEntry();
            auditTrailEntry.EntryID = entryID;
            auditTrailEntry.Timestamp = timestamp;
            auditTrailEntry.Description = description;
            auditTrailEntry.Username = username;
            return auditTrailEntry;
        }
        #region Primitive Properties
    
        /// <summary>
        /// EntityKeyProperty marks EntryID as the entity key.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public long EntryID
        {
            get
            {
                return this._EntryID;
            }
            set
            {
                // Unlike the non-key setters, the key setter skips notifications when the value is
                // unchanged, so assigning the same ID does nothing.
                if (this._EntryID != value)
                {
                    // ReportPropertyChanging comes before the write and ReportPropertyChanged
                    // after it. The change tracker uses this pairing to record the old and new
                    // values.
                    this.ReportPropertyChanging("EntryID");
                    this._EntryID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("EntryID");
                }
            }
        }
        private long _EntryID;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public long Timestamp
        {
            get
            {
                return this._Timestamp;
            }
            set
            {
                // Notifications are raised on every assignment, even when the new value equals the
                // old one.
                this.ReportPropertyChanging("Timestamp");
                this._Timestamp = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Timestamp");
            }
        }
        private long _Timestamp;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                this.ReportPropertyChanging("Description");
                // The false argument declares the value not nullable, so assigning null throws
                // instead of storing it.
                this._Description = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Description");
            }
        }
        private string _Description;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public string Username
        {
            get
            {
                return this._Username;
            }
            set
            {
                this.ReportPropertyChanging("Username");
                // Like Description, a null username is rejected by SetValidValue.
                this._Username = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Username");
            }
        }
        private string _Username;

        #endregion

    }
}

namespace LORRIRIA.Security.Audit
{
    /// <summary>
    /// Maps to the Property type of AuditTrailModel, a name and value pair keyed by PropertyID.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="AuditTrailModel", Name="Property")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class Property : global::System.Data.Objects.DataClasses.EntityObject
    {
        /// <summary>
        /// Create a new Property object.
        /// </summary>
        /// <param name="propertyID">Initial value of the PropertyID property.</param>
        /// <param name="propertyName">Initial value of the PropertyName property.</param>
        /// <param name="propertyValue">Initial value of the PropertyValue property.</param>
        public static Property CreateProperty(long propertyID, string propertyName, string propertyValue)
        {
            // As in CreateAuditTrailEntry, every field goes through its setter, so null name or
            // value arguments throw here.
            Property property = new Property();
            property.PropertyID = propertyID;
            property.PropertyName = propertyName;
            property.PropertyValue = propertyValue;
            return property;
        }
        #region Primitive Properties
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public long PropertyID
        {
            get
            {
                return this._PropertyID;
            }
            set
            {
                // Key setter, guarded like EntryID, so an equal assignment raises no
                // notifications.
                if (this._PropertyID != value)
                {
                    this.ReportPropertyChanging("PropertyID");
                    this._PropertyID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PropertyID");
                }
            }
        }
        private long _PropertyID;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public string PropertyName
        {
            get
            {
                return this._PropertyName;
            }
            set
            {
                this.ReportPropertyChanging("PropertyName");
                // PropertyName and PropertyValue both pass isNullable false to SetValidValue, so
                // each must hold a non-null string before it can be stored.
                this._PropertyName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("PropertyName");
            }
        }
        private string _PropertyName;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public string PropertyValue
        {
            get
            {
                return this._PropertyValue;
            }
            set
            {
                this.ReportPropertyChanging("PropertyValue");
                this._PropertyValue = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("PropertyValue");
            }
        }
        private string _PropertyValue;

        #endregion

    }
}
