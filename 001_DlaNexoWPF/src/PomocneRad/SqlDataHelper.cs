/*
 * Reads one named column from the current row of a data reader and maps database NULL to a fixed
 * fallback: false, 0, Decimal.Zero, DateTime.MinValue, Guid.Empty, an empty string, or null for
 * byte arrays and the nullable variants. Each getter resolves the name with GetOrdinal, which
 * throws for an unknown column. Boolean, decimal and int go through Convert and accept other
 * numeric column types, while the rest unbox directly and need the exact type.
 */
using System;
using System.Runtime.InteropServices;

namespace PomocneRad
{
	[ComVisible(false)]
	public class SqlDataHelper
	{
		public static bool GetBoolean(System.Data.IDataReader rdr, string columnName)
		{
			int ix = rdr.GetOrdinal(columnName);
			if (rdr.IsDBNull(ix) == true)
				return false;
			return Convert.ToBoolean(rdr[ix]);
		}

		public static byte[] GetBytes(System.Data.IDataReader rdr, string columnName)
		{
			int ix = rdr.GetOrdinal(columnName);
			if (rdr.IsDBNull(ix))
				return null;
			else
				return (byte[])rdr[ix];
		}

		public static DateTime GetDateTime(System.Data.IDataReader rdr, string columnName)
		{
			int ix = rdr.GetOrdinal(columnName);
			if (rdr.IsDBNull(ix))
				return DateTime.MinValue;
			else
				return (DateTime)rdr[ix];
		}
		/// <summary>
		/// SpecifyKind only relabels the stored value as UTC; the clock time is not shifted.
		/// </summary>
		public static DateTime GetUtcDateTime(System.Data.IDataReader rdr, string columnName)
		{
			int ix = rdr.GetOrdinal(columnName);
			if (rdr.IsDBNull(ix))
				return DateTime.MinValue;
			else
			{
				return DateTime.SpecifyKind((DateTime)rdr[ix], DateTimeKind.Utc);
			}
		}
		public static Guid? GetNullableGuid(System.Data.IDataReader rdr, string columnName)
		{
			int ix = rdr.GetOrdinal(columnName);
			return rdr.IsDBNull(ix) ? (Guid?)null : (Guid?)rdr[ix];
		}

		public static DateTime? GetNullableDateTime(System.Data.IDataReader rdr, string columnName)
		{
			int ix = rdr.GetOrdinal(columnName);
			return rdr.IsDBNull(ix) ? (DateTime?)null : (DateTime?)rdr[ix];
		}
		public static DateTime? GetNullableUtcDateTime(System.Data.IDataReader rdr, string columnName)
		{
			int ix = rdr.GetOrdinal(columnName);
			return rdr.IsDBNull(ix) ? (DateTime?)null : DateTime.SpecifyKind((DateTime)rdr[ix], DateTimeKind.Utc);
		}
		public static decimal GetDecimal(System.Data.IDataReader rdr, string columnName)
		{
			int ix = rdr.GetOrdinal(columnName);
			if (rdr.IsDBNull(ix))
				return Decimal.Zero;
			else
				return Convert.ToDecimal(rdr[ix]);
		}

		/// <summary>
		/// Direct unboxing: a SQL real column arrives as float and throws InvalidCastException
		/// here.
		/// </summary>
		public static double GetDouble(System.Data.IDataReader rdr, string columnName)
		{
			int ix = rdr.GetOrdinal(columnName);
			if (rdr.IsDBNull(ix))
				return 0.0;
			else
				return (double)rdr[ix];
		}
		public static Guid GetGuid(System.Data.IDataReader rdr, string columnName)
		{
			int ix = rdr.GetOrdinal(columnName);
			if (rdr.IsDBNull(ix))
				return Guid.Empty;
			else
				return (Guid)rdr[ix];
		}

		/// <summary>
		/// Convert.ToInt32 rounds other numeric types to nearest with ties to even, so 2.5 becomes
		/// 2 and 3.5 becomes 4; values beyond int range throw OverflowException.
		/// </summary>
		public static int GetInt(System.Data.IDataReader rdr, string columnName)
		{
			int ix = rdr.GetOrdinal(columnName);
			if (rdr.IsDBNull(ix))
				return 0;
			else
				return Convert.ToInt32(rdr[ix]);
		}
		/// <summary>
		/// Unlike GetInt this unboxes directly, so a bigint or smallint column throws
		/// InvalidCastException.
		/// </summary>
		public static int? GetNullableInt(System.Data.IDataReader rdr, string columnName)
		{
			int ix = rdr.GetOrdinal(columnName);
			return rdr.IsDBNull(ix) ? (int?)null : (int?)rdr[ix];
		}
		public static string GetString(System.Data.IDataReader rdr, string columnName)
		{
			int ix = rdr.GetOrdinal(columnName);
			if (rdr.IsDBNull(ix))
				return String.Empty;
			else
				return rdr[ix].ToString();
		}
	}
}
