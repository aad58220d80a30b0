using System;
using System.Globalization;

namespace CL.Utility
{
	public static class TypeConvert
	{
		/// <summary>
		/// The value as a 19-character yyyy-MM-dd HH:mm:ss string.
		/// </summary>
		public static string ToDateTimeString(object value)
		{
			return Convert.ToDateTime(value, CultureInfo.InvariantCulture).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		}
	}
}
