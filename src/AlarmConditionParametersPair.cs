using System.Collections.Generic;
using System.Text;
using VelleNix;
using VelleNix.Channels;
using LORRIRIA.Alarming;

namespace LORRIRIA
{
    /// <summary>
    /// Individual Device results for a given AlarmCondition
    /// </summary>
    public class AlarmConditionParametersPair
    {
        /// <summary>
        /// Results start empty; callers fill DeviceResults per device after construction.
        /// </summary>
        private readonly AlarmCondition _condition;
        private readonly IList<MetAlarmCondition> _deviceResults;


        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="condition"></param>
        public AlarmConditionParametersPair(AlarmCondition condition)
        {
            _condition = condition;
            _deviceResults = new List<MetAlarmCondition>();
        }


        /// <summary>
        /// The Condition
        /// </summary>
        public AlarmCondition Condition => _condition;


        /// <summary>
        /// List of results per device
        /// </summary>
        public IList<MetAlarmCondition> DeviceResults => _deviceResults;


        /// <summary>
        /// Print for debugging
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine(_condition.ToString());
            foreach (MetAlarmCondition condition in _deviceResults)
            {
                // Each device result is indented under its condition line.
                builder.AppendLine($"\t{condition.ToString()}");
            }
            return builder.ToString();
        }

    }
}
