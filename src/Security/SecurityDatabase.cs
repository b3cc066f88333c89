/*
 * Builds the connection strings for two SQLite files under the program's data folder: the security
 * store and the audit trail. Each string is made at most once per run, on first request through
 * SecureConnection or AuditTrailConnection, by Open. Open creates the folder and any missing
 * tables, then wraps the SQLite connection string in an Entity Framework connection string that
 * names the model's metadata resources.
 */
using System;
using System.Data.EntityClient;
using System.Data.SQLite;
using System.IO;

namespace LORRIRIA.Security
{
    /// <summary>
    /// The SQLite files of the security store and of the audit trail, in the program's data
    /// folder, made with their tables when first opened.
    /// </summary>
    internal static class SecurityDatabase
    {
        /// <summary>
        /// Every statement is CREATE TABLE IF NOT EXISTS, so running the schema again leaves
        /// existing tables and rows alone, but it also never changes a table that already exists
        /// with other columns.
        /// </summary>
        private const string SecureSchema =
            "CREATE TABLE IF NOT EXISTS \"Group\" (GroupID INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT NOT NULL, PermissionFlags INTEGER NOT NULL);" +
            "CREATE TABLE IF NOT EXISTS \"User\" (UserID INTEGER PRIMARY KEY AUTOINCREMENT, GroupID INTEGER NOT NULL REFERENCES \"Group\"(GroupID), " +
            "Username TEXT NOT NULL, PasswordHash TEXT NOT NULL, PasswordSalt TEXT NOT NULL, FirstName TEXT NOT NULL, LastName TEXT NOT NULL, Email TEXT NOT NULL, " +
            "PasswordLastChanged INTEGER NOT NULL, LastLockoutDate INTEGER NOT NULL, IsActive BIT NOT NULL, LoginAttempts INTEGER NOT NULL);" +
            "CREATE TABLE IF NOT EXISTS Property (PropertyID INTEGER PRIMARY KEY AUTOINCREMENT, PropertyName TEXT NOT NULL, PropertyValue TEXT NOT NULL);";

        /// <summary>
        /// Both files get a Property table of the same shape, each in its own file.
        /// </summary>
        private const string AuditTrailSchema =
            "CREATE TABLE IF NOT EXISTS AuditTrailEntry (EntryID INTEGER PRIMARY KEY AUTOINCREMENT, Timestamp INTEGER NOT NULL, Description TEXT NOT NULL, Username TEXT NOT NULL);" +
            "CREATE TABLE IF NOT EXISTS Property (PropertyID INTEGER PRIMARY KEY AUTOINCREMENT, PropertyName TEXT NOT NULL, PropertyValue TEXT NOT NULL);";

        /// <summary>
        /// Lazy in its default thread-safe mode runs Open at most once; if Open throws, that
        /// exception is cached and rethrown on every later request.
        /// </summary>
        private static readonly Lazy<string> secureConnection = new Lazy<string>(() => Open(SecurePath, SecureSchema, "LORRIRIA.Security.SecureModel"));
        private static readonly Lazy<string> auditTrailConnection = new Lazy<string>(() => Open(AuditTrailPath, AuditTrailSchema, "LORRIRIA.Security.Audit.AuditTrailModel"));

        /// <summary>The users, their groups and the security settings.</summary>
        internal static string SecurePath
        {
            get { return Path.Combine(Helpers.DataFolder, "Security.db"); }
        }

        internal static string AuditTrailPath
        {
            get { return Path.Combine(Helpers.DataFolder, "AuditTrail.db"); }
        }

        internal static string SecureConnection()
        {
            return secureConnection.Value;
        }

        internal static string AuditTrailConnection()
        {
            return auditTrailConnection.Value;
        }

        /// <summary>
        /// Makes the file and its tables where they are missing, and gives the connection string
        /// of the model over it.
        /// </summary>
        internal static string Open(string path, string schema, string model)
        {
            // SQLite creates a missing file but not a missing folder, and CreateDirectory does
            // nothing when the folder already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // SQLite leaves foreign keys unenforced unless each connection turns them on, so the
            // User to Group reference is only checked because this flag travels on in the provider
            // string below.
            var store = new SQLiteConnectionStringBuilder { DataSource = path, ForeignKeys = true };
            using (var connection = new SQLiteConnection(store.ConnectionString))
            {
                connection.Open();
                using (SQLiteCommand command = connection.CreateCommand())
                {
                    command.CommandText = schema;
                    // One command runs all the semicolon-separated CREATE statements of the
                    // schema.
                    command.ExecuteNonQuery();
                }
            }
            return new EntityConnectionStringBuilder
            {
                Metadata = string.Format("res://*/{0}.csdl|res://*/{0}.ssdl|res://*/{0}.msl", model),
                Provider = "System.Data.SQLite",
                ProviderConnectionString = store.ConnectionString
            }.ToString();
        }
    }
}
