using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using LORRIRIA.Properties;
using LORRIRIA.Security.Audit;
using MTC.Security.LicenseValidation;
using MTCommon.Extensions;

namespace LORRIRIA.Security
{
    /// <summary>
    /// Users, log-in, permissions, the audit trail and the trial. Security is on once the
    /// administrator's account is made; until then every user may do everything and nothing is
    /// audited.
    /// </summary>
    public static class Secure
    {
        internal const string AdminUsername = "Admin";
        private const int SaltLength = 16;
        private const int HashLength = 32;
        private const int HashIterations = 10000;

        /// <summary>
        /// How long the program runs unlicensed, from its first start.
        /// </summary>
        private static readonly TimeSpan TrialPeriod = TimeSpan.FromDays(30);

        private static readonly Lazy<bool> isLicensed = new Lazy<bool>(() => LicenseValidator.Validate("LORRIRIA"));
        private static readonly Lazy<DateTime> firstStart = new Lazy<DateTime>(RecordFirstStart);
        private static SecureEntities entities;

        #region Trial

        /// <summary>
        /// Whether the trial has run out: no licence validates and the trial period has passed
        /// since the program's first start.
        /// </summary>
        public static bool IsTrialExpired
        {
            get { return !isLicensed.Value && IsTrialExpiredFor(firstStart.Value, DateTime.UtcNow); }
        }

        internal static bool IsTrialExpiredFor(DateTime firstStartUtc, DateTime nowUtc)
        {
            return nowUtc - firstStartUtc >= TrialPeriod;
        }

        /// <summary>
        /// The program's first start, recorded in its data folder the first time it is asked for.
        /// </summary>
        private static DateTime RecordFirstStart()
        {
            string path = Path.Combine(Helpers.DataFolder, "FirstStart");
            if (File.Exists(path))
                return DateTime.FromBinary(long.Parse(File.ReadAllText(path), CultureInfo.InvariantCulture));

            DateTime now = DateTime.UtcNow;
            Directory.CreateDirectory(Helpers.DataFolder);
            File.WriteAllText(path, now.ToBinary().ToString(CultureInfo.InvariantCulture));
            return now;
        }

        #endregion

        #region Users

        /// <summary>
        /// Whether users must log in: security is on once its store exists.
        /// </summary>
        public static bool IsEnabled
        {
            get { return File.Exists(SecurityDatabase.SecurePath); }
        }

        /// <summary>
        /// The rules for log-in, lock-out and passwords.
        /// </summary>
        public static SecuritySettings Settings { get; } = new SecuritySettings();

        public static IEnumerable<User> Users
        {
            get { return IsEnabled ? Entities.Users : Enumerable.Empty<User>(); }
        }

        /// <summary>
        /// The user logged in, null before anyone logs in.
        /// </summary>
        public static User CurrentUser { get; internal set; }

        private static SecureEntities Entities
        {
            get
            {
                if (entities == null)
                {
                    entities = new SecureEntities();
                    entities.ContextOptions.LazyLoadingEnabled = true;
                }
                return entities;
            }
        }

        public static bool UserExists(string username)
        {
            return FindUser(username) != null;
        }

        /// <summary>
        /// Switches security on: makes its store with the administrator, who is logged in.
        /// </summary>
        public static void EnableSecurity(string password, string firstName, string lastName, string email)
        {
            try
            {
                Group administrators = Group.CreateGroup(0, "Administrators", (long)UserPermissions.All);
                User admin = User.CreateUser(0, 0, AdminUsername, string.Empty, string.Empty, firstName, lastName, email, 0, 0, true, 0);
                SetPassword(admin, password, DateTime.UtcNow);
                admin.Group = administrators;
                Entities.AddToGroups(administrators);
                Entities.AddToUsers(admin);
                Entities.SaveChanges();
                CurrentUser = admin;
            }
            catch
            {
                // A store that failed to take the administrator would lock everyone out.
                entities?.Dispose();
                entities = null;
                SQLiteConnection.ClearAllPools();
                File.Delete(SecurityDatabase.SecurePath);
                throw;
            }
            WriteToAuditTrail(AuditTrailRes.SecurityEnabled);
        }

        /// <summary>
        /// Stores the changes made to users.
        /// </summary>
        public static void SaveChanges()
        {
            if (IsEnabled)
                Entities.SaveChanges();
        }

        private static User FindUser(string username)
        {
            return Users.FirstOrDefault(u => string.Equals(u.Username, username, StringComparison.OrdinalIgnoreCase));
        }

