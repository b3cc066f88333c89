/*
 * Holds a channel together with a list of unit objects and an integer index as plain settable
 * properties, with no validation or change notification, so callers can replace each value
 * independently.
 */
using System.Collections.Generic;
using VelleNix.Channels;

namespace LORRIRIA
{
    /// <summary>
    /// Channel-Unit pair.
    /// </summary>
    public class ChannelUnitPair
    {
        private Channel _channel;
        /// <summary>
        /// Stays null until Units is assigned, and its entries are untyped objects, so consumers
        /// must cast them.
        /// </summary>
        private List<object> _units;
        private int _index;

        /// <summary>
        /// Channel.
        /// </summary>
        public Channel Channel
        {
            get { return _channel; }
            set { _channel = value; }
        }

        /// <summary>
        /// Units.
        /// </summary>
        public List<object> Units
        {
            get { return _units; }
            set { _units = value; }
        }

        /// <summary>
        /// Index.
        /// </summary>
        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }
    }
}
