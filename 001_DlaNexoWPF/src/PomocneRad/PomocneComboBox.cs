/*
 * Fills Telerik combo and autocomplete controls from SQL queries on an already open connection,
 * turning each row into a Pomocne.MyComboBoxList whose ID and Name come from named columns through
 * SqlDataHelper, then finds, adds or removes those items. ZasilKontrolke adds to Items, while the
 * ZamDD methods and pobierzMagazynyCB bind a new list to ItemsSource. DodajElement and UsunElement
 * work through Items, which WPF rejects while ItemsSource is set. Query errors are shown in a
 * message box.
 */
using System.Data.SqlClient;
using System.Windows.Controls;

namespace PomocneRad
{
	public class PomocneComboBox
	{
		/// <summary>
		/// Column names default to "Value" and "Name", so the query must alias its columns, e.g.
		/// SELECT Id AS Value, Nazwa AS Name; NULLs arrive as 0 and an empty string. A failure
		/// partway through keeps the rows already added.
		/// </summary>
		public static void ZasilKontrolke(ref Telerik.Windows.Controls.RadComboBox Lista, SqlConnection myConn, string sSQL, string sValue = "Value", string sName = "Name")
		{
			try
			{
				if (Lista.Items.Count > 0)
					Lista.Items.Clear();

				using (SqlCommand cmd1 = new SqlCommand(sSQL, myConn))
				{
					using (System.Data.IDataReader dr1 = cmd1.ExecuteReader())
					{
						while (dr1.Read())
						{
							Pomocne.MyComboBoxList mBX = new Pomocne.MyComboBoxList
							{
								ID = SqlDataHelper.GetInt(dr1, sValue),
								Name = SqlDataHelper.GetString(dr1, sName)
							};
							Lista.Items.Add(mBX);
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				System.Windows.MessageBox.Show(ex.Message);
			}
			finally
			{ }
		}

		/// <summary>
		/// Lists warehouses not yet linked to the user's profile, matching idUsera against
		/// Osoba_Id. When no user row matches, the inner set is empty and every warehouse is
		/// listed. An empty result still binds an empty list, replacing the previous items.
		/// </summary>
		public static void pobierzMagazynyCB(string idUsera, ref Telerik.Windows.Controls.RadAutoCompleteBox Lista, SqlConnection conn)
        {
            try
            {
                string sSQL = "SELECT Id, Symbol FROM ModelDanychContainer.Magazyny WHERE Id NOT IN (SELECT Magazyn_Id FROM ModelDanychContainer.MagazynProfile WHERE Uzytkownik_Id=(SELECT id FROM ModelDanychContainer.Uzytkownicy WHERE Osoba_Id=@idUsera)) ORDER BY Id";
                using (SqlCommand cmd1 = new SqlCommand(sSQL, conn))
                {
                    cmd1.Parameters.AddWithValue("@idUsera", idUsera);
                    using (SqlDataReader dr1 = cmd1.ExecuteReader())
                    {
                        System.Collections.Generic.List<Pomocne.MyComboBoxList> list = new System.Collections.Generic.List<Pomocne.MyComboBoxList>();                        
                        if (dr1.HasRows)
                        {
                            while (dr1.Read())
                            {
                                Pomocne.MyComboBoxList tmp = new Pomocne.MyComboBoxList();
                                tmp.ID = System.Convert.ToInt32(dr1["Id"]);
                                tmp.Name = dr1["Symbol"].ToString();
                                list.Add(tmp);
                            }
                        }
                        Lista.ItemsSource = list;
                        dr1.Close();
                    }
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
        }

		/// <summary>
		/// Same exclusion query as pobierzMagazynyCB but returning Id and Nazwa, so callers have to
		/// pass sValue "Id" and sName "Nazwa"; with the defaults GetOrdinal finds no such columns
		/// and the error lands in the message box.
		/// </summary>
		public static void ZasilKontrolkeMagazynyZamDD(string idUsera, ref Telerik.Windows.Controls.RadComboBox Lista, SqlConnection myConn, string sValue = "Value", string sName = "Name")
		{
			string sSQL = @"SELECT Id, Nazwa FROM ModelDanychContainer.Magazyny WHERE Id NOT IN (
                            SELECT Magazyn_Id FROM ModelDanychContainer.MagazynProfile 
                            WHERE Uzytkownik_Id=(SELECT id FROM ModelDanychContainer.Uzytkownicy
                            WHERE Osoba_Id=@idUsera)) ORDER BY Id";

			PomocneComboBox.ZasilKontrolkeZamDD(ref Lista, myConn, sSQL, new SqlParameter[] { new SqlParameter("@idUsera", idUsera) }, sValue, sName);
		}

		/// <summary>
		/// Entry point without parameters; passes null so none are added to the command.
		/// </summary>
		public static void ZasilKontrolkeZamDD(ref Telerik.Windows.Controls.RadComboBox Lista, SqlConnection myConn, string sSQL, string sValue = "Value", string sName = "Name")
		{
			PomocneComboBox.ZasilKontrolkeZamDD(ref Lista, myConn, sSQL, null, sValue, sName);
		}

		private static void ZasilKontrolkeZamDD(ref Telerik.Windows.Controls.RadComboBox Lista, SqlConnection myConn, string sSQL, SqlParameter[] parameters, string sValue, string sName)
		{
			try
			{
				// ItemsSource is cleared first because WPF refuses Items.Clear while a source is
				// bound.
				Lista.ItemsSource = null;
				if (Lista.Items.Count > 0)
					Lista.Items.Clear();

				System.Collections.Generic.List<Pomocne.MyComboBoxList> list = null;

				using (SqlCommand cmd1 = new SqlCommand(sSQL, myConn))
				{
					if (parameters != null)
						cmd1.Parameters.AddRange(parameters);

					using (System.Data.IDataReader dr1 = cmd1.ExecuteReader())
					{
						list = new System.Collections.Generic.List<Pomocne.MyComboBoxList>();

						while (dr1.Read())
						{
							list.Add(new Pomocne.MyComboBoxList
							{
								ID = SqlDataHelper.GetInt(dr1, sValue),
								Name = SqlDataHelper.GetString(dr1, sName)
							});
						}
						// The list is bound only after every row is read, so a failure mid-read
						// leaves the control empty rather than half filled.
						Lista.ItemsSource = list;
					}
				}
			}
			catch (System.Exception ex)
			{
				System.Windows.MessageBox.Show(ex.Message);
			}
			finally
			{ }
		}

		public static void DodajElement(ref Telerik.Windows.Controls.RadComboBox Lista, int iValue, string sName)
		{
			Lista.Items.Add(new Pomocne.MyComboBoxList { ID = iValue, Name = sName });
		}
		/// <summary>
		/// String variant: the value goes into Val and ID stays 0; any failure to add is silently
		/// ignored.
		/// </summary>
		public static void DodajElement(ref Telerik.Windows.Controls.RadComboBox Lista, string sValue, string sName)
		{
			try
			{
				Lista.Items.Add(new Pomocne.MyComboBoxList { Name = sName, Val = sValue });
			}
			catch
			{	}
		}

		public static void UsunElement(ref Telerik.Windows.Controls.RadComboBox Lista, int iWybrany)
		{
			Lista.Items.RemoveAt(iWybrany);
		}

		/// <summary>
		/// Selects the first item whose ID equals iValue; with no match the selection stays as it
		/// was. Every item is cast to MyComboBoxList, so any other item type throws
		/// InvalidCastException.
		/// </summary>
		public static void UstawWybrany(ref Telerik.Windows.Controls.RadComboBox Lista, int iValue)
		{
			for (int i = 0; i < Lista.Items.Count; i++)
			{
				if (((Pomocne.MyComboBoxList)Lista.Items[i]).ID == iValue)
				{
					Lista.SelectedIndex = i;
					break;
				}
			}
		}
		public static void UstawWybrany(ref Telerik.Windows.Controls.RadComboBox Lista, string sTekst)
		{
			UstawWybranyTekst(ref Lista, sTekst, true);
		}
		public static void UstawWybranyT(ref Telerik.Windows.Controls.RadComboBox Lista, string sTekst)
		{
			UstawWybranyTekst(ref Lista, sTekst);
		}
		/// <summary>
		/// With bPelny true the first item whose Name equals sTekst is selected; with false the
		/// first whose Name contains it, case-sensitively, so an empty sTekst matches the first
		/// item. Example: items "Magazyn A" and "Magazyn B" with sTekst "Magazyn" select "Magazyn
		/// A". UstawWybrany(string) uses the exact form, UstawWybranyT the substring form.
		/// </summary>
		public static void UstawWybranyTekst(ref Telerik.Windows.Controls.RadComboBox Lista, string sTekst, bool bPelny = false)
		{
			for (int i = 0; i < Lista.Items.Count; i++)
			{
				if (bPelny == true)
				{
					if (((Pomocne.MyComboBoxList)Lista.Items[i]).Name == sTekst)
					{
						Lista.SelectedIndex = i;
						break;
					}
				}
				else
				{
					if (((Pomocne.MyComboBoxList)Lista.Items[i]).Name.Contains(sTekst))
					{
						Lista.SelectedIndex = i;
						break;
					}
				}
			}
		}
	}
}
