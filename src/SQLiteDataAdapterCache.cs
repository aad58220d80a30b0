/*
 * Keeps a process-wide store of SQLite data adapters keyed by database and table name.
 * SetCacheDataAdapter stores a copy made by CloneDataAdapter, and GetCachedDataAdapter returns a
 * fresh copy of the stored one, so callers never hold the cached instance itself. The store is a
 * synchronized Hashtable shared across threads, and a later Set for the same pair replaces the
 * earlier entry.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Data.SQLite;

namespace CL.SQLiteUtility
{
    public sealed class SQLiteDataAdapterCache
    {
        /// <summary>
        /// The constructor is private, so the class is used only through its static methods.
        /// </summary>
        private SQLiteDataAdapterCache()
        {
        }

        /// <summary>
        /// Clone data adapter
        /// </summary>
        /// <param name="originalDataAdapter">Original data adapter</param>
        /// <returns>Cloned data adapter</returns>
        private static SQLiteDataAdapter CloneDataAdapter(SQLiteDataAdapter originalDataAdapter)
        {
            // All four commands must be set on the source adapter, because a null one makes this
            // Clone call throw NullReferenceException.
            SQLiteCommand selectCommand = originalDataAdapter.SelectCommand.Clone() as SQLiteCommand;
            SQLiteCommand insertCommand = originalDataAdapter.InsertCommand.Clone() as SQLiteCommand;
            SQLiteCommand updateCommand = originalDataAdapter.UpdateCommand.Clone() as SQLiteCommand;
            SQLiteCommand deleteCommand = originalDataAdapter.DeleteCommand.Clone() as SQLiteCommand;

            // Only the four commands are carried over, and other adapter properties keep their
            // defaults.
            SQLiteDataAdapter clonedDataAdapter = new SQLiteDataAdapter();
            clonedDataAdapter.SelectCommand = selectCommand;
            clonedDataAdapter.InsertCommand = insertCommand;
            clonedDataAdapter.UpdateCommand = updateCommand;
            clonedDataAdapter.DeleteCommand = deleteCommand;
            return clonedDataAdapter;
        }

        /// <summary>
        /// Maps the combined key string to the stored adapter copy, and Synchronized makes writes
        /// from several threads take a lock.
        /// </summary>
        private static Hashtable cachedDataAdapters = Hashtable.Synchronized(new Hashtable());
        private static Hashtable cacheprimary = Hashtable.Synchronized(new Hashtable());

        /// <summary>
        /// Cache the select data adapter
        /// </summary>
        /// <param name="databaseName">Database name</param>
        /// <param name="tableName">Table name</param>
        /// <param name="dataAdapter">Select data adapter</param>
        public static void SetCacheDataAdapter(string databaseName, string tableName, SQLiteDataAdapter dataAdapter)
        {
            // Empty strings are rejected here too, with the same ArgumentNullException as null.
            if (databaseName == null || databaseName.Length == 0) { throw new ArgumentNullException("databaseName"); }
            if (tableName == null || tableName.Length == 0) { throw new ArgumentNullException("tableName"); }

            // For example, "Main" and "Orders" give the key "Main[SQLSpliter]Orders", and
            // GetCachedDataAdapter builds its key the same way.
            string key = databaseName + "[SQLSpliter]" + tableName;
            cachedDataAdapters[key] = CloneDataAdapter(dataAdapter);
        }

        /// <summary>
        /// get cached select data adapter
        /// </summary>
        /// <param name="databaseName">Database name</param>
        /// <param name="tableName">Table name</param>
        /// <returns>Selected data adapter</returns>
        public static SQLiteDataAdapter GetCachedDataAdapter(string databaseName, string tableName)
        {
            if (databaseName == null || databaseName.Length == 0) { throw new ArgumentNullException("databaseName"); }
            if (tableName == null || tableName.Length == 0) { throw new ArgumentNullException("tableName"); }

            string key = databaseName + "[SQLSpliter]" + tableName;

            // A missing key gives null from the Hashtable indexer, so an unknown pair returns null
            // rather than throwing.
            SQLiteDataAdapter dataAdapter = cachedDataAdapters[key] as SQLiteDataAdapter;
            if (dataAdapter == null)
            {
                return null;
            }
            else
                return CloneDataAdapter(dataAdapter);
        }

    }
}
