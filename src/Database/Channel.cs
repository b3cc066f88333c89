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
    /// There are no comments for Channel in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ChannelID
    /// </KeyProperties>
    [EdmEntityTypeAttribute(NamespaceName="MTDBModel", Name="Channel")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Channel : EntityObject
    {
        /// <summary>
        /// Create a new Channel object.
        /// </summary>
        /// <param name="channelID">Initial value of the ChannelID property.</param>
        /// <param name="deviceID">Initial value of the DeviceID property.</param>
        /// <param name="number">Initial value of the Number property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="channelTypeEnumID">Initial value of the ChannelTypeEnumID property.</param>
        /// <param name="maximum">Initial value of the Maximum property.</param>
        /// <param name="minimum">Initial value of the Minimum property.</param>
        public static Channel CreateChannel(global::System.Int64 channelID, global::System.Int64 deviceID, global::System.Int64 number, global::System.String name, global::System.Int32 channelTypeEnumID, global::System.Double maximum, global::System.Double minimum)
        {
            // All seven non-nullable values are set here, so a channel made through this method
            // can be saved without further assignments.
            Channel channel = new Channel();
            channel.ChannelID = channelID;
            channel.DeviceID = deviceID;
            channel.Number = number;
            channel.Name = name;
            channel.ChannelTypeEnumID = channelTypeEnumID;
            channel.Maximum = maximum;
            // Minimum and Maximum are stored as given; nothing here checks that Minimum is not
            // above Maximum.
            channel.Minimum = minimum;
            return channel;
        }
        #region Primitive Properties
        /// <summary>
        /// There are no comments for Property ChannelID in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 ChannelID
        {
            get
            {
                return _ChannelID;
            }
            set
            {
                // ChannelID is the key, so it changes only when different; changing it on an
                // attached entity throws.
                if (_ChannelID != value)
                {
                    OnChannelIDChanging(value);
                    ReportPropertyChanging("ChannelID");
                    _ChannelID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ChannelID");
                    OnChannelIDChanged();
                }
            }
        }
        private global::System.Int64 _ChannelID;
        partial void OnChannelIDChanging(global::System.Int64 value);
        partial void OnChannelIDChanged();
    
        /// <summary>
        /// There are no comments for Property DeviceID in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 DeviceID
        {
            get
            {
                return _DeviceID;
            }
            // Non-key setters report a change even when the new value equals the old one, marking
            // the property as modified.
            set
            {
                OnDeviceIDChanging(value);
                ReportPropertyChanging("DeviceID");
                _DeviceID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DeviceID");
                OnDeviceIDChanged();
            }
        }
        private global::System.Int64 _DeviceID;
        partial void OnDeviceIDChanging(global::System.Int64 value);
        partial void OnDeviceIDChanged();
    
        /// <summary>
        /// There are no comments for Property Number in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 Number
        {
            get
            {
                return _Number;
            }
            set
            {
                OnNumberChanging(value);
                ReportPropertyChanging("Number");
                _Number = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Number");
                OnNumberChanged();
            }
        }
        private global::System.Int64 _Number;
        partial void OnNumberChanging(global::System.Int64 value);
        partial void OnNumberChanged();
    
        /// <summary>
        /// There are no comments for Property Name in the schema.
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
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                // Name may not be null; false makes SetValidValue throw on null.
                _Name = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }
        private global::System.String _Name;
        partial void OnNameChanging(global::System.String value);
        partial void OnNameChanged();
    
        /// <summary>
        /// There are no comments for Property ChannelTypeEnumID in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 ChannelTypeEnumID
        {
            get
            {
                return _ChannelTypeEnumID;
            }
            set
            {
                OnChannelTypeEnumIDChanging(value);
                ReportPropertyChanging("ChannelTypeEnumID");
                // Stored as a plain Int32; no check here limits it to defined enum values.
                _ChannelTypeEnumID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ChannelTypeEnumID");
                OnChannelTypeEnumIDChanged();
            }
        }
        private global::System.Int32 _ChannelTypeEnumID;
        partial void OnChannelTypeEnumIDChanging(global::System.Int32 value);
        partial void OnChannelTypeEnumIDChanged();
    
        /// <summary>
        /// There are no comments for Property Maximum in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Double Maximum
        {
            get
            {
                return _Maximum;
            }
            set
            {
                OnMaximumChanging(value);
                ReportPropertyChanging("Maximum");
                // Any double, including NaN or infinity, is accepted and stored.
                _Maximum = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Maximum");
                OnMaximumChanged();
            }
        }
        private global::System.Double _Maximum;
        partial void OnMaximumChanging(global::System.Double value);
        partial void OnMaximumChanged();
    
        /// <summary>
        /// There are no comments for Property Minimum in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Double Minimum
        {
            get
            {
                return _Minimum;
            }
            set
            {
                OnMinimumChanging(value);
                ReportPropertyChanging("Minimum");
                _Minimum = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Minimum");
                OnMinimumChanged();
            }
        }
        private global::System.Double _Minimum;
        partial void OnMinimumChanging(global::System.Double value);
        partial void OnMinimumChanged();

        #endregion

    
        #region Navigation Properties
    
        /// <summary>
        /// There are no comments for Dataset in the schema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("MTDBModel", "FK_Channel_0", "Dataset")]
        public Dataset Dataset
        {
            get
            {
                // Null unless the related Dataset is loaded or attached to the context.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Dataset>("MTDBModel.FK_Channel_0", "Dataset").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Dataset>("MTDBModel.FK_Channel_0", "Dataset").Value = value;
            }
        }

        /// <summary>
        /// There are no comments for Dataset in the schema.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Dataset> DatasetReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Dataset>("MTDBModel.FK_Channel_0", "Dataset");
            }
            set
            {
                // Null is ignored, matching the other reference setters, so the link cannot be
                // removed by assigning null.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Dataset>("MTDBModel.FK_Channel_0", "Dataset", value);
                }
            }
        }

        #endregion

    }
}
