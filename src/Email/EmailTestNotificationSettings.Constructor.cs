using System;

namespace LORRIRIA.Email
{
    public sealed partial class EmailTestNotificationSettings
    {
        /// <summary>No automatic test, a daily interval and no recipients.</summary>
        public EmailTestNotificationSettings()
        {
            TestInterval = TimeSpan.FromDays(1);
            TestIntervalType = EmailTestIntervalType.Days;
            Recipients = new Contact[0];
        }
    }
}
