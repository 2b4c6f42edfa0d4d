/*
 * Stores tracked packages, their per-provider tracking records, status histories, labels, provider
 * settings, service logins and a sync snapshot in one SQLite file at App.dbPath. InitializeDB must
 * run before anything else: it creates or migrates the tables, then seeds or refreshes the
 * provider-settings rows. Each operation opens its own connection, runs parameterised SQL and
 * closes it, and only the list inserts share a transaction. Reads rebuild objects by column
 * position, so the CREATE statements, the positional INSERTs and the two package readers must stay
 * in step. Replacing a package is done as delete plus reinsert, which gives it a new package_id.
 */
using Microsoft.Data.Sqlite;
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace Classes
{
    /// <summary>
    /// A static class whose only state is the table names and the path copied at first use; it also
    /// reads and sets flags on App and App.settings. Public members are thin wrappers over private
    /// Insert, Read, Update and Delete helpers, and no data is cached between calls, so every call
    /// goes to the file.
    /// </summary>
    public static class ClaseDB
    {
        /// <summary>
        /// Chooses the table for UpdateProperty: ClaseDeliverTracker maps to packagesDB,
        /// ClaseDeliverParser to parsersDB and ClaseLabel to labelsDB. ClaseEstado has no branch
        /// there, so passing it makes UpdateProperty return without touching the database.
        /// </summary>
        public enum TableType
        {
            ClaseDeliverTracker,
            ClaseDeliverParser,
            ClaseEstado,
            ClaseLabel
        }

        /// <summary>
        /// Table names are concatenated straight into SQL text everywhere in this class, so each
        /// must stay a plain identifier with no spaces or quotes. packagesDB holds one row per
        /// package, parsersDB the tracking records of each package, and statesDB the history rows
        /// of each tracking record.
        /// </summary>
        private static string dbPackagesStr = "packagesDB";
		private static string dbParsersStr = "parsersDB";
		private static string dbStatesStr = "statesDB";
		/// <summary>
		/// labelsDB rows carry both an integer label_id, used by the join table, and a text id,
		/// used by every lookup that comes in from outside this class.
		/// </summary>
		private static string dbLabelsStr = "labelsDB";
        /// <summary>
        /// Join table between packages and labels, one row per link, holding the integer package_id
        /// and label_id rather than the text ids.
        /// </summary>
        private static string dbPackagesLabelsStr = "packagesLabelsDB";
        /// <summary>
        /// Provider settings table; every update, delete and existence check on it matches rows by
        /// NameProvFix rather than by Id.
        /// </summary>
        private static string dbDeliversSettingsAdvDB = "deliversSettingsAdvDB";
        /// <summary>
        /// Stored service logins; callers match rows by User alone, by User plus Culture, or by
        /// Service plus User, depending on the overload.
        /// </summary>
        private static string dbDeliversServicesDB = "deliversServicesDB";
        /// <summary>
        /// Being a static field initializer, this copy of App.dbPath is taken once when the class
        /// is first used; a later change to App.dbPath is not seen by any method here.
        /// </summary>
        private static string dbpath = App.dbPath;

        /// <summary>
        /// Entry point that must run before the other methods: it builds or migrates the schema,
        /// then seeds provider settings. App.isCreatingDB is a plain flag, not a lock, so a second
        /// call made while CreateDatabase is running returns at once without waiting for the schema
        /// to be ready.
        /// </summary>
        public static void InitializeDB()
        {
            if (App.isCreatingDB == true)
            {
                return;
            }

            // The schema has to exist first, because CheckNewDeliversSettings counts, inserts into
            // and updates deliversSettingsAdvDB.
            CreateDatabase();
            CheckNewDeliversSettings();
        }

        /// <summary>
        /// Creates every table with CREATE TABLE IF NOT EXISTS, so on an existing file only what is
        /// absent is added, and then appends newer columns with ALTER TABLE. All steps share one
        /// outer try: the first statement that throws skips every later step, the connection is
        /// closed, and App.isCreatingDB is still cleared at the end.
        /// </summary>
        private static void CreateDatabase()
        {
            // Raised before any work so that InitializeDB calls arriving in the meantime return
            // early; it is lowered again after the using block.
            App.isCreatingDB = true;

            App.CreateDBFile("delivers.db");

            // This connection stays open for the whole schema pass while ExistsColumn opens
            // separate connections to the same file for its lookups.
            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                try
                {
                    db.Open();

                    // Column order here fixes the positions read by ReadDeliverFromDataTables and
                    // ReadDeliverFromQuery: 0 package_id, 1 id, 2 name, 3 isOpened and so on up to
                    // 15 note. Times are stored as text in the yyyy-MM-dd HH:mm:ss form the
                    // inserts write, and flags as integers 0 or 1.
                    SqliteCommand createTable = new SqliteCommand(
                        "CREATE TABLE IF NOT EXISTS " + dbPackagesStr + " " +
                        "(package_id INTEGER PRIMARY KEY AUTOINCREMENT, " +
                        "id NVARCHAR(64) NULL, " +
                        "name NVARCHAR(1024) NULL, " +
                        "isOpened INTEGER NULL, " +
                        "timeStart NVARCHAR(40) NULL, " +
                        "manualDelivered INTEGER NULL, " +
                        "timeManualDelivered NVARCHAR(40) NULL, " +
                        "lost INTEGER NULL, " +
                        "archived INTEGER NULL, " +
                        "datePropModified NVARCHAR(40) NULL, " +
                        "winCalendarAppointmentID NVARCHAR(64) NULL, " +
                        "androidCalendarAppointmentID NVARCHAR(64) NULL, " +
                        "deleteTileWhenDelivered INTEGER NULL, " +
                        "characteristic NVARCHAR(512) NULL, " +
                        "category NVARCHAR(512) NULL, " +
                        "note NVARCHAR(4096) NULL)", 
                        db);

                    var quer1 = createTable.ExecuteReader();

                    // One row per tracking record of a package, linked by package_id and kept in
                    // order within the package by indexField. The readers use column 6
                    // (nameProvFix) to fetch a parser object from ClaseTrackersList and pass
                    // columns 3 to 51 by position, so a new column must be appended at the end and
                    // added to both readers.
                    createTable = new SqliteCommand(
                        "CREATE TABLE IF NOT EXISTS " + dbParsersStr + " " +
                        "(parser_id INTEGER PRIMARY KEY AUTOINCREMENT, " +
                        "indexField INTEGER, " +
                        "package_id INTEGER, " +
                        "id NVARCHAR(64) NULL, " +
                        "name NVARCHAR(1024) NULL, " +
                        "nameProv NVARCHAR(256) NULL, " +
                        "nameProvFix NVARCHAR(128) NULL, " +
                        "numTracking NVARCHAR(1024) NULL, " +
                        "numTrackingExtra NVARCHAR(1024) NULL, " +
                        "sender NVARCHAR(256) NULL, " +
                        "senderAddress NVARCHAR(256) NULL, " +
                        "receiver NVARCHAR(256) NULL, " +
                        "receiverAddress NVARCHAR(256) NULL, " +
                        "needCodPostal INTEGER NULL, " +
                        "needTimeStart INTEGER NULL, " +
                        "needPhoneNumber INTEGER NULL, " +
                        "needCountry INTEGER NULL, " +
                        "needNameInitial INTEGER NULL, " +
                        "needHouseNumber INTEGER NULL, " +
                        "codPostal NVARCHAR(64) NULL, " +
                        "phoneNumber NVARCHAR(32) NULL, " +
                        "codeCountry NVARCHAR(10) NULL, " +
                        "nameInitial NVARCHAR(256) NULL, " +
                        "houseNumber NVARCHAR(32) NULL, " +
                        "pathImage NVARCHAR(256) NULL, " +
                        "providerColorBackground NVARCHAR(10) NULL, " +
                        "providerColorForeground NVARCHAR(10) NULL, " +
                        "delivered INTEGER NULL, " +
                        "error INTEGER NULL, " +
                        "errorString TEXT NULL, " +
                        "timeLastUpdate NVARCHAR(40) NULL, " +
                        "timeLastUpdateAttrib NVARCHAR(40) NULL, " +
                        "timeStart NVARCHAR(40) NULL, " +
                        "timeEstimated NVARCHAR(40) NULL, " +
                        "isUpdated INTEGER NULL, " +
                        "isOpened INTEGER NULL, " +
                        "auxBool INTEGER NULL, " +
                        "urlToNavigate NVARCHAR(512) NULL, " +
                        "hasCaptcha INTEGER NULL, " +
                        "textBoxCaptcha NVARCHAR(128) NULL, " +
                        "onlyWeb INTEGER NULL, " +
                        "externalTracking INTEGER NULL, " +
                        "textNumTrackingMask NVARCHAR(512) NULL, " +
                        "hasNoAutoUpdate INTEGER NULL, " +
                        "characteristic NVARCHAR(128) NULL, " +
                        "showInList INTEGER NULL, " +
                        "countUsed INTEGER NULL, " +
                        "selectedExternalWebsite NVARCHAR(512) NULL, " +
                        "userService NVARCHAR(256) NULL, " +
                        "cultureService NVARCHAR(8) NULL, " +
                        "orderNumberService NVARCHAR(512) NULL, " +
                        "auxString TEXT NULL, " +
                        "FOREIGN KEY (package_id)" +
                        "REFERENCES " + dbPackagesStr  + " (package_id)" +
                        "ON UPDATE CASCADE ON DELETE CASCADE)",
                        db);

                    quer1 = createTable.ExecuteReader();

                    // History rows of one parser, linked by parser_id; indexField keeps the order
                    // the states were given in, and both readers sort by it ascending. Positions 3
                    // to 15 are what the readers hand to the ClaseEstado constructor, so this
                    // order must not change.
                    createTable = new SqliteCommand(
                        "CREATE TABLE IF NOT EXISTS " + dbStatesStr + " " +
                        "(state_id INTEGER PRIMARY KEY AUTOINCREMENT, " +
                        "indexField INTEGER, " +
                        "parser_id INTEGER, " +
                        "date NVARCHAR(40) NULL, " +
                        "status NVARCHAR(1024) NULL, " +
                        "location NVARCHAR(256) NULL, " +
                        "locationTo NVARCHAR(256) NULL, " +
                        "bulk NVARCHAR(256) NULL, " +
                        "remark NVARCHAR(512) NULL, " +
                        "pathImage NVARCHAR(256) NULL, " +
                        "providerColorBackground NVARCHAR(10) NULL, " +
                        "providerColorForeground NVARCHAR(10) NULL, " +
                        "locationLat REAL NULL, " +
                        "locationLong REAL NULL, " +
                        "nameProv NVARCHAR(256) NULL, " +
                        "numTracking NVARCHAR(1024) NULL, " +
                        "FOREIGN KEY (parser_id)" +
                        "REFERENCES " + dbParsersStr + " (parser_id)" +
                        "ON UPDATE CASCADE ON DELETE CASCADE)",
                        db);

                    quer1 = createTable.ExecuteReader();

                    // Removes a table named deliversSettingsDB if the file has one; when it does
                    // not exist the DROP throws and the empty catch lets the rest of the schema
                    // pass continue.
                    try
                    {
                        //Delete TABLE deliversSettingsDB
                        var drop = new SqliteCommand("DROP TABLE deliversSettingsDB", db).ExecuteReader();
                    }
                    catch
                    {

                    }
                    
                    // Holds the sync snapshot. Id is INTEGER PRIMARY KEY, so inserting NULL there
                    // assigns the next rowid; AddSync clears the table before each insert, so it
                    // ends up with one row.
                    createTable = new SqliteCommand(
                        "CREATE TABLE IF NOT EXISTS syncDB " +
                        "(Id INTEGER PRIMARY KEY, " +
                        "Date NVARCHAR(40) NULL, " +
                        "Sync TEXT NULL)",
                        db);

                    quer1 = createTable.ExecuteReader();

                    // Service login rows. The positional insert depends on this exact order, and
                    // the readers take Service at 1, Culture at 2, User at 3 and so on up to XAcb
                    // at 18, Cookie at 19 and i18nprefs at 20. LastAccess and LastToken fall back
                    // to the minimum DateTime in ISO text when an insert does not set them.
                    createTable = new SqliteCommand(
                        "CREATE TABLE IF NOT EXISTS " + dbDeliversServicesDB + " " +
                        "(Id INTEGER PRIMARY KEY, " + 
                        "Service NVARCHAR(10) NULL, " + 
                        "Culture NVARCHAR(10) NULL, " + 
                        "User NVARCHAR(100) NULL," + 
                        "UserName NVARCHAR(512) NULL," + 
                        "RefreshToken NVARCHAR(256) NULL," + 
                        "AccessToken NVARCHAR(256) NULL," + 
                        "LastAccess NVARCHAR(25) DEFAULT '0001-01-01T00:00:00'," + 
                        "LastToken NVARCHAR(25) DEFAULT '0001-01-01T00:00:00'," + 
                        "AtAcb NVARCHAR(256) NULL," +
                        "CsmHit NVARCHAR(150) NULL," +
                        "LcAcb NVARCHAR(10) NULL," +
                        "SessAtAcb NVARCHAR(60) NULL," +
                        "SessionId NVARCHAR(25) NULL," +
                        "SessionIdTime NVARCHAR(15) NULL," +
                        "SessionToken NVARCHAR(300) NULL," +
                        "SstAcb NVARCHAR(500) NULL," +
                        "UbidAcb NVARCHAR(25) NULL," +
                        "XAcb NVARCHAR(50) NULL," +
                        "Cookie NVARCHAR(2500) NULL," +
                        "i18nprefs NVARCHAR(20) NULL)",
                        db);

                    quer1 = createTable.ExecuteReader();

                    // Provider settings, one row per provider in the order Id, NameProv,
                    // NameProvFix, PathImgSmall, Visible, OnlyWeb, Captcha, CountUsed, New,
                    // UpdTime. The positional inserts and all three settings readers rely on
                    // positions 0 to 9; UpdTime defaults to 35 for rows that leave it out.
                    createTable = new SqliteCommand(
                        "CREATE TABLE IF NOT EXISTS " + dbDeliversSettingsAdvDB + " " +
                        "(Id INTEGER PRIMARY KEY, " +
                        "NameProv NVARCHAR(70) NULL, " +
                        "NameProvFix NVARCHAR(70) NULL, " +
                        "PathImgSmall NVARCHAR(150) NULL, " +
                        "Visible INTEGER NULL, " +
                        "OnlyWeb INTEGER NULL, " +
                        "Captcha INTEGER NULL, " +
                        "CountUsed INTEGER NULL, " +
                        "New INTEGER NULL, " +
                        "UpdTime INTEGER DEFAULT 35)",
                        db);

                    quer1 = createTable.ExecuteReader();

                    // Labels get an AUTOINCREMENT label_id that only the join table uses; the text
                    // id column is what DeleteLabelDB, Update(ClaseLabel) and the package-label
                    // linking match on.
                    createTable = new SqliteCommand(
                        "CREATE TABLE IF NOT EXISTS " + dbLabelsStr + " " +
                        "(label_id INTEGER PRIMARY KEY AUTOINCREMENT, " +
                        "id NVARCHAR(256) NULL, " +
                        "name NVARCHAR(256) NULL, " +
                        "color NVARCHAR(20) NULL, " +
                        "description NVARCHAR(1024) NULL)",
                        db);

                    quer1 = createTable.ExecuteReader();

                    // A separate try keeps a failure of this one statement from stopping the
                    // tables and column migrations that follow it.
                    try
                    {
                        // The ON UPDATE/ON DELETE CASCADE clause is attached to the label_id key
                        // only; the package_id key has none. DeleteDeliverDB and
                        // DeleteAllDeliversDB delete link rows with their own statements before
                        // deleting packages.
                        createTable = new SqliteCommand(
                            "CREATE TABLE IF NOT EXISTS " + dbPackagesLabelsStr + " " +
                            "(id INTEGER PRIMARY KEY AUTOINCREMENT, " +
                            "package_id INTEGER, label_id INTEGER, " +
                            "FOREIGN KEY(package_id) REFERENCES " + dbPackagesStr + "(package_id), " +
                            "FOREIGN KEY(label_id) REFERENCES " + dbLabelsStr + "(label_id) " +
                            "ON UPDATE CASCADE ON DELETE CASCADE)",
                            db);

                        quer1 = createTable.ExecuteReader();
                    }
                    catch
                    {

                    }

                    // Log table with the (Id, Date, Text) shape that the three-argument Insert and
                    // ReadAllBTLog expect, with the text in column 2.
                    createTable = new SqliteCommand(
                        "CREATE TABLE IF NOT EXISTS btLogDB " +
                        "(Id INTEGER PRIMARY KEY, " +
                        "Date NVARCHAR(40) NULL, " +
                        "Text TEXT NULL)",
                        db);

                    quer1 = createTable.ExecuteReader();

                    // Column migrations for files created before a column existed. ALTER TABLE ADD
                    // COLUMN always appends at the end, and each migrated column is also last, or
                    // in the same relative order, in its CREATE statement, so positional reads
                    // line up whether the file is new or upgraded. note, for example, lands at
                    // position 15 either way.
                    if (!ExistsColumn(dbPackagesStr, "note"))
                    {
                        createTable = new SqliteCommand(
                            "ALTER TABLE " + dbPackagesStr +
                            " ADD COLUMN 'note' NVARCHAR(4096) NULL;",
                            db);

                        quer1 = createTable.ExecuteReader();
                    }
                    // auxString is the last parsers column, read at position 51 by both readers,
                    // so appending it keeps the earlier positions unchanged.
                    if (!ExistsColumn(dbParsersStr, "auxString"))
                    {
                        createTable = new SqliteCommand(
                            "ALTER TABLE " + dbParsersStr +
                            " ADD COLUMN 'auxString' TEXT NULL;",
                            db);

                        quer1 = createTable.ExecuteReader();
                    }
					if (!ExistsColumn(dbParsersStr, "auxString"))
					{
						createTable = new SqliteCommand(
							"ALTER TABLE " + dbParsersStr +
							" ADD COLUMN 'auxString' TEXT NULL;",
							db);

						quer1 = createTable.ExecuteReader();
					}
					// When SQLite adds a column with a DEFAULT, existing rows read that default,
					// so every provider row already in the table gets UpdTime 35.
					if (!ExistsColumn(dbDeliversSettingsAdvDB, "UpdTime"))
                    {
                        createTable = new SqliteCommand(
                            "ALTER TABLE " + dbDeliversSettingsAdvDB +
                            " ADD COLUMN 'UpdTime' INTEGER DEFAULT 35;",
                            db);

                        quer1 = createTable.ExecuteReader();
                    }
                    if (!ExistsColumn(dbDeliversSettingsAdvDB, "UpdTime"))
                    {
                        createTable = new SqliteCommand(
                            "ALTER TABLE " + dbDeliversSettingsAdvDB +
                            " ADD COLUMN 'UpdTime' INTEGER DEFAULT 35;",
                            db);

                        quer1 = createTable.ExecuteReader();
                    }
                    // One-time reset: when settings exist and isDBModified is still false, every
                    // provider's UpdTime is overwritten with 35 and the flag is set, so later
                    // starts skip this step. If App.settings is null the step is skipped and runs
                    // on a later start instead.
                    if (App.settings != null && App.settings.isDBModified == false)
					{
                        createTable = new SqliteCommand(
                            "UPDATE " + dbDeliversSettingsAdvDB + " SET UpdTime=35;",
                            db);

                        quer1 = createTable.ExecuteReader();

                        App.settings.isDBModified = true;

                    }
                    // Cookie is appended before i18nprefs, matching the CREATE order; on a file
                    // that had 19 service columns, Cookie becomes position 19 and i18nprefs
                    // position 20, which is what the service readers expect.
                    if (!ExistsColumn(dbDeliversServicesDB, "Cookie"))
                    {
                        createTable = new SqliteCommand(
                            "ALTER TABLE " + dbDeliversServicesDB +
                            " ADD COLUMN 'Cookie' NVARCHAR(2500) NULL;",
                            db);

                        quer1 = createTable.ExecuteReader();
                    }
                    if (!ExistsColumn(dbDeliversServicesDB, "i18nprefs"))
                    {
                        createTable = new SqliteCommand(
                            "ALTER TABLE " + dbDeliversServicesDB +
                            " ADD COLUMN 'i18nprefs' NVARCHAR(20) NULL;",
                            db);

                        quer1 = createTable.ExecuteReader();
                    }

                    db.Close();
                }
                catch (Exception)
                {
                    db.Close();
                }
            }

            // Reached after success and after a caught error alike, since the catch above only
            // closes the connection and does not rethrow.
            App.isCreatingDB = false;
        }

        /// <summary>
        /// Check if column exists in table in android
        /// </summary>
        /// <param name="tableName">the table name</param>
        /// <param name="columnName">the column name</param>
        /// <returns></returns>
        private static bool ExistsColumn(string tableName, string columnName)
        {
            // Tests for a column by matching the pattern %name% against the table's CREATE
            // statement text stored in sqlite_master. It is a substring match over the whole
            // statement, case-insensitive for ASCII as SQLite LIKE is, so columnName note becomes
            // %note% and matches any CREATE text containing note. A missing table gives false.
            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                try
                {
                    db.Open();

					var command = new SqliteCommand
					{
						Connection = db,
						CommandText = "SELECT * FROM sqlite_master WHERE type = 'table' AND name = @tableName AND sql LIKE @columnPattern;"
					};

                    command.Parameters.AddWithValue("@tableName", tableName);
                    command.Parameters.AddWithValue("@columnPattern", "%" + columnName + "%");

					SqliteDataReader sqlquery = command.ExecuteReader();
                    // HasRows is true when at least one sqlite_master row matched both the table
                    // name and the pattern. For a table that does not exist this is false, and the
                    // caller's ALTER TABLE then throws inside CreateDatabase's outer try.
                    bool result = sqlquery.HasRows;
                    db.Close();

                    return result;
                }
                catch
                {
                    db.Close();
                    // An error here is reported as the column being present, so a failing lookup
                    // never leads CreateDatabase into an ALTER TABLE.
                    return true;
                }
            }
        }

        /// <summary>
        /// Returns the row count of the named table, or 0 when the query throws, for example when
        /// the table does not exist. The name goes into the SQL text, so it must be a table name.
        /// IsEmptyServices and CheckNewDeliversSettings treat 0 as an empty table, so an error
        /// looks like an empty table to them.
        /// </summary>
        public static int Count(string tableName)
        {
            int number = 0;

            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                try
                {
                    db.Open();

                    SqliteCommand c = new SqliteCommand("SELECT COUNT (*) FROM " + tableName, db);
                    SqliteDataReader query = c.ExecuteReader();

                    // COUNT(*) always produces exactly one row, so the loop reads a single value
                    // and the else branch only restates the initial 0.
                    if (query.HasRows)
                    {
                        while (query.Read()) //Cuando haya una respuesta la leera
                        {
                            number = query.GetInt32(0);
                        }
                    }
                    else
                    {
                        number = 0;
                    }

                    db.Close();
                }
                catch
                {
                    db.Close();
                    return 0;
                }
            }

            return number;
        }

        /// <summary>
        /// Insert sync data into DB
        /// </summary>
        /// <param name="date">date</param>
        /// <param name="sync">sync data</param>
        private static void Insert(string date, string sync)
        {
            // Appends a sync snapshot as (NULL, Date, Sync); the NULL lets the Id INTEGER PRIMARY
            // KEY take the next rowid. The date text is produced by AddSync from the current UTC
            // time.
            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                SqliteCommand insertCommand = new SqliteCommand
                {
                    Connection = db,
                    CommandText = "INSERT INTO " + "syncDB" + " VALUES (NULL, @Date, @Sync);"
                };

                insertCommand.Parameters.AddWithValue("@Date", date);
                insertCommand.Parameters.AddWithValue("@Sync", sync);

                insertCommand.ExecuteReader();

                db.Close();
            }
        }

        /// <summary>
        /// Insert log data
        /// </summary>
        /// <param name="date">date</param>
        /// <param name="text">text</param>
        private static void Insert(string dbName, string date, string text)
        {
            // Three-column insert for any table shaped (Id, Date, Text) such as btLogDB. dbName is
            // concatenated into the SQL, so it must be the name of such a table, and the VALUES
            // list relies on it having exactly three columns.
            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                SqliteCommand insertCommand = new SqliteCommand
                {
                    Connection = db,
                    CommandText = "INSERT INTO " + dbName + " VALUES (NULL, @Date, @Text);"
                };

                insertCommand.Parameters.AddWithValue("@Date", date);
                insertCommand.Parameters.AddWithValue("@Text", text);

                insertCommand.ExecuteReader();

                db.Close();
            }
        }

        /// <summary>
        /// Single label insert on its own connection with no transaction; InsertLabelDB is given
        /// null for the transaction, which it assigns to the command.
        /// </summary>
        private static void Insert(ClaseLabel newLabel)
        {
            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                InsertLabelDB(db, null, newLabel);

                db.Close();
            }
        }

        /// <summary>
        /// All labels are written in one transaction. If an insert throws, Commit is never reached
        /// and disposing the transaction rolls back every label written so far, so either the whole
        /// list is stored or none of it is.
        /// </summary>
        private static void Insert(List<ClaseLabel> listLabels)
        {
            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                using (var transaction = db.BeginTransaction())
                {
                    foreach (var newLabel in listLabels)
                    {
                        InsertLabelDB(db, transaction, newLabel);
                    }

                    transaction.Commit();
                }

                db.Close();
            }
        }

        /// <summary>
        /// Writes one package with its label links, parsers and states over a single connection
        /// without a transaction, so a failure part way through leaves whatever rows were already
        /// written.
        /// </summary>
        private static void Insert(ClaseDeliverTracker newDeliver)
        {
            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                InsertPackageDB(db, null, newDeliver);

                db.Close();
            }
        }

        /// <summary>
        /// Same as the single-package insert but inside one transaction. InsertParsersDB catches
        /// its own errors, so only a failure in a package row or a label link aborts and rolls back
        /// the whole batch.
        /// </summary>
        private static void Insert(List<ClaseDeliverTracker> listTrackers)
        {
            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                using (var transaction = db.BeginTransaction())
                {
                    foreach (var newDeliver in listTrackers)
                    {
                        InsertPackageDB(db, transaction, newDeliver);
                    }

                    transaction.Commit();
                }

                db.Close();
            }
        }

        /// <summary>
        /// Insert parsers into DB
        /// </summary>
        /// <param name="id">delivery id</param>
        /// <param name="parsers">parsers</param>
        private static void InsertParserTrackerIDDB(string id, List<ClaseDeliverParser> parsers)
        {
            // Starts at -1 and stays so unless a package with the given text id is found; with no
            // match no parser is inserted and no error is raised.
            long index = -1;

            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                SqliteCommand selectCommand = new SqliteCommand("SELECT * FROM " + dbPackagesStr + " WHERE id = @id", db);
                selectCommand.Parameters.AddWithValue("@id", id);

                SqliteDataReader query = selectCommand.ExecuteReader();

                if (query.Read())
                {
                    // Column 0 of packagesDB is package_id; when several packages share the text
                    // id, the first row SQLite returns is used.
                    index = query.GetInt64(0);
                }
                if (index != -1)
                {
                    // The added parsers get indexField values from 0 upward, counted only over
                    // this list, regardless of parsers already stored for the package, so they can
                    // share index values with existing ones.
                    InsertParsersDB(db, null, index, parsers);
                }

                db.Close();
            }
        }

        /// <summary>
        /// The caller owns the connection and the optional transaction. Every command made here is
        /// attached to both, so with a transaction the package row, its label links and its parsers
        /// are committed or rolled back together.
        /// </summary>
        private static void InsertPackageDB(SqliteConnection db, SqliteTransaction transaction, ClaseDeliverTracker newDeliver)
        {
            SqliteCommand command = new SqliteCommand
            {
                Connection = db,
                Transaction = transaction,
                CommandText = "INSERT INTO " + dbPackagesStr + " (id, name, isOpened, timeStart, manualDelivered, timeManualDelivered, lost," +
                " archived, datePropModified, winCalendarAppointmentID," +
                " androidCalendarAppointmentID," +
                " deleteTileWhenDelivered, characteristic, category, note) " +
                "VALUES (@id, @name, @isOpened, @timeStart, @manualDelivered, @timeManualDelivered, @lost," +
                " @archived, @datePropModified, @winCalendarAppointmentID," +
                " @androidCalendarAppointmentID," +
                " @deleteTileWhenDelivered, @characteristic, @category, @note);"
            };

            // Empty and null strings are stored as NULL throughout; ValueToString turns NULL back
            // into an empty string, so both come back from the database as the same empty value.
            command.Parameters.AddWithValue("@id", string.IsNullOrEmpty(newDeliver.id) ? DBNull.Value : (object)newDeliver.id);
            command.Parameters.AddWithValue("@name", string.IsNullOrEmpty(newDeliver.nombre) ? DBNull.Value : (object)newDeliver.nombre);
            // bool values are bound as INTEGER 0 or 1 by Microsoft.Data.Sqlite, matching the
            // integer flag columns that ValueToBool reads back.
            command.Parameters.AddWithValue("@isOpened", newDeliver.isOpened);
            // In a .NET custom format the ':' stands for the current culture's time separator, so
            // under a culture that uses a dot the stored text has dots instead of colons;
            // CheckNewDeliversSettings replaces dots with colons before parsing for the same
            // reason.
            command.Parameters.AddWithValue("@timeStart", newDeliver.timeStart.ToString("yyyy-MM-dd HH:mm:ss"));
            command.Parameters.AddWithValue("@manualDelivered", newDeliver.manualDelivered);
            command.Parameters.AddWithValue("@timeManualDelivered", newDeliver.timeManualDelivered.ToString("yyyy-MM-dd HH:mm:ss"));
            command.Parameters.AddWithValue("@lost", newDeliver.isLost);
            command.Parameters.AddWithValue("@archived", newDeliver.isArchived);
            command.Parameters.AddWithValue("@datePropModified", newDeliver.datePropModified.ToString("yyyy-MM-dd HH:mm:ss"));
            command.Parameters.AddWithValue("@winCalendarAppointmentID", string.IsNullOrEmpty(newDeliver.winCalendarAppointmentID) ? DBNull.Value : (object)newDeliver.winCalendarAppointmentID);
            command.Parameters.AddWithValue("@androidCalendarAppointmentID", string.IsNullOrEmpty(newDeliver.androidCalendarAppointmentID) ? DBNull.Value : (object)newDeliver.androidCalendarAppointmentID);
            command.Parameters.AddWithValue("@deleteTileWhenDelivered", newDeliver.deleteTileWhenDelivered);
            command.Parameters.AddWithValue("@characteristic", string.IsNullOrEmpty(newDeliver.characteristic) ? DBNull.Value : (object)newDeliver.characteristic);
            command.Parameters.AddWithValue("@category", string.IsNullOrEmpty(newDeliver.category) ? DBNull.Value : (object)newDeliver.category);
            command.Parameters.AddWithValue("@note", string.IsNullOrEmpty(newDeliver.descripcion) ? DBNull.Value : (object)newDeliver.descripcion);

            command.ExecuteNonQuery();

            // The same command object is reused for the rowid query; last_insert_rowid() is
            // tracked per connection, so it returns the package_id of the INSERT just above as
            // long as nothing else inserts on this connection in between.
            command.CommandText = "select last_insert_rowid()";
            // SQLite integers come back as a 64-bit value from ExecuteScalar, which is why the
            // cast is to long and not int.
            long package_id = (long)command.ExecuteScalar();           

            // Labels are linked by their text id, so the links follow the new package_id.
            if (newDeliver.labels != null)
            {
                // A label whose text id has no row in labelsDB produces no link, because the
                // SELECT returns nothing to insert; LIMIT 1 keeps it to one link per label even
                // when several label rows share that text id.
                foreach (ClaseLabel label in newDeliver.labels)
                {
                    SqliteCommand labelCommand = new SqliteCommand
                    {
                        Connection = db,
                        Transaction = transaction,
                        CommandText = "INSERT INTO " + dbPackagesLabelsStr + " (package_id, label_id) " +
                        "SELECT @package_id, label_id FROM " + dbLabelsStr + " WHERE id = @label_id LIMIT 1;"
                    };

                    labelCommand.Parameters.AddWithValue("@package_id", package_id);
                    // A null label id is bound as NULL, and id = NULL is never true in SQL, so
                    // such a label gets no link.
                    labelCommand.Parameters.AddWithValue("@label_id", (object)label.id ?? DBNull.Value);

                    labelCommand.ExecuteNonQuery();
                }
            }

            // Parsers are written only when the tracker has at least one; ReadAllDelivers later
            // deletes any package that comes back with none.
            if (newDeliver.DeliverTracker != null && newDeliver.DeliverTracker.Count > 0)
            {
                InsertParsersDB(db, transaction, package_id, newDeliver.DeliverTracker.ToList<ClaseDeliverParser>());
            }
        }

        /// <summary>
        /// Writes each parser and then its states, in list order, on the caller's connection and
        /// transaction. indexField records each parser's position so the readers can restore the
        /// order with ORDER BY indexField or DataTable.Select sorting.
        /// </summary>
        private static void InsertParsersDB(SqliteConnection db, SqliteTransaction transaction, long package_id, List<ClaseDeliverParser> parsers)
        {
            int indexField = 0;

            foreach (ClaseDeliverParser parser in parsers)
            {
                // Errors are caught per parser and sent to the Android debug log, so one failing
                // parser does not stop the others. Rows already written for that parser, such as
                // the parser row before a state that failed, stay in place.
                try
                {
                    SqliteCommand command = new SqliteCommand
                    {
                        Connection = db,
                        Transaction = transaction,
                        CommandText = "INSERT INTO " + dbParsersStr + " (indexField, package_id, id, name, nameProv, nameProvFix, numTracking, numTrackingExtra," +
                        " sender, senderAddress, receiver, receiverAddress," +
                        " needCodPostal, needTimeStart, needPhoneNumber, needCountry, needNameInitial, needHouseNumber," +
                        " codPostal, phoneNumber, codeCountry, nameInitial, houseNumber," +
                        " pathImage, providerColorBackground, providerColorForeground, delivered, error, errorString," +
                        " timeLastUpdate, timeLastUpdateAttrib, timeStart, timeEstimated, isUpdated, isOpened, auxBool," +
                        " urlToNavigate, hasCaptcha, textBoxCaptcha, onlyWeb, externalTracking, textNumTrackingMask, hasNoAutoUpdate, characteristic, " +
                        " showInList, countUsed, selectedExternalWebsite, userService, cultureService, orderNumberService, auxString) " +
                        "VALUES(@indexField, @package_id, @id, @name, @nameProv, @nameProvFix, @numTracking, @numTrackingExtra, @sender, @senderAddress, " +
                        "@receiver, @receiverAddress, @needCodPostal, @needTimeStart, @needPhoneNumber, @needCountry, @needNameInitial, @needHouseNumber, " +
                        "@codPostal, @phoneNumber, @codeCountry, @nameInitial,@houseNumber, " +
                        "@pathImage, @providerColorBackground, @providerColorForeground, @delivered, @error, @errorString,@timeLastUpdate, @timeLastUpdateAttrib, @timeStart, " +
                        "@timeEstimated, @isUpdated, @isOpened, @auxBool,@urlToNavigate, @hasCaptcha, @textBoxCaptcha, @onlyWeb, @externalTracking,@textNumTrackingMask, " +
                        "@hasNoAutoUpdate, @characteristic, @showInList, @countUsed, @selectedExternalWebsite, @userService, @cultureService, @orderNumberService,@auxString);"
                    };

                    command.Parameters.AddWithValue("@indexField", indexField);
                    command.Parameters.AddWithValue("@package_id", package_id);
                    command.Parameters.AddWithValue("@id", string.IsNullOrEmpty(parser.id) ? DBNull.Value : (object)parser.id);
                    command.Parameters.AddWithValue("@name", string.IsNullOrEmpty(parser.nombre) ? DBNull.Value : (object)parser.nombre);
                    command.Parameters.AddWithValue("@nameProv", string.IsNullOrEmpty(parser.nombreProv) ? DBNull.Value : (object)parser.nombreProv);
                    command.Parameters.AddWithValue("@nameProvFix", string.IsNullOrEmpty(parser.nombreProvFix) ? DBNull.Value : (object)parser.nombreProvFix);
                    command.Parameters.AddWithValue("@numTracking", string.IsNullOrEmpty(parser.numSeguimiento) ? DBNull.Value : (object)parser.numSeguimiento);
                    command.Parameters.AddWithValue("@numTrackingExtra", string.IsNullOrEmpty(parser.numSeguimientoExtra) ? DBNull.Value : (object)parser.numSeguimientoExtra);
                    command.Parameters.AddWithValue("@sender", string.IsNullOrEmpty(parser.sender) ? DBNull.Value : (object)parser.sender);
                    command.Parameters.AddWithValue("@senderAddress", string.IsNullOrEmpty(parser.senderAddress) ? DBNull.Value : (object)parser.senderAddress);
                    command.Parameters.AddWithValue("@receiver", string.IsNullOrEmpty(parser.receiver) ? DBNull.Value : (object)parser.receiver);
                    command.Parameters.AddWithValue("@receiverAddress", string.IsNullOrEmpty(parser.receiverAddress) ? DBNull.Value : (object)parser.receiverAddress);
                    command.Parameters.AddWithValue("@needCodPostal", parser.needCodPostal);
                    command.Parameters.AddWithValue("@needTimeStart", parser.needTimeStart);
                    command.Parameters.AddWithValue("@needPhoneNumber", parser.needPhoneNumber);
                    command.Parameters.AddWithValue("@needCountry", parser.needCountry);
                    command.Parameters.AddWithValue("@needNameInitial", parser.needNameInitial);
                    command.Parameters.AddWithValue("@needHouseNumber", parser.needHouseNumber);
                    command.Parameters.AddWithValue("@codPostal", string.IsNullOrEmpty(parser.codPostal) ? DBNull.Value : (object)parser.codPostal);
                    command.Parameters.AddWithValue("@phoneNumber", string.IsNullOrEmpty(parser.phoneNumber) ? DBNull.Value : (object)parser.phoneNumber);
                    command.Parameters.AddWithValue("@codeCountry", string.IsNullOrEmpty(parser.codeCountry) ? DBNull.Value : (object)parser.codeCountry);
                    command.Parameters.AddWithValue("@nameInitial", string.IsNullOrEmpty(parser.nameInitial) ? DBNull.Value : (object)parser.nameInitial);
                    command.Parameters.AddWithValue("@houseNumber", string.IsNullOrEmpty(parser.houseNumber) ? DBNull.Value : (object)parser.houseNumber);
                    command.Parameters.AddWithValue("@pathImage", string.IsNullOrEmpty(parser.pathImage) ? DBNull.Value : (object)parser.pathImage);
                    command.Parameters.AddWithValue("@providerColorBackground", string.IsNullOrEmpty(parser.providerColorBackground) ? DBNull.Value : (object)parser.providerColorBackground);
                    command.Parameters.AddWithValue("@providerColorForeground", string.IsNullOrEmpty(parser.providerColorForeground) ? DBNull.Value : (object)parser.providerColorForeground);
                    // The delivered column is filled from entregadoFromDB; ReadAllDeliversBTDB
                    // selects packages that have a parser with delivered = 0 in this column.
                    command.Parameters.AddWithValue("@delivered", parser.entregadoFromDB);
                    // error is an integer code, read back with ValueToInt in the table-based
                    // reader and GetInt32 in the reader-based one.
                    command.Parameters.AddWithValue("@error", parser.error);
                    command.Parameters.AddWithValue("@errorString", string.IsNullOrEmpty(parser.errorString) ? DBNull.Value : (object)parser.errorString);
                    command.Parameters.AddWithValue("@timeLastUpdate", parser.timeLastUpdate.ToString("yyyy-MM-dd HH:mm:ss"));
                    command.Parameters.AddWithValue("@timeLastUpdateAttrib", parser.timeLastUpdateAttrib.ToString("yyyy-MM-dd HH:mm:ss"));
                    command.Parameters.AddWithValue("@timeStart", parser.timeStart.ToString("yyyy-MM-dd HH:mm:ss"));
                    command.Parameters.AddWithValue("@timeEstimated", parser.timeEstimated.ToString("yyyy-MM-dd HH:mm:ss"));
                    command.Parameters.AddWithValue("@isUpdated", parser.isUpdated);
                    command.Parameters.AddWithValue("@isOpened", parser.isOpened);
                    command.Parameters.AddWithValue("@auxBool", parser.auxBool);
                    command.Parameters.AddWithValue("@urlToNavigate", string.IsNullOrEmpty(parser.urlToNavigate) ? DBNull.Value : (object)parser.urlToNavigate);
                    command.Parameters.AddWithValue("@hasCaptcha", parser.hasCaptcha);
                    command.Parameters.AddWithValue("@textBoxCaptcha", string.IsNullOrEmpty(parser.textBoxCaptcha) ? DBNull.Value : (object)parser.textBoxCaptcha);
                    command.Parameters.AddWithValue("@onlyWeb", parser.onlyWeb);
                    command.Parameters.AddWithValue("@externalTracking", parser.externalTracking);
                    command.Parameters.AddWithValue("@textNumTrackingMask", string.IsNullOrEmpty(parser.textNumSeguimientoMask) ? DBNull.Value : (object)parser.textNumSeguimientoMask);
                    command.Parameters.AddWithValue("@hasNoAutoUpdate", parser.hasNoAutoUpdate);
                    command.Parameters.AddWithValue("@characteristic", string.IsNullOrEmpty(parser.characteristic) ? DBNull.Value : (object)parser.characteristic);
                    command.Parameters.AddWithValue("@showInList", parser.showInList);
                    command.Parameters.AddWithValue("@countUsed", parser.countUsed);
                    command.Parameters.AddWithValue("@selectedExternalWebsite", string.IsNullOrEmpty(parser.selectedExternalWebSite) ? DBNull.Value : (object)parser.selectedExternalWebSite);
                    command.Parameters.AddWithValue("@userService", string.IsNullOrEmpty(parser.userService) ? DBNull.Value : (object)parser.userService);
                    command.Parameters.AddWithValue("@cultureService", string.IsNullOrEmpty(parser.cultureService) ? DBNull.Value : (object)parser.cultureService);
                    command.Parameters.AddWithValue("@orderNumberService", string.IsNullOrEmpty(parser.orderNumberService) ? DBNull.Value : (object)parser.orderNumberService);
                    command.Parameters.AddWithValue("@auxString", string.IsNullOrEmpty(parser.auxString) ? DBNull.Value : (object)parser.auxString);

                    command.ExecuteNonQuery();

                    command.CommandText = "select last_insert_rowid()";
                    // Rowid of the parser just inserted on this connection, used as parser_id for
                    // each of its states below.
                    long parser_id = (long)command.ExecuteScalar();
                    int indexFieldState = 0;

                    // A null estados list throws here; the catch logs it, and the parser row
                    // written just above remains without states.
                    foreach (ClaseEstado state in parser.estados)
					{
                        SqliteCommand commandState = new SqliteCommand
                        {
                            Connection = db,
                            Transaction = transaction,
							CommandText = "INSERT INTO " + dbStatesStr + " (indexField, parser_id, date, status, location, locationTo, bulk," +
							" remark, pathImage, providerColorBackground, providerColorForeground,locationLat, locationLong, nameProv, numTracking) " +
							"VALUES (@indexField, @parser_id, @date, @status, @location, @locationTo, @bulk," +
							" @remark, @pathImage, @providerColorBackground, @providerColorForeground,@locationLat, @locationLong, @nameProv, @numTracking);"
						};

						// State order restarts at 0 for every parser, so two parsers with three
						// states each both store indexField 0, 1 and 2 for their states.
						commandState.Parameters.AddWithValue("@indexField", indexFieldState);
						commandState.Parameters.AddWithValue("@parser_id", parser_id);
						commandState.Parameters.AddWithValue("@date", state.fecha.ToString("yyyy-MM-dd HH:mm:ss"));
						commandState.Parameters.AddWithValue("@status", string.IsNullOrEmpty(state.estado) ? DBNull.Value : (object)state.estado);
						commandState.Parameters.AddWithValue("@location", string.IsNullOrEmpty(state.lugar) ? DBNull.Value : (object)state.lugar);
						commandState.Parameters.AddWithValue("@locationTo", string.IsNullOrEmpty(state.lugarTo) ? DBNull.Value : (object)state.lugarTo);
						commandState.Parameters.AddWithValue("@bulk", string.IsNullOrEmpty(state.bulto) ? DBNull.Value : (object)state.bulto);
						commandState.Parameters.AddWithValue("@remark", string.IsNullOrEmpty(state.observacion) ? DBNull.Value : (object)state.observacion);
						commandState.Parameters.AddWithValue("@pathImage", string.IsNullOrEmpty(state.pathImage) ? DBNull.Value : (object)state.pathImage);
						commandState.Parameters.AddWithValue("@providerColorBackground", string.IsNullOrEmpty(state.providerColorBackground) ? DBNull.Value : (object)state.providerColorBackground);
						commandState.Parameters.AddWithValue("@providerColorForeground", string.IsNullOrEmpty(state.providerColorForeground) ? DBNull.Value : (object)state.providerColorForeground);
						// Latitude and longitude are bound as numbers into REAL columns and read
						// back through ValueToDouble, which turns NULL into 0.
						commandState.Parameters.AddWithValue("@locationLat", state.lugarLat);
						commandState.Parameters.AddWithValue("@locationLong", state.lugarLong);
						commandState.Parameters.AddWithValue("@nameProv", string.IsNullOrEmpty(state.nombreProv) ? DBNull.Value : (object)state.nombreProv);
						commandState.Parameters.AddWithValue("@numTracking", string.IsNullOrEmpty(state.numSeguimiento) ? DBNull.Value : (object)state.numSeguimiento);

                        commandState.ExecuteNonQuery();

						indexFieldState++;
					}

                    // Incremented only after the parser and all of its states succeed; when a
                    // parser throws, the next one reuses its index, so parsers A, B and C with B
                    // failing are stored as A at 0 and C at 1.
                    indexField++;
                }
                catch (Exception e)
                {
                    Android.Util.Log.Debug("ClaseDB-InsertParsersDB", e.ToString());
                }
            }
        }

        /// <summary>
        /// Adds one label row on the caller's connection and optional transaction. label_id is
        /// assigned by SQLite, and the text id is stored as given without checking for an existing
        /// label that uses the same id.
        /// </summary>
        private static void InsertLabelDB(SqliteConnection db, SqliteTransaction transaction, ClaseLabel newLabel)
        {
            SqliteCommand command = new SqliteCommand
            {
                Connection = db,
                Transaction = transaction,
                CommandText = "INSERT INTO "
                + dbLabelsStr
                + " (id, name, color, description) "
                + "VALUES (@id, @name, @color, @description);"
            };

            command.Parameters.AddWithValue("@id", string.IsNullOrEmpty(newLabel.id) ? DBNull.Value : (object)newLabel.id);
            command.Parameters.AddWithValue("@name", string.IsNullOrEmpty(newLabel.nombre) ? DBNull.Value : (object)newLabel.nombre);
            command.Parameters.AddWithValue("@color", string.IsNullOrEmpty(newLabel.color) ? DBNull.Value : (object)newLabel.color);
            command.Parameters.AddWithValue("@description", string.IsNullOrEmpty(newLabel.description) ? DBNull.Value : (object)newLabel.description);

            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Insert delivers into DB
        /// </summary>
        /// <param name="tableName">table name</param>
        /// <param name="newDelivers">delivers</param>
        private static void Insert(string tableName, DeliversDB newDelivers)
        {
            // Writes a (NULL, Date, payload) row into deliversDB or syncDB, choosing the parameter
            // name to suit the table; in both cases the payload is newDelivers.Delivers.
            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();


                SqliteCommand insertCommand = new SqliteCommand();
                insertCommand.Connection = db;

                switch (tableName)
                {
                    case "deliversDB":
                        insertCommand.CommandText = "INSERT INTO " + tableName + " VALUES (NULL, @Date, @Delivers);";
                        insertCommand.Parameters.AddWithValue("@Date", newDelivers.Date);
                        insertCommand.Parameters.AddWithValue("@Delivers", newDelivers.Delivers);
                        break;
                    case "syncDB":
                        insertCommand.CommandText = "INSERT INTO " + tableName + " VALUES (NULL, @Date, @Sync);";
                        insertCommand.Parameters.AddWithValue("@Date", newDelivers.Date);
                        insertCommand.Parameters.AddWithValue("@Sync", newDelivers.Delivers);
                        break;
                    default:
                        break;
                }

                insertCommand.ExecuteReader();

                db.Close();
            }
        }

        /// <summary>
        /// Positional insert: the VALUES order must match the table order Id, NameProv,
        /// NameProvFix, PathImgSmall, Visible, OnlyWeb, Captcha, CountUsed, New, UpdTime, with NULL
        /// letting SQLite assign Id. Boolean settings are stored as 0 or 1 through Convert.ToInt32.
        /// </summary>
        private static void Insert(ClaseDeliverDB newDeliver)
        {
            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                SqliteCommand insertCommand = new SqliteCommand
                {
                    Connection = db,
                    CommandText = "INSERT INTO " + dbDeliversSettingsAdvDB + " VALUES (NULL, @NameProv, @NameProvFix, @PathImgSmall, @Visible, @OnlyWeb, @Captcha, @CountUsed, @New, @UpdTime);"
                };

                insertCommand.Parameters.AddWithValue("@NameProv", newDeliver.NombreProv);
                insertCommand.Parameters.AddWithValue("@NameProvFix", newDeliver.NombreProvFix);
                insertCommand.Parameters.AddWithValue("@PathImgSmall", newDeliver.PathImageSmall);
                insertCommand.Parameters.AddWithValue("@Visible", Convert.ToInt32(newDeliver.Visible));
                insertCommand.Parameters.AddWithValue("@OnlyWeb", Convert.ToInt32(newDeliver.OnlyWeb));
                insertCommand.Parameters.AddWithValue("@Captcha", Convert.ToInt32(newDeliver.Captcha));
                insertCommand.Parameters.AddWithValue("@CountUsed", newDeliver.CountUsed);
                insertCommand.Parameters.AddWithValue("@New", Convert.ToInt32(newDeliver.New));
                insertCommand.Parameters.AddWithValue("@UpdTime", Convert.ToInt32(newDeliver.UpdTime));

                insertCommand.ExecuteReader();

                db.Close();
            }
        }

        /// <summary>
        /// Inserts each provider row with its own command and no transaction, so a failure leaves
        /// the rows already inserted; CheckNewDeliversSettings uses it to seed an empty settings
        /// table from ListTrackersInit.
        /// </summary>
        private static void Insert(List<ClaseDeliverDB> newDelivers)
        {
            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                foreach (var newDeliver in newDelivers)
                {
                    SqliteCommand insertCommand = new SqliteCommand
                    {
                        Connection = db,
                        CommandText = "INSERT INTO " + dbDeliversSettingsAdvDB + " VALUES (NULL, @NameProv, @NameProvFix, @PathImgSmall, @Visible, @OnlyWeb, @Captcha, @CountUsed, @New, @UpdTime);"
                    };

                    insertCommand.Parameters.AddWithValue("@NameProv", newDeliver.NombreProv);
                    insertCommand.Parameters.AddWithValue("@NameProvFix", newDeliver.NombreProvFix);
                    insertCommand.Parameters.AddWithValue("@PathImgSmall", newDeliver.PathImageSmall);
                    insertCommand.Parameters.AddWithValue("@Visible", Convert.ToInt32(newDeliver.Visible));
                    insertCommand.Parameters.AddWithValue("@OnlyWeb", Convert.ToInt32(newDeliver.OnlyWeb));
                    insertCommand.Parameters.AddWithValue("@Captcha", Convert.ToInt32(newDeliver.Captcha));
                    insertCommand.Parameters.AddWithValue("@CountUsed", newDeliver.CountUsed);
                    insertCommand.Parameters.AddWithValue("@New", Convert.ToInt32(newDeliver.New));
                    insertCommand.Parameters.AddWithValue("@UpdTime", Convert.ToInt32(newDeliver.UpdTime));

                    insertCommand.ExecuteReader();
                }

                db.Close();
            }
        }

        /// <summary>
        /// Writes a replacement state list for an existing parser_id, indexing the states from 0 in
        /// list order; UpdateStates calls it only after DeleteStatesDB has removed the old rows and
        /// returned the parser_id.
        /// </summary>
        private static void Insert(int parserID, List<ClaseEstado> states)
        {
            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

				// One command is reused for every state; Parameters.Clear on each pass is needed
				// because AddWithValue would otherwise add a second set of parameters with the
				// same names.
				SqliteCommand insertCommand = new SqliteCommand();
				insertCommand.Connection = db;

                int indexField = 0;

				foreach (var state in states)
                {
					insertCommand.CommandText = "INSERT INTO " + dbStatesStr + " (indexField, parser_id, date, status, location, locationTo, bulk," +
						" remark, pathImage, providerColorBackground, providerColorForeground,locationLat, locationLong, nameProv, numTracking) " +
						"VALUES (@indexField, @parser_id, @date, @status, @location, @locationTo, @bulk," +
						" @remark, @pathImage, @providerColorBackground, @providerColorForeground,@locationLat, @locationLong, @nameProv, @numTracking);";

					insertCommand.Parameters.Clear();
					insertCommand.Parameters.AddWithValue("@indexField", indexField);
					insertCommand.Parameters.AddWithValue("@parser_id", parserID);
					insertCommand.Parameters.AddWithValue("@date", state.fecha.ToString("yyyy-MM-dd HH:mm:ss"));
					insertCommand.Parameters.AddWithValue("@status", string.IsNullOrEmpty(state.estado) ? DBNull.Value : (object)state.estado);
					insertCommand.Parameters.AddWithValue("@location", string.IsNullOrEmpty(state.lugar) ? DBNull.Value : (object)state.lugar);
					insertCommand.Parameters.AddWithValue("@locationTo", string.IsNullOrEmpty(state.lugarTo) ? DBNull.Value : (object)state.lugarTo);
					insertCommand.Parameters.AddWithValue("@bulk", string.IsNullOrEmpty(state.bulto) ? DBNull.Value : (object)state.bulto);
					insertCommand.Parameters.AddWithValue("@remark", string.IsNullOrEmpty(state.observacion) ? DBNull.Value : (object)state.observacion);
					insertCommand.Parameters.AddWithValue("@pathImage", string.IsNullOrEmpty(state.pathImage) ? DBNull.Value : (object)state.pathImage);
					insertCommand.Parameters.AddWithValue("@providerColorBackground", string.IsNullOrEmpty(state.providerColorBackground) ? DBNull.Value : (object)state.providerColorBackground);
					insertCommand.Parameters.AddWithValue("@providerColorForeground", string.IsNullOrEmpty(state.providerColorForeground) ? DBNull.Value : (object)state.providerColorForeground);
					insertCommand.Parameters.AddWithValue("@locationLat", state.lugarLat);
					insertCommand.Parameters.AddWithValue("@locationLong", state.lugarLong);
					insertCommand.Parameters.AddWithValue("@nameProv", string.IsNullOrEmpty(state.nombreProv) ? DBNull.Value : (object)state.nombreProv);
					insertCommand.Parameters.AddWithValue("@numTracking", string.IsNullOrEmpty(state.numSeguimiento) ? DBNull.Value : (object)state.numSeguimiento);

					insertCommand.ExecuteNonQuery();

                    indexField++;
				}

				db.Close();
			}
        }

        private static void Insert(DeliversServicesDB newService)
        {
            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                SqliteCommand insertCommand = new SqliteCommand
                {
                    Connection = db,
                    CommandText = "INSERT INTO deliversServicesDB VALUES (NULL, @Service, @Culture, @User, @UserName, @RefreshToken, @AccessToken, @LastAccess, @LastToken, " +
                    "@AtAcb, @CsmHit, @LcAcb, @SessAtAcb, @SessionId, @SessionIdTime, @SessionToken, @SstAcb, @UbidAcb, @XAcb, @Cookie, @i18nprefs);"
                };

                insertCommand.Parameters.AddWithValue("@Service", newService.Service.ToString());
                insertCommand.Parameters.AddWithValue("@Culture", newService.Culture);
                insertCommand.Parameters.AddWithValue("@User", newService.User);
                insertCommand.Parameters.AddWithValue("@UserName", newService.UserName);
                insertCommand.Parameters.AddWithValue("@RefreshToken", newService.RefreshToken);
                insertCommand.Parameters.AddWithValue("@AccessToken", newService.AccessToken);
                insertCommand.Parameters.AddWithValue("@LastAccess", newService.LastAccess);
                insertCommand.Parameters.AddWithValue("@LastToken", newService.LastToken);
                insertCommand.Parameters.AddWithValue("@AtAcb", newService.AtAcb);
                insertCommand.Parameters.AddWithValue("@CsmHit", newService.CsmHit);
                insertCommand.Parameters.AddWithValue("@LcAcb", newService.LcAcb);
                insertCommand.Parameters.AddWithValue("@SessAtAcb", newService.SessAtAcb);
                insertCommand.Parameters.AddWithValue("@SessionId", newService.SessionId);
                insertCommand.Parameters.AddWithValue("@SessionIdTime", newService.SessionIdTime);
                insertCommand.Parameters.AddWithValue("@SessionToken", newService.SessionToken);
                insertCommand.Parameters.AddWithValue("@SstAcb", newService.SstAcb);
                insertCommand.Parameters.AddWithValue("@UbidAcb", newService.UbidAcb);
                insertCommand.Parameters.AddWithValue("@XAcb", newService.XAcb);
                // The Cookie column is written as an empty string here whatever the object holds,
                // and UpdateService(DeliversServicesDB) does the same.
                insertCommand.Parameters.AddWithValue("@Cookie", string.Empty);
                insertCommand.Parameters.AddWithValue("@i18nprefs", newService.i18nprefs);

                insertCommand.ExecuteReader();

                db.Close();
            }
        }

        /// <summary>
        /// Update delivers into DB
        /// </summary>
        /// <param name="tableName">table name</param>
        /// <param name="id">id of the table record to be updated</param>
        /// <param name="property">the column to be updated</param>
        /// <param name="value">the new value</param>
        private static void Update(string tableName, string id, string property, Object value)
        {
            // Sets one column on every row whose text id equals id in the given table. Only
            // string, DateTime, bool and int values are kept; null and any other type, such as
            // long or double, are written as NULL. For example UpdateProperty(ClaseDeliverTracker,
            // id, "archived", true) runs UPDATE packagesDB SET archived = @archived WHERE id = @id
            // with 1.
            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                SqliteCommand updateCommand = new SqliteCommand();
                updateCommand.Connection = db;
                Object dbValue;

                // These are exact type comparisons on the boxed value, so a long, short or double
                // does not match any branch and falls through to NULL.
                if (value?.GetType() == typeof(String))
                {
                    string newValueStr = (String)value;
                    // Empty text is stored as NULL, the same rule the inserts follow, so readers
                    // see an empty string either way.
                    if (String.IsNullOrEmpty(newValueStr))
                    {
                        dbValue = DBNull.Value;
                    }
                    else
                    {
                        dbValue = newValueStr;
                    }
                }
                else if (value?.GetType() == typeof(DateTime))
                {
                    DateTime newValueDateTime = (DateTime)value;

                    // Same text format as the inserts, so dates written by an update and by an
                    // insert are read back the same way.
                    dbValue = newValueDateTime.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else if (value?.GetType() == typeof(Boolean))
                {
                    dbValue = Convert.ToInt32(value);
                }
                else if (value?.GetType() == typeof(int))
                {
                    dbValue = (int)value;
                }
                else
                {
                    dbValue = DBNull.Value;
                }

                // Both tableName and property go into the SQL text, and property also names the
                // parameter, so property must be an actual column identifier; a name that is not a
                // column makes SQLite reject the statement and ExecuteReader throw.
                updateCommand.CommandText = $"UPDATE {tableName} SET {property} = @{property} WHERE id = @id";
                updateCommand.Parameters.AddWithValue("@id", id);
                updateCommand.Parameters.AddWithValue("@" + property, dbValue);

                updateCommand.ExecuteReader();

                db.Close();
            }
        }

        /// <summary>
        /// Rewrites the deliversDB row whose id is App.settings.deliversDBIndex with new Date and
        /// Delivers values; the DeliversDB argument's own id is not used, and when no row has that
        /// id nothing changes and no error is raised.
        /// </summary>
        public static void UpdateOldDB(DeliversDB newDelivers)
        {
            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                SqliteCommand updateCommand = new SqliteCommand
                {
                    Connection = db,
                    CommandText = "UPDATE deliversDB SET Date = @Date, Delivers = @Delivers WHERE id = @id"
                };

                updateCommand.Parameters.AddWithValue("@id", App.settings.deliversDBIndex);
                updateCommand.Parameters.AddWithValue("@Date", newDelivers.Date);
                updateCommand.Parameters.AddWithValue("@Delivers", newDelivers.Delivers);
                updateCommand.ExecuteReader();

                db.Close();
            }
        }

        /// <summary>
        /// Updates the flags, usage counter and refresh interval of every provider row with this
        /// NameProvFix; NameProv and PathImgSmall keep their stored values.
        /// </summary>
        private static void Update(ClaseDeliverDB newDelivers)
        {
            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                SqliteCommand updateCommand = new SqliteCommand
                {
                    Connection = db,
                    CommandText = "UPDATE " + dbDeliversSettingsAdvDB + " SET Visible = @Visible, OnlyWeb = @OnlyWeb, Captcha = @Captcha, CountUsed = @CountUsed, New = @New, UpdTime = @UpdTime WHERE NameProvFix = @NameProvFix"
                };

                updateCommand.Parameters.AddWithValue("@NameProvFix", newDelivers.NombreProvFix);
                updateCommand.Parameters.AddWithValue("@Visible", Convert.ToInt32(newDelivers.Visible));
                updateCommand.Parameters.AddWithValue("@OnlyWeb", Convert.ToInt32(newDelivers.OnlyWeb));
                updateCommand.Parameters.AddWithValue("@Captcha", Convert.ToInt32(newDelivers.Captcha));
                updateCommand.Parameters.AddWithValue("@CountUsed", newDelivers.CountUsed);
                updateCommand.Parameters.AddWithValue("@New", Convert.ToInt32(newDelivers.New));
                updateCommand.Parameters.AddWithValue("@UpdTime", Convert.ToInt32(newDelivers.UpdTime));

                updateCommand.ExecuteReader();

                db.Close();
            }
        }

        /// <summary>
        /// Matches on the label's text id and writes that same id back, so a label's id is not
        /// renamed through this method; label_id and the join rows stay as they were.
        /// </summary>
        private static void Update(ClaseLabel newLabel)
        {
            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                SqliteCommand updateCommand = new SqliteCommand
                {
                    Connection = db,
                    CommandText = "UPDATE " + dbLabelsStr + " SET id = @id, name = @name, color = @color, description = @description WHERE id = @id"
                };

                updateCommand.Parameters.AddWithValue("@id", newLabel.id);
                updateCommand.Parameters.AddWithValue("@name", newLabel.nombre);
                updateCommand.Parameters.AddWithValue("@color", newLabel.color);
                updateCommand.Parameters.AddWithValue("@description", newLabel.description);

                updateCommand.ExecuteReader();

                db.Close();
            }
        }

        /// <summary>
        /// Rewrites a provider's display name, web and captcha flags, small image path and refresh
        /// interval, matched by NameProvFix. When UpdTime is omitted it writes 45, not the column
        /// default of 35, so callers that want 35 must pass it.
        /// </summary>
        public static void UpdateDeliverSettings(string prov, string nameProv, bool onlyWeb, bool captcha, string pathImgSmall, int UpdTime = 45)
        {
            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                SqliteCommand updateCommand = new SqliteCommand
                {
                    Connection = db,
                    CommandText = "UPDATE " + dbDeliversSettingsAdvDB + " SET NameProv = @NameProv, OnlyWeb = @OnlyWeb, Captcha = @Captcha, PathImgSmall = @PathImgSmall, " +
                    "UpdTime = @UpdTime WHERE NameProvFix = @NameProvFix"
                };

                updateCommand.Parameters.AddWithValue("@NameProvFix", prov);
                updateCommand.Parameters.AddWithValue("@NameProv", nameProv);
                updateCommand.Parameters.AddWithValue("@OnlyWeb", Convert.ToInt32(onlyWeb));
                updateCommand.Parameters.AddWithValue("@Captcha", Convert.ToInt32(captcha));
                updateCommand.Parameters.AddWithValue("@PathImgSmall", pathImgSmall);
                updateCommand.Parameters.AddWithValue("@UpdTime", UpdTime);

                updateCommand.ExecuteReader();

                db.Close();
            }
        }

        /// <summary>
        /// Adds addCount to CountUsed inside the SQL, so no prior read is needed: a stored 3 with
        /// addCount 1 becomes 4, a negative addCount lowers it, and a NULL CountUsed stays NULL
        /// because NULL plus a number is NULL in SQL.
        /// </summary>
        public static void UpdateDeliverSettings(string prov, int addCount)
        {
            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                SqliteCommand updateCommand = new SqliteCommand
                {
                    Connection = db,
                    CommandText = "UPDATE " + dbDeliversSettingsAdvDB + " SET CountUsed = CountUsed + @addCount WHERE NameProvFix = @NameProvFix"
                };

                updateCommand.Parameters.AddWithValue("@NameProvFix", prov);
                updateCommand.Parameters.AddWithValue("@addCount", addCount);

                updateCommand.ExecuteReader();

                db.Close();
            }
        }

        /// <summary>
        /// Changes only the Visible flag, stored as 0 or 1, of the provider row or rows with this
        /// NameProvFix.
        /// </summary>
        public static void UpdateDeliverSettings(string prov, bool isVisible)
        {
            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                SqliteCommand updateCommand = new SqliteCommand
                {
                    Connection = db,
                    CommandText = "UPDATE " + dbDeliversSettingsAdvDB + " SET Visible = @Visible WHERE NameProvFix = @NameProvFix"
                };

                updateCommand.Parameters.AddWithValue("@NameProvFix", prov);
                updateCommand.Parameters.AddWithValue("@Visible", Convert.ToInt32(isVisible));

                updateCommand.ExecuteReader();

                db.Close();
            }
        }

        /// <summary>
        /// Writes only the New column, as 0 or 1; CheckNewDeliversSettings calls it with true to
        /// re-mark trackers that already have a row after it has cleared every New flag.
        /// </summary>
        public static void UpdateDeliverSettings(string prov, bool isNew, bool? isVisible)
        {
            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                SqliteCommand updateCommand = new SqliteCommand
                {
                    Connection = db,
                    CommandText = "UPDATE " + dbDeliversSettingsAdvDB + " SET New = @New WHERE NameProvFix = @NameProvFix"
                };

                updateCommand.Parameters.AddWithValue("@NameProvFix", prov);
                updateCommand.Parameters.AddWithValue("@New", Convert.ToInt32(isNew));

                updateCommand.ExecuteReader();

                db.Close();
            }
        }

        /// <summary>
        /// Stores a new LastAccess for rows matching service name, user and culture together. With
        /// the default culture of "" only rows whose Culture is exactly empty match, since a NULL
        /// Culture is never equal to ''.
        /// </summary>
        public static void UpdateService(ServicesLogin service, string user, string lastAccess, string culture = "")
        {
            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                SqliteCommand updateCommand = new SqliteCommand
                {
                    Connection = db,
                    CommandText = "UPDATE deliversServicesDB SET LastAccess = @LastAccess WHERE Service = @Service AND User = @User AND Culture = @Culture"
                };

                updateCommand.Parameters.AddWithValue("@Service", service.ToString());
                updateCommand.Parameters.AddWithValue("@User", user);
                updateCommand.Parameters.AddWithValue("@Culture", culture);
                updateCommand.Parameters.AddWithValue("@LastAccess", lastAccess);
                updateCommand.ExecuteReader();

                db.Close();
            }
        }

        /// <summary>
        /// Updates the token fields of every row with this User, across all services and cultures.
        /// </summary>
        public static void UpdateService(string user, string username, string lastToken, string accessToken)
        {
            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                SqliteCommand updateCommand = new SqliteCommand
                {
                    Connection = db,
                    CommandText = "UPDATE deliversServicesDB SET LastToken = @LastToken, AccessToken = @AccessToken WHERE User = @User"
                };

                updateCommand.Parameters.AddWithValue("@User", user);
                updateCommand.Parameters.AddWithValue("@LastToken", lastToken);
                updateCommand.Parameters.AddWithValue("@AccessToken", accessToken);
                updateCommand.ExecuteReader();

                db.Close();
            }
        }

        /// <summary>
        /// Same as the previous overload but also replaces RefreshToken for every row with this
        /// User.
        /// </summary>
        public static void UpdateService(string user, string username, string lastToken, string accessToken, string refreshToken)
        {
            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                SqliteCommand updateCommand = new SqliteCommand
                {
                    Connection = db,
                    CommandText = "UPDATE deliversServicesDB SET LastToken = @LastToken, AccessToken = @AccessToken, RefreshToken = @RefreshToken WHERE User = @User"
                };

                updateCommand.Parameters.AddWithValue("@User", user);
                updateCommand.Parameters.AddWithValue("@LastToken", lastToken);
                updateCommand.Parameters.AddWithValue("@AccessToken", accessToken);
                updateCommand.Parameters.AddWithValue("@RefreshToken", refreshToken);
                updateCommand.ExecuteReader();

                db.Close();
            }
        }

        /// <summary>
        /// Copies the session fields of the object into the row matching its User and Culture;
        /// Service, the tokens and LastAccess stay as stored, and Cookie is written as an empty
        /// string.
        /// </summary>
        public static void UpdateService(DeliversServicesDB deliverService)
        {
            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                SqliteCommand updateCommand = new SqliteCommand
                {
                    Connection = db,
                    CommandText = "UPDATE deliversServicesDB SET AtAcb = @AtAcb, CsmHit = @CsmHit, LcAcb = @LcAcb, SessAtAcb = @SessAtAcb, " +
                    "SessionId = @SessionId, SessionIdTime = @SessionIdTime, SessionToken = @SessionToken, SstAcb = @SstAcb, UbidAcb = @UbidAcb, XAcb = @XAcb, Cookie = @Cookie, i18nprefs = @i18nprefs " +
                    "WHERE User = @User AND Culture = @Culture"
                };

                updateCommand.Parameters.AddWithValue("@Culture", deliverService.Culture);
                updateCommand.Parameters.AddWithValue("@User", deliverService.User);
                updateCommand.Parameters.AddWithValue("@UserName", deliverService.UserName);
                updateCommand.Parameters.AddWithValue("@LastAccess", deliverService.LastAccess);
                updateCommand.Parameters.AddWithValue("@AtAcb", deliverService.AtAcb);
                updateCommand.Parameters.AddWithValue("@CsmHit", deliverService.CsmHit);
                updateCommand.Parameters.AddWithValue("@LcAcb", deliverService.LcAcb);
                updateCommand.Parameters.AddWithValue("@SessAtAcb", deliverService.SessAtAcb);
                updateCommand.Parameters.AddWithValue("@SessionId", deliverService.SessionId);
                updateCommand.Parameters.AddWithValue("@SessionIdTime", deliverService.SessionIdTime);
                updateCommand.Parameters.AddWithValue("@SessionToken", deliverService.SessionToken);
                updateCommand.Parameters.AddWithValue("@SstAcb", deliverService.SstAcb);
                updateCommand.Parameters.AddWithValue("@UbidAcb", deliverService.UbidAcb);
                updateCommand.Parameters.AddWithValue("@XAcb", deliverService.XAcb);
                updateCommand.Parameters.AddWithValue("@Cookie", string.Empty);
                updateCommand.Parameters.AddWithValue("@i18nprefs", deliverService.i18nprefs);
                updateCommand.ExecuteReader();

                db.Close();
            }
        }

        /// <summary>
        /// Read delivery
        /// </summary>
        /// <returns>delivery</returns>
        private static ClaseDeliverTracker ReadDeliver(string index)
        {
            // Returns the package with the given text id, or null when none exists; with several
            // matches the loop keeps the last one built.
            ClaseDeliverTracker deliver = null;

            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                SqliteCommand selectCommand = new SqliteCommand("SELECT * FROM " + dbPackagesStr + " WHERE id = @id", db);
                selectCommand.Parameters.AddWithValue("@id", index);

                SqliteDataReader query = selectCommand.ExecuteReader();

                while (query.Read())
                {
                    // ReadDeliverFromQuery runs its own commands on this connection while this
                    // reader is still open, which SQLite allows on one connection.
                    deliver = ReadDeliverFromQuery(db, query);
                }

                db.Close();
            }

            return deliver;
        }

        /// <summary>
        /// Read all delivers
        /// </summary>
        /// <returns>delivers</returns>
        private static List<ClaseDeliverTracker> ReadAllDelivers()
        {
            // Loads all five tables into memory once and assembles every package from them,
            // instead of one query per package and parser as ReadDeliver does.
            List<ClaseDeliverTracker> delivers = new List<ClaseDeliverTracker>();
            // Packages that come back with no parsers are collected here and deleted only after
            // reading has finished and the connection is closed.
            List<ClaseDeliverTracker> deliversToDelete = new List<ClaseDeliverTracker>();

            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                SqliteCommand selectCommandDelivers = new SqliteCommand("SELECT * FROM " + dbPackagesStr, db);
                SqliteCommand selectCommandParsers = new SqliteCommand("SELECT * FROM " + dbParsersStr, db);
                SqliteCommand selectCommandStates = new SqliteCommand("SELECT * FROM " + dbStatesStr, db);
                SqliteCommand selectCommandLabels = new SqliteCommand("SELECT * FROM " + dbLabelsStr, db);
                SqliteCommand selectCommandPackagesLabels = new SqliteCommand("SELECT * FROM " + dbPackagesLabelsStr, db);
                DataTable dtPackages = new DataTable();
                DataTable dtParsers = new DataTable();
                DataTable dtStates = new DataTable();
                DataTable dtLabels = new DataTable();
                DataTable dtPackagesLabels = new DataTable();

                // Each reader is disposed once its table is loaded, so the next command starts
                // with no open reader on the connection.
                using (var dataReader = selectCommandDelivers.ExecuteReader())
                {
                    dtPackages.Load(dataReader);
                }

                using (var dataReader = selectCommandParsers.ExecuteReader())
                {
                    dtParsers.Load(dataReader);
                }

                using (var dataReader = selectCommandStates.ExecuteReader())
                {
                    dtStates.Load(dataReader);
                }

                using (var dataReader = selectCommandLabels.ExecuteReader())
                {
                    dtLabels.Load(dataReader);
                }

                using (var dataReader = selectCommandPackagesLabels.ExecuteReader())
                {
                    dtPackagesLabels.Load(dataReader);
                }

                foreach (DataRow row in dtPackages.Rows)
                {
                    // Builds the package with its ordered parsers, states and labels purely from
                    // the in-memory tables, with no further queries.
                    ClaseDeliverTracker deliver = ReadDeliverFromDataTables(row, dtParsers, dtStates, dtLabels, dtPackagesLabels);

                    if (deliver != null)
                    {
                        if (deliver.DeliverTracker == null || deliver.DeliverTracker.Count == 0)
                        {
                            //Si no tiene parsers (error en añadirlos por apagones de la app en el proceso de añadir bultos) se eliminan el bulto
                            deliversToDelete.Add(deliver);
                        }
                        else
                        {
                            delivers.Add(deliver);
                        }
                    }
                }

                db.Close();
            }

            // Runs after the connection is closed because DeleteDelivers opens its own connection
            // per package. Deletion is by text id, so any other package sharing that id is deleted
            // with it.
            DeleteDelivers(deliversToDelete);

            return delivers;
        }

        /// <summary>
        /// Read all delivers which contais not delivered parsers
        /// </summary>
        /// <returns>delivers</returns>
        private static List<ClaseDeliverTracker> ReadAllDeliversBTDB()
        {
            // Returns packages still awaiting delivery on at least one parser; unlike
            // ReadAllDelivers it deletes nothing.
            List<ClaseDeliverTracker> delivers = new List<ClaseDeliverTracker>();

            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                // Keeps packages that are not manually delivered, archived or lost and that have
                // at least one parser with delivered = 0. SQLite reads false as 0, and a NULL in
                // any of these flag columns fails the comparison, so such packages are left out; a
                // parser with NULL delivered does not count as undelivered.
                SqliteCommand selectCommandDelivers = new SqliteCommand(
                    "SELECT DISTINCT * FROM " + dbPackagesStr + " WHERE manualDelivered = false AND archived = false AND lost = false " +
                    "AND package_id IN(SELECT package_id FROM " + dbParsersStr + " WHERE delivered = 0 GROUP BY package_id)", db);
                // Every parser, state and label row is loaded, not just those of the selected
                // packages; the per-package Select calls in ReadDeliverFromDataTables pick out the
                // matching rows.
                SqliteCommand selectCommandParsers = new SqliteCommand("SELECT * FROM " + dbParsersStr, db);
                SqliteCommand selectCommandStates = new SqliteCommand("SELECT * FROM " + dbStatesStr, db);
                SqliteCommand selectCommandLabels = new SqliteCommand("SELECT * FROM " + dbLabelsStr, db);
                SqliteCommand selectCommandPackagesLabels = new SqliteCommand("SELECT * FROM " + dbPackagesLabelsStr, db);
                DataTable dtPackages = new DataTable();
                DataTable dtParsers = new DataTable();
                DataTable dtStates = new DataTable();
                DataTable dtLabels = new DataTable();
                DataTable dtPackagesLabels = new DataTable();

                using (var dataReader = selectCommandDelivers.ExecuteReader())
                {
                    dtPackages.Load(dataReader);
                }

                using (var dataReader = selectCommandParsers.ExecuteReader())
                {
                    dtParsers.Load(dataReader);
                }

                using (var dataReader = selectCommandStates.ExecuteReader())
                {
                    dtStates.Load(dataReader);
                }

                using (var dataReader = selectCommandLabels.ExecuteReader())
                {
                    dtLabels.Load(dataReader);
                }

                using (var dataReader = selectCommandPackagesLabels.ExecuteReader())
                {
                    dtPackagesLabels.Load(dataReader);
                }

                foreach (DataRow row in dtPackages.Rows)
                {
                    // Each assembled package is passed to the ClaseDeliverTracker constructor, and
                    // the new object is what the list holds.
                    ClaseDeliverTracker deliver = new ClaseDeliverTracker(ReadDeliverFromDataTables(row, dtParsers, dtStates, dtLabels, dtPackagesLabels));

                    if (deliver != null)
                    {
                        delivers.Add(deliver);
                    }
                }

                db.Close();
            }

            return delivers;
        }

        /// <summary>
        /// Read all labels
        /// </summary>
        /// <returns>labels</returns>
        private static List<ClaseLabel> ReadAllLabels()
        {
            // Reads labels by position, skipping label_id at 0, with NULL columns coming back as
            // empty strings.
            List<ClaseLabel> labels = new List<ClaseLabel>();

            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                SqliteCommand selectCommandLabels = new SqliteCommand("SELECT * FROM " + dbLabelsStr, db);

                SqliteDataReader query = selectCommandLabels.ExecuteReader();

                while (query.Read())
                {
                    ClaseLabel newLabel = new ClaseLabel(
                        /*ID*/ValueToString(query.GetValue(1)),
                        /*NAME*/ValueToString(query.GetValue(2)),
                        /*COLOR*/ValueToString(query.GetValue(3)),
                        /*DESCRIPTION*/ValueToString(query.GetValue(4))
                        );

                    if (newLabel != null)
                    {
                        labels.Add(newLabel);
                    }
                }

                db.Close();
            }

            return labels;
        }

        /// <summary>
        /// Read all BT logs
        /// </summary>
        /// <returns>BT logs</returns>
        private static List<ClaseBTLog> ReadAllBTLog()
        {
            // Returns every btLogDB row as (Date, Text) in the order SQLite yields them, since no
            // ORDER BY is given.
            List<ClaseBTLog> btLogs = new List<ClaseBTLog>();

            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                SqliteCommand selectCommand = new SqliteCommand("SELECT * FROM btLogDB", db);
                DataTable dt = new DataTable();

                using (var dataReader = selectCommand.ExecuteReader())
                {
                    dt.Load(dataReader);
                }

                foreach (DataRow row in dt.Rows)
                {
                    btLogs.Add(new ClaseBTLog(
                        ValueToString(row.ItemArray[1]),
                        ValueToString(row.ItemArray[2])
                        ));
                }

                db.Close();
            }

            return btLogs;
        }

        /// <summary>
        /// Read deliver from query table
        /// </summary>
        /// <returns>delivers</returns>
        private static ClaseDeliverTracker ReadDeliverFromDataTables(DataRow row, DataTable dtParsers, DataTable dtStates, DataTable dtLabels, DataTable dtPackagesLabels)
        {
            // Rebuilds one package from a packagesDB row and the preloaded tables. package_id at
            // column 0 links the parser and join rows, and a NULL there becomes 0 through
            // ValueToLong.
            long packageID = ValueToLong(row.ItemArray[0]);

            // Constructor arguments do not follow column order: datePropModified from column 9 is
            // passed fifth, ahead of manualDelivered and timeManualDelivered from columns 5 and 6.
            ClaseDeliverTracker deliver = new ClaseDeliverTracker(
                /*ID*/ValueToString(row.ItemArray[1]),
                /*NAME*/ValueToString(row.ItemArray[2]),
                /*isOPENED*/ValueToBool(row.ItemArray[3]),
                /*TIMESTART*/ValueToString(row.ItemArray[4]),
                /*DATEPROPMODIFIED*/ValueToString(row.ItemArray[9]),
                /*MANUALDELIVERED*/ValueToBool(row.ItemArray[5]),
                /*TIMEMANUALDELIVERED*/ValueToString(row.ItemArray[6]),
                /*LOST*/ValueToBool(row.ItemArray[7]),
                /*ARCHIVED*/ValueToBool(row.ItemArray[8]),
                /*WIN ID*/ValueToString(row.ItemArray[10]),
                /*ANDROID ID*/ValueToString(row.ItemArray[11]),
                /*DELETETILEWHENDELIVERED*/ValueToBool(row.ItemArray[12]),
                /*CHARACTERISTIC*/ValueToString(row.ItemArray[13]),
                /*CATEGORY*/ValueToString(row.ItemArray[14]),
                /*NOTE*/ValueToString(row.ItemArray[15])
                );

            // DataTable.Select picks this package's parser rows and sorts them by indexField,
            // restoring insertion order. The filter quotes the number, as in package_id='7', and
            // DataTable converts that literal to the column's type before comparing.
            foreach (DataRow parserRow in dtParsers.Select($"package_id='{packageID}'", "indexField ASC"))
            {
                // parser_id at column 0 links this parser to its state rows below.
                long parserID = ValueToLong(parserRow.ItemArray[0]);

                // Column 6 is nameProvFix; GetItem supplies the parser object to fill, and a null
                // result drops this row together with its states.
                ClaseDeliverParser parser = ClaseTrackersList.GetItem(ValueToString(parserRow.ItemArray[6]));

                if (parser != null)
				{
                    // Arguments follow parser columns 3 to 51 in order, except column 6, which was
                    // already used for the lookup above.
                    parser.InsertData(
							/*ID*/ValueToString(parserRow.ItemArray[3]),
							/*NAME*/ValueToString(parserRow.ItemArray[4]),
						    /*NAMEPROV*/ValueToString(parserRow.ItemArray[5]),
                            /*NUMSEGUIMIENTO*/ValueToString(parserRow.ItemArray[7]),
						    /*NUMSEGUIMIENTOEXTRA*/ValueToString(parserRow.ItemArray[8]),
						    /*SENDER*/ValueToString(parserRow.ItemArray[9]),
						    /*SENDERADDRESS*/ValueToString(parserRow.ItemArray[10]),
						    /*RECEIVER*/ValueToString(parserRow.ItemArray[11]),
                            /*RECEIVERADDRESS*/ValueToString(parserRow.ItemArray[12]),
						    /*needCodPostal*/ValueToBool(parserRow.ItemArray[13]),
						    /*needTimeStart*/ValueToBool(parserRow.ItemArray[14]),
						    /*needPhoneNumber*/ValueToBool(parserRow.ItemArray[15]),
						    /*needCountry*/ValueToBool(parserRow.ItemArray[16]),
						    /*needNameInitial*/ValueToBool(parserRow.ItemArray[17]),
						    /*needhouseNumber*/ValueToBool(parserRow.ItemArray[18]),
						    /*CODPOSTAL*/ValueToString(parserRow.ItemArray[19]),
						    /*PHONENUMBER*/ValueToString(parserRow.ItemArray[20]),
						    /*CODECOUNTRY*/ValueToString(parserRow.ItemArray[21]),
						    /*NAMEINITIAL*/ValueToString(parserRow.ItemArray[22]),
						    /*HOUSENUMBER*/ValueToString(parserRow.ItemArray[23]),
						    /*PATHIMAGE*/ValueToString(parserRow.ItemArray[24]),
						    /*PROVIDERCORLORBACKGROUND*/ValueToString(parserRow.ItemArray[25]),
						    /*PROVIDERCORLORFOREGROUND*/ValueToString(parserRow.ItemArray[26]),
						    /*DELIVERED*/ValueToBool(parserRow.ItemArray[27]),
						    /*ERROR*/ValueToInt(parserRow.ItemArray[28]),
						    /*ERRORSTRING*/ValueToString(parserRow.ItemArray[29]),
						    /*timeLastUpdate*/ValueToString(parserRow.ItemArray[30]),
						    /*TIMELASTUPDATEATTRIB*/ValueToString(parserRow.ItemArray[31]),
                            /*TIMESTART*/ValueToString(parserRow.ItemArray[32]),
                            /*TIMEESTIMATED*/ValueToString(parserRow.ItemArray[33]),
						    /*ISUPDATED*/ValueToBool(parserRow.ItemArray[34]),
						    /*ISOPENED*/ValueToBool(parserRow.ItemArray[35]),
						    /*AUXBOOL*/ValueToBool(parserRow.ItemArray[36]),
						    /*URLTONAVIGATE*/ValueToString(parserRow.ItemArray[37]),
						    /*HASCAPTCHA*/ValueToBool(parserRow.ItemArray[38]),
						    /*TEXTBOXCAPTCHAT*/ValueToString(parserRow.ItemArray[39]),
						    /*ONLYWEB*/ValueToBool(parserRow.ItemArray[40]),
						    /*EXTERNALTRACKING*/ValueToBool(parserRow.ItemArray[41]),
						    /*TEXTNUMSEGUIMIENTOMASK*/ValueToString(parserRow.ItemArray[42]),
						    /*HASNOCAUTOUPDATE*/ValueToBool(parserRow.ItemArray[43]),
						    /*CHACTERISTIC*/ValueToString(parserRow.ItemArray[44]),
						    /*SHOWINLIST*/ValueToBool(parserRow.ItemArray[45]),
						    /*COUNTUSED*/ValueToInt(parserRow.ItemArray[46]),
						    /*SELECTEDEXTERNALWEBSITE*/ValueToString(parserRow.ItemArray[47]),
						    /*USERSERVICE*/ValueToString(parserRow.ItemArray[48]),
						    /*CULTURESERVICE*/ValueToString(parserRow.ItemArray[49]),
							/*ORDERNUMBERSERVICE*/ValueToString(parserRow.ItemArray[50]),
							/*AUXSTRING*/ValueToString(parserRow.ItemArray[51])
							);                   

                        // States are filtered by this parser's parser_id and sorted by indexField,
                        // giving the order they were inserted in.
                        foreach (DataRow stateRow in dtStates.Select($"parser_id='{parserID}'", "indexField ASC"))
                        {
                            ClaseEstado newState = new ClaseEstado(
                                /*TIMESTAMP*/ValueToString(stateRow.ItemArray[3]),
                                /*STATUS*/ValueToString(stateRow.ItemArray[4]),
                                /*LOCATION*/ValueToString(stateRow.ItemArray[5]),
                                /*LOCATION2*/ValueToString(stateRow.ItemArray[6]),
                                /*BULTOS*/ValueToString(stateRow.ItemArray[7]),
                                /*OBSERVACIONES*/ValueToString(stateRow.ItemArray[8]),
                                /*PATHIMAGE*/ValueToString(stateRow.ItemArray[9]),
                                /*PROVIDERCORLORBACKGROUND*/ValueToString(stateRow.ItemArray[10]),
                                /*PROVIDERCORLORFOREGROUND*/ValueToString(stateRow.ItemArray[11]),
                                /*LOCATIONLAT*/ValueToDouble(stateRow.ItemArray[12]),
                                /*LOCATIONLONG*/ValueToDouble(stateRow.ItemArray[13]),
                                /*NAMEPROV*/ValueToString(stateRow.ItemArray[14]),
                                /*NUMSEGUIMIENTO*/ValueToString(stateRow.ItemArray[15])
                                );

                            parser.estados.Add(newState);
                        }

                        // Only resolved parsers are added, so a package whose every provider is
                        // unknown to ClaseTrackersList ends with an empty list, and
                        // ReadAllDelivers then deletes it.
                        deliver.DeliverTracker.Add(parser);
                    }
            }

            // Column 2 of each join row is label_id; each label row found is rebuilt from columns
            // 1 to 4, so a link whose label row no longer exists adds nothing.
            foreach (DataRow packageLabelRow in dtPackagesLabels.Select($"package_id='{packageID}'"))
            {
                long labelID = ValueToLong(packageLabelRow.ItemArray[2]);

                foreach (DataRow labelRow in dtLabels.Select($"label_id='{labelID}'"))
                {
                    ClaseLabel newLabel = new ClaseLabel(
                    /*ID*/ValueToString(labelRow.ItemArray[1]),
                    /*NAME*/ValueToString(labelRow.ItemArray[2]),
                    /*COLOR*/ValueToString(labelRow.ItemArray[3]),
                    /*DESCRIPTION*/ValueToString(labelRow.ItemArray[4])
                    );

                    deliver.labels.Add(newLabel);
                }
            }

            return deliver;
        }

        /// <summary>
        /// Read deliver from query table
        /// </summary>
        /// <returns>delivers</returns>
        private static ClaseDeliverTracker ReadDeliverFromQuery(SqliteConnection db, SqliteDataReader query)
        {
            // Reader-based twin of ReadDeliverFromDataTables: one parser query for the package,
            // one state query per resolved parser and one label query. Both share the same column
            // map, so any schema change must be made in both.
            long packageID = query.GetInt64(0);

            ClaseDeliverTracker deliver = new ClaseDeliverTracker(
                /*ID*/ValueToString(query.GetValue(1)),
                /*NAME*/ValueToString(query.GetValue(2)),
                /*isOPENED*/ValueToBool(query.GetValue(3)),
                /*TIMESTART*/ValueToString(query.GetValue(4)),
                /*DATEPROPMODIFIED*/ValueToString(query.GetValue(9)),
                /*MANUALDELIVERED*/ValueToBool(query.GetValue(5)),
                /*TIMEMANUALDELIVERED*/ValueToString(query.GetValue(6)),
                /*LOST*/ValueToBool(query.GetValue(7)),
                /*ARCHIVED*/ValueToBool(query.GetValue(8)),
                /*WIN ID*/ValueToString(query.GetValue(10)),
                /*ANDROID ID*/ValueToString(query.GetValue(11)),
                /*DELETETILEWHENDELIVERED*/ValueToBool(query.GetValue(12)),
                /*CHARACTERISTIC*/ValueToString(query.GetValue(13)),
                /*CATEGORY*/ValueToString(query.GetValue(14)),
                /*NOTE*/ValueToString(query.GetValue(15))
                );

            // ORDER BY indexField restores the order InsertParsersDB gave the parsers.
            SqliteCommand selectCommandParsers = new SqliteCommand("SELECT * FROM " + dbParsersStr + " WHERE package_id = @package_id ORDER BY indexField ASC", db);
            selectCommandParsers.Parameters.AddWithValue("@package_id", packageID);

            SqliteDataReader parsersQuery = selectCommandParsers.ExecuteReader();

            while (parsersQuery.Read())
            {
                long parserID = parsersQuery.GetInt64(0);

                // Same template lookup by nameProvFix as in the table-based reader; a provider
                // unknown to ClaseTrackersList skips the row and its states.
                ClaseDeliverParser parser = ClaseTrackersList.GetItem(ValueToString(parsersQuery.GetValue(6)));

                if (parser != null)
				{
					// error at 28 and countUsed at 46 are read here with GetInt32 directly, while
					// the table-based reader passes them through ValueToInt, which turns NULL into
					// 0.
					parser.InsertData(
                            /*ID*/ValueToString(parsersQuery.GetValue(3)),
							/*NAME*/ValueToString(parsersQuery.GetValue(4)),
							/*NAMEPROV*/ValueToString(parsersQuery.GetValue(5)),
							/*NUMSEGUIMIENTO*/ValueToString(parsersQuery.GetValue(7)),
							/*NUMSEGUIMIENTOEXTRA*/ValueToString(parsersQuery.GetValue(8)),
							/*SENDER*/ValueToString(parsersQuery.GetValue(9)),
							/*SENDERADDRESS*/ValueToString(parsersQuery.GetValue(10)),
							/*RECEIVER*/ValueToString(parsersQuery.GetValue(11)),
							/*RECEIVERADDRESS*/ValueToString(parsersQuery.GetValue(12)),
							/*needCodPostal*/ValueToBool(parsersQuery.GetValue(13)),
							/*needTimeStart*/ValueToBool(parsersQuery.GetValue(14)),
							/*needPhoneNumber*/ValueToBool(parsersQuery.GetValue(15)),
							/*needCountry*/ValueToBool(parsersQuery.GetValue(16)),
							/*needNameInitial*/ValueToBool(parsersQuery.GetValue(17)),
							/*needhouseNumber*/ValueToBool(parsersQuery.GetValue(18)),
							/*CODPOSTAL*/ValueToString(parsersQuery.GetValue(19)),
							/*PHONENUMBER*/ValueToString(parsersQuery.GetValue(20)),
							/*CODECOUNTRY*/ValueToString(parsersQuery.GetValue(21)),
							/*NAMEINITIAL*/ValueToString(parsersQuery.GetValue(22)),
							/*HOUSENUMBER*/ValueToString(parsersQuery.GetValue(23)),
							/*PATHIMAGE*/ValueToString(parsersQuery.GetValue(24)),
							/*PROVIDERCORLORBACKGROUND*/ValueToString(parsersQuery.GetValue(25)),
							/*PROVIDERCORLORFOREGROUND*/ValueToString(parsersQuery.GetValue(26)),
							/*DELIVERED*/ValueToBool(parsersQuery.GetValue(27)),
							/*ERROR*/parsersQuery.GetInt32(28),
							/*ERRORSTRING*/ValueToString(parsersQuery.GetValue(29)),
							/*timeLastUpdate*/ValueToString(parsersQuery.GetValue(30)),
							/*TIMELASTUPDATEATTRIB*/ValueToString(parsersQuery.GetValue(31)),
							/*TIMESTART*/ValueToString(parsersQuery.GetValue(32)),
							/*TIMEESTIMATED*/ValueToString(parsersQuery.GetValue(33)),
							/*ISUPDATED*/ValueToBool(parsersQuery.GetValue(34)),
							/*ISOPENED*/ValueToBool(parsersQuery.GetValue(35)),
							/*AUXBOOL*/ValueToBool(parsersQuery.GetValue(36)),
							/*URLTONAVIGATE*/ValueToString(parsersQuery.GetValue(37)),
							/*HASCAPTCHA*/ValueToBool(parsersQuery.GetValue(38)),
							/*TEXTBOXCAPTCHAT*/ValueToString(parsersQuery.GetValue(39)),
							/*ONLYWEB*/ValueToBool(parsersQuery.GetValue(40)),
							/*EXTERNALTRACKING*/ValueToBool(parsersQuery.GetValue(41)),
							/*TEXTNUMSEGUIMIENTOMASK*/ValueToString(parsersQuery.GetValue(42)),
							/*HASNOCAUTOUPDATE*/ValueToBool(parsersQuery.GetValue(43)),
							/*CHACTERISTIC*/ValueToString(parsersQuery.GetValue(44)),
							/*SHOWINLIST*/ValueToBool(parsersQuery.GetValue(45)),
							/*COUNTUSED*/parsersQuery.GetInt32(46),
							/*SELECTEDEXTERNALWEBSITE*/ValueToString(parsersQuery.GetValue(47)),
							/*USERSERVICE*/ValueToString(parsersQuery.GetValue(48)),
							/*CULTURESERVICE*/ValueToString(parsersQuery.GetValue(49)),
							/*ORDERNUMBERSERVICE*/ValueToString(parsersQuery.GetValue(50)),
							/*AUXSTRING*/ValueToString(parsersQuery.GetValue(51))
							);

					// One state query per resolved parser, ordered by indexField, run while the
					// parser reader is still open on the same connection.
					SqliteCommand selectCommandState = new SqliteCommand("SELECT * FROM " + dbStatesStr + " WHERE parser_id = @parser_id ORDER BY indexField ASC", db);
					selectCommandState.Parameters.AddWithValue("@parser_id", parserID);

					SqliteDataReader statesQuery = selectCommandState.ExecuteReader();

					while (statesQuery.Read())
					{
						ClaseEstado newState = new ClaseEstado(
							/*TIMESTAMP*/ValueToString(statesQuery.GetValue(3)),
							/*STATUS*/ValueToString(statesQuery.GetValue(4)),
							/*LOCATION*/ValueToString(statesQuery.GetValue(5)),
							/*LOCATION2*/ValueToString(statesQuery.GetValue(6)),
							/*BULTOS*/ValueToString(statesQuery.GetValue(7)),
							/*OBSERVACIONES*/ValueToString(statesQuery.GetValue(8)),
							/*PATHIMAGE*/ValueToString(statesQuery.GetValue(9)),
							/*PROVIDERCORLORBACKGROUND*/ValueToString(statesQuery.GetValue(10)),
							/*PROVIDERCORLORFOREGROUND*/ValueToString(statesQuery.GetValue(11)),
							/*LOCATIONLAT*/ValueToDouble(statesQuery.GetValue(12)),
							/*LOCATIONLONG*/ValueToDouble(statesQuery.GetValue(13)),
							/*NAMEPROV*/ValueToString(statesQuery.GetValue(14)),
							/*NUMSEGUIMIENTO*/ValueToString(statesQuery.GetValue(15))
							);

						parser.estados.Add(newState);
					}

					deliver.DeliverTracker.Add(parser);
				}
            }

            // The subquery on the join table picks the labels linked to this package; == is
            // SQLite's equality operator, the same as =.
            SqliteCommand selectCommandLabels = new SqliteCommand("SELECT * FROM " + dbLabelsStr + " WHERE label_id IN (SELECT label_id FROM packagesLabelsDB WHERE package_id == @package_id)", db);
            selectCommandLabels.Parameters.AddWithValue("@package_id", packageID);

            SqliteDataReader labelsQuery = selectCommandLabels.ExecuteReader();

            while (labelsQuery.Read())
            {
                ClaseLabel newLabel = new ClaseLabel(
                /*ID*/ValueToString(labelsQuery.GetValue(1)),
                /*NAME*/ValueToString(labelsQuery.GetValue(2)),
                /*COLOR*/ValueToString(labelsQuery.GetValue(3)),
                /*DESCRIPTION*/ValueToString(labelsQuery.GetValue(4))
                );

                deliver.labels.Add(newLabel);
            }

            return deliver;
        }

        /// <summary>
        /// Read delivers' details
        /// </summary>
        /// <returns></returns>
        private static ClaseDeliverDB ReadDeliverSettings(string prov)
        {
            // Starts with an empty object, so a provider with no row gives a blank ClaseDeliverDB
            // rather than null; null is returned only when opening or reading throws. If several
            // rows share the NameProvFix, the last one read is kept.
            ClaseDeliverDB deliverSetting = new ClaseDeliverDB();

            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                try
                {
                    db.Open();

                    SqliteCommand selectCommand = new SqliteCommand();

                    selectCommand = new SqliteCommand("SELECT * FROM " + dbDeliversSettingsAdvDB + " WHERE NameProvFix = @NameProvFix", db);
                    selectCommand.Parameters.AddWithValue("@NameProvFix", prov);

                    SqliteDataReader query = selectCommand.ExecuteReader();

                    while (query.Read())
                    {
                        // Flags are read with GetInt32 and turned into bool by ValueToBool, so any
                        // nonzero stored value reads as true.
                        deliverSetting = new ClaseDeliverDB()
                        {
                            Id = query.GetInt32(0),
                            NombreProv = ValueToString(query.GetValue(1)),
                            NombreProvFix = ValueToString(query.GetValue(2)),
                            PathImageSmall = ValueToString(query.GetValue(3)),
                            Visible = ValueToBool(query.GetInt32(4)),
                            OnlyWeb = ValueToBool(query.GetInt32(5)),
                            Captcha = ValueToBool(query.GetInt32(6)),
                            CountUsed = query.GetInt32(7),
                            New = ValueToBool(query.GetInt32(8)),
                            UpdTime = query.GetInt32(9)
                        };
                    }
                }
                catch
                {
                    deliverSetting = null;
                }
                finally
                {
                    db.Close();
                }
            }

            return deliverSetting;
        }

        /// <summary>
        /// With showOnlyWeb true every provider row is returned in NameProvFix order; with false
        /// only rows whose OnlyWeb is 0 are returned. Any exception gives null instead of a list,
        /// so callers must check for null.
        /// </summary>
        private static List<ClaseDeliverDB> ReadAllDeliversSettings(bool showOnlyWeb = true)
        {
            List<ClaseDeliverDB> deliversSettings = new List<ClaseDeliverDB>();

            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                try
                {
                    db.Open();

                    SqliteCommand selectCommand = new SqliteCommand();

                    // Only the false case adds a WHERE clause, binding Convert.ToInt32(false),
                    // which is 0.
                    if (showOnlyWeb == true)
                    {
                        selectCommand = new SqliteCommand("SELECT * FROM " + dbDeliversSettingsAdvDB + " ORDER BY NameProvFix", db);
                    }
                    else
                    {
                        selectCommand = new SqliteCommand("SELECT * FROM " + dbDeliversSettingsAdvDB + " WHERE OnlyWeb = @OnlyWeb ORDER BY NameProvFix", db);
                        selectCommand.Parameters.AddWithValue("@OnlyWeb", Convert.ToInt32(showOnlyWeb));
                    }

                    SqliteDataReader query = selectCommand.ExecuteReader();

                    while (query.Read())
                    {
                        deliversSettings.Add(new ClaseDeliverDB()
                        {
                            Id = query.GetInt32(0),
                            NombreProv = ValueToString(query.GetValue(1)),
                            NombreProvFix = ValueToString(query.GetValue(2)),
                            PathImageSmall = ValueToString(query.GetValue(3)),
                            Visible = ValueToBool(query.GetInt32(4)),
                            OnlyWeb = ValueToBool(query.GetInt32(5)),
                            Captcha = ValueToBool(query.GetInt32(6)),
                            CountUsed = query.GetInt32(7),
                            New = ValueToBool(query.GetInt32(8)),
                            UpdTime = query.GetInt32(9)
                        });
                    }
                }
                catch
                {
                    deliversSettings = null;
                }
                finally
                {
                    db.Close();
                }
            }

            return deliversSettings;
        }

        /// <summary>
        /// Returns all provider rows ordered by NameProvFix; unlike the overload with a flag,
        /// errors are not caught and reach the caller.
        /// </summary>
        private static List<ClaseDeliverDB> ReadAllDeliversSettings()
        {
            List<ClaseDeliverDB> deliversSettings = new List<ClaseDeliverDB>();

            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                SqliteCommand selectCommand = new SqliteCommand();
                selectCommand = new SqliteCommand("SELECT * FROM " + dbDeliversSettingsAdvDB + " ORDER BY NameProvFix", db);

                SqliteDataReader query = selectCommand.ExecuteReader();

                while (query.Read())
                {
                    ClaseDeliverDB newDeliverSetting = new ClaseDeliverDB()
                    {
                        Id = query.GetInt32(0),
                        NombreProv = ValueToString(query.GetValue(1)),
                        NombreProvFix = ValueToString(query.GetValue(2)),
                        PathImageSmall = ValueToString(query.GetValue(3)),
                        Visible = ValueToBool(query.GetInt32(4)),
                        OnlyWeb = ValueToBool(query.GetInt32(5)),
                        Captcha = ValueToBool(query.GetInt32(6)),
                        CountUsed = query.GetInt32(7),
                        New = ValueToBool(query.GetInt32(8)),
                        UpdTime = query.GetInt32(9)
                    };

                    deliversSettings.Add(newDeliverSetting);
                }

                db.Close();
            }

            return deliversSettings;
        }

        /// <summary>
        /// Finds the login row with this Culture and User. The result is null when its User is null
        /// or empty after the loop, or when the query throws. The default culture "" matches only
        /// rows stored with an empty Culture, and with several matches the last row read is kept.
        /// </summary>
        private static DeliversServicesDB ReadService(string user, string culture = "")
        {
            DeliversServicesDB service = new DeliversServicesDB();

            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                try
                {
                    db.Open();

                    SqliteCommand selectCommand = new SqliteCommand();

                    selectCommand = new SqliteCommand("SELECT * FROM deliversServicesDB WHERE Culture = @Culture AND User = @User", db);
                    selectCommand.Parameters.AddWithValue("@Culture", culture);
                    selectCommand.Parameters.AddWithValue("@User", user);

                    SqliteDataReader query = selectCommand.ExecuteReader();

                    while (query.Read())
                    {
                        // Column 1 (Service) goes to the constructor and the rest are read by
                        // position; Cookie at 19 is not read, and i18nprefs comes from 20.
                        service = new DeliversServicesDB(ValueToString(query.GetValue(1))) //new service with Service Login to assigned
                        {
                            Culture = ValueToString(query.GetValue(2)),
                            User = ValueToString(query.GetValue(3)),
                            UserName = ValueToString(query.GetValue(4)),
                            RefreshToken = ValueToString(query.GetValue(5)),
                            AccessToken = ValueToString(query.GetValue(6)),
                            LastAccess = ValueToString(query.GetValue(7)),
                            LastToken = ValueToString(query.GetValue(8)),
                            AtAcb = ValueToString(query.GetValue(9)),
                            CsmHit = ValueToString(query.GetValue(10)),
                            LcAcb = ValueToString(query.GetValue(11)),
                            SessAtAcb = ValueToString(query.GetValue(12)),
                            SessionId = ValueToString(query.GetValue(13)),
                            SessionIdTime = ValueToString(query.GetValue(14)),
                            SessionToken = ValueToString(query.GetValue(15)),
                            SstAcb = ValueToString(query.GetValue(16)),
                            UbidAcb = ValueToString(query.GetValue(17)),
                            XAcb = ValueToString(query.GetValue(18)),
                            i18nprefs = ValueToString(query.GetValue(20))
                        };
                    }

                    // A row stored with an empty User ends as null just like no row at all.
                    if (String.IsNullOrEmpty(service.User) == true)
                    {
                        service = null;
                    }
                }
                catch
                {
                    service = null;
                }
                finally
                {
                    db.Close();
                }
            }

            return service;
        }

        /// <summary>
        /// Same as the culture lookup but matched on the service name from ToString and the user,
        /// in any culture; if several cultures match, the last row read is returned.
        /// </summary>
        private static DeliversServicesDB ReadService(ServicesLogin servicesLogin, string user)
        {
            DeliversServicesDB service = new DeliversServicesDB();


            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                try
                {
                    db.Open();

                    SqliteCommand selectCommand = new SqliteCommand();

                    selectCommand = new SqliteCommand("SELECT * FROM deliversServicesDB WHERE Service = @Service AND User = @User", db);
                    selectCommand.Parameters.AddWithValue("@Service", servicesLogin.ToString());
                    selectCommand.Parameters.AddWithValue("@User", user);

                    SqliteDataReader query = selectCommand.ExecuteReader();

                    while (query.Read())
                    {
                        service = new DeliversServicesDB(ValueToString(query.GetValue(1))) //new service with Service Login to assigned
                        {
                            Culture = ValueToString(query.GetValue(2)),
                            User = ValueToString(query.GetValue(3)),
                            UserName = ValueToString(query.GetValue(4)),
                            RefreshToken = ValueToString(query.GetValue(5)),
                            AccessToken = ValueToString(query.GetValue(6)),
                            LastAccess = ValueToString(query.GetValue(7)),
                            LastToken = ValueToString(query.GetValue(8)),
                            AtAcb = ValueToString(query.GetValue(9)),
                            CsmHit = ValueToString(query.GetValue(10)),
                            LcAcb = ValueToString(query.GetValue(11)),
                            SessAtAcb = ValueToString(query.GetValue(12)),
                            SessionId = ValueToString(query.GetValue(13)),
                            SessionIdTime = ValueToString(query.GetValue(14)),
                            SessionToken = ValueToString(query.GetValue(15)),
                            SstAcb = ValueToString(query.GetValue(16)),
                            UbidAcb = ValueToString(query.GetValue(17)),
                            XAcb = ValueToString(query.GetValue(18)),
                            i18nprefs = ValueToString(query.GetValue(20))
                        };
                    }

                    if (String.IsNullOrEmpty(service.User) == true)
                    {
                        service = null;
                    }
                }
                catch
                {
                    service = null;
                }
                finally
                {
                    db.Close();
                }
            }

            return service;
        }

        /// <summary>
        /// Returns every login row in table order with the same positional mapping as ReadService;
        /// errors are not caught.
        /// </summary>
        private static List<DeliversServicesDB> ReadAllServices()
        {
            List<DeliversServicesDB> services = new List<DeliversServicesDB>();

            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                SqliteCommand selectCommand = new SqliteCommand();

                selectCommand = new SqliteCommand("SELECT * FROM deliversServicesDB", db);

                SqliteDataReader query = selectCommand.ExecuteReader();

                while (query.Read())
                {
                    DeliversServicesDB service = new DeliversServicesDB(ValueToString(query.GetValue(1))) //new service with Service Login to assigned
                    {
                        Culture = ValueToString(query.GetValue(2)),
                        User = ValueToString(query.GetValue(3)),
                        UserName = ValueToString(query.GetValue(4)),
                        RefreshToken = ValueToString(query.GetValue(5)),
                        AccessToken = ValueToString(query.GetValue(6)),
                        LastAccess = ValueToString(query.GetValue(7)),
                        LastToken = ValueToString(query.GetValue(8)),
                        AtAcb = ValueToString(query.GetValue(9)),
                        CsmHit = ValueToString(query.GetValue(10)),
                        LcAcb = ValueToString(query.GetValue(11)),
                        SessAtAcb = ValueToString(query.GetValue(12)),
                        SessionId = ValueToString(query.GetValue(13)),
                        SessionIdTime = ValueToString(query.GetValue(14)),
                        SessionToken = ValueToString(query.GetValue(15)),
                        SstAcb = ValueToString(query.GetValue(16)),
                        UbidAcb = ValueToString(query.GetValue(17)),
                        XAcb = ValueToString(query.GetValue(18)),
                        i18nprefs = ValueToString(query.GetValue(20))
                    };

                    services.Add(service);
                }

                db.Close();
            }

            return services;
        }

        /// <summary>
        /// Returns only rows whose Service text equals the enum value's name, using the same
        /// positional mapping.
        /// </summary>
        private static List<DeliversServicesDB> ReadAllServices(ServicesLogin serviceLogin)
        {
            List<DeliversServicesDB> services = new List<DeliversServicesDB>();

            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                SqliteCommand selectCommand = new SqliteCommand();

                selectCommand = new SqliteCommand("SELECT * FROM deliversServicesDB WHERE Service = @Service", db);
                selectCommand.Parameters.AddWithValue("@Service", serviceLogin.ToString());

                SqliteDataReader query = selectCommand.ExecuteReader();

                while (query.Read())
                {
                    DeliversServicesDB service = new DeliversServicesDB(ValueToString(query.GetValue(1))) //new service with Service Login to assigned
                    {
                        Culture = ValueToString(query.GetValue(2)),
                        User = ValueToString(query.GetValue(3)),
                        UserName = ValueToString(query.GetValue(4)),
                        RefreshToken = ValueToString(query.GetValue(5)),
                        AccessToken = ValueToString(query.GetValue(6)),
                        LastAccess = ValueToString(query.GetValue(7)),
                        LastToken = ValueToString(query.GetValue(8)),
                        AtAcb = ValueToString(query.GetValue(9)),
                        CsmHit = ValueToString(query.GetValue(10)),
                        LcAcb = ValueToString(query.GetValue(11)),
                        SessAtAcb = ValueToString(query.GetValue(12)),
                        SessionId = ValueToString(query.GetValue(13)),
                        SessionIdTime = ValueToString(query.GetValue(14)),
                        SessionToken = ValueToString(query.GetValue(15)),
                        SstAcb = ValueToString(query.GetValue(16)),
                        UbidAcb = ValueToString(query.GetValue(17)),
                        XAcb = ValueToString(query.GetValue(18)),
                        i18nprefs = ValueToString(query.GetValue(20))
                    };

                    services.Add(service);
                }

                db.Close();
            }

            return services;
        }

        /// <summary>
        /// Returns the first syncDB row as (Date, Sync), with Id dropped, or null when the table is
        /// empty.
        /// </summary>
        private static SyncDB ReadSync()
        {
            SyncDB sync = null;

            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                SqliteCommand selectCommand = new SqliteCommand("SELECT * FROM syncDB", db);

                SqliteDataReader query = selectCommand.ExecuteReader();

                if (query.Read()) //HasRows is empty even when there are records.
                {
                    sync = new SyncDB(ValueToString(query.GetValue(1)), ValueToString(query.GetValue(2)));
                }

                db.Close();
            }

            return sync;
        }

        /// <summary>
        /// Removes packages by text id: join rows first, then the package rows. These statements do
        /// not themselves delete parser or state rows, and every package sharing the id is removed.
        /// </summary>
        private static void DeleteDeliverDB(string id)
        {
            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                SqliteCommand deleteLinksCommand = new SqliteCommand
                {
                    Connection = db,
                    CommandText = "DELETE FROM " + dbPackagesLabelsStr + " WHERE package_id IN (SELECT package_id FROM " + dbPackagesStr + " WHERE id = @id)"
                };

                deleteLinksCommand.Parameters.AddWithValue("@id", id);
                deleteLinksCommand.ExecuteNonQuery();

                SqliteCommand deleteCommand = new SqliteCommand
                {
                    Connection = db,
                    CommandText = "DELETE FROM " + dbPackagesStr + " WHERE id = @id"
                };

                deleteCommand.Parameters.AddWithValue("@id", id);
                deleteCommand.ExecuteReader();

                db.Close();
            }
        }

        /// <summary>
        /// Clears the join table and then all packages. Any error is swallowed; UpdateAllDelivers
        /// counts rows afterwards and inserts only when the table is empty.
        /// </summary>
        private static void DeleteAllDeliversDB()
        {
            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                try
                {
                    db.Open();

                    SqliteCommand deleteLinksCommand = new SqliteCommand
                    {
                        Connection = db,
                        CommandText = "DELETE FROM " + dbPackagesLabelsStr
                    };

                    deleteLinksCommand.ExecuteNonQuery();

                    SqliteCommand deleteCommand = new SqliteCommand
                    {
                        Connection = db,
                        CommandText = "DELETE FROM " + dbPackagesStr
                    };

                    deleteCommand.ExecuteReader();
                }
                catch
                {
                    
                }
                finally
                {
                    db.Close();
                }
            }
        }


        /// <summary>
        /// Finds the first package with this text id and deletes its parser rows; state rows are
        /// not deleted by this statement. With no matching package nothing is deleted, and any
        /// error is swallowed.
        /// </summary>
        private static void DeleteAllParsersDB(string id)
        {
            int index = -1;

            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                try
                {
                    db.Open();

                    SqliteCommand selectCommand = new SqliteCommand("SELECT * FROM " + dbPackagesStr + " WHERE id = @id", db);
                    selectCommand.Parameters.AddWithValue("@id", id);

                    SqliteDataReader query = selectCommand.ExecuteReader();

                    if (query.Read())
                    {
                        // Column 0 is package_id, read here as a 32-bit int.
                        index = query.GetInt32(0);
                    }
                    if (index != -1)
                    {
                        SqliteCommand deleteCommand = new SqliteCommand
                        {
                            Connection = db,
                            CommandText = "DELETE FROM " + dbParsersStr + " WHERE package_id = @package_id"
                        };

                        deleteCommand.Parameters.AddWithValue("@package_id", index);

                        deleteCommand.ExecuteReader();
                    }
                }
                catch
                {
                    
                }
                finally
                {
                    db.Close();
                }
            }
        }

        /// <summary>
        /// Looks up the parser by its text id in parsersDB.id, not by parser_id, deletes that
        /// parser's states and returns its parser_id, or -1 when no parser matched. Only the first
        /// matching parser is affected.
        /// </summary>
        private static int DeleteStatesDB(string id)
        {
            int index = -1;

            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                SqliteCommand selectCommand = new SqliteCommand("SELECT * FROM " + dbParsersStr + " WHERE id = @id", db);
                selectCommand.Parameters.AddWithValue("@id", id);

                SqliteDataReader query = selectCommand.ExecuteReader();

                if (query.Read())
                {
                    index = query.GetInt32(0);
                }
                if (index != -1)
                {
                    SqliteCommand deleteCommand = new SqliteCommand
                    {
                        Connection = db,
                        CommandText = "DELETE FROM " + dbStatesStr + " WHERE parser_id = @parser_id"
                    };

                    deleteCommand.Parameters.AddWithValue("@parser_id", index);

                    deleteCommand.ExecuteReader();
                }

                db.Close();
            }

            // UpdateStates reinserts states under this value only when it is not -1.
            return index;
        }

        /// <summary>
        /// Empties syncDB; AddSync calls it before inserting so the table ends up with a single
        /// row.
        /// </summary>
        private static void DeleteSyncDB()
        {
            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                SqliteCommand deleteCommand = new SqliteCommand
                {
                    Connection = db,
                    CommandText = "DELETE FROM syncDB"
                };

                deleteCommand.ExecuteReader();

                db.Close();
            }
        }

        /// <summary>
        /// Empties btLogDB, after which GetAllBTLog returns an empty list.
        /// </summary>
        private static void DeleteBTLogDB()
        {
            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                SqliteCommand deleteCommand = new SqliteCommand
                {
                    Connection = db,
                    CommandText = "DELETE FROM btLogDB"
                };

                deleteCommand.ExecuteReader();

                db.Close();
            }
        }

        /// <summary>
        /// Deletes label rows by text id; join rows pointing at them are not removed by this
        /// statement, and readers find no label row for those links and add nothing.
        /// </summary>
        private static void DeleteLabelDB(string id)
        {
            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                SqliteCommand deleteCommand = new SqliteCommand("DELETE FROM " + dbLabelsStr + " WHERE id = @id", db);
                deleteCommand.Parameters.AddWithValue("@id", id);

                deleteCommand.ExecuteReader();

                db.Close();
            }
        }

        /// <summary>
        /// Empties provider settings; the next InitializeDB sees a count of 0 and reseeds the table
        /// from ListTrackersInit.
        /// </summary>
        public static void DeleteAllDeliversSettingsDB()
        {
            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                SqliteCommand deleteCommand = new SqliteCommand
                {
                    Connection = db,
                    CommandText = "DELETE FROM " + dbDeliversSettingsAdvDB
                };

                deleteCommand.ExecuteReader();

                db.Close();
            }
        }

        /// <summary>
        /// Deletes every provider row with this NameProvFix.
        /// </summary>
        public static void DeleteDeliversSettingsDB(string prov)
        {
            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                SqliteCommand deleteCommand = new SqliteCommand
                {
                    Connection = db,
                    CommandText = "DELETE FROM " + dbDeliversSettingsAdvDB + " WHERE NameProvFix = @Prov"
                };

                deleteCommand.Parameters.AddWithValue("@Prov", prov);

                deleteCommand.ExecuteReader();

                db.Close();
            }
        }

        /// <summary>
        /// Removes login rows with this exact User and Culture pair.
        /// </summary>
        private static void DeleteServiceDB(string user, string culture)
        {
            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                SqliteCommand deleteCommand = new SqliteCommand
                {
                    Connection = db,
                    CommandText = "DELETE FROM deliversServicesDB WHERE Culture = @Culture AND User = @User"
                };

                deleteCommand.Parameters.AddWithValue("@Culture", culture);
                deleteCommand.Parameters.AddWithValue("@User", user);
                deleteCommand.ExecuteReader();

                db.Close();
            }
        }

        /// <summary>
        /// Returns whether any provider row has this NameProvFix.
        /// </summary>
        private static bool ExistsDeliversSettings(string provFix)
        {
            bool exists = false;

            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();         

                SqliteCommand selectCommand = new SqliteCommand
                {
                    Connection = db,
                    CommandText = "SELECT EXISTS(SELECT 1 FROM " + dbDeliversSettingsAdvDB + " WHERE NameProvFix = @NameProvFix LIMIT 1)"
                };

                selectCommand.Parameters.AddWithValue("@NameProvFix", provFix);

                // SELECT EXISTS always yields one row holding 0 or 1, so the loop runs once and
                // GetBoolean turns it into false or true.
                SqliteDataReader query = selectCommand.ExecuteReader();

                while (query.Read())
                {
                    exists = query.GetBoolean(0);
                }

                db.Close();
            }

            return exists;
        }

        /// <summary>
        /// Clears the New flag on every provider, so only trackers flagged later in the same
        /// CheckNewDeliversSettings run stay marked as new.
        /// </summary>
        private static void UpdateDeliversSettingsNewPropertyFalse()
        {
            using (var db = new SqliteConnection("Filename=" + dbpath))
            {
                db.Open();

                SqliteCommand deleteCommand = new SqliteCommand
                {
                    Connection = db,
                    CommandText = "UPDATE " + dbDeliversSettingsAdvDB + " SET New = 0 WHERE New = 1"
                };

                deleteCommand.ExecuteReader();

                db.Close();
            }
        }


        /// <summary>
        /// Detect New Trackers to check early last date of app, respecting user settings.
        /// </summary>
        private static void CheckNewDeliversSettings()
        {
            // Parsed before anything else, so the 30-day test below uses the previous open date
            // even on a fresh database where lastDateOpenApp is reset. Dots become colons because
            // the stored text comes from a custom format whose ':' is the culture's time
            // separator, which is a dot in some cultures; the English culture then parses it.
            DateTime lastDateOpenApp = DateTime.Parse(App.settings.lastDateOpenApp.Replace(".", ":"), new CultureInfo("en"));

            //New database
            if (ClaseDB.Count(ClaseDB.dbDeliversSettingsAdvDB) == 0)
            {
                // An empty settings table, or a failing count, leads to the full initial tracker
                // list being inserted.
                ClaseDB.Insert(ClaseTrackersList.ListTrackersInit());

                App.settings.lastDateOpenApp = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");
            }

            UpdateDeliversSettingsNewPropertyFalse();

            //New Trackers
            if (DateTime.UtcNow < lastDateOpenApp.AddDays(30))
            {
                //Check all new trackers added in new app versions to add it to DB
                foreach (ClaseDeliverParser tracker in ClaseTrackersList.ListNewTrackers())
                {
                    // Within 30 days of the last open, for example last opened 10 days ago, each
                    // tracker from ListNewTrackers without a row is added with New = true and
                    // Visible from includeNewProvidersNewVersion.
                    if (ClaseDB.ExistsDeliversSettings(tracker.nombreProvFix) == false)
                    {
                        ClaseDB.Insert(new ClaseDeliverDB(tracker) { New = true, Visible = App.settings.includeNewProvidersNewVersion });
                    }
                    else
                    {
                        // A tracker that already has a row is only marked as new again after the
                        // reset above.
                        ClaseDB.UpdateDeliverSettings(tracker.nombreProvFix, true, null);
                    }
                }
            }
            else
            {
                // After 30 days or more, for example 40 days, ListNewTrackers is not consulted;
                // any tracker from the full initial list without a row is added and flagged new,
                // and existing rows stay unflagged.
                foreach (var tracker in ClaseTrackersList.ListTrackersInit())
                {
                    if (ClaseDB.ExistsDeliversSettings(tracker.NombreProvFix) == false)
                    {
                        tracker.New = true;
                        tracker.Visible = App.settings.includeNewProvidersNewVersion;
                        ClaseDB.Insert(tracker);
                    }
                }
            }

            //Update last date of app (if it's last or new update)
            App.settings.lastDateOpenApp = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// Returns the raw bytes of a BLOB value and null for NULL; any value that is not a byte
        /// array also gives null, since as does not throw.
        /// </summary>
        private static byte[] ValueToByte(Object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return null;
            }

            return value as byte[];
        }

        /// <summary>
        /// NULL becomes 0; other values go through Convert.ToInt32, so a SQLite INTEGER arriving as
        /// long converts, and a value outside the int range throws OverflowException.
        /// </summary>
        private static int ValueToInt(Object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return 0;
            }

            return Convert.ToInt32(value);
        }

        /// <summary>
        /// Used for package_id, parser_id and label_id, which SQLite returns as 64-bit integers;
        /// NULL becomes 0.
        /// </summary>
        private static long ValueToLong(Object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return 0;
            }

            return Convert.ToInt64(value);
        }

        /// <summary>
        /// Used for the REAL latitude and longitude columns; NULL becomes 0.
        /// </summary>
        private static double ValueToDouble(Object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return 0;
            }

            return Convert.ToDouble(value);
        }

        /// <summary>
        /// Convert.ToBoolean maps numbers by zero or nonzero, so 0 is false and 1 or any other
        /// nonzero value is true; NULL is false.
        /// </summary>
        private static bool ValueToBool(Object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return false;
            }

            return Convert.ToBoolean(value);
        }

        /// <summary>
        /// DBNull becomes an empty string, matching the inserts that store empty strings as NULL;
        /// any other value uses its ToString.
        /// </summary>
        private static string ValueToString(Object value)
        {
            if (value == DBNull.Value)
            {
                return string.Empty;
            }

            return value.ToString();
        }

        /// <summary>
        /// Inserts one package with its label links, parsers and states, outside a transaction.
        /// </summary>
        public static void AddDeliver(ClaseDeliverTracker deliver)
        {
            Insert(deliver);
        }

        /// <summary>
        /// Inserts all packages in one transaction, committed together.
        /// </summary>
        public static void AddDelivers(List<ClaseDeliverTracker> delivers)
        {
            Insert(delivers);
        }

        /// <summary>
        /// Appends parsers to the package with this text id; nothing happens if no package has it.
        /// </summary>
        public static void AddParsers(string id, List<ClaseDeliverParser> parsers)
        {
            InsertParserTrackerIDDB(id, parsers);
        }

        /// <summary>
        /// Keeps syncDB at one row: existing rows are deleted before the new one is added with the
        /// current UTC time.
        /// </summary>
        public static void AddSync(string data)
        {
            if (Count("syncDB") != 0)
            {
                DeleteSyncDB();
            }

            Insert(DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss"), data);
        }

        /// <summary>
        /// Writes the message to the Android debug log under TAG; btLogDB is not changed, so
        /// GetAllBTLog does not return it.
        /// </summary>
        public static void AddBTLog(string TAG, string data)
        {
            Android.Util.Log.Debug(TAG, data);
        }

        public static void DeleteDeliver(string id)
        {
            DeleteDeliverDB(id);
        }

        /// <summary>
        /// Deletes by each package's text id, opening a connection per package.
        /// </summary>
        public static void DeleteDelivers(List<ClaseDeliverTracker> delivers)
        {
            foreach (var deliver in delivers)
            {
                DeleteDeliverDB(deliver.id);
            }
        }

        public static void DeleteAllParsers(string id)
        {
            DeleteAllParsersDB(id);
        }

        public static void DeleteAllBTLog()
        {
            DeleteBTLogDB();
        }

        public static ClaseDeliverTracker GetDeliver(string id)
        {
            return ReadDeliver(id);
        }

        /// <summary>
        /// Reading also deletes stored packages that come back with no parsers, so this call can
        /// change the database.
        /// </summary>
        public static List<ClaseDeliverTracker> GetAllDelivers()
        {
            return ReadAllDelivers();
        }

        public static List<ClaseBTLog> GetAllBTLog()
        {
            return ReadAllBTLog();
        }

        /// <summary>
        /// Replaces the stored package by deleting by id and inserting the object again; the row
        /// gets a new package_id and its parsers and states are written afresh. The two steps are
        /// separate calls, so if the insert throws the package stays deleted.
        /// </summary>
        public static void UpdateDeliver(ClaseDeliverTracker deliver)
        {
            DeleteDeliver(deliver.id);
            Insert(deliver);
        }

        /// <summary>
        /// Same replacement, but the old object's id chooses what is deleted, so it also covers a
        /// change of id.
        /// </summary>
        public static void UpdateDeliver(ClaseDeliverTracker oldDeliver, ClaseDeliverTracker newDeliver)
        {
            DeleteDeliver(oldDeliver.id);
            Insert(newDeliver);
        }

        /// <summary>
        /// Replaces every package. DeleteAllDeliversDB swallows its errors, so the count check
        /// decides: when rows remain, the new list is not written and the old data stays.
        /// </summary>
        public static void UpdateAllDelivers(List<ClaseDeliverTracker> delivers)
        {
            DeleteAllDeliversDB();

            //UPDATE
            if (Count(dbPackagesStr) == 0)
            {
                // Insert(List) commits the package rows together in one transaction.
                Insert(delivers);
            }
        }

        /// <summary>
        /// Replaces the states of the parser with this text id; when no parser matches, nothing is
        /// inserted.
        /// </summary>
        public static void UpdateStates(string id, List<ClaseEstado> states)
        {
            int index = DeleteStatesDB(id);

            if (index != -1)
            {
                Insert(index, states);
            }
        }

        /// <summary>
        /// Single-column update routed by table type; Update decides which value types are kept and
        /// which become NULL.
        /// </summary>
        public static void UpdateProperty(TableType objectType, string id, string propertyName, object value)
        {
            if (objectType == TableType.ClaseDeliverTracker)
            {
                Update(dbPackagesStr, id, propertyName, value);
            }
            else if (objectType == TableType.ClaseDeliverParser)
            {
                Update(dbParsersStr, id, propertyName, value);
            }
            else if (objectType == TableType.ClaseLabel)
            {
                Update(dbLabelsStr, id, propertyName, value);
            }
        }

        /// <summary>
        /// Leer el primer registro de la base de datos de antigua, con id = 1
        /// </summary>
        /// <returns>DeliversDB</returns>
        public static DeliversDB ReadFirstDeliver()
        {
            // Returns the first row SQLite yields from deliversDB, with no filter on id, or null
            // when the table is empty or the read throws, for example when the table does not
            // exist.
            DeliversDB deliversDB = null;

            try
            {

                using (var db = new SqliteConnection("Filename=" + dbpath))
                {
                    db.Open();


                    SqliteCommand selectCommand = new SqliteCommand("SELECT * FROM deliversDB", db);

                    SqliteDataReader query = selectCommand.ExecuteReader();

                    while (query.Read())
                    {
                        deliversDB = new DeliversDB(query.GetInt32(0), ValueToString(query.GetValue(1)), ValueToString(query.GetValue(2)));
                        // break keeps only the first row.
                        break;
                    }

                    db.Close();
                }
            }
            catch
            {
                return deliversDB;
            }

            return deliversDB;
        }

        /// <summary>
        /// Packages with at least one undelivered parser that are not manually delivered, archived
        /// or lost.
        /// </summary>
        public static List<ClaseDeliverTracker> GetAllDeliversBT()
        {
            return ReadAllDeliversBTDB();
        }

        public static SyncDB GetSync()
        {
            return ReadSync();
        }

        /// <summary>
        /// Adds a login row, always with an empty Cookie.
        /// </summary>
        public static void Add(DeliversServicesDB deliversService)
        {
            Insert(deliversService);
        }

        /// <summary>
        /// Looks up by user with culture "", so only rows stored with an empty Culture match.
        /// </summary>
        public static DeliversServicesDB GetService(string user)
        {
            DeliversServicesDB deliverService = ReadService(user);

            return deliverService;
        }

        /// <summary>
        /// Matches service and user in any culture.
        /// </summary>
        public static DeliversServicesDB GetService(ServicesLogin servicesLogin, string user)
        {
            DeliversServicesDB deliverService = ReadService(servicesLogin, user);

            return deliverService;
        }

        /// <summary>
        /// Parameters arrive as (culture, user) and are passed on in ReadService's (user, culture)
        /// order.
        /// </summary>
        public static DeliversServicesDB GetService(string culture, string user)
        {
            DeliversServicesDB deliverService = ReadService(user, culture);

            return deliverService;
        }

        public static List<DeliversServicesDB> GetAllServices()
        {
            return ReadAllServices();
        }

        public static List<DeliversServicesDB> GetAllServices(ServicesLogin serviceLogin)
        {
            return ReadAllServices(serviceLogin);
        }

        /// <summary>
        /// Also true when the count query fails, because Count returns 0 on error.
        /// </summary>
        public static bool IsEmptyServices()
        {
            return Count(dbDeliversServicesDB) == 0;
        }

        public static void DeleteService(string user, string culture)
        {
            DeleteServiceDB(user, culture);
        }

        /// <summary>
        /// Gives a blank object for an unknown provider and null only on a read error.
        /// </summary>
        public static ClaseDeliverDB GetDeliverSettings(string prov)
        {
            ClaseDeliverDB settings = ReadDeliverSettings(prov);

            return settings;
        }

        /// <summary>
        /// true returns every provider; false returns only those with OnlyWeb = 0; null on error.
        /// </summary>
        public static List<ClaseDeliverDB> GetAllDeliversSettings(bool isOnlyWeb)
        {
            return ReadAllDeliversSettings(isOnlyWeb);
        }

        /// <summary>
        /// All providers ordered by NameProvFix; errors reach the caller.
        /// </summary>
        public static List<ClaseDeliverDB> GetAllDeliversSettings()
        {
            return ReadAllDeliversSettings();
        }

        /// <summary>
        /// A null label is ignored rather than inserted.
        /// </summary>
        public static void AddLabel(ClaseLabel label)
        {
            if (label != null)
            {
                Insert(label);
            }
        }

        /// <summary>
        /// A null list is ignored; otherwise all labels are inserted in one transaction.
        /// </summary>
        public static void AddLabels(List<ClaseLabel> labels)
        {
            if (labels != null)
            {
                Insert(labels);
            }
        }

        public static List<ClaseLabel> GetAllLabels()
        {
            return ReadAllLabels();
        }

        /// <summary>
        /// Removes labels by text id; join rows for them stay in place.
        /// </summary>
        public static void DeleteLabel(string id)
        {
            DeleteLabelDB(id);
        }
	}
}
