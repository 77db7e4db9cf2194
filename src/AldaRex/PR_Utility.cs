using System;
using System.Collections;
using System.Globalization;

namespace AldaRex
{
	/// <summary>
	/// Reads typed values out of decoded JSON tables. A null table or a missing key gives "", 0,
	/// false, DateTime.MinValue or null; numbers and strings ("3", "True") are both accepted.
	/// </summary>
	public static class PR_Utility
	{
		public static string ParseString(this Hashtable data, string key)
		{
			return (data == null || data[key] == null) ? string.Empty : Convert.ToString(data[key], CultureInfo.InvariantCulture);
		}

		public static double ParseDouble(this Hashtable data, string key)
		{
			double result;
			double.TryParse(ParseString(data, key), NumberStyles.Any, CultureInfo.InvariantCulture, out result);
			return result;
		}

		public static int ParseInt(this Hashtable data, string key)
		{
			return (int)ParseDouble(data, key);
		}

		public static bool ParseBool(this Hashtable data, string key)
		{
			bool result;
			bool.TryParse(ParseString(data, key), out result);
			return result;
		}

		public static DateTime ParseDate(this Hashtable data, string key)
		{
			DateTime result;
			DateTime.TryParse(ParseString(data, key), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out result);
			return result;
		}

		public static Hashtable ParseHashtable(this Hashtable data, string key)
		{
			return (data == null) ? null : data[key] as Hashtable;
		}

		public static ArrayList ParseArrayList(this Hashtable data, string key)
		{
			return (data == null) ? null : data[key] as ArrayList;
		}

		/// <summary>
		/// Seconds as hh:mm:ss; floats and longs both arrive here.
		/// </summary>
		public static string GetTimeFromTick(double seconds)
		{
			TimeSpan time = TimeSpan.FromSeconds(seconds);
			return string.Format("{0:00}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
		}
	}
}
