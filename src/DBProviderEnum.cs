namespace CL.DBUtility
{
	/// <summary>
	/// The database behind a CLConnection. Every provider but SqlServer, Oracle and SQLite goes
	/// through the OLE DB helper.
	/// </summary>
	public enum DBProviderEnum
	{
		SqlServer,
		Oracle,
		SQLite,
		Access
	}
}
