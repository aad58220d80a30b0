namespace CL.Utility
{
	/// <summary>
	/// Stand-in. The product's build hides BaseData's SQL fragments and messages in a table that
	/// this source does not hold; this class decodes none of them and returns a marker naming the
	/// number it was given, such as "{2976}". The calls built on those strings give no valid SQL
	/// here.
	/// </summary>
	public static class StringDecryptor
	{
		public static string Decrypt(int index)
		{
			return "{" + index + "}";
		}
	}
}
