/*
 * Tests the security helpers against explicit instants rather than the clock. It covers password
 * rules from default SecuritySettings, salted password hashes, lockout expiry and the reset of
 * failed attempts, the password expiry countdown, group permission flags, signature serialisation
 * and the trial period. NewUser creates a user and sets its password at the fixed Start, which the
 * lockout and expiry checks measure from.
 */
using System;
using LORRIRIA.Security;
using Xunit;

namespace LORRIRIA.Tests
{
    public class SecurityTests
    {
        private static readonly DateTime Start = new DateTime(2026, 3, 2, 9, 0, 0, DateTimeKind.Utc);

        private static User NewUser(string username, string password)
        {
            User user = User.CreateUser(1, 1, username, string.Empty, string.Empty, "Ann", "Lee", "ann@example.com", 0, 0, true, 0);
            // The time passed here is the instant the expiry countdown starts from.
            Secure.SetPassword(user, password, Start);
            return user;
        }

        [Fact]
        public void PasswordRules_FollowTheSettings()
        {
            var settings = new SecuritySettings();

            // "Abc12!" has an upper-case letter, lower-case letters, digits and a special
            // character. Each failing case drops one of these: the first is shorter, the next has
            // no upper-case letter, then no digit, then no special character.
            Assert.True(Secure.MeetsPasswordRequirements("Abc12!", settings));
            Assert.False(Secure.MeetsPasswordRequirements("Ab1!", settings));
            Assert.False(Secure.MeetsPasswordRequirements("abc12!", settings));
            Assert.False(Secure.MeetsPasswordRequirements("Abcde!", settings));
            Assert.False(Secure.MeetsPasswordRequirements("Abc123", settings));

            // With the special-character rule off, the password that only lacked one now passes.
            settings.PasswordMustIncludeSpecialChar = false;
            Assert.True(Secure.MeetsPasswordRequirements("Abc123", settings));
        }

        [Fact]
        public void Password_IsStoredSaltedAndHashed()
        {
            User ann = NewUser("ann", "Secret1!");
            User bob = NewUser("bob", "Secret1!");

            Assert.True(Secure.VerifyPassword(ann, "Secret1!"));
            Assert.False(Secure.VerifyPassword(ann, "secret1!"));
            Assert.DoesNotContain("Secret1!", ann.PasswordHash);
            // The same password gives different hashes for two users, so each user's salt differs.
            Assert.NotEqual(ann.PasswordHash, bob.PasswordHash);
        }

        [Fact]
        public void Lockout_RunsOutAndStartsTheCountAgain()
        {
            var settings = new SecuritySettings();
            User user = NewUser("ann", "Secret1!");
            // The failed-attempt count is set to the limit, as at a real lockout.
            user.LoginAttempts = settings.LoginAttempts;

            Secure.Lock(user, Start);

            // The expected lockout lasts 30 minutes: 10 minutes after locking, 20 remain.
            Assert.Equal(TimeSpan.FromMinutes(20), Secure.LockoutRemaining(user, settings, Start.AddMinutes(10)));
            // After 31 minutes the lock has run out, and the check also resets the failed attempts
            // to zero.
            Assert.Equal(TimeSpan.Zero, Secure.LockoutRemaining(user, settings, Start.AddMinutes(31)));
            Assert.Equal(0, user.LoginAttempts);
            // A user who was never locked has nothing remaining.
            Assert.Equal(TimeSpan.Zero, Secure.LockoutRemaining(NewUser("bob", "Secret1!"), settings, Start));
        }

        [Fact]
        public void PasswordExpiry_WarnsThenExpiresOnItsDay()
        {
            var settings = new SecuritySettings();
            User user = NewUser("ann", "Secret1!");

            // With a 30-day lifetime from Start, 26 days later 4 are left and 27 days later 3. At
            // 29.5 days the half day counts as a whole one, leaving 1, and at 30 days none are
            // left.
            Assert.Equal(4, Secure.PasswordExpirationDaysLeft(user, settings, Start.AddDays(26)));
            Assert.Equal(3, Secure.PasswordExpirationDaysLeft(user, settings, Start.AddDays(27)));
            Assert.Equal(1, Secure.PasswordExpirationDaysLeft(user, settings, Start.AddDays(29.5)));
            Assert.Equal(0, Secure.PasswordExpirationDaysLeft(user, settings, Start.AddDays(30)));

            settings.IsPasswordExpirationEnabled = false;
            // With expiry disabled, int.MaxValue is returned no matter how late it is.
            Assert.Equal(int.MaxValue, Secure.PasswordExpirationDaysLeft(user, settings, Start.AddDays(300)));
        }

        [Fact]
        public void Permissions_AreTheGroupsFlags()
        {
            Group operators = Group.CreateGroup(2, "Operators", (long)(UserPermissions.AcknowledgeAlarms | UserPermissions.DismissAlarms));

            Assert.True(Secure.HasPermission(operators, UserPermissions.AcknowledgeAlarms));
            Assert.False(Secure.HasPermission(operators, UserPermissions.MoveDeleteReports));
            // A combined flag needs every bit it contains; the group lacks MoveDeleteDatasets, so
            // the check fails.
            Assert.False(Secure.HasPermission(operators, UserPermissions.AcknowledgeAlarms | UserPermissions.MoveDeleteDatasets));
        }

        [Fact]
        public void Signature_RoundTripsThroughItsStoredForm()
        {
            // The signature takes its user name and full name from the current user.
            Secure.CurrentUser = NewUser("ann", "Secret1!");
            var signature = new Signature(false, "Out of range at 10:00");

            Signature stored = Signature.Deserialize(Signature.Serialize(signature));

            Assert.Equal("ann", stored.UserName);
            Assert.Equal("Ann Lee", stored.FullName);
            Assert.Equal("Out of range at 10:00", stored.Comment);
            Assert.False(stored.ChangesAccepted);
            Assert.Equal(signature.SignTime, stored.SignTime);
            // Null serialises to a form that deserialises back to null.
            Assert.Null(Signature.Deserialize(Signature.Serialize(null)));
        }

        [Fact]
        public void Trial_RunsOutThirtyDaysAfterTheFirstStart()
        {
            // 29.9 days after the first start is still within the trial; exactly 30 days is past
            // it.
            Assert.False(Secure.IsTrialExpiredFor(Start, Start.AddDays(29.9)));
            Assert.True(Secure.IsTrialExpiredFor(Start, Start.AddDays(30)));
        }
    }
}
