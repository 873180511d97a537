/*
 * Builds and inspects the SQLite settings database. InitDataBase works out a versioned file path
 * under the user's application data folder and asks CheckMigration whether the existing file can
 * stay. If it cannot, any old file is copied into a backup folder and replaced by a new file whose
 * tables come from CreateTables. CreateExportDB builds a smaller file holding only the tables that
 * the settings type T needs. Every CREATE TABLE statement is built by reflection in CreateTable
 * from the attributes on a settings class's properties, and each table-building routine runs all
 * of its statements in one transaction.
 */
using System;
using System.IO;
using Aura2.Aura.Models.Enums;
using Aura2.LM.Enums;
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.DataBase;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.Profile;
using Aura2.SettingsDB.Settings.ProjectSettings;
using Aura2.SettingsDB.ValueGeneric;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Aura2.SettingsDB.DataBase
{
	/// <summary>
	/// Class that do the database initializing create table
	/// </summary>
	[ExcludeFromCodeCoverage]
	public static class InitialDataBase
	{
		/// <summary>
		/// Check exist table in data base
		/// </summary>
		public static bool CheckExistTable(string tableName, string connectionString)
		{
			try
			{
				bool exist = false;
				using var connection = new SQLiteConnection(connectionString);
				connection.Open();
				using var command = connection.CreateCommand();
				// Doubling any embedded double quote keeps the whole name inside the quoted
				// identifier.
				command.CommandText = $"PRAGMA table_info(\"{tableName?.Replace("\"", "\"\"")}\")";
				using SQLiteDataReader reader = command.ExecuteReader();
				// PRAGMA table_info returns one row per column, so any row means the table exists.
				if (reader.Read())
					exist = true;
				reader.Close();
				connection.Close();
				return exist;
			}
			catch (Exception)
			{
				// Any failure, including a bad connection string or an unopenable file, is
				// reported the same way as a missing table.
				return false;
			}
		}

		/// <summary> Check if migration is needed. </summary> 
		/// 
		/// <param name="path">Path and name of database file.</param>
		/// 
		/// <returns><c>true</c> if update was needed; otherwise <c>false</c>.</returns>
		public static bool CheckMigration(string path, int versionAura = 0)
		{
			// A missing file means no migration check is possible, and false lets InitDataBase go
			// on to create a new database.
			if (!File.Exists(path))
				return false;

			using var connection = new SQLiteConnection($"Data source={path}");
			connection.Open();
			using var command = connection.CreateCommand();
			// GetVersion opens its own second connection to the same file; its -1 result for an
			// unreadable version is passed on unchanged.
			int dataBaseVersion = GetVersion(path);
			var result = MigrationHelper.CanMigration(command, dataBaseVersion, versionAura);
			connection.Close();
			return result;
		}

		/// <summary> Database version. </summary>
		/// 
		/// <param name="path">Path and name of database file.</param>
		/// 
		/// <returns>Database version. If unable to get version, returns <c>-1</c>.</returns>
		public static int GetVersion(string path)
		{
			try
			{
				int dataBaseVersion = -1;

				string connectionString = $"Data source={path}";
				if (!File.Exists(path))
				{
					return -1;
				}

				using var connection = new SQLiteConnection(connectionString);
				connection.Open();
				using SQLiteCommand command = connection.CreateCommand();
				// Expects a table named VERSION with a VERSION column, and only the first row is
				// read.
				command.CommandText = "SELECT VERSION FROM VERSION";
				SQLiteDataReader reader = command.ExecuteReader();
				// If the table has no rows, the indexer on the next line throws, and the catch
				// turns that into -1.
				reader.Read();
				// A stored value that is not an integer makes int.Parse throw, which also yields
				// -1.
				dataBaseVersion = int.Parse(reader["VERSION"].ToString());
				reader.Close();
				connection.Close();
				return dataBaseVersion;
			}
			catch (Exception)
			{
				return -1;
			}
		}

		/// <summary>
		/// Init Database
		/// </summary>
		public static void InitDataBase()
		{
			// The database version is part of the path, so each settings version gets its own
			// folder and file.
			string pathDataBase =
											Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), App.APP_NAME, SettingsDataBase.VERSION, AppSettings.FileName);
			string pathDataBaseFolder =
				Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), App.APP_NAME, SettingsDataBase.VERSION, AppSettings.FolderName);

			// When the migration check returns true, the existing file is kept as it is and
			// nothing below runs.
			if (CheckMigration(pathDataBase))
				return;

			if (!Directory.Exists(pathDataBaseFolder))
				Directory.CreateDirectory(pathDataBaseFolder);

			// The old file is copied before CreateFile below replaces it with an empty file, so
			// its data survives in the backup folder.
			if (File.Exists(pathDataBase))
			{
				string backupPath = CreateBackupPath(pathDataBaseFolder, pathDataBase);
				File.Copy(pathDataBase, backupPath);
			}

			SQLiteConnection.CreateFile(pathDataBase);
			// Only the tables are built here; the new file is ready once CreateTables commits.
			CreateDataBase($"Data source={pathDataBase}");
		}

		private static string CreateBackupPath(string pathDataBaseFolder, string pathDataBase)
		{
			// "hh" is the 12-hour clock with no AM/PM marker, so 09:05 and 21:05 both give 0905.
			// The Guid in the file name keeps File.Copy from hitting an existing backup.
			var date = DateTime.Now.ToString("ddMMyyyy-hhmm");
			// The backup name is prefix, timestamp, old version and a Guid, followed by the
			// extension. The version part is -1 when the old file's version cannot be read.
			var fileName = $"{AppSettings.BackupPrefix}{date}_{GetVersion(pathDataBase)}_{Guid.NewGuid()}{AppSettings.FileExtension}";
			return Path.Combine(pathDataBaseFolder, fileName);
		}

		private static void CreateDataBase(string connectionString)
		{
			using var connection = new SQLiteConnection(connectionString);
			connection.Open();
			using var command = connection.CreateCommand();
			CreateTables(command);
			connection.Close();
		}

		/// <summary>
		/// Create export database
		/// </summary>
		public static void CreateExportDB<T>(string path) where T : IBaseSettings
		{
			// An existing export file is deleted, so each export starts from an empty database.
			if (File.Exists(path))
			{
				File.Delete(path);
			}
			SQLiteConnection.CreateFile(path);
			string connectionString = $"Data source={path}";
			using var connection = new SQLiteConnection(connectionString);
			connection.Open();
			using var command = connection.CreateCommand();
			CreateExportTables(command, typeof(T));
			connection.Close();
		}

		/// <summary>
		/// Create export tables
		/// </summary>
		public static void CreateExportTables(SQLiteCommand command, Type type)
		{
			// The transaction lets a failure at any statement undo every table created before it.
			var transaction = command.Connection.BeginTransaction();
			command.Transaction = transaction;
			try
			{
				if (type == typeof(PrinterSettings) || type == typeof(SessionSettings))
				{
					command.CommandText = CreateTable(typeof(PrinterSettings));
					command.ExecuteNonQuery();
					command.CommandText = CreateTable(typeof(ExtruderPSettings));
					command.ExecuteNonQuery();
					command.CommandText = CreateTable(typeof(ExtruderCSettings));
					command.ExecuteNonQuery();
					command.CommandText = CreateTable(typeof(SlotSettings));
					command.ExecuteNonQuery();
					// For SessionSettings, the SlotExtruderMaterialSetting table is created in the
					// last block instead. The statement has no IF NOT EXISTS, so creating it twice
					// would fail.
					if (type != typeof(SessionSettings))
					{
						command.CommandText = CreateTable(typeof(SlotExtruderMaterialSetting));
						command.ExecuteNonQuery();
					}
				}
				// A ProfileSettings export also carries the composite and plastic tables.
				if (type == typeof(CompositeSettings) || type == typeof(SessionSettings) || type == typeof(ProfileSettings))
				{
					command.CommandText = CreateTable(typeof(CompositeSettings));
					command.ExecuteNonQuery();
				}
				if (type == typeof(PlasticSettings) || type == typeof(SessionSettings) || type == typeof(ProfileSettings))
				{
					command.CommandText = CreateTable(typeof(PlasticSettings));
					command.ExecuteNonQuery();
				}
				if (type == typeof(ProfileSettings) || type == typeof(SessionSettings))
				{
					command.CommandText = CreateTable(typeof(ProfileSettings));
					command.ExecuteNonQuery();
					command.CommandText = CreateTable(typeof(PMSettings));
					command.ExecuteNonQuery();
				}
				// A session export gets the union of the tables above, plus the layup, mask and
				// project-info tables.
				if (type == typeof(SessionSettings))
				{
					command.CommandText = CreateTable(typeof(SlotExtruderMaterialSetting));
					command.ExecuteNonQuery();
					command.CommandText = CreateTable(typeof(SessionSettings));
					command.ExecuteNonQuery();
					command.CommandText = CreateTable(typeof(EntityWithLayupData));
					command.ExecuteNonQuery();
					command.CommandText = CreateTable(typeof(LayupRule));
					command.ExecuteNonQuery();
					command.CommandText = CreateTable(typeof(MaskRule));
					command.ExecuteNonQuery();
					command.CommandText = CreateTable(typeof(ProjectInfo));
					command.ExecuteNonQuery();

				}
				// Indexes are created inside the same transaction, so they are rolled back
				// together with the tables.
				HandleMigration.CreateIndex(command);
				transaction.Commit();
			}
			catch (Exception ex)
			{
				// After the rollback, the message and stack trace are copied into a new plain
				// Exception. The original exception is not attached as an inner exception.
				transaction.Rollback();
				StringBuilder sb = new StringBuilder();
				sb.Append("Error to create table: ");
				sb.AppendLine(ex.Message);
				sb.AppendLine(ex.StackTrace);
				throw new Exception(sb.ToString());
			}
		}

		/// <summary>
		/// Set current version
		/// </summary>
		public static void SetVersion(SQLiteCommand command)
		{
			// VERSION must hold digits, or int.Parse throws. The statement updates every row and
			// assumes the VERSION table already exists.
			command.CommandText = $"UPDATE VERSION SET VERSION = {int.Parse(SettingsDataBase.VERSION)}";
			command.ExecuteNonQuery();
		}

		/// <summary>
		/// Creates the tables with all the needed data
		/// </summary>
		public static void CreateTables(SQLiteCommand command)
		{
			// Builds the full application database in a fixed order, including RecentProject but
			// none of the layup, mask or project-info tables.
			var transaction = command.Connection.BeginTransaction();
			command.Transaction = transaction;
			try
			{
				command.CommandText = CreateTable(typeof(PrinterSettings));
				command.ExecuteNonQuery();

				command.CommandText = CreateTable(typeof(ExtruderPSettings));
				command.ExecuteNonQuery();

				command.CommandText = CreateTable(typeof(ExtruderCSettings));
				command.ExecuteNonQuery();

				command.CommandText = CreateTable(typeof(SlotSettings));
				command.ExecuteNonQuery();

				command.CommandText = CreateTable(typeof(ProfileSettings));
				command.ExecuteNonQuery();

				command.CommandText = CreateTable(typeof(CompositeSettings));
				command.ExecuteNonQuery();

				command.CommandText = CreateTable(typeof(PlasticSettings));
				command.ExecuteNonQuery();

				command.CommandText = CreateTable(typeof(SlotExtruderMaterialSetting));
				command.ExecuteNonQuery();

				command.CommandText = CreateTable(typeof(PMSettings));
				command.ExecuteNonQuery();

				command.CommandText = CreateTable(typeof(SessionSettings));
				command.ExecuteNonQuery();

				command.CommandText = CreateTable(typeof(RecentProject));
				command.ExecuteNonQuery();

				HandleMigration.CreateIndex(command);

				transaction.Commit();
			}
			catch (Exception)
			{
				// The failing SQL statement is read before the rollback so the thrown message
				// names it; the original exception itself is dropped.
				var command1 = command.CommandText.ToString();
				transaction.Rollback();
				throw new Exception("Error to create table: " + command1 + "     ");
			}
		}

		/// <summary>
		/// Create table
		/// </summary>
		public static string CreateTable(Type type, bool tempTable = false)
		{
			// Holds the data name of the property being processed, so an error message can name
			// the column that failed.
			string columnName = "";

			try
			{
				// All public properties are read, but only those carrying DataNameAttribute become
				// columns.
				var properties = type.GetProperties().ToList();
				// tempTable appends "_TEMP" to the table name, so a table named SLOT becomes
				// SLOT_TEMP.
				var name = $"{type.GetCustomAttribute<TableNameAttribute>()?.TableName}{(tempTable ? "_TEMP" : "")}";
				string typeTable = $"CREATE TABLE {name} (";
				string foreign = "";
				foreach (var property in properties)
				{
					var dataName = property.GetCustomAttribute<DataNameAttribute>()?.DataName;
					columnName = dataName;
					var overName = property.GetCustomAttribute<DataNameOverAttribute>()?.DataName;
					var propertyType = property.PropertyType;

					if (dataName != null)
					{
						var key = property.GetCustomAttribute<KeyAttribute>();
						var foreignKeyAttribute = property.GetCustomAttribute<ForeignKeyAttribute>();
						string foreignKeyName = foreignKeyAttribute?.Name;

						// Each column fragment ends with ", ", so the pieces can be joined without
						// checking position.
						string rowQuery = GetRowQuery(dataName, overName, propertyType, key);
						typeTable += rowQuery;

						if (foreignKeyName != null)
							foreign += GetForeignKeyQuery(dataName, foreignKeyName);


					}
				}
				foreign = foreign.Trim(' ', ',');
				typeTable += foreign;
				typeTable = typeTable.Trim(' ', ',');
				// SQLite requires a PRIMARY KEY on WITHOUT ROWID tables, so every class passed in
				// needs a property with KeyAttribute.
				typeTable += ") WITHOUT ROWID";
				var commandTable = typeTable;
				return commandTable;
			}
			catch (Exception e)
			{
				// Any error, including an unmapped property type from GetTypeForQuery, is rethrown
				// with the last column name in the message.
				StringBuilder sb = new StringBuilder();
				sb.Append($"Error to create query {columnName}");
				sb.AppendLine(e.Message);
				sb.AppendLine(e.StackTrace);
				throw new Exception(sb.ToString());
			}
		}

		/// <summary>
		/// Create row of table
		/// </summary>
		public static string GetRowQuery(string name, string overName, Type propertyType, KeyAttribute key)
		{
			string result = "";
			if (key != null)
			{
				// The key column gets no explicit NOT NULL, since SQLite enforces it for primary
				// keys of WITHOUT ROWID tables.
				result += $"{name} {GetTypeForQuery(propertyType)} PRIMARY KEY, ";
			}
			else
			{
				// Only Nullable<T> value types allow NULL. A string property becomes TEXT NOT
				// NULL, while Guid? becomes plain TEXT.
				var nullable = Nullable.GetUnderlyingType(propertyType) != null;
				result += $"{name} {GetTypeForQuery(propertyType)} {(nullable ? "" : "NOT NULL")}, ";
			}
			if (overName != null)
			{
				// The override name adds a second column of the same SQL type, which is always
				// nullable and never a key.
				result += $"{overName} {GetTypeForQuery(propertyType)}, ";
			}
			return result;
		}

		/// <summary>
		/// Maps a property's CLR type to a SQLite column type by exact match, so int? or an
		/// unlisted ValueSimple&lt;T&gt; falls through to the exception.
		/// </summary>
		public static string GetTypeForQuery(Type propertyType)
		{
			if (propertyType == typeof(ValueMaxMin<int>) ||
					propertyType == typeof(ValueSimple<KinematicsType>) ||
					propertyType == typeof(ValueSimple<FiberPrintOrder>) ||
					propertyType == typeof(ValueSimple<AnisogridRibPlacement>) ||
					propertyType == typeof(ValueSimple<FiberInfillType>) ||
					propertyType == typeof(ValueSimple<SlotType>) ||
					propertyType == typeof(ValueSimple<MaskType>) ||
					propertyType == typeof(ValueSimple<PostprocessorType>) ||
					propertyType == typeof(ValueSimple<InfillType>) ||
					propertyType == typeof(ValueSimple<SupportInfillType>) ||
					propertyType == typeof(ValueSimple<SupportType>) ||
					propertyType == typeof(ValueSimple<NormalSupportStyle>) ||
					propertyType == typeof(ValueSimple<TreeInterfaceSupportInfillType>) ||
					propertyType == typeof(ValueSimple<TreeSupportGenerationMode>) ||
					propertyType == typeof(ValueSimple<ClassicSupportGenerationMode>) ||
					propertyType == typeof(ValueSimple<TreeSupportBodyInfillType>) ||
					propertyType == typeof(ValueSimple<TreeSupportHybridNormalInfillType>) ||
					propertyType == typeof(ValueSimple<TreeSupportStyle>) ||
					propertyType == typeof(EditionPackage) ||
					propertyType == typeof(RepeatQuestion) ||
					propertyType == typeof(int))
				return "INTEGER";
			// Guid, DateTime and colour values are stored as TEXT.
			if (propertyType == typeof(Guid) ||
					propertyType == typeof(Guid?) ||
					propertyType == typeof(ValueSimple<string>) ||
					propertyType == typeof(ValueSimple<System.Drawing.Color>) ||
					propertyType == typeof(DateTime) ||
					propertyType == typeof(string))
				return "TEXT";
			if (propertyType == typeof(ValueMaxMin<double>) ||
					propertyType == typeof(double))
				return "FLOAT";
			// Any type not matched above throws a plain Exception with no message; CreateTable
			// adds the column name to it.
			if (propertyType == typeof(ValueSimple<bool>) ||
					propertyType == typeof(bool))
				return "BOOLEAN";
			else
				throw new Exception();
		}

		/// <summary>
		/// Create foreign key
		/// </summary>
		public static string GetForeignKeyQuery(string columnName, string foreignKeyName)
		{
			string foreignKey = "";
			// The target column is always Id, and ForeignKeyAttribute.Name is used as the
			// referenced table's name.
			foreignKey += $"FOREIGN KEY({columnName}) REFERENCES {foreignKeyName}(Id), ";
			return foreignKey;
		}
	}
}
