/*
 * Locates the SQLite file for datasets, view states, reports and their folders, and hands out the
 * string the entity context connects with. The first Connection() call runs SecurityDatabase.Open
 * with the file path, the Schema script and the model name. The Lazy keeps that result, so every
 * later call returns the same string without opening the file again. Each statement in Schema uses
 * IF NOT EXISTS, so on a file that already has a table the script leaves that table as it is.
 */
using System;
using System.IO;
using LORRIRIA.Security;

namespace LORRIRIA.Database
{
    /// <summary>
    /// The SQLite file of the datasets, view states and reports, in the program's data folder,
    /// made with its tables when first opened.
    /// </summary>
    internal static class MTDBDatabase
    {
        // Directory rows of every kind share one table; DirectoryType names the entity type. A root's
        // ParentID is not positive, so ParentID carries no REFERENCES.
        private const string Schema =
            "CREATE TABLE IF NOT EXISTS Property (PropertyID INTEGER PRIMARY KEY AUTOINCREMENT, PropertyName TEXT NOT NULL, PropertyValue TEXT NOT NULL);" +
            "CREATE TABLE IF NOT EXISTS Directory (DirectoryID INTEGER PRIMARY KEY AUTOINCREMENT, ParentID INTEGER NOT NULL, Name TEXT NOT NULL, " +
            "SpecialFolder INTEGER NOT NULL, IsReadOnly BIT NOT NULL, DirectoryType TEXT NOT NULL);" +
            "CREATE TABLE IF NOT EXISTS Dataset_Data (\"Index\" INTEGER PRIMARY KEY AUTOINCREMENT, Data BLOB NOT NULL);" +
            "CREATE TABLE IF NOT EXISTS Dataset (DatasetID INTEGER PRIMARY KEY AUTOINCREMENT, TimeZone TEXT NOT NULL, Readings INTEGER NOT NULL, " +
            "DirectoryID INTEGER NOT NULL, StartTime INTEGER NOT NULL, EndTime INTEGER NOT NULL, DeviceType TEXT NOT NULL, Serial TEXT NOT NULL, " +
            "User_DeviceID TEXT NOT NULL, Last_Cal INTEGER NOT NULL, ReadingRate REAL NOT NULL, Triggers INTEGER NOT NULL, OldDirectory TEXT, " +
            "DownloadTime INTEGER, IsRealtime BIT NOT NULL, DataID INTEGER NOT NULL REFERENCES Dataset_Data(\"Index\"));" +
            "CREATE TABLE IF NOT EXISTS Channel (ChannelID INTEGER PRIMARY KEY AUTOINCREMENT, DeviceID INTEGER NOT NULL REFERENCES Dataset(DatasetID) ON DELETE CASCADE, " +
            "Number INTEGER NOT NULL, Name TEXT NOT NULL, ChannelTypeEnumID INT NOT NULL, Maximum REAL NOT NULL, Minimum REAL NOT NULL);" +
            "CREATE TABLE IF NOT EXISTS RealTimePoints (DatasetID INTEGER NOT NULL REFERENCES Dataset(DatasetID) ON DELETE CASCADE, PointID INTEGER NOT NULL, " +
            "Data BLOB NOT NULL, PRIMARY KEY (DatasetID, PointID, Data));" +
            "CREATE TABLE IF NOT EXISTS DatasetViewState (DatasetViewID INTEGER PRIMARY KEY AUTOINCREMENT, " +
            "DatasetID INTEGER REFERENCES Dataset(DatasetID) ON DELETE SET NULL, Title TEXT NOT NULL, Data BLOB NOT NULL);" +
            "CREATE TABLE IF NOT EXISTS Annotations (AnnotationText TEXT NOT NULL, DSVS_ID INTEGER NOT NULL REFERENCES DatasetViewState(DatasetViewID) ON DELETE CASCADE, " +
            "DS_Index INTEGER NOT NULL, PRIMARY KEY (DSVS_ID, DS_Index));" +
            "CREATE TABLE IF NOT EXISTS Collection (CollectionID INTEGER PRIMARY KEY AUTOINCREMENT, Data BLOB);" +
            "CREATE TABLE IF NOT EXISTS DSVSCollection (CollectionID INTEGER NOT NULL REFERENCES Collection(CollectionID) ON DELETE CASCADE, " +
            "DatasetViewID INTEGER NOT NULL REFERENCES DatasetViewState(DatasetViewID) ON DELETE CASCADE, PRIMARY KEY (CollectionID, DatasetViewID));" +
            "CREATE TABLE IF NOT EXISTS Report_Data (\"Index\" INTEGER PRIMARY KEY AUTOINCREMENT, Data BLOB NOT NULL);" +
            "CREATE TABLE IF NOT EXISTS Report (ReportID INTEGER PRIMARY KEY AUTOINCREMENT, CollectionID INTEGER NOT NULL REFERENCES Collection(CollectionID), " +
            "Comment TEXT NOT NULL, Created INTEGER NOT NULL, Modified INTEGER NOT NULL, CreateUser TEXT NOT NULL, ModifiedUser TEXT NOT NULL, Title TEXT NOT NULL, " +
            "DirectoryID INTEGER NOT NULL, Type INTEGER NOT NULL, OldDirectory TEXT, Signatures BLOB, DataID INTEGER NOT NULL REFERENCES Report_Data(\"Index\"));";

        /// <summary>
        /// Lazy in its default thread-safe mode runs the open at most once, even when threads call
        /// Connection() together. If the open throws, that same exception is rethrown on every
        /// later call rather than the open being retried.
        /// </summary>
        private static readonly Lazy<string> connection = new Lazy<string>(() => SecurityDatabase.Open(DatabasePath, Schema, "LORRIRIA.Database.MTDBModel"));

        /// <summary>The datasets, their view states, the reports and their folders.</summary>
        internal static string DatabasePath
        {
            // Built anew on each read from Helpers.DataFolder. The connection reads it only once,
            // so a later change of DataFolder doesn't move the file already in use.
            get { return Path.Combine(Helpers.DataFolder, "MTDB.db"); }
        }

        /// <summary>
        /// Every MTDBEntities context gets its connection from here, so the first context made is
        /// what triggers the open.
        /// </summary>
        internal static string Connection()
        {
            return connection.Value;
        }
    }
}
