/*
 * Reads and stores the program's license record for one company tax number in SQL Server through
 * two stored procedures. Both public methods go through Wykonaj. It opens the connection if needed
 * and runs four embedded scripts. It then builds a stored-procedure command already carrying @NIP
 * and @Program and hands it to a lambda, which sets the procedure name and any extra parameters.
 * Loaded values live in properties settable only inside the class, and they keep their defaults
 * until a read finds a row.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace DlaNexo_WPF
{
    /// <summary>
    /// Licencja programu dla NIP-u firmy, zapisana w bazie przez procedury ___i_sys_Licencja_Daj i ___i_sys_Licencja_Zmien.
    /// </summary>
    public class Licencja
    {
        private readonly string sNIP;
        private readonly string sProgram;

        public Licencja(string nip, string program, string wersja)
        {
            sNIP = nip;
            sProgram = program;
        }

        public DateTime DataWaznosci { get; private set; }
        public bool CzyDemo { get; private set; }
        public string NrLicencji { get; private set; }
        public string Dystrybutor { get; private set; }
        public int IleStanowisk { get; private set; }
        public DateTime DataLicencji { get; private set; }

        public string DajNrLicencji
        {
            get { return NrLicencji; }
        }

        public string DajDateLicencji
        {
            // Formatted with the current culture's short date pattern; before any successful read
            // DataLicencji is DateTime.MinValue.
            get { return DataLicencji.ToShortDateString(); }
        }

        /// <summary>
        /// Zwraca true, gdy odczytano licencję zapisaną dla tego NIP-u i programu.
        /// </summary>
        public bool WczytajDaneLicencjiDB(SqlConnection conn)
        {
            return Wykonaj(conn, cmd =>
            {
                cmd.CommandText = "dbo.___i_sys_Licencja_Daj";
                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    // Only the first row is used; when the procedure returns none, the properties
                    // keep their earlier values and the call yields false.
                    if (!dr.Read())
                        return false;
                    // Convert throws on DBNull for the boolean, date and integer columns, so the
                    // procedure must return these filled.
                    CzyDemo = Convert.ToBoolean(dr["CzyDemo"]);
                    DataWaznosci = Convert.ToDateTime(dr["DataWaznosci"]);
                    IleStanowisk = Convert.ToInt32(dr["IleStanowisk"]);
                    NrLicencji = Convert.ToString(dr["NrLicencji"]);
                    Dystrybutor = Convert.ToString(dr["Dystrybutor"]);
                    DataLicencji = Convert.ToDateTime(dr["DataLicencji"]);
                    return true;
                }
            });
        }

        /// <summary>
        /// Zapisuje licencję przyznaną przez serwis licencji.
        /// </summary>
        public void ZapiszLicencjeDB(SqlConnection conn, string program, string wersja, bool czyDemo, string licencja, DateTime dataWaznosci,
            int ileStanowisk, string nrLicencji, string daneDystrybutora, int wersjaGeneratora)
        {
            Wykonaj(conn, cmd =>
            {
                cmd.CommandText = "dbo.___i_sys_Licencja_Zmien";
                // Wykonaj already added @Program from the constructor's value; this overwrites it
                // with the program argument of this call.
                cmd.Parameters["@Program"].Value = program;
                cmd.Parameters.AddWithValue("@Wersja", wersja);
                cmd.Parameters.AddWithValue("@CzyDemo", czyDemo);
                cmd.Parameters.AddWithValue("@Licencja", licencja);
                cmd.Parameters.AddWithValue("@DataWaznosci", dataWaznosci);
                cmd.Parameters.AddWithValue("@IleStanowisk", ileStanowisk);
                // A null number or distributor is passed as DBNull.Value, so the procedure
                // receives SQL NULL rather than a missing parameter.
                cmd.Parameters.AddWithValue("@NrLicencji", (object)nrLicencji ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@Dystrybutor", (object)daneDystrybutora ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@WersjaGeneratora", wersjaGeneratora);
                return cmd.ExecuteNonQuery() != 0;
            });
        }

        // Tabela i procedury licencji (oraz tabela parametrów programu) są zakładane, gdy ich brak.
        private bool Wykonaj(SqlConnection conn, Func<SqlCommand, bool> akcja)
        {
            // Remembers whether the caller handed in an open connection, so the finally block
            // closes only a connection this method opened.
            bool bOtwarte = conn.State == ConnectionState.Open;
            if (!bOtwarte)
                conn.Open();
            try
            {
                // The scripts run on every call and before the command, so the procedures exist by
                // the time akcja executes one.
                Pomocne.Pomocne.RunSQL(conn, Properties.Resources.___i_sys_Licencje_);
                Pomocne.Pomocne.RunSQL(conn, Properties.Resources.___i_sys_Parametry_);
                Pomocne.Pomocne.RunSQL(conn, Properties.Resources.___i_sys_Licencja_Daj_);
                Pomocne.Pomocne.RunSQL(conn, Properties.Resources.___i_sys_Licencja_Zmien_);
                using (SqlCommand cmd = new SqlCommand { Connection = conn, CommandType = CommandType.StoredProcedure })
                {
                    // Both key parameters are added here, so each lambda only names its procedure
                    // and adds its own parameters.
                    cmd.Parameters.AddWithValue("@NIP", sNIP ?? "");
                    cmd.Parameters.AddWithValue("@Program", sProgram ?? "");
                    return akcja(cmd);
                }
            }
            finally
            {
                if (!bOtwarte)
                    conn.Close();
            }
        }
    }
}
