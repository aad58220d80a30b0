/*
 * Exercises BaseData's query overloads, connection closing, table saving, column lookup and
 * filtered adapters against a temporary SQLite file. The file holds orders 1 Ann 10, 2 Bob 20 and
 * 3 Ann 30. xUnit builds the class anew for each test, so every test starts from those three rows
 * in a fresh file. SQLite integers come back as long, hence the L suffixes.
 */
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using CL.DBUtility;
using CL.SQLiteUtility;
using Xunit;

namespace Backend.Tests
{
	public class ProviderHelperTests
	{
		private readonly BaseData data = new BaseData("Data Source=" + Path.GetTempFileName(), DBProviderEnum.SQLite);

		public ProviderHelperTests()
		{
			data.ExecuteNonQuery("CREATE TABLE Orders (Id INTEGER PRIMARY KEY, Customer TEXT, Amount INTEGER)");
			data.ExecuteNonQuery("INSERT INTO Orders VALUES (1, 'Ann', 10), (2, 'Bob', 20), (3, 'Ann', 30)");
		}

		private static SQLiteParameter[] Customer(string name)
		{
			return new SQLiteParameter[] { new SQLiteParameter("@c", name) };
		}

		/// <summary>
		/// Subclasses BaseData to reach CreateDataAdapter from outside.
		/// </summary>
		private class OrderData : BaseData
		{
			public OrderData(CLConnection connection) : base(connection)
			{
			}

			public DbDataAdapter CustomerAdapter(string customer)
			{
				// The Customer filter gives the adapter's select one parameter, whose value is set
				// next. The test below expects false to keep the key column from being rewritten.
				DbDataAdapter adapter = CreateDataAdapter("Orders", "Customer", false);
				adapter.SelectCommand.Parameters[0].Value = customer;
				return adapter;
			}
		}

		[Fact]
		public void ExecuteTableReturnsTheFirstResultSet()
		{
			// Only the first result set is returned: 3 orders, with SELECT 1 dropped.
			Assert.Equal(3, data.ExecuteTable("SELECT * FROM Orders; SELECT 1").Rows.Count);
			Assert.Equal(2, data.ExecuteTable("SELECT * FROM Orders WHERE Customer = @c", Customer("Ann")).Rows.Count);
			// The 5 is a command timeout, not a parameter.
			Assert.Equal(3, data.ExecuteTable("SELECT * FROM Orders", 5).Rows.Count);
			Assert.Single(data.ExecuteTable("SELECT * FROM Orders WHERE Customer = @c", 5, Customer("Bob")).Rows);

			// locker holds an EXCLUSIVE lock on the same file. The huge retry counts leave the
			// 1-second timeout, passed to the transaction's ExecuteTable, as what must end the
			// wait within 10 seconds.
			using (SQLiteConnection locker = new SQLiteConnection(data.Connect.Connection.ConnectionString))
			{
				BaseData waiter = new BaseData(locker.ConnectionString + ";PrepareRetries=1000000;StepRetries=1000000", DBProviderEnum.SQLite);
				locker.Open();
				new SQLiteCommand("BEGIN EXCLUSIVE", locker).ExecuteNonQuery();
				waiter.BeginTran(IsolationLevel.ReadCommitted);
				Stopwatch waited = Stopwatch.StartNew();
				Assert.Throws<SQLiteException>(() => waiter.ExecuteTable("SELECT * FROM Orders", 1, Customer("Ann")));
				Assert.True(waited.Elapsed.TotalSeconds < 10);
				waiter.RollbackTran();
			}
		}

		[Fact]
		public void ExecuteDatasetReturnsEveryResultSet()
		{
			// Both statements' result sets come back as separate tables.
			Assert.Equal(2, data.ExecuteDataset("SELECT * FROM Orders; SELECT 1").Tables.Count);
			Assert.Equal(2, data.ExecuteDataset("SELECT * FROM Orders WHERE Customer = @c", Customer("Ann")).Tables[0].Rows.Count);
		}

		[Fact]
		public void ExecuteScalarReturnsTheFirstColumnOfTheFirstRow()
		{
			// The first column of the first row is Id 1; for Ann, 10 + 30 gives 40.
			Assert.Equal(1L, data.ExecuteScalar("SELECT Id, Amount FROM Orders ORDER BY Id"));
			Assert.Equal(40L, data.ExecuteScalar("SELECT SUM(Amount) FROM Orders WHERE Customer = @c", Customer("Ann")));
			Assert.Equal(20L, data.ExecuteScalar("SELECT Amount FROM Orders WHERE Customer = @c", CommandType.Text, Customer("Bob")));
		}

