namespace CL.DBUtility
{
	/// <summary>
	/// The application's configured databases. Each member names a connectionStrings entry of the
	/// config file, read through PubConstant.
	/// </summary>
	public enum DatabaseType
	{
		Main
	}
}
