namespace LORRIRIA.Security
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;

    /// <summary>
    /// The Property class stores system settings.
    /// </summary>
    [EdmEntityType(NamespaceName = "SecureModel", Name = "Property")]
    [Serializable]
    [DataContract(IsReference = true)]
    public class Property : EntityObject
    {
        /// <summary>
        /// Creates a Property object  .
        /// </summary>
        /// <param name="propertyID">The property identifier.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="propertyValue">The property value.</param>
        /// <returns>Returns the created Property </returns>
        public static Property CreateProperty(long propertyID, string propertyName, string propertyValue)
        {
            // Values are assigned through the property setters, so each assignment goes through
            // the change reporting in the setters.
            Property property = new Property();
            property.PropertyID = propertyID;
            property.PropertyName = propertyName;
            property.PropertyValue = propertyValue;
            return property;
        }

        /// <summary>
        /// Gets or sets the value for the PropertyID property.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public long PropertyID
        {
            get
            {
                return this._PropertyID;
            }

            set
            {
                // PropertyID is the entity key. The equality guard means only a real change to the
                // key is reported.
                if (this._PropertyID != value)
                {
                    this.ReportPropertyChanging("PropertyID");
                    this._PropertyID = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PropertyID");
                }
            }
        }

        private long _PropertyID;

        /// <summary>
        /// Gets or sets the value for the PropertyName property.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string PropertyName
        {
            get
            {
                return this._PropertyName;
            }

            set
            {
                this.ReportPropertyChanging("PropertyName");
                // Passing false rejects null, because the column is non-nullable, so assigning
                // null throws. Unlike PropertyID, this setter reports a change even when the value
                // is the same.
                this._PropertyName = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("PropertyName");
            }
        }

        private string _PropertyName;

        /// <summary>
        /// Gets or sets the value for the PropertyValue property.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string PropertyValue
        {
            get
            {
                return this._PropertyValue;
            }

            set
            {
                this.ReportPropertyChanging("PropertyValue");
                // The value is stored as a non-null string. Settings of any type are kept in text
                // form.
                this._PropertyValue = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("PropertyValue");
            }
        }

        private string _PropertyValue;
    }
}
