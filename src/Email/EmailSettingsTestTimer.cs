/*
 * Sends a test email to the configured recipients at a set interval and stores the outcome in
 * preferences. A one-shot threading Timer fires every 100 ms. Each tick checks whether the
 * scheduled UTC time has passed; if it has, it sends the email, records the attempt time and
 * either the success time or the error details, and saves the result. Start schedules the first
 * test one interval ahead. The tick re-arms the timer only while automatic testing is enabled, so
 * either Stop or turning the setting off ends polling.
 */
using System;
using System.Linq;
using System.Net.Mail;
using System.Net.Security;
using System.Threading;
using System.Security.Cryptography.X509Certificates;
using LORRIRIA.Properties;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Database;
using System.Windows.Threading;
using System.Windows;
using Microsoft.Exchange.WebServices.Data;

namespace LORRIRIA.Email
{
    public static class EmailSettingsTestTimer
    {
        public static EmailTestInformation EmailTestTimes { get; private set; }

        const int TimerIntervalMilliseconds = 100;

        static Timer _testTimer;

        static DateTime _nextTestTimeUtc;

        static EmailSettingsTestTimer()
        {
            // Read once, when the class is first used; each tick writes to
            // Preferences.EmailTestTimes, not to this property.
            EmailTestTimes = Preferences.EmailTestTimes;
            _testTimer = new Timer(new TimerCallback(OnTimerElapsed));
        }

        public static void Start()
        {
            _nextTestTimeUtc = DateTime.UtcNow.Add(Preferences.EmailTestSettings.TestInterval);
            // A period of Infinite makes the timer fire once, and the callback re-arms it, so
            // callbacks do not overlap.
            _testTimer.Change(TimerIntervalMilliseconds, Timeout.Infinite);
        }

        public static void Stop()
        {
            _testTimer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        private static void OnTimerElapsed(object sender)
        {
            DateTime timeNow = DateTime.UtcNow;

            if (timeNow >= _nextTestTimeUtc)
            {
                // The next test is scheduled from the actual tick time. With a 60 s interval, a
                // tick at 60.05 s schedules the next test for 120.05 s.
                _nextTestTimeUtc = timeNow.Add(Preferences.EmailTestSettings.TestInterval);

                EmailTestInformation timeInfo = Preferences.EmailTestTimes;
                timeInfo.LastTestAttemptUtc = timeNow;
                // The previous error is cleared so that a successful test leaves no stale message.
                timeInfo.ExceptionMessage = null;
                timeInfo.ExceptionStackTrace = null;

                try
                {
                    EmailHelper.Send(Preferences.EmailTestSettings.Recipients.Select(e => e.Email).ToList(), OptionsRes.TestEmail, OptionsRes.SuccessfulEmailSettingsSetupEmailMessage, false);
                    // Set only when Send returns without throwing.
                    timeInfo.LastSuccessfulTestUtc = timeNow;
                }
                catch (Exception e)
                {
                    timeInfo.ExceptionMessage = e.GetInnerMessage();
                    timeInfo.ExceptionStackTrace = e.GetBaseException().StackTrace;
                }
                finally
                {
                    // Runs on success and on failure, so every attempt is saved.
                    Preferences.EmailTestTimes = timeInfo;
                }
            }

            // Restart the timer while automatic testing is enabled
            if (Preferences.EmailTestSettings.IsAutoTestEnabled)
                _testTimer.Change(TimerIntervalMilliseconds, Timeout.Infinite);
        }
    }
}
