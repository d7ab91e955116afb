/*
 * Reads the first worksheet of an Excel workbook through the ACE OLE DB provider and maps its
 * column headers onto a list of expected column names. The caller sets PlikExcel and
 * KolumnyWzorcowe, then calls ZbudujTabeleMapingu to get a Source/Destination table built from the
 * sheet's headers, may edit TabelaMapingu, and finally calls CzytajExcel. CzytajExcel turns the
 * mapped rows into a SELECT list that renames each source column. All three properties write
 * static fields, so the file name, the expected names and the mapping are shared by every DlaExcel
 * instance. Each read opens its own connection built by GetConnectionString and finds the sheet
 * name through GetSheetNames.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Pomocne
{
    [ComVisible(false)]
    public class DlaExcel
    {
        public string  PlikExcel 
        {
            get
            {
                return sFileName;
            }
            set
            {
                sFileName = value;
            }

        }

        public List<string> KolumnyWzorcowe
        {
            set
            {
                aKolumnyWzorcowe = value;
            }
        }

        public DataTable TabelaMapingu
        {
            get
            {
                return dtTabelaMapingu;
            }
            set
            {
                dtTabelaMapingu = value;
            }
        }

        /// <summary>
        /// Static, so setting PlikExcel on one instance changes the file that every other instance
        /// reads.
        /// </summary>
        private static string sFileName;
        /// <summary>
        /// Must be set through KolumnyWzorcowe before ZbudujTabeleMapingu runs, because that method
        /// calls Contains on it. Its entries should be lowercase, since headers are lowercased and
        /// then matched exactly and case-sensitively.
        /// </summary>
        private static List<string> aKolumnyWzorcowe;

        private static DataTable dtTabelaMapingu;



        /// <summary>
        ///   Wypełnia (lub tworzy) tabelkę mapingu pól
        /// </summary> 
        public void ZbudujTabeleMapingu( bool bWielkoscLiter = false)
        {

            // With no file name the method returns without creating or changing the mapping table.
            if (!String.IsNullOrEmpty(sFileName))
            {
                dtTabelaMapingu = new System.Data.DataTable("TabelaMapowania");
                DataColumn dtCol = new DataColumn();
                
                dtCol.DataType = typeof(string);
                dtCol.ColumnName = "Source";
                dtTabelaMapingu.Columns.Add(dtCol);

                dtCol = new DataColumn();
                dtCol.DataType = typeof(string);
                dtCol.ColumnName = "Destination";
                dtTabelaMapingu.Columns.Add(dtCol);

                // Reads the whole first sheet with SELECT *, only to take its column names from
                // the resulting DataTable.
                DataSet dsExcel = CzytajKolumnyExcel(GetConnectionString(sFileName));


                DataTable dt = dsExcel.Tables[0];
                int i = 0;
                foreach (DataColumn dataColumn in dt.Columns)
                {
                    string sSourceKolumna;
                    sSourceKolumna = dt.Columns[i].ColumnName.Trim();

                    DataRow dtRow = dtTabelaMapingu.NewRow();
                    dtRow["Source"] = sSourceKolumna;

                    // Example: the header ' Cena ' is trimmed to the Source 'Cena' and lowercased
                    // to 'cena'. If KolumnyWzorcowe holds 'cena', Destination becomes 'cena';
                    // otherwise it is empty and BudujMapingSQL later leaves the column out.
                    string sSzukana = sSourceKolumna.ToLower();

                    if (aKolumnyWzorcowe.Contains(sSzukana))
                    {
                        dtRow["Destination"] = aKolumnyWzorcowe.FirstOrDefault(w => w == sSzukana);
                    }
                    else
                    {
                        dtRow["Destination"] = "";
                    }

                    dtTabelaMapingu.Rows.Add(dtRow);
                    i++;
                }
            }
        }


        public DataSet CzytajExcel(string sKolumny = "")
        {
            // An explicit sKolumny bypasses the mapping table; otherwise TabelaMapingu must
            // already exist, because BudujMapingSQL reads it.
            if (sKolumny.Length == 0)
            {
                sKolumny = BudujMapingSQL();
            }

            DataSet ds = new DataSet();

            string sConnectionString = GetConnectionString(sFileName);
            using (OleDbConnection conn = new OleDbConnection(sConnectionString))
            {
                conn.Open();

                using (OleDbCommand cmd = new OleDbCommand())
                {
                    cmd.Connection = conn;

                    //Get the list of sheet tables and store them
                    DataTable dtSheetTable = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                    DataTable dt;

                    dt = new DataTable();
                    string[] sSheets;
                    // GetSheetNames opens a separate connection on the same string to list the
                    // workbook's tables.
                    sSheets = GetSheetNames(sConnectionString);
                    // We only want to get sheet[0], We assume our data to be on the sheet[0],
                    cmd.CommandText = "SELECT " + sKolumny + "  FROM [" + sSheets[0] + "]";
                    dt.TableName = sSheets[0];
                    OleDbDataAdapter oleda = new OleDbDataAdapter(cmd);
                    // Example: with the mappings Nazwa→nazwa and Cena→cena, the query is SELECT
                    // [Nazwa] AS [nazwa], [Cena] AS [cena] FROM [sheet], so the filled table
                    // carries the destination names as its column names.
                    oleda.Fill(dt);

                    ds.Tables.Add(dt);
                }
                return ds;
            }
        }

        ///  <summary>
        ///    Pobiera zbiór nazw arkuszy 
        ///  </summary>
        private string[] GetSheetNames(string cs)
        {
            string[] sheets = null;

            try
            {
                // An empty string skips the lookup, and the method returns null.
                if (cs.Length > 0)
                {
                    using (System.Data.OleDb.OleDbConnection excelCon = new System.Data.OleDb.OleDbConnection(cs))
                    {
                        excelCon.Open();

                        DataTable excelSchema = excelCon.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, null);
                        // Holds one entry per row of the Tables schema, in the order the provider
                        // returns them.
                        sheets = new string[excelSchema.Rows.Count];

                        int i = 0;
                        foreach (DataRow row in excelSchema.Rows)
                        {
                            sheets[i] = row["TABLE_NAME"].ToString().Trim();
                            i++;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is kept; the exception's type and stack trace are replaced by a
                // plain Exception.
                throw new Exception(ex.Message);
            }

            return sheets;
        }

        /// <summary>
        /// Buduję łańcuch połączenia do Excel na podstawie nazwy pliku
        /// </summary>
        /// <param name="filename">Pełna nazwa pliku Excel.</param> 
        public string GetConnectionString(string filename)
        {
            Dictionary<string, string> props = new Dictionary<string, string>();
            StringBuilder sb = new StringBuilder();

            // An empty or null name yields an empty connection string instead of an error.
            if (!String.IsNullOrEmpty(filename))
            {
                // tworzenie wszystkiej parametrów ConnectionString
                props["Provider"] = "Microsoft.ACE.OLEDB.16.0";
                // Example: for a.xls the result holds the Provider, Extended Properties and Data
                // Source pairs, each written as key=value and followed by ';'.
                props["Extended Properties"] = "Excel 8.0";
                props["Data Source"] = filename;

                // złączanie do jednego stringa
                foreach (KeyValuePair<string, string> prop in props)
                {
                    sb.Append(prop.Key);
                    sb.Append('=');
                    sb.Append(prop.Value);
                    sb.Append(';');
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Copies a StringCollection into a List&lt;string&gt; in index order.
        /// </summary>
        public List<string> getList(System.Collections.Specialized.StringCollection lista)
        {
            List<string> listOfString = new List<string>();

            for (int i = 0; i < lista.Count; i++)
            {
                listOfString.Add(lista[i]);

            }
            return listOfString;
        }


        /// <summary>
        /// Buduję mapę pól dla brokera Jet na podstawie tabeli mapingu
        /// </summary> 
        private string BudujMapingSQL()
        {

            StringBuilder sbSQLCommand = new StringBuilder();
            // Rows whose Destination is empty or '(brak)' are left out, so those source columns
            // are not selected at all.
            for (int i = 0; i < dtTabelaMapingu.Rows.Count; i++)
            {
                if (!(dtTabelaMapingu.Rows[i]["Destination"].ToString() == "") &&
                    !(dtTabelaMapingu.Rows[i]["Destination"].ToString() == "(brak)"))
                    sbSQLCommand.Append(String.Format("[{0}] AS [{1}], ", dtTabelaMapingu.Rows[i]["Source"], dtTabelaMapingu.Rows[i]["Destination"]));
            }

            try
            {
                // Drops the trailing ', ' after the last item. When no row was mapped the length
                // is 0, so Remove throws, the catch swallows it, and an empty string is returned.
                sbSQLCommand.Remove(sbSQLCommand.Length - 2, 2);
            }
            catch
            {

            }

            return sbSQLCommand.ToString();
        }


        /// <summary>
        /// Returns every row and column of the first sheet in a one-table DataSet whose table is
        /// named after the sheet.
        /// </summary>
        public DataSet CzytajKolumnyExcel(string connectionString)
        {
            DataSet ds = new DataSet();
            string[] sSheets;
            sSheets = GetSheetNames(connectionString);

            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                conn.Open();
                OleDbCommand cmd = new OleDbCommand();
                cmd.Connection = conn;

                DataTable dt = new DataTable();
                // We only want to get sheet[0], We assume our data to be on the sheet[0],
                cmd.CommandText = "SELECT * FROM [" + sSheets[0] + "]";
                dt.TableName = sSheets[0];
                OleDbDataAdapter oleda = new OleDbDataAdapter(cmd);

                oleda.Fill(dt);

                ds.Tables.Add(dt);

                conn.Close();
                return ds;
            }

        }

        /// <summary>
        /// query must be the select part without FROM, such as 'SELECT [Cena]'. The method appends
        /// ' FROM [first sheet]' and returns the filled table.
        /// </summary>
        public DataTable CzytajDane(string connectionString, string query)
        {
            DataTable dt = new DataTable();

            string[] sSheets;
            sSheets = GetSheetNames(connectionString);

            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                conn.Open();
                OleDbCommand cmd = new OleDbCommand();
                cmd.Connection = conn;
               
                cmd.CommandText = query + " FROM [" + sSheets[0] + "]";
                dt.TableName = sSheets[0];
                OleDbDataAdapter oleda = new OleDbDataAdapter(cmd);

                oleda.Fill(dt);


                conn.Close();
            }
            return dt;
        }
    }
}
