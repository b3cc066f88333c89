using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using LORRIRIA.Alarming;

namespace LORRIRIA
{
    /// <summary>
    /// NotifyPropertyChanged class containing the result of a single AlarmCondition
    /// </summary>
    [Serializable]
    public class AlarmConditionViewModel : MTCommon.NotifyPropertyChangedBase, ISerializable
    {
        private const string ConditionSerializationName = "Condition";
        private const string ResultsSerializationName = "Results";
        private const string IsMetSerializationName = "IsMet";

        /// <summary>
        /// Holds results read during deserialization until OnDeserialized wraps them; it is cleared
        /// afterwards.
        /// </summary>
        private IEnumerable<MetAlarmCondition> _deserializedResults;
        private AlarmCondition _condition;
        private ReadOnlyCollection<MetAlarmCondition> _results;
        private bool _isMet;


        /// <summary>
        /// Deserializing constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public AlarmConditionViewModel(SerializationInfo info, StreamingContext context)
        {
            // Iterating the entries tolerates streams that lack a field; absent values keep their
            // defaults.
            foreach (SerializationEntry entry in info)
            {
                switch (entry.Name)
                {
                    case ConditionSerializationName:
                        _condition = (AlarmCondition)info.GetValue(ConditionSerializationName, typeof(AlarmCondition));
                        break;
                    case ResultsSerializationName:
                        _deserializedResults = (IEnumerable<MetAlarmCondition>)info.GetValue(ResultsSerializationName, typeof(IEnumerable<MetAlarmCondition>));
                        break;
                    case IsMetSerializationName:
                        _isMet = info.GetBoolean(IsMetSerializationName);
                        break;
                }
            }
        }


        /// <summary>
        /// Initialize a <see cref="AlarmConditionViewModel"/>
        /// </summary>
        /// <param name="condition">The <see cref="LORRIRIA.Alarming.AlarmCondition"/></param>
        /// <param name="conditionResults"><see cref="MetAlarmCondition"/> results for each device</param>
        public AlarmConditionViewModel(AlarmCondition condition, bool isMet, IList<MetAlarmCondition> conditionResults)
        {
            _condition = condition;
            _isMet = isMet;
            // Wraps the caller's list without copying, so later changes to that list show through
            // Results.
            _results = new ReadOnlyCollection<MetAlarmCondition>(conditionResults);
        }


        /// <summary>
        /// The <see cref="LORRIRIA.Alarming.AlarmCondition"/>
        /// </summary>
        public AlarmCondition Condition => _condition;


        /// <summary>
        /// Device level results from applying the condition
        /// </summary>
        public ReadOnlyCollection<MetAlarmCondition> Results => _results;


        /// <summary>
        /// Whether the condition is met or not
        /// </summary>
        public bool IsMet => _isMet;


        /// <summary>
        /// Annotate every device result with the given text
        /// </summary>
        /// <param name="annotation"></param>
        public void AnnotateDataset(string annotation)
        {
            // Throws if Results is null, which is the case after deserializing a stream with no
            // Results entry.
            foreach (var metAlarmCondition in Results)
            {
                metAlarmCondition.Annotate(annotation);
            }
        }


        #region ISerializable
        /// <summary>
        /// ISerializable Interface for Serializing to the SessionState
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(ConditionSerializationName, Condition);
            // Stored as an array so the stream does not depend on the concrete list type used
            // here.
            info.AddValue(ResultsSerializationName, Results.ToArray());
            info.AddValue(IsMetSerializationName, IsMet);
        }
        #endregion

        #region OnDeserialized
        /// <summary>
        /// Runs after the whole object graph is deserialized, when the results collection can be
        /// safely enumerated.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (_deserializedResults != null)
            {
                // ToList materializes the results before wrapping them read-only.
                _results = new ReadOnlyCollection<MetAlarmCondition>(_deserializedResults.ToList());
                _deserializedResults = null;
            }
        }
        #endregion
    }
}