		[Fact]
		public void ExecuteNonQueryReturnsTheRowsAffected()
		{
			Assert.Equal(3, data.ExecuteNonQuery("UPDATE Orders SET Amount = Amount + 1"));
			Assert.Equal(2, data.ExecuteNonQuery("UPDATE Orders SET Amount = 0 WHERE Customer = @c", Customer("Ann")));
			// StoredProcedure still runs as SQL text because SQLiteHelper turns every command type
			// into Text; only Bob's order is deleted.
			Assert.Equal(1, data.ExecuteNonQuery("DELETE FROM Orders WHERE Customer = @c", CommandType.StoredProcedure, 5, Customer("Bob")));
			// The two Ann orders remain to delete.
			Assert.Equal(2, data.ExecuteNonQuery("DELETE FROM Orders", 5));
		}

		[Fact]
		public void ConnectionClosesAfterACallAndStaysOpenUnderAReaderUntilItCloses()
		{
			data.ExecuteScalar("SELECT COUNT(*) FROM Orders");
			Assert.Equal(ConnectionState.Closed, data.Connect.State);

			// The reader keeps the connection open until it is closed, and closing it closes the
			// connection.
			DbDataReader reader = data.ExecuteReader("SELECT Customer FROM Orders ORDER BY Id");
			Assert.True(reader.Read());
			Assert.Equal("Ann", reader.GetString(0));
			Assert.Equal(ConnectionState.Open, data.Connect.State);
			reader.Close();
			Assert.Equal(ConnectionState.Closed, data.Connect.State);
		}

		[Fact]
		public void UpdateDataTableNoDataAdpaterInsertsChangesAndDeletes()
		{
			// Id 1 becomes 11, Id 2 is deleted and Id 4 is added. The expected result is 1:11 3:30
			// 4:40, and a successful save leaves the rows Unchanged.
			DataTable table = data.ExecuteTable("SELECT * FROM Orders ORDER BY Id");
			table.Rows[0]["Amount"] = 11;
			table.Rows[1].Delete();
			table.Rows.Add(4L, "Cy", 40L);

			data.UpdateDataTableNoDataAdpater(table, "Orders");

			string rows = "SELECT group_concat(Id || ':' || Amount, ' ') FROM (SELECT * FROM Orders ORDER BY Id)";
			Assert.Equal("1:11 3:30 4:40", data.ExecuteScalar(rows));
			Assert.Equal(DataRowState.Unchanged, table.Rows[0].RowState);

			// A save that is rolled back leaves the changes in the table, and the next save writes them.
			table.Rows[0]["Amount"] = 12;
			table.Rows[1].Delete();
			table.Rows.Add(5L, "Di", 50L);
			data.BeginTran();
			data.UpdateDataTableNoDataAdpater(table, "Orders");
			data.RollbackTran();
			Assert.Equal("1:11 3:30 4:40", data.ExecuteScalar(rows));
			// The rolled-back save left the edit, delete and add pending, so this save writes
			// 1:12, removes Id 3 and adds Id 5.
			data.UpdateDataTableNoDataAdpater(table, "Orders");
			Assert.Equal("1:12 4:40 5:50", data.ExecuteScalar(rows));
		}

		[Fact]
		public void ExistColFindsAColumnAndNotAMissingOne()
		{
			// The lookup matches amount to Amount regardless of case and closes the connection
			// afterwards.
			Assert.True(data.ExistCol("Orders", "amount"));
			Assert.False(data.ExistCol("Orders", "Missing"));
			Assert.Equal(ConnectionState.Closed, data.Connect.State);
		}

		[Fact]
		public void CreateDataAdapterWithAFilterLoadsOnlyThatValueAndKeepsTheKey()
		{
			OrderData orders = new OrderData(data.Connect);
			DbDataAdapter adapter = orders.CustomerAdapter("Ann");
			DataTable table = new DataTable();
			adapter.Fill(table);
			Assert.Equal(2, table.Rows.Count);

			// Key updates are not allowed, so the update finds the row by its original Id 1 and
			// writes only Amount 12, leaving Id at 1.
			table.Rows[0]["Id"] = 9L;
			table.Rows[0]["Amount"] = 12L;
			orders.UpdateDataTable(adapter, table, "Orders");

			Assert.Equal(12L, data.ExecuteScalar("SELECT Amount FROM Orders WHERE Id = 1"));
		}
	}
}
