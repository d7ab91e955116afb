/*
 * Static SQL lookups against a nexo database: an operator's login, the installed product's
 * deployment folder name, and the company's tax number or short name. The first two open their own
 * connection from a connection string. The company lookups reuse the caller's connection and leave
 * its open or closed state as they found it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.InteropServices;

namespace Pomocne
{
	[ComVisible(false)]
	public class Nexo
	{
		public static string DajLoginDla(int idUsera, string connString)
		{
			using (var conn = new SqlConnection(connString))
			using (var cmd = new SqlCommand("SELECT Login FROM ModelDanychContainer.Uzytkownicy WHERE Osoba_Id = @idUsera", conn))
			{
				cmd.Parameters.AddWithValue("@idUsera", idUsera);
				conn.Open();
				// Convert.ToString turns a missing row, which gives a null scalar, into an empty
				// string.
				return Convert.ToString(cmd.ExecuteScalar());
			}
		}

		// nazwa folderu wdrożenia: produkt i jego wersja zainstalowana w podmiocie
		public static string DajDeploymentName(string podmiot, string connString)
		{
			using (var conn = new SqlConnection(connString))
			using (var cmd = new SqlCommand("SELECT TOP 1 Name, VersionMajor, VersionMinor, VersionBuild, VersionRevision FROM InsLauncher.InstalledProducts WHERE Name = @nazwa", conn))
			{
				// The product name is fixed; the podmiot argument only selects which database is
				// queried.
				cmd.Parameters.AddWithValue("@nazwa", "Nexo");
				conn.Open();
				// An empty podmiot keeps the database named in the connection string; podmiot must
				// not be null.
				if (podmiot.Length > 0)
					conn.ChangeDatabase(podmiot);
				using (var dr = cmd.ExecuteReader())
				{
					if (!dr.Read())
						throw new Exception("Podmiot " + podmiot + " nie zawiera nexo");
					// The result takes the form
					// Name_VersionMajor.VersionMinor.VersionBuild.VersionRevision, the same shape
					// as a folder under KopiowanieBinariow.FolderWdrozen.
					return string.Format("{0}_{1}.{2}.{3}.{4}", dr["Name"], dr["VersionMajor"], dr["VersionMinor"], dr["VersionBuild"], dr["VersionRevision"]);
				}
			}
		}

		public static string DajNIP(SqlConnection conn)
		{
			return DajDaneFirmy(conn, "NIP");
		}

		public static string DajNazwe(SqlConnection conn)
		{
			return DajDaneFirmy(conn, "NazwaSkrocona");
		}

		// dane podmiotu firmy, na którą pracuje baza
		private static string DajDaneFirmy(SqlConnection conn, string sPole)
		{
			// Opens only a closed connection, and the finally block closes only a connection
			// opened here.
			bool bOtwarte = conn.State == ConnectionState.Open;
			if (!bOtwarte)
				conn.Open();
			try
			{
				// The company is the Podmiot linked to the lowest Firmy Id; both columns are
				// selected, and sPole names the one RunSQLRetString returns.
				string sSQL = "SELECT TOP 1 p.NIP, p.NazwaSkrocona FROM ModelDanychContainer.Firmy f INNER JOIN ModelDanychContainer.Podmioty p ON p.Id = f.Podmiot_Id ORDER BY f.Id";
				return Pomocne.RunSQLRetString(conn, sSQL, sPole, false);
			}
			finally
			{
				if (!bOtwarte)
					conn.Close();
			}
		}
	}
}
