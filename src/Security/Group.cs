/*
 * Entity Framework entity for the Group type of the SecureModel model. It holds a 64-bit key, a
 * required name, a 64-bit PermissionFlags value and the collection of related users. Each scalar
 * setter wraps its write in ReportPropertyChanging and ReportPropertyChanged so the object
 * context's change tracking sees it, and passes the value through StructuralObject.SetValidValue.
 * CreateGroup fills the three non-nullable properties in one call. The Users collection is reached
 * through the entity's RelationshipManager by the relationship name FK_User_0. DataContract with
 * IsReference=true keeps shared object references intact when a graph of groups and users is
 * serialized.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace LORRIRIA.Security
{
    /// <summary>
    /// The application's known user group information.
    /// </summary>
     [DataContract(IsReference=true)]
        [Serializable()]
        [EdmEntityTypeAttribute(NamespaceName="SecureModel", Name="Group")]
     public class Group: EntityObject
     {
        #region Factory Method
    
        /// <summary>
        /// Create a new Group object.
        /// </summary>
        /// <param name="groupID">Initial value of the GroupID property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="permissionFlags">Initial value of the PermissionFlags property.</param>
        public static Group CreateGroup(global::System.Int64 groupID, global::System.String name, global::System.Int64 permissionFlags)
        {
         // The factory assigns through the public setters, so each value goes through the same
         // change notifications as any other write.
         Group group = new Group();
         group.GroupID = groupID;
         group.Name = name;
         group.PermissionFlags = permissionFlags;
         return group;
        }
        #endregion
        #region Primitive Properties
    	
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 GroupID
        {
            get
            {
                return _GroupID;
            }
            set
            {
                // Only GroupID skips the notifications when the value is unchanged, so assigning
                // the same key raises no change events.
                if (_GroupID != value)
                {
                    ReportPropertyChanging("GroupID");
                    _GroupID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("GroupID");
                }
            }
        }
        /// <summary>
        /// Backing field for GroupID; the code here writes it only through the setter, which keeps
        /// change tracking informed.
        /// </summary>
        private global::System.Int64 _GroupID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                // Unlike GroupID, Name reports a change on every assignment, even when the new
                // value equals the old one.
                ReportPropertyChanging("Name");
                // The false argument marks the string as non-nullable, so SetValidValue rejects
                // null with an exception rather than storing it, matching IsNullable=false above.
                _Name = StructuralObject.SetValidValue(value, false);
                 ReportPropertyChanged("Name");
    
            }
        }
        private global::System.String _Name;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 PermissionFlags
        {
            get
            {
                return _PermissionFlags;
            }
            set
            {
                // Like Name, this setter reports a change on every assignment; setting the same
                // flags again still raises both events.
                ReportPropertyChanging("PermissionFlags");
                _PermissionFlags = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PermissionFlags");
            }
        }
        private global::System.Int64 _PermissionFlags;

        #endregion

        #region Navigation Properties
    

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("SecureModel", "FK_User_0", "User")]
        public EntityCollection<LORRIRIA.Security.User> Users
        {
            get
            {
                // Fetches the related User collection by relationship name and end name;
                // "SecureModel.FK_User_0" and "User" must match the navigation attribute above or
                // the lookup fails.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<LORRIRIA.Security.User>("SecureModel.FK_User_0", "User");
            }
            set
            {
                // A null assignment is ignored and the current collection is kept; a non-null
                // collection is handed to InitializeRelatedCollection as this relationship's
                // contents.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<LORRIRIA.Security.User>("SecureModel.FK_User_0", "User", value);
                }
            }
        }

        #endregion

    }
}
