/*
 * Builds an Orders table in the configured database, inserts three rows inside one transaction,
 * then loads the rows into a DataTable, edits one row and deletes another, and saves the table
 * back with UpdateDataTableNoDataAdpater. After each stage it prints the table, and it ends by
 * printing the row count.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CL.DBUtility;
using CL.SQLiteUtility;

namespace Example
{
	/// <summary>
	/// Opens BaseData on the SQLite file that App.config names and prints what a few calls return.
	/// </summary>
	internal static class Program
	{
		private static void Main()
		{
			BaseData data = new BaseData(DatabaseType.Main);
			data.ExecuteNonQuery("DROP TABLE IF EXISTS Orders");
			data.ExecuteNonQuery("CREATE TABLE Orders (Id INTEGER PRIMARY KEY, Customer TEXT, Amount INTEGER)");

			data.BeginTran();
			foreach (string customer in new[] { "Ann", "Bob", "Cy" })
			{
				// Amount is the name's length times ten, so Ann and Bob get 30 and Cy gets 20;
				// INTEGER PRIMARY KEY numbers the rows 1, 2, 3.
				data.ExecuteNonQuery("INSERT INTO Orders (Customer, Amount) VALUES (@customer, @amount)", CommandType.Text,
					new SQLiteParameter[] { new SQLiteParameter("@customer", customer), new SQLiteParameter("@amount", customer.Length * 10) });
			}
			data.CommitTran();
			Print("inserted", data.ExecuteTable("SELECT * FROM Orders ORDER BY Id"));

			DataTable orders = data.ExecuteTable("SELECT * FROM Orders ORDER BY Id");
			// With ORDER BY Id, Rows[0] is Ann (Id 1) and Rows[1] is Bob (Id 2), so the saved
			// table prints 1, Ann, 99 and 3, Cy, 20.
			orders.Rows[0]["Amount"] = 99;
			orders.Rows[1].Delete();
			data.UpdateDataTableNoDataAdpater(orders, "Orders");
			Print("saved", data.ExecuteTable("SELECT * FROM Orders ORDER BY Id"));
			// Two rows remain after Bob's delete is saved.
			Console.WriteLine("orders: " + data.ExecuteScalar("SELECT COUNT(*) FROM Orders"));
		}

		private static void Print(string title, DataTable table)
		{
			Console.WriteLine(title + ":");
			foreach (DataRow row in table.Rows)
			{
				Console.WriteLine("  " + string.Join(", ", row.ItemArray));
			}
		}
	}
}
