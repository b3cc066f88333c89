using System.Windows;
using System.Windows.Controls;
using VelleNix;
using VelleNix.Channels;

namespace LORRIRIA
{
    /// <summary>
    /// Determine the TemplateSelector to use to load </summary>
    public class AlarmChannelTemplateSelector : DataTemplateSelector
    {
        private DataTemplate _boardWTemplate;
        private DataTemplate _standardTemplate;
        private static DataTemplate emptyTemplate;


        /// <summary>
        /// BoardW template Path, always show alarm messages
        /// </summary>
        public DataTemplate BoardWTemplate
        {
            get { return _boardWTemplate; }
            set { _boardWTemplate = value; }
        }        


        /// <summary>
        /// Standard full template path
        /// </summary>
        public DataTemplate StandardTemplate
        {
            get { return _standardTemplate; }
            set { _standardTemplate = value; }
        }


        /// <summary>
        /// Determine here if we should be using the boardW tempalte
        /// </summary>
        /// <param name="item"></param>
        /// <param name="container"></param>
        /// <returns></returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Anything that is not an enabled channel with alarm settings gets the empty shared
            // template.
            Channel channel;
            if ((channel = item as Channel) != null)
            {
                if (channel.Enabled)
                {
                    // The BoardW check must come first, because a BoardW parameter is also
                    // non-null and would otherwise get the standard template.
                    if (channel.AlarmSettingsConfigParameter is BoardWAlarmSettingsParameter)
                        return BoardWTemplate;
                    if (channel.AlarmSettingsConfigParameter != null)
                        return StandardTemplate;
                }
            }

            // One empty template is created lazily and shared by all instances.
            if (emptyTemplate == null)
                emptyTemplate = new DataTemplate();
            return emptyTemplate;
        }
    }
}
