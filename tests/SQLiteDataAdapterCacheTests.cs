/*
 * Stores an adapter in SQLiteDataAdapterCache under a database name and a table name. It checks
 * that a lookup returns a different adapter with different commands carrying the same four command
 * texts. An unknown table gives null, and an empty database name throws ArgumentNullException.
 */
using System;
using System.Data.SQLite;
using CL.SQLiteUtility;
using Xunit;

namespace Backend.Tests
{
	public class SQLiteDataAdapterCacheTests
	{
		[Fact]
		public void CachedAdapterComesBackAsACopyAndUnknownOrEmptyNamesDoNot()
		{
			// The commands have no connection, since only their texts and identities are compared.
			SQLiteDataAdapter adapter = new SQLiteDataAdapter(new SQLiteCommand("SELECT * FROM Orders"));
			adapter.InsertCommand = new SQLiteCommand("INSERT");
			adapter.UpdateCommand = new SQLiteCommand("UPDATE");
			adapter.DeleteCommand = new SQLiteCommand("DELETE");
			SQLiteDataAdapterCache.SetCacheDataAdapter("Main", "Orders", adapter);

			SQLiteDataAdapter copy = SQLiteDataAdapterCache.GetCachedDataAdapter("Main", "Orders");

			Assert.NotSame(adapter, copy);
			Assert.NotSame(adapter.SelectCommand, copy.SelectCommand);
			Assert.Equal(new[] { "SELECT * FROM Orders", "INSERT", "UPDATE", "DELETE" },
				new[] { copy.SelectCommand.CommandText, copy.InsertCommand.CommandText, copy.UpdateCommand.CommandText, copy.DeleteCommand.CommandText });
			Assert.Null(SQLiteDataAdapterCache.GetCachedDataAdapter("Main", "Customers"));
			Assert.Throws<ArgumentNullException>(() => SQLiteDataAdapterCache.GetCachedDataAdapter("", "Orders"));
		}
	}
}
