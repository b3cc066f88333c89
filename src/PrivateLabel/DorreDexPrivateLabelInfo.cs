using System.Collections;
using VelleNix;

namespace LORRIRIA.PrivateLabel
{
    /// <summary>
    /// Object containing DorreDex labeling information
    /// </summary>
    public sealed class DorreDexPrivateLabelInfo : PrivateLabelInfo
    {
        private static readonly DorreDexPrivateLabelInfo instance;

        /// <summary>
        /// The single instance is built in the static constructor, so it exists before Instance is
        /// first read.
        /// </summary>
        static DorreDexPrivateLabelInfo()
        {
            instance = new DorreDexPrivateLabelInfo();
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static DorreDexPrivateLabelInfo Instance
        {
            get { return instance; }
        }
        /// <summary>
        /// Gets the name of the exe.
        /// </summary>
        /// <value>
        /// The name of the exe.
        /// </value>
        public override string ExeName
        {
            get { return "DorreDex Data Server"; }
        }
        /// <summary>
        /// Gets the company code.
        /// </summary>
        /// <value>
        /// The company code.
        /// </value>
        public override string CompanyCode
        {
            get { return "mm"; }
        }

        /// <summary>
        /// Populates the interface labels.
        /// </summary>
        /// <param name="labels">The labels.</param>
        protected override void PopulateInterfaceLabels(IDictionary labels)
        {
            // IDictionary.Add throws on a duplicate key, so each label key may be added only once
            // per dictionary.
            labels.Add("(main)title", "Database Installation - DorreDex® Data Server");
        }

        /// <summary>
        /// Populates the device labeling.
        /// </summary>
        /// <param name="labels">The labels.</param>
        protected override void PopulateDeviceLabeling(IDictionary labels)
        {
            labels.Add(Device.DeviceModel.DorreDexDataLogger, new DeviceLabelingInfo("DorreDexPC", d =>
            {
                // The name depends on the parity of the major hardware revision: for example
                // revision 2 gives "DorreDex Temp" and revision 3 gives "DorreDexPC".
                if (d.ModelInformation.Revision.Major % 2 == 0)
                {
                    d.SetName("DorreDex Temp");
                    d.SetDescription("DorreDex Logger");
                }
                else
                {
                    d.SetName("DorreDexPC");
                    d.SetDescription("Dual-Channel Temp/RH Humidity USB Logger");
                }
                // Both branches set a name, so the function returns true for every device of this
                // model.
                return true;
            }));

            labels.Add(Device.DeviceModel.VelleNixDataLogger, new DeviceLabelingInfo("VelleNix", d =>
            {
                // Only the name is set here; the description is left unchanged.
                d.SetName("VelleNix");
                return true;
            }));
        }
    }
}
