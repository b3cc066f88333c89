/*
 * Holds an ordered list of CoolingFlag thresholds together with their unit and a switch for
 * showing them in reports. Setting Unit converts every threshold in place from the old unit to the
 * new one before the new unit is stored. Serialization is custom. GetObjectData writes the display
 * switch, the unit's Base and the list. The serialization constructor reads entries back by name
 * and rebuilds the unit from that base. DeepCopy runs through a private constructor that creates
 * new CoolingFlag objects, so edits to the copy leave the original's flags alone.
 */
using VelleNix.Units;
using MTCommon;
using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace LORRIRIA.Reports
{
    /// <summary>
    /// Models a grouping of <see cref="CoolingFlag"/> entities together with a unit and a flag indicating 
    /// whether or not the values should display in reports.
    /// </summary>
    [Serializable]
    public sealed class CoolingFlagCollection : NotifyPropertyChangedBase, ISerializable
    {
        #region Fields

        private Unit _unit;
        private bool _displayFlags;
        private ObservableCollection<CoolingFlag> _flags;

        #endregion

        #region Constructors

        public CoolingFlagCollection(Temperature unit)
        {
            // Only this constructor turns DisplayFlags on. A deserialized object missing that
            // entry keeps false.
            _displayFlags = true;
            _unit = unit;
        }

        private CoolingFlagCollection(CoolingFlagCollection collection)
        {
            // Unit is set while the list is still empty, so ConvertValues has nothing to convert.
            // The copied thresholds that follow keep their values in that unit.
            this.Unit = collection.Unit;
            this.DisplayFlags = collection.DisplayFlags;
            foreach (var flag in collection.Flags)
            {
                this.Flags.Add(new CoolingFlag(flag.Name, flag.Threshold));
            }
        }

        // serialization constructor
        private CoolingFlagCollection(SerializationInfo info, StreamingContext context)
        {
            // Entries are matched by name and unknown names are ignored. A missing entry leaves
            // its field at the default, with Flags later turning null into an empty list.
            SerializationInfoEnumerator enumerator = info.GetEnumerator();
            while (enumerator.MoveNext())
            {
                SerializationEntry current = enumerator.Current;
                switch (current.Name)
                {
                    case "DisplayFlags":
                        _displayFlags = info.GetBoolean(current.Name);
                        break;
                    case "Unit":
                        UnitBase unit = (UnitBase)info.GetValue(current.Name, typeof(UnitBase));
                        // The stored base is mapped back to a Unit object, mirroring what
                        // GetObjectData writes.
                        _unit = Unit.GetUnitFromBase(unit);
                        break;
                    case "Flags":
                        this._flags = (ObservableCollection<CoolingFlag>)info.GetValue(current.Name, typeof(ObservableCollection<CoolingFlag>));
                        break;
                }
            }
        }

        #endregion

        #region Properties

        public Unit Unit
        {
            get { return _unit; }
            set
            {
                if (_unit == value)
                    return;
                // Conversion must happen before _unit is replaced, because ConvertValues converts
                // from this._unit to the incoming unit. Each result then passes through the
                // Threshold setter and is rounded to two decimals.
                ConvertValues(value);
                this._unit = value;
                OnPropertyChanged("Unit");
                // Flags is raised as well because every threshold value in it has just changed.
                OnPropertyChanged("Flags");
            }
        }

        public bool DisplayFlags
        {
            get { return _displayFlags; }
            set
            {
                if (_displayFlags == value)
                {
                    return;
                }
                else
                {
                    _displayFlags = value;
                }
                OnPropertyChanged("DisplayFlags");
            }
        }

        public ObservableCollection<CoolingFlag> Flags
        {
            get
            {
                // Lazy creation covers the deserialization path, which can leave _flags null, and
                // the copy constructor, which adds to Flags directly.
                if (this._flags == null)
                {
                    _flags = new ObservableCollection<CoolingFlag>();
                }
                return _flags;
            }
            set
            {
                if (this._flags == value)
                {
                    return;
                }
                else
                {
                    this._flags = value;
                }
                OnPropertyChanged("Flags");
            }
        }

        #endregion

        #region Methods

        private void ConvertValues(Unit unit)
        {
            foreach (CoolingFlag flag in this.Flags)
            {
                // Threshold is written through its setter, so every converted value raises its own
                // notification.
                flag.Threshold = this._unit.Convert(flag.Threshold, unit);
            }
        }

        /// <summary>
        /// Return a deep copy of this object.
        /// </summary>
        public CoolingFlagCollection DeepCopy()
        {
            return new CoolingFlagCollection(this);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");

            info.AddValue("DisplayFlags", _displayFlags);
            // The unit's Base is stored rather than the Unit itself; the serialization constructor
            // resolves it back.
            info.AddValue("Unit", this._unit.Base);
            // Reading through the property writes an empty list instead of null.
            info.AddValue("Flags", Flags);
        }

        #endregion

    } // class CoolingFlagCollection

} // namespace LORRIRIA.Reports
