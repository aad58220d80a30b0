using System;

namespace CL.Utility
{
	/// <summary>
	/// The logged-in user, set by the program that uses the library when its user logs in.
	/// </summary>
	public static class LoginInformation
	{
		public static string LoginUserShowName { get; set; }

		public static DateTime LoginDate { get; set; }
	}
}