        private static User GetUser(string username)
        {
            User user = FindUser(username);
            if (user == null)
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "There is no user {0}.", username), nameof(username));
            return user;
        }

        #endregion

        #region Log-in

        public static LoginValidationResult AuthenticateUser(string username, string password)
        {
            User user = FindUser(username);
            if (user == null)
                return LoginValidationResult.InvalidUsername;
            if (!VerifyPassword(user, password))
                return LoginValidationResult.InvalidPassword;
            return user.IsActive ? LoginValidationResult.Valid : LoginValidationResult.Deactivated;
        }

        /// <summary>
        /// Checks the username and password and, when they are valid, logs the user in.
        /// </summary>
        public static LoginValidationResult LogInUser(string username, string password)
        {
            LoginValidationResult result = AuthenticateUser(username, password);
            if (result == LoginValidationResult.Valid)
                CurrentUser = FindUser(username);
            return result;
        }

        public static bool AuthenticateCurrentUser(string password)
        {
            return CurrentUser != null && VerifyPassword(CurrentUser, password);
        }

        public static void UpdateCurrentUserPassword(string password)
        {
            SetPassword(CurrentUser, password, DateTime.UtcNow);
            SaveChanges();
        }

        /// <summary>
        /// The days the current user's password has left: 0 or less once it has expired.
        /// </summary>
        public static int GetPasswordExpirationDaysLeft()
        {
            return PasswordExpirationDaysLeft(CurrentUser, Settings, DateTime.UtcNow);
        }

        public static int IncrementLoginAttempts(string username)
        {
            User user = GetUser(username);
            user.LoginAttempts++;
            SaveChanges();
            return (int)user.LoginAttempts;
        }

        public static void ResetLoginAttempts(string username)
        {
            GetUser(username).LoginAttempts = 0;
            SaveChanges();
        }

        public static void LockUser(string username)
        {
            Lock(GetUser(username), DateTime.UtcNow);
            SaveChanges();
        }

        public static TimeSpan GetLockoutTimeRemainingForUser(string username)
        {
            return LockoutRemaining(GetUser(username), Settings, DateTime.UtcNow);
        }

        /// <summary>
        /// A forgotten password: the administrator logs in and sets a new one, which the user must
        /// change at the next log-in.
        /// </summary>
        public static void ResetPassword(string username)
        {
            User user = GetUser(username);
            User loggedIn = CurrentUser;
            bool authorised = false;
            var adminLogin = new LoginWindow { IsAdminLogin = true };
            adminLogin.LoginSuccessful += (s, e) => authorised = CurrentUser != null && CurrentUser.Username == AdminUsername;
            adminLogin.ShowDialog();
            if (!authorised)
            {
                CurrentUser = loggedIn;
                return;
            }

            var prompt = new UserPasswordDialog { IsSetPassword = true };
            if (prompt.ShowDialog() == true)
            {
                SetPassword(user, prompt.Password, DateTime.UtcNow);
                user.PasswordLastChanged = 0;
                SaveChanges();
                WriteToAuditTrail(string.Format(CultureInfo.CurrentCulture, AuditTrailRes.PasswordResetFormat, user.Username));
            }
            CurrentUser = loggedIn;
        }

        #endregion

        #region Permissions and audit trail

        /// <summary>
        /// Whether the current user's group allows it; with security off everything is allowed.
        /// </summary>
        public static bool CurrentUserHasPermission(UserPermissions permission)
        {
            return !IsEnabled || (CurrentUser != null && HasPermission(CurrentUser.Group, permission));
        }

        /// <summary>
        /// Records what the current user did, while security is on.
        /// </summary>
        public static void WriteToAuditTrail(string description)
        {
            if (!IsEnabled)
                return;
            using (var audit = new AuditTrailEntities())
            {
                audit.AddToAuditTrailEntries(AuditTrailEntry.CreateAuditTrailEntry(0, DateTime.UtcNow.ToUTCBinary(), description, CurrentUser == null ? string.Empty : CurrentUser.Username));
                audit.SaveChanges();
            }
        }

        #endregion

        #region Rules

        internal static bool HasPermission(Group group, UserPermissions permission)
        {
            return (group.PermissionFlags & (long)permission) == (long)permission;
        }

        /// <summary>
        /// Whether the password meets the settings' length and content rules; a character that is
        /// neither a letter nor a digit counts as special.
        /// </summary>
        internal static bool MeetsPasswordRequirements(string password, SecuritySettings settings)
        {
            return password.Length >= settings.MinimumPasswordLength
                && (!settings.PasswordMustIncludeCapitalLetter || password.Any(char.IsUpper))
                && (!settings.PasswordMustIncludeNumber || password.Any(char.IsDigit))
                && (!settings.PasswordMustIncludeSpecialChar || password.Any(c => !char.IsLetterOrDigit(c)));
        }

        /// <summary>
        /// Stores the password as a salted hash, changed now.
        /// </summary>
        internal static void SetPassword(User user, string password, DateTime nowUtc)
        {
            var salt = new byte[SaltLength];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
                random.GetBytes(salt);
            user.PasswordSalt = Convert.ToBase64String(salt);
            user.PasswordHash = Hash(password, salt);
            user.PasswordLastChanged = nowUtc.ToUTCBinary();
        }

        internal static bool VerifyPassword(User user, string password)
        {
            return password != null && Hash(password, Convert.FromBase64String(user.PasswordSalt)) == user.PasswordHash;
        }

        private static string Hash(string password, byte[] salt)
        {
            using (var derive = new Rfc2898DeriveBytes(password, salt, HashIterations))
                return Convert.ToBase64String(derive.GetBytes(HashLength));
        }

        /// <summary>
        /// Locks the user out from now. The failed attempts count again from nothing, so once the
        /// lock-out has run out a single wrong password doesn't lock again.
        /// </summary>
        internal static void Lock(User user, DateTime nowUtc)
        {
            user.LastLockoutDate = nowUtc.ToUTCBinary();
            user.LoginAttempts = 0;
        }

        internal static TimeSpan LockoutRemaining(User user, SecuritySettings settings, DateTime nowUtc)
        {
            TimeSpan remaining = DateTime.FromBinary(user.LastLockoutDate) + settings.LockoutTime - nowUtc;
            return remaining > TimeSpan.Zero ? remaining : TimeSpan.Zero;
        }

        /// <summary>
        /// The days until the password expires, counting the day it expires as 0; with expiry off,
        /// int.MaxValue.
        /// </summary>
        internal static int PasswordExpirationDaysLeft(User user, SecuritySettings settings, DateTime nowUtc)
        {
            if (!settings.IsPasswordExpirationEnabled)
                return int.MaxValue;
            return (int)Math.Ceiling((DateTime.FromBinary(user.PasswordLastChanged) + settings.PasswordExpiration - nowUtc).TotalDays);
        }

        #endregion
    }
}
