using System;
using System.Configuration;

namespace CL.DBUtility
{
	/// <summary>
	/// Reads the application's config file: the connectionStrings entry named after a DatabaseType
	/// member gives its connection string, and that entry's providerName names its DBProviderEnum
	/// member.
	/// </summary>
	public static class PubConstant
	{
		public static string GetConnectionString(DatabaseType dbType)
		{
			return ConfigurationManager.ConnectionStrings[dbType.ToString()].ConnectionString;
		}

		public static DBProviderEnum GetDBProvider(DatabaseType dbType)
		{
			return (DBProviderEnum)Enum.Parse(typeof(DBProviderEnum), ConfigurationManager.ConnectionStrings[dbType.ToString()].ProviderName);
		}
	}
}
