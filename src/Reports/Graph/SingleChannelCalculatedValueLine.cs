/*
 * Ties a calculated line to a single data provider and takes its unit, plotter, brush and
 * precision from that provider. When the line is deserialized, only the stored view state is
 * fetched. It is matched to a provider once the line is attached to a report, and the channel is
 * cleared again on detach. The Channel setter moves the event subscriptions from the old provider
 * to the new one, so the line follows changes to the provider and its view.
 */
using System.Linq;
using System.Runtime.Serialization;
using LORRIRIA.Helper_Classes;

namespace LORRIRIA.Reports.Graph
{
    public abstract partial class SingleChannelCalculatedValueLine : CalculatedValueLine
    {
        private DSViewStates.ViewStateBase _tempChannel;
        private DataGraphProvider _channel;

        /// <summary>
        /// Reads the id saved by GetObjectData and keeps the fetched view state until a report is
        /// available.
        /// </summary>
        protected SingleChannelCalculatedValueLine(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            var channelId = info.GetInt64("ChannelSerialNumber");
            _tempChannel = (context.Context as ISerializerDestination).FetchDSVS(channelId);
        }
        
        public DataGraphProvider Channel
        {
            get { return _channel; }
            // Setting null only unsubscribes and leaves Unit, Plotter and DefaultBrush at their
            // last values. A non-null value copies all of them and ends by calling
            // OnCalculationChanged.
            set
            {
                if (_channel == value)
                    return;
                if (_channel != null)
                {
                    _channel.PropertyChanged -= provider_PropertyChanged;
                    _channel.View.ViewPointsChanged -= channel_ViewPointsChanged;
                    _channel.View.PropertyChanged -= channel_PropertyChanged;
                }
                _channel = value;
                if (_channel != null)
                {
                    _channel.PropertyChanged += provider_PropertyChanged;
                    _channel.View.ViewPointsChanged += channel_ViewPointsChanged;
                    _channel.View.PropertyChanged += channel_PropertyChanged;
                    UpdateCanBeVisible();
                    this.Unit = _channel.View.Unit;
                    this.Plotter = Report.GetPlotterFromBaseUnit(_channel.View.ViewBaseUnit, _channel.View.Unit);
                    this.DefaultBrush = _channel.LineBrush;
                    UpdatePrecisionResolution();
                    OnCalculationChanged();
                }

            }
        }

        protected override void ProcessReportAttached()
        {
            base.ProcessReportAttached();
            if (_tempChannel != null)
            {
                // Finds the report provider whose View is the deserialized state. If none matches,
                // Channel stays null.
                Channel = Report.Providers.FirstOrDefault(p => p.View == _tempChannel);
                _tempChannel = null;
            }
        }
        
        protected override void ProcessReportDetached()
        {
            base.ProcessReportDetached();
            // Clearing the channel drops the handlers on the old provider and its view.
            Channel = null;

        }

        protected override int GetPrecision()
        {
            // Without a channel, two decimal places are used.
            if (_channel == null)
                return 2;
            return _channel.View.Precision;
        }

        protected override void UpdateCanBeVisible()
        {
            CanBeVisible = _channel == null ? false : _channel.Visible;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // DataChannel
            long channelId = this.Channel == null ? -1 : (context.Context as ISerializerDestination).StoreObject(this.Channel.View);
            // When no channel is set, -1 is written in place of a stored object id.
            info.AddValue("ChannelSerialNumber", channelId);
        }
    }
}
