using System;
using System.Collections.Generic;
using VelleNix;

namespace LORRIRIA.Reports.DSViewStates
{
    /// <summary>
    /// A channel of a report computed from channels of datasets.
    /// </summary>
    [Serializable]
    public abstract class ViewStateMathChannel : ViewStateBase
    {
        /// <summary>The datasets the channel is computed from.</summary>
        protected List<Dataset> _Datasets = new List<Dataset>();

        public IList<Dataset> Datasets
        {
            get { return _Datasets; }
        }

        /// <summary>Whether the channel is changing its unit.</summary>
        public bool IsUnitChanging { get; protected set; }
    }
}
