/*
 * Checks four things about BaseData. It reaches the file that the Main connection entry names, and
 * instances built on one CLConnection run inside a single transaction. Assigning Connect moves the
 * held object to a new connection instead of swapping the object. UpdateDataTable binds a caller's
 * adapter to the current connection and transaction. Every test but the first works on its own
 * temporary file.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using CL.DBUtility;
using CL.SQLiteUtility;
using Xunit;

namespace Backend.Tests
{
	public class CLConnectionTests
	{
		private static string NewDatabase()
		{
			// GetTempFileName creates an empty file, which SQLite opens as an empty database.
			return "Data Source=" + Path.GetTempFileName();
		}

		[Fact]
		public void DatabaseTypeReachesTheFileThatAppConfigNames()
		{
			string path = Path.GetFullPath("backend-tests.db");
			// The file is deleted first, so its existence afterwards proves the CREATE reached it.
			File.Delete(path);

			new BaseData(DatabaseType.Main).ExecuteNonQuery("CREATE TABLE T (Id INTEGER)");

			Assert.True(File.Exists(path));
		}

		[Fact]
		public void BaseDataSharingOneConnectionShareOneTransaction()
		{
			string database = NewDatabase();
			CLConnection connection = new CLConnection(database, DBProviderEnum.SQLite);
			BaseData first = new BaseData(connection);
			BaseData second = new BaseData(connection);
			first.ExecuteNonQuery("CREATE TABLE T (Id INTEGER)");

			// The transaction belongs to the shared connection, so second's insert joins it and
			// second's rollback also undoes first's insert, leaving 0.
			first.BeginTran();
			first.ExecuteNonQuery("INSERT INTO T VALUES (1)");
			second.ExecuteNonQuery("INSERT INTO T VALUES (2)");
			second.RollbackTran();
			Assert.Equal(0L, first.ExecuteScalar("SELECT COUNT(*) FROM T"));

			// A transaction begun through second is committed through first. The connection then
			// has no transaction and is closed, and a separate BaseData on the same file counts
			// both rows.
			second.BeginTran();
			first.ExecuteNonQuery("INSERT INTO T VALUES (1)");
			second.ExecuteNonQuery("INSERT INTO T VALUES (2)");
			first.CommitTran();
			Assert.False(connection.HasTransaction);
			Assert.Equal(ConnectionState.Closed, connection.State);
			Assert.Equal(2L, new BaseData(database, DBProviderEnum.SQLite).ExecuteScalar("SELECT COUNT(*) FROM T"));
		}

		[Fact]
		public void ConnectKeepsTheSameHandleMovesEveryHolderToAnotherAndIsRefusedInATransaction()
		{
			BaseData data = new BaseData(NewDatabase(), DBProviderEnum.SQLite);
			BaseData sharer = new BaseData(data.Connect);
			CLConnection held = data.Connect;
			data.ExecuteNonQuery("CREATE TABLE T (Id INTEGER)");

			// Assert.Same shows the setter keeps the object and takes the new connection into it.
			// Because sharer holds that same object, it now reaches the new file, where T does not
			// exist yet.
			data.Connect = new CLConnection(NewDatabase(), DBProviderEnum.SQLite);
			Assert.Same(held, data.Connect);
			sharer.ExecuteNonQuery("CREATE TABLE T (Id INTEGER)");

			data.BeginTran();
			// During a transaction, assigning the same object is accepted and keeps the
			// transaction, but a different CLConnection throws.
			data.Connect = data.Connect;
			Assert.True(data.Connect.HasTransaction);
			Assert.Throws<Exception>(() => data.Connect = new CLConnection(NewDatabase(), DBProviderEnum.SQLite));
			data.RollbackTran();
		}

		[Fact]
		public void UpdateDataTableRepointsAnAdapterWithNoConnectionStringAndSavesInTheTransaction()
		{
			BaseData data = new BaseData(NewDatabase(), DBProviderEnum.SQLite);
			data.ExecuteNonQuery("CREATE TABLE T (Id INTEGER PRIMARY KEY, Name TEXT)");
			// The adapter's commands are built on a connection with an empty connection string.
			// The asserts below expect UpdateDataTable to re-point every command at the
			// transaction's connection.
			SQLiteConnection detached = new SQLiteConnection("");
			SQLiteDataAdapter adapter = new SQLiteDataAdapter("SELECT * FROM T", detached);
			adapter.InsertCommand = new SQLiteCommand("INSERT INTO T (Id, Name) VALUES (@Id, @Name)", detached);
			adapter.InsertCommand.Parameters.Add("@Id", DbType.Int64, 0, "Id");
			adapter.InsertCommand.Parameters.Add("@Name", DbType.String, 0, "Name");
			adapter.UpdateCommand = new SQLiteCommand("", detached);
			adapter.DeleteCommand = new SQLiteCommand("", detached);
			DataTable table = data.ExecuteTable("SELECT * FROM T");
			table.Rows.Add(1L, "Ann");

			data.BeginTran();
			data.UpdateDataTable(adapter, table, "T");
			Assert.Same(data.Connect.Connection, adapter.DeleteCommand.Connection);
			Assert.Same(data.Connect.Transaction, adapter.InsertCommand.Transaction);
			data.CommitTran();

			Assert.Equal("Ann", data.ExecuteScalar("SELECT Name FROM T WHERE Id = 1"));
		}
	}
}
