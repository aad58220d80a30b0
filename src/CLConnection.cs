using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.OracleClient;
using System.Data.SqlClient;
using System.Data.SQLite;

namespace CL.DBUtility
{
	/// <summary>
	/// The one connection that BaseData instances share, with the transaction open on it. Every
	/// BaseData holding the same CLConnection runs inside that transaction.
	/// </summary>
	public class CLConnection
	{
		private DbConnection _connection;
		private DbTransaction _transaction;
		private DBProviderEnum _dbProvider;
		private bool _openedByTransaction;

		/// <summary>
		/// Makes the provider's connection from the string; it stays closed until used.
		/// </summary>
		public CLConnection(string connectionString, DBProviderEnum dbProvider)
		{
			_dbProvider = dbProvider;
			if (dbProvider == DBProviderEnum.SqlServer)
			{
				_connection = new SqlConnection(connectionString);
			}
			else if (dbProvider == DBProviderEnum.Oracle)
			{
				_connection = new OracleConnection(connectionString);
			}
			else if (dbProvider == DBProviderEnum.SQLite)
			{
				_connection = new SQLiteConnection(connectionString);
			}
			else
			{
				_connection = new OleDbConnection(connectionString);
			}
		}

		public DbConnection Connection
		{
			get { return _connection; }
		}

		public DbTransaction Transaction
		{
			get { return _transaction; }
		}

		public DBProviderEnum DBProvider
		{
			get { return _dbProvider; }
		}

		public ConnectionState State
		{
			get { return _connection.State; }
		}

		public bool HasTransaction
		{
			get { return _transaction != null; }
		}

		/// <summary>
		/// The identity of the connection held.
		/// </summary>
		public object Handle
		{
			get { return _connection; }
		}

		/// <summary>
		/// Every CLConnection is made from a connection string and opened only when used, so
		/// adapters built on a connection with no connection string may be re-pointed at it.
		/// </summary>
		public bool IsPassivityConnect
		{
			get { return true; }
		}

		public void Open()
		{
			_connection.Open();
		}

		public void Close()
		{
			_connection.Close();
		}

		public DbTransaction BeginTransaction()
		{
			return BeginTransaction(IsolationLevel.Unspecified);
		}

		public DbTransaction BeginTransaction(IsolationLevel iso)
		{
			bool opened = _connection.State == ConnectionState.Closed;
			if (opened)
			{
				_connection.Open();
			}
			_transaction = _connection.BeginTransaction(iso);
			_openedByTransaction = opened;
			return _transaction;
		}

		public void Commit()
		{
			try
			{
				_transaction.Commit();
			}
			finally
			{
				EndTransaction();
			}
		}

		public void Rollback()
		{
			try
			{
				_transaction.Rollback();
			}
			finally
			{
				EndTransaction();
			}
		}

		/// <summary>
		/// Drops the ended transaction and closes what BeginTransaction opened.
		/// </summary>
		private void EndTransaction()
		{
			_transaction = null;
			if (_openedByTransaction)
			{
				_openedByTransaction = false;
				_connection.Close();
			}
		}

		/// <summary>
		/// Takes value's connection and state in place, so every holder of this object moves too.
		/// </summary>
		public void Replace(CLConnection value)
		{
			_connection = value._connection;
			_transaction = value._transaction;
			_dbProvider = value._dbProvider;
			_openedByTransaction = value._openedByTransaction;
		}
	}
}
