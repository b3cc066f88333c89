/*
 * View model over a CoolingFlagCollection for the flags dialog. Its add command appends a uniquely
 * numbered flag with threshold 0. Its remove command drops the last flag and is disabled while
 * only one flag remains. ValidateFlags requires non-blank names and strictly descending thresholds
 * in list order, and shows a message box for the first failure.
 */
using MTCommon;
using MTControls.Helpers;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace LORRIRIA.Reports
{
    /// <summary>
    /// Model the MVVM patterns.
    /// </summary>
    public class CoolingFlagsViewModel : NotifyPropertyChangedBase
    {
        #region Fields

        private CoolingFlagCollection _collection;
        /// <summary>
        /// This is the highest number handed out by Add_Execute, and it never decreases.
        /// </summary>
        private int _currentFlagNum;

        private ICommand _addFlagCommand;
        private ICommand _removeFlagCommand;

        #endregion

        #region Constructors

        public CoolingFlagsViewModel(CoolingFlagCollection collection)
        {
            _collection = collection;

            this.AddFlagCommand = new RelayCommand(Add_Execute);
            // The predicate keeps at least one flag in the collection.
            this.RemoveFlagCommand = new RelayCommand(Remove_Execute, o => FlagCollection.Flags.Count > 1);
        }

        #endregion

        #region Properties

        public CoolingFlagCollection FlagCollection
        {
            get
            {
                return this._collection;
            }
        }

        public ICommand AddFlagCommand
        {
        	get
        	{
        		return this._addFlagCommand;
        	}
        	private set
        	{
        		this._addFlagCommand = value;
        	}
        }

        public ICommand RemoveFlagCommand
        {
        	get
        	{
        		return this._removeFlagCommand;
        	}
        	private set
        	{
        		this._removeFlagCommand = value;
        	}
        }

        #endregion

        #region Methods

        public bool ValidateFlags()
        {
            // Starting at double.MaxValue lets any lower first threshold pass. Thresholds of 50,
            // 30, 30 fail on the third, because 30 >= 30.
            double last = double.MaxValue;
            foreach (CoolingFlag flag in this.FlagCollection.Flags)
            {
                if (string.IsNullOrWhiteSpace(flag.Name))
                {
                    MessageBox.Show(Properties.CoolingFlagsRes.FlagNamesEmpty, Properties.CoolingFlagsRes.InvalidFlags);
                    return false;
                }

                if (flag.Threshold >= last)
                {
                    MessageBox.Show(Properties.CoolingFlagsRes.FlagThresholdsMustBeDescending, Properties.CoolingFlagsRes.InvalidFlags);
                    return false;
                }
                else
                {
                    last = flag.Threshold;
                }
            }

            return true;
        }

        private void Add_Execute(object sender)
        {
            // With three flags and a counter of 0, numbering resumes at 3, so the first candidate
            // is number 4.
            this._currentFlagNum = Math.Max(FlagCollection.Flags.Count, _currentFlagNum);
            string baseName = Properties.CoolingFlagsRes.Flag;
            string name = string.Empty;
            do
            {
                _currentFlagNum++;
                name = baseName + _currentFlagNum.ToString();
            }
            while (FlagCollection.Flags.Any(a => a.Name.Equals(name)));

            // The new threshold of 0 is in the collection's current unit. The user must edit it so
            // that the list stays strictly descending before OK validation passes.
            FlagCollection.Flags.Add(new CoolingFlag(name, 0));
        }

        private void Remove_Execute(object sender)
        {
            // The guard repeats the command's CanExecute check because Execute can be invoked
            // without consulting it.
            if (FlagCollection.Flags.Count > 1)
            {
                FlagCollection.Flags.Remove(FlagCollection.Flags.Last());
            }
        }

        #endregion

    } // class CoolingFlagsViewModel

} // namespace LORRIRIA.Reports
