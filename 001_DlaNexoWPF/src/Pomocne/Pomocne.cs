/*
 * Static helpers used across the application: Polish month names, working-day arithmetic over
 * weekends and fixed day-and-month holidays, Base64 and XML string conversion, opening or printing
 * files through the Windows shell, and SQL Server calls. PDF bytes are first written to a uniquely
 * named temp file and then handed to the shell. The working-day functions share one
 * weekend-plus-holiday rule, but IleDniRoboczych repeats the holiday dates inline rather than
 * calling CzyDzienWolny, so both lists have to be edited together. The SQL helpers take either a
 * caller's connection, which most of them expect already open, or a connection string for which
 * they open and dispose their own connection. Errors are shown in a message box, rethrown when the
 * caller opts out of the box, or left to propagate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Xml.Serialization;

namespace Pomocne
{
	[ComVisible(false)]
	public class Pomocne
	{
		/// <summary>
		/// Maps 1 to 12 onto the Polish month name; any other number, including 0 and negatives,
		/// returns a "no such month" text instead of throwing.
		/// </summary>
		public static string NazwaMiesiaca(int i)
		{
			switch (i)
			{
				case 1: return "Styczeń";
				case 2: return "Luty";
				case 3: return "Marzec";
				case 4: return "Kwiecień";
				case 5: return "Maj";
				case 6: return "Czerwiec";
				case 7: return "Lipiec";
				case 8: return "Sierpień";
				case 9: return "Wrzesień";
				case 10: return "Październik";
				case 11: return "Listopad";
				case 12: return "Grudzień";
				default: return "Brak takiego miesiąca";
			}
		}

		/// <summary>
		/// Moves forward one calendar day per requested working day, then keeps stepping while
		/// CzyDzienWolny reports a day off, so the result always lands on a working day; the start
		/// date itself is never tested. Example: Friday plus 1 reaches Saturday, skips Saturday and
		/// Sunday, and returns Monday. A count of zero or less returns startDate unchanged, and the
		/// time of day is kept.
		/// </summary>
		public static DateTime DodajDniRoboczych(DateTime startDate, int iIleDni)
		{
			DateTime tDateTime = startDate;
			for (int i = 1; i <= iIleDni; i++)
			{
				tDateTime = tDateTime.AddDays(1);
				while (CzyDzienWolny(tDateTime) == true)
				{
					tDateTime = tDateTime.AddDays(1);
				}
			}
			return tDateTime;
		}
		/// <summary>
		/// Mirror of DodajDniRoboczych walking backwards: Monday minus 1 steps to Sunday, skips
		/// Sunday and Saturday, and returns the previous Friday.
		/// </summary>
		public static DateTime OdejmijDniRoboczych(DateTime startDate, int iIleDni)
		{
			DateTime tDateTime = startDate;
			for (int i = 1; i <= iIleDni; i++)
			{
				tDateTime = tDateTime.AddDays(-1);
				while (CzyDzienWolny(tDateTime) == true)
				{
					tDateTime = tDateTime.AddDays(-1);
				}
			}
			return tDateTime;
		}
		/// <summary>
		/// Treats Saturday, Sunday and nine fixed day-and-month dates as days off. The "var _ when"
		/// cases match any weekday once their guard holds, so a holiday is caught whatever day of
		/// the week it falls on. Only day and month are compared, so the same dates apply in every
		/// year and only dates with a fixed day and month can be expressed here.
		/// </summary>
		static bool CzyDzienWolny(DateTime currentDate)
		{
			bool value = false;
			switch (currentDate.DayOfWeek)
			{
				case DayOfWeek.Saturday:
				case DayOfWeek.Sunday:
				//holidays
				case var _ when currentDate.Day == 1 && currentDate.Month == 1:
				case var _ when currentDate.Day == 6 && currentDate.Month == 1:
				case var _ when currentDate.Day == 1 && currentDate.Month == 05:
				case var _ when currentDate.Day == 3 && currentDate.Month == 05:
				case var _ when currentDate.Day == 15 && currentDate.Month == 08:
				case var _ when currentDate.Day == 1 && currentDate.Month == 11:
				case var _ when currentDate.Day == 11 && currentDate.Month == 11:
				case var _ when currentDate.Day == 25 && currentDate.Month == 12:
				case var _ when currentDate.Day == 26 && currentDate.Month == 12:
					value = true;
					break;
				default:
					value = false;
					break;
			}
			return value;
		}

		/// <summary>
		/// Counts working days in the inclusive range by checking startDate and the next ts.Days
		/// days. Example: Monday 00:00 to Friday 00:00 gives ts.Days = 4, five days checked, result
		/// 5. ts.Days drops partial days, so Monday 10:00 to Friday 09:00 gives ts.Days = 3, only
		/// Monday to Thursday are checked, and the result is 4. An end at least a full day before
		/// the start makes ts.Days negative and returns 0.
		/// </summary>
		public static int IleDniRoboczych(DateTime startDate, DateTime endDate)
		{
			int iReturn = 0;
			TimeSpan ts = endDate - startDate;
			for (int i = 0; i <= ts.Days; i++)
			{
				DateTime td = startDate.AddDays(i);

				switch (td.DayOfWeek)
				{
					case DayOfWeek.Saturday:
					case DayOfWeek.Sunday:
						break;
					default:
						//holidays
						if (!(td.Day == 1 && td.Month == 1) && !(td.Day == 6 && td.Month == 1) && !(td.Day == 1 && td.Month == 05) && !(td.Day == 3 && td.Month == 05) && !(td.Day == 15 && td.Month == 08)
							&& !(td.Day == 1 && td.Month == 11) && !(td.Day == 11 && td.Month == 11) && !(td.Day == 25 && td.Month == 12) && !(td.Day == 26 && td.Month == 12))
						{
							iReturn++;
						}
						break;
				}
			}
			return iReturn;
		}

		/// <summary>
		/// Base64 of the UTF-8 bytes, so non-ASCII characters survive; DecodeFrom64 reverses it.
		/// Example: "ą" is two UTF-8 bytes and encodes to four characters.
		/// </summary>
		public static string EncodeTo64(string toEncode)
		{
			byte[] toEncodeAsBytes = System.Text.Encoding.UTF8.GetBytes(toEncode);
			string returnValue = System.Convert.ToBase64String(toEncodeAsBytes);
			return returnValue;
		}
		/// <summary>
		/// Throws FormatException when the input is not valid Base64; bytes that are not valid
		/// UTF-8 decode to replacement characters rather than failing.
		/// </summary>
		public static string DecodeFrom64(string encodedData)
		{
			byte[] encodedDataAsBytes = System.Convert.FromBase64String(encodedData);
			string returnValue = System.Text.Encoding.UTF8.GetString(encodedDataAsBytes);
			return returnValue;
		}

		// Serializes an object.
		public static string XmlSerializeToString(object objectInstance)
		{
			// The serializer is built from the runtime type, so a derived object is written as
			// itself; a null instance fails here with NullReferenceException.
			XmlSerializer serializer = new XmlSerializer(objectInstance.GetType());
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			// StringWriter reports UTF-16, so the XML declaration in the result names utf-16
			// whatever encoding the string is later stored in.
			using (TextWriter writer = new StringWriter(sb))
			{
				serializer.Serialize(writer, objectInstance);
			}

			return sb.ToString();
		}

		// Deserializes an xml string.
		public static T XmlDeserializeFromString<T>(string objectData)
		{
			return (T)XmlDeserializeFromString(objectData, typeof(T));
		}
		// Deserializes an xml string.
		public static object XmlDeserializeFromString(string objectData, Type type)
		{
			// The root element must match what XmlSerializer expects for type, otherwise
			// Deserialize throws InvalidOperationException.
			var serializer = new XmlSerializer(type);
			object result;

			using (TextReader reader = new StringReader(objectData))
			{
				result = serializer.Deserialize(reader);
			}

			return result;
		}

		public static byte[] WczytajPlik(string sPlik)
		{
			byte[] bytes;

			using (FileStream fs = new FileStream(sPlik, FileMode.Open, FileAccess.Read))
			{
				// The buffer is sized from the stream length, and the whole file is requested in
				// one Read call; Read takes an int count, so the length has to fit in an int.
				bytes = new byte[fs.Length];
				fs.Read(bytes, 0, (int)fs.Length);
				fs.Close();
			}

			return bytes;
		}

		/// <summary>
		/// Hands the file to the shell with the Open verb so its associated program shows it. With
		/// bCzekaj the method then blocks: after a fixed 2-second pause it polls CzyZajety until
		/// the file can be opened exclusively, which is read as the program having released it.
		/// Each poll sleeps at least half a second while the file exists, so the loop body is
		/// empty. The process object is disposed right after Start, so the wait watches the file,
		/// not the process.
		/// </summary>
		public static void OtworzPlik(string file, bool bCzekaj = false)
		{
			using (System.Diagnostics.Process process = new System.Diagnostics.Process())
			{
				process.StartInfo.FileName = file;
				process.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
				process.StartInfo.Verb = "Open";
				process.StartInfo.CreateNoWindow = true;
				process.Start();
			}
			if (bCzekaj == true)
			{
				Thread.Sleep(2000);
				while (CzyZajety(file))
				{
				}
			}
		}

		/// <summary>
		/// Returns false when the file is missing or can be opened for writing with FileShare.None,
		/// and true otherwise. Any exception, a sharing violation or another error such as denied
		/// access, leaves the initial true. The 500 ms sleeps before and after the probe slow down
		/// callers that loop on it, such as OtworzPlik.
		/// </summary>
		public static bool CzyZajety(string sPlik)
		{
			bool bPlikZajety = true;
			try
			{
				if (File.Exists(sPlik))
				{
					Thread.Sleep(500);
					using (FileStream fs = File.Open(sPlik, FileMode.Open, FileAccess.Write, FileShare.None))
					{
						bPlikZajety = false;
						fs.Close();
						Thread.Sleep(500);
					}
				}
				else
				{
					bPlikZajety = false;
				}
			}
			catch
			{
			}

			return bPlikZajety;
		}

		/// <summary>
		/// Asks the associated program to print through the PrintTo verb with a hidden window, then
		/// waits at most 4 seconds for that process; the method returns after that wait even if
		/// printing is still running.
		/// </summary>
		public static void WydrukujPDFzPliku(string file)
		{
			using (System.Diagnostics.Process process = new System.Diagnostics.Process())
			{
				process.StartInfo.FileName = file;
				process.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
				process.StartInfo.Verb = "PrintTo";
				process.StartInfo.CreateNoWindow = true;
				process.Start();
				process.WaitForExit(4000);
			}
		}
		/// <summary>
		/// Same shell open as OtworzPlik without the wait option; returns as soon as the process is
		/// started.
		/// </summary>
		public static void OtworzPDFzPliku(string file)
		{
			using (System.Diagnostics.Process process = new System.Diagnostics.Process())
			{
				process.StartInfo.FileName = file;
				process.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
				process.StartInfo.Verb = "Open";
				process.StartInfo.CreateNoWindow = true;
				process.Start();
			}
		}

		// Plik w postaci Byte[], zapis pliku tymczasowego i wydruk
		public static void WydrukujPDF(byte[] tresc)
		{
			// Null content does nothing. Otherwise GUID-named .pdf paths in the temp folder are
			// drawn until one does not exist, the bytes are written there, and that file is
			// printed; the file stays in the temp folder after the call.
			if (tresc != null)
			{
				string sPlik;
				do
				{
					sPlik = Path.GetTempPath() + Guid.NewGuid().ToString() + ".pdf";
				}
				while (File.Exists(sPlik));

				// The stream is flushed and closed before printing so the printing program finds
				// the complete file on disk.
				FileStream s1 = File.OpenWrite(sPlik);
				for (int i = 0; i < tresc.Length; i++)
					s1.WriteByte(tresc[i]);
				s1.Flush();
				s1.Close();
				WydrukujPDFzPliku(sPlik);
			}
		}

		/// <summary>
		/// Same temp-file steps as WydrukujPDF, but the file is opened for viewing instead of
		/// printed; it likewise stays in the temp folder.
		/// </summary>
		public static void PokazPDF(byte[] tresc)
		{
			if (tresc != null)
			{
				string sPlik;
				do
				{
					sPlik = Path.GetTempPath() + Guid.NewGuid().ToString() + ".pdf";
				}
				while (File.Exists(sPlik));

				FileStream s1 = File.OpenWrite(sPlik);
				for (int i = 0; i < tresc.Length; i++)
					s1.WriteByte(tresc[i]);
				s1.Flush();
				s1.Close();
				OtworzPDFzPliku(sPlik);
			}
		}

		/// <summary>
		/// Runs a statement that returns no rows on the caller's connection, which must already be
		/// open because this method never opens it. Returns true once ExecuteNonQuery succeeds. On
		/// any exception it rethrows when bWyswietlError is false; otherwise it shows the message
		/// and returns false. The SqlException branch and the general branch behave the same.
		/// </summary>
		public static bool RunSQL(System.Data.SqlClient.SqlConnection connection, string sSQL, bool bWyswietlError = true)
		{
			bool bReturn = false;
			try
			{
				using (var command = new System.Data.SqlClient.SqlCommand())
				{
					command.CommandType = System.Data.CommandType.Text;
					command.Connection = connection;
					command.CommandText = sSQL;
					command.ExecuteNonQuery();
					bReturn = true;
				}
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				if (bWyswietlError == false)
					throw ex;
				MessageBox.Show(ex.Message);
			}
			catch (Exception ex)
			{
				if (bWyswietlError == false)
					throw ex;
				MessageBox.Show(ex.Message);
			}
			return bReturn;
		}

		// wersja wywoływania zapytania sql, wymagająca podania aliasu zwracanej wartości z bazy
		public static int RunSQL(System.Data.SqlClient.SqlConnection connection, string sSQL, string sPoleWynik, bool bWyswietlError = true)
		{
			// Reads only the first row and parses its sPoleWynik column as int; -2 remains when
			// there are no rows or an error was shown. Example: "SELECT COUNT(*) AS Ile FROM T"
			// with sPoleWynik "Ile" returns the count. A NULL value turns into an empty string,
			// int.Parse throws FormatException, and the general catch below handles it; a wrong
			// column name does the same with IndexOutOfRangeException.
			int iReturn = -2;
			try
			{
				using (var command = new System.Data.SqlClient.SqlCommand())
				{
					command.CommandType = System.Data.CommandType.Text;
					command.Connection = connection;
					command.CommandText = sSQL;

					using (System.Data.SqlClient.SqlDataReader dr = command.ExecuteReader())
					{
						if (dr.HasRows == true)
						{
							if (dr.Read() == true)
							{
								iReturn = int.Parse(dr[sPoleWynik].ToString());
							}
						}
					}
				}
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				if (bWyswietlError == false)
					throw ex;
				MessageBox.Show(ex.Message);
			}
			catch (Exception ex)
			{
				if (bWyswietlError == false)
					throw ex;
				MessageBox.Show(ex.Message);
			}
			finally
			{ }
			return iReturn;
		}

		/// <summary>
		/// String counterpart of the int RunSQL: the first row's sPoleWynik column through
		/// ToString, so a NULL value, no rows and every error shown in the box all yield an empty
		/// string.
		/// </summary>
		public static string RunSQLRetString(System.Data.SqlClient.SqlConnection connection, string sSQL, string sPoleWynik, bool bWyswietlError = true)
		{
			string sReturn = "";
			try
			{
				using (var command = new System.Data.SqlClient.SqlCommand())
				{
					command.CommandType = System.Data.CommandType.Text;
					command.Connection = connection;
					command.CommandText = sSQL;

					using (System.Data.SqlClient.SqlDataReader dr = command.ExecuteReader())
					{
						if (dr.HasRows == true)
						{
							if (dr.Read() == true)
							{
								sReturn = dr[sPoleWynik].ToString();
							}
						}
					}
				}
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				if (bWyswietlError == false)
					throw ex;
				MessageBox.Show(ex.Message);

				sReturn = "";
			}
			catch (Exception ex)
			{
				if (bWyswietlError == false)
					throw ex;
				MessageBox.Show(ex.Message);
				sReturn = "";
			}
			finally
			{ }
			return sReturn;
		}

		// pobieranie danych z po łączenia z bazą
		public static System.Data.DataTable GetData(System.Data.SqlClient.SqlCommand command)
		{
			// The adapter opens the command's connection itself when it is closed and closes it
			// again after Fill; an already open connection is left open.
			System.Data.SqlClient.SqlDataAdapter adapter = new System.Data.SqlClient.SqlDataAdapter();
			adapter.SelectCommand = command;

			var data = new System.Data.DataTable();
			adapter.Fill(data);

			return data;
		}

		// pobiera dane na podstawie zapytania i filtrów na conn
		public static System.Data.DataTable Result(string query, System.Data.SqlClient.SqlParameter[] parameters, System.Data.SqlClient.SqlConnection connection)
		{
			var dt = new System.Data.DataTable();

			try
			{
				using (var cmd = connection.CreateCommand())
				{
					// 0 disables the command timeout, so a long query waits indefinitely.
					cmd.CommandTimeout = 0;
					cmd.CommandText = query;
					cmd.CommandType = System.Data.CommandType.Text;
					if (parameters != null)
					{
						// Parameter objects join this command's collection and cannot be added to
						// another command afterwards, so each call needs fresh SqlParameter
						// instances.
						cmd.Parameters.AddRange(parameters);
					}

					// Only a closed connection is opened, and it is never closed here, so it stays
					// open for the caller.
					if (cmd.Connection.State != System.Data.ConnectionState.Open)
					{
						cmd.Connection.Open();
					}

					using (var rdr = cmd.ExecuteReader())
					{
						// DataTable.Load builds the columns from the reader's schema; an empty
						// result gives a table with columns and no rows.
						dt.Load(rdr);
					}
				}
			}
			catch
			{
				throw;
			}
			finally
			{
			}

			return dt;
		}

		// pobiera dane na podstawie zapytania i filtrów na conString
		public static System.Data.DataTable Result(string query, System.Data.SqlClient.SqlParameter[] parameters, string connectionString)
		{
			var dt = new System.Data.DataTable();

			try
			{
				// Opens and disposes its own connection on every call, so nothing stays open
				// afterwards.
				using (var conn = new System.Data.SqlClient.SqlConnection(connectionString))
				{
					conn.Open();
					using (var cmd = conn.CreateCommand())
					{
						cmd.CommandTimeout = 0;
						cmd.CommandText = query;
						cmd.CommandType = System.Data.CommandType.Text;
						if (parameters != null)
						{
							cmd.Parameters.AddRange(parameters);
						}

						using (var rdr = cmd.ExecuteReader())
						{
							dt.Load(rdr);
						}
					}
				}
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
			}

			return dt;
		}

		/// <summary>
		/// A call with three arguments binds to the overload above, which needs no default value,
		/// so this one is reached only when bCzySP is passed explicitly. With true, query is the
		/// procedure name and the parameters are passed to it by name; with false it behaves like
		/// the text overload.
		/// </summary>
		public static System.Data.DataTable Result(string query
			, System.Data.SqlClient.SqlParameter[] parameters
			, string connectionString
			, bool bCzySP = false)
		{
			var dt = new System.Data.DataTable();

			try
			{
				using (var conn = new System.Data.SqlClient.SqlConnection(connectionString))
				{
					conn.Open();
					using (var cmd = conn.CreateCommand())
					{
						cmd.CommandTimeout = 0;
						cmd.CommandText = query;
						cmd.CommandType = bCzySP == true ? System.Data.CommandType.StoredProcedure : System.Data.CommandType.Text;
						if (parameters != null)
						{
							cmd.Parameters.AddRange(parameters);
						}

						using (var rdr = cmd.ExecuteReader())
						{
							dt.Load(rdr);
						}
					}
				}
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
			}

			return dt;
		}


		/// <summary>
		/// Executes sp_CzyUserMaPrawo as a text batch with positional arguments on an already open
		/// connection and grants the right when the procedure returns at least one row; the row
		/// contents are not read. Any error is shown in a message box and the result is false.
		/// </summary>
		public static bool UserMaPrawoDo(System.Data.SqlClient.SqlConnection connection, int idUsera, string sUprawnienie, string sModul)
		{
			bool bReturn = false;
			try
			{
				using (var command = new System.Data.SqlClient.SqlCommand())
				{
					command.CommandType = System.Data.CommandType.Text;
					command.Connection = connection;
					command.CommandText = "sp_CzyUserMaPrawo @idUsera, @sUprawnienie, @sModul";
					command.Parameters.AddWithValue("@idUsera", idUsera);
					// Null strings become empty because a parameter whose value is null is not
					// sent to the server at all.
					command.Parameters.AddWithValue("@sUprawnienie", sUprawnienie ?? string.Empty);
					command.Parameters.AddWithValue("@sModul", sModul ?? string.Empty);
					using (System.Data.SqlClient.SqlDataReader dr = command.ExecuteReader())
					{
						if (dr.HasRows == true)
						{
							bReturn = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
			return bReturn;
		}

		/// <summary>
		/// Same check as the overload above, with the warehouse id passed as a fourth positional
		/// argument.
		/// </summary>
		public static bool UserMaPrawoDo(System.Data.SqlClient.SqlConnection connection, int idUsera, string sUprawnienie, string sModul, int idMagazynu)
		{
			bool bReturn = false;
			try
			{
				using (var command = new System.Data.SqlClient.SqlCommand())
				{
					command.CommandType = System.Data.CommandType.Text;
					command.Connection = connection;
					command.CommandText = "sp_CzyUserMaPrawo @idUsera, @sUprawnienie, @sModul, @idMagazynu";
					command.Parameters.AddWithValue("@idUsera", idUsera);
					command.Parameters.AddWithValue("@sUprawnienie", sUprawnienie ?? string.Empty);
					command.Parameters.AddWithValue("@sModul", sModul ?? string.Empty);
					command.Parameters.AddWithValue("@idMagazynu", idMagazynu);
					using (System.Data.SqlClient.SqlDataReader dr = command.ExecuteReader())
					{
						if (dr.HasRows == true)
						{
							bReturn = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
			return bReturn;
		}
	}
}
