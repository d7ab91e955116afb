/*
 * Lists the profiles stored in SQL Server for the current application name and user, and lets the
 * user pick one or delete one. The constructor fills ListaProfil at once through a stored
 * procedure. Wybierz closes the window only when a profile name is selected. Usun asks for
 * confirmation, runs the delete procedure, and then reloads the list. Both database methods share
 * the connection object kept in the application settings. Each opens that connection if needed and
 * closes it in a finally block. All errors are swallowed, so a failure shows up only as an
 * unchanged or empty list.
 */
using velleNex.Commands;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace velleNex.ViewModel
{
    public class ZaladujProfil_ViewModel : INotifyPropertyChanged
    {
        private List<string> _lista;
        private string _nazwa;
        /// <summary>
        /// The close callback is stored before the list loads; a failed load leaves ListaProfil
        /// null.
        /// </summary>
        public ZaladujProfil_ViewModel(Action close)
        {
            Close = close;
            Wybierz = new RelayCommand(Wybierz_Click);
            Usun = new RelayCommand(Usun_Click);
            ZasilListe();
        }

        #region command
        public ICommand Wybierz { get; set; }
        public ICommand Usun { get; set; }
        #endregion
        private Action Close { get;  set; }

        #region properties
        public List<string> ListaProfil
        {
            get
            {
                return _lista;
            }
            set
            {
                _lista = value;
                OnPropertyChanged("ListaProfil");
            }
        }
        public string WybranyProfil
        {
            get
            {
                return _nazwa;
            }
            set
            {
                _nazwa = value;
                OnPropertyChanged("WybranyProfil");
            }
        }
        #endregion

        private void Wybierz_Click(object obj)
        {
            try
            {
                // An empty or null selection shows an alert and keeps the window open.
                if (string.IsNullOrEmpty(WybranyProfil))
                    MessageBox.Show("Nie wybrano profilu","Alert");
                else
                    Close?.Invoke();
            }catch
            {

            }
        }
        private void Usun_Click(object obj)
        {
            try
            {
                // The confirmation text quotes the selected name; answering No leaves everything
                // unchanged.
                if(!string.IsNullOrEmpty(WybranyProfil))
                {
                    MessageBoxResult odp = MessageBox.Show("Czy trwale usunąć profil: \"" + WybranyProfil + "\" ? ", "Usuwanie profilu",
                        MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (odp == MessageBoxResult.Yes)
                    {
                        // The delete result is not checked; the list is reloaded either way, so a
                        // failed delete simply shows the profile again.
                        UsunProfil();
                        ZasilListe();
                    }
                }
                else
                {
                    MessageBox.Show("Nie wybrano żadnej pozycji", "Komunikat");
                }
            }catch
            {

            }
        }
        private void ZasilListe()
        {
            try
            {
                // The user id is the first '|'-separated part of the decrypted sUser setting,
                // converted to int. If that part is not a number, Convert throws here, before the
                // list is touched, and the list is left unchanged.
                int id_usera = Convert.ToInt32(Pomocne.Szyfrowanie.Deszyfrujv2(Properties.Settings.Default.sUser).Split(new char[] { '|' })[0]);
                // Uses the shared connection from settings, opening it only when needed. The
                // finally block closes it, after an exception too.
                if (Properties.Settings.Default.sSqlConn.State != ConnectionState.Open)
                    Properties.Settings.Default.sSqlConn.Open();
                using (SqlCommand myCmd = new SqlCommand())
                {
                    myCmd.CommandType = CommandType.StoredProcedure;
                    myCmd.Connection = Properties.Settings.Default.sSqlConn;
                    myCmd.CommandText = "[__welrobex_Pobierz_Liste_Parametow]";
                    SqlParameter tempParam = new SqlParameter();
                    tempParam.ParameterName = "@nazwa_app";
                    tempParam.SqlDbType = SqlDbType.NVarChar;
                    tempParam.Value = Properties.Settings.Default.Nazwa;
                    myCmd.Parameters.Add(tempParam);
                    tempParam = new SqlParameter();
                    tempParam.ParameterName = "@id_usera";
                    tempParam.SqlDbType = SqlDbType.Int;
                    tempParam.Value = id_usera;
                    myCmd.Parameters.Add(tempParam);
                    using (SqlDataReader reader = myCmd.ExecuteReader())
                    {
                        // The list is reset before the rows are read, so a query that returns no
                        // rows leaves an empty list rather than the old one.
                        ListaProfil = new List<string>();
                        if (reader.HasRows)
                        {
                            List<string> lista = new List<string>();
                            while (reader.Read())
                            {
                                string tempNazwa = reader["Nazwa"].ToString();
                                // Rows whose Nazwa is empty or null are skipped.
                                if (!string.IsNullOrEmpty(tempNazwa)) lista.Add(tempNazwa);
                            }
                            ListaProfil = lista;
                        }
                        reader.Close();
                    }
                }
            }catch
            {

            }
            finally
            {
                if (Properties.Settings.Default.sSqlConn.State == ConnectionState.Open)
                    Properties.Settings.Default.sSqlConn.Close();
            }
        }
        /// <summary>
        /// Deletes the selected profile by application name, profile name and user id, with the
        /// user id worked out as in ZasilListe. Returns true only when the command ran without an
        /// exception.
        /// </summary>
        private bool UsunProfil()
        {
            bool wynik = false;
            try
            {
                int id_usera = Convert.ToInt32(Pomocne.Szyfrowanie.Deszyfrujv2(Properties.Settings.Default.sUser).Split(new char[] { '|' })[0]);
                if (Properties.Settings.Default.sSqlConn.State != ConnectionState.Open)
                    Properties.Settings.Default.sSqlConn.Open();
                using (SqlCommand myCmd = new SqlCommand())
                {
                    myCmd.CommandType = CommandType.StoredProcedure;
                    myCmd.Connection = Properties.Settings.Default.sSqlConn;
                    myCmd.CommandText = "[__welrobex_Usun_Parametr]";
                    SqlParameter tempParam = new SqlParameter();
                    tempParam.ParameterName = "@nazwa_app";
                    tempParam.SqlDbType = SqlDbType.NVarChar;
                    tempParam.Value = Properties.Settings.Default.Nazwa;
                    myCmd.Parameters.Add(tempParam);
                    tempParam = new SqlParameter();
                    tempParam.ParameterName = "@nazwa_profilu";
                    tempParam.SqlDbType = SqlDbType.NVarChar;
                    tempParam.Value = WybranyProfil;
                    myCmd.Parameters.Add(tempParam);
                    tempParam = new SqlParameter();
                    tempParam.ParameterName = "@id_usera";
                    tempParam.SqlDbType = SqlDbType.Int;
                    tempParam.Value = id_usera;
                    myCmd.Parameters.Add(tempParam);
                    // The number of affected rows is not inspected, so a name that matched nothing
                    // still yields true.
                    myCmd.ExecuteNonQuery();
                    wynik = true;
                }
            }catch
            {
            }
            finally
            {
                // Closes the shared connection whether or not it was open before the call,
                // matching ZasilListe.
                if (Properties.Settings.Default.sSqlConn.State == ConnectionState.Open)
                    Properties.Settings.Default.sSqlConn.Close();
            }
            return wynik;
        }
        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
