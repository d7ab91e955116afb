/*
 * Imports one DataRow as an assortment item through the shared Sfera handle, either creating a new
 * item or updating an existing one. ZapiszKartoteke first decides whether the item exists, using
 * up to three lookup modes switched on by the shared import parameters. It then copies each filled
 * column onto the item: units of measure, barcodes, pictures, custom fields, suppliers, producer,
 * recipients and price-list entries. Finally it saves the item and reports through its out string
 * and two static counters that carry over between calls. The private helpers turn column text into
 * bools, bytes, integers, decimals, GTU bit flags, unit types and currency records. On bad input
 * they return a default instead of throwing.
 */
using InsERT.Mox.ObiektyBiznesowe;
using InsERT.Mox.BibliotekaDokumentow.ObiektyBiznesowe;
using System;
using System.Collections.Generic;
using System.Linq;
using NexoHelperClass.Core;
using InsERT.Moria.Asortymenty;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.Klienci;
using InsERT.Moria.ModelOrganizacyjny;
using System.Data;
using InsERT.Moria.PolaWlasne2;
using InsERT.Moria.Magazyny;
using InsERT.Moria.CennikiICeny;
using InsERT.Moria.Narzedzia.PolaWlasne2.Zaawansowane;
using System.Data.SqlClient;

namespace velleNex.Models
{
    /// <summary>
    /// All members are static, so the only state kept between rows is the pair of counters below,
    /// shared by every caller in the process.
    /// </summary>
    public static class OperacjeNexo
    {
        /// <summary>
        /// Counts rows whose final save succeeded. Nothing in this class resets it, so totals build
        /// up over several imports unless the caller sets it back to zero.
        /// </summary>
        public static int iIleWczytano;
        /// <summary>
        /// Counts rows skipped because the item already existed and updating was off. It also
        /// counts rows whose processing threw, so it is not only a count of deliberate skips.
        /// </summary>
        public static int iIlePominieto;
        /// <summary>
        /// Maps one row onto an item and saves it. It returns true only when the item's own Zapisz
        /// succeeds; a failed price-list save is only reported in sWynik. Any column may be
        /// missing, because each read sits in its own try and a missing or empty column leaves that
        /// property as it was. sWynik starts with "Dodawanie X - ", "Aktualizowanie X - " or
        /// "Pominięto X" and ends with "OK" or the error text. Exceptions from the core steps are
        /// rethrown carrying only the message.
        /// </summary>
        public static bool ZapiszKartoteke(DataRow dr, bool bAktualizowac, out string sWynik)
        {              
            // Stays false unless the final save of the item succeeds. Skipped rows, failed saves
            // and thrown errors all leave it false.
            bool bRetWynik = false;
            // The handle and the parameters come from static shared state. Both must already be
            // set up, because the handle is used at once to fetch the services and the parameters
            // decide the lookup mode.
            InsERT.Moria.Sfera.Uchwyt oUchwyt = NexoHelperClass.Core.NexoHelperClass.Sfera;
            ParametryClass parametry = Views.PropertyMapping.Parametry;
            // sWynik is set before anything can throw. That way the out parameter always holds a
            // string, even when the method ends with an exception.
            sWynik = "";              
            // Declared outside the try so the finally block can dispose whichever item object
            // ended up in it, whether it was created, found or replaced along the way.
            InsERT.Moria.Asortymenty.IAsortyment oTw = null;  
            try
            {
                // These services are fetched once per row and reused below. They cover the item,
                // unit-of-measure, group and feature registers, plus the default currencies used
                // as the fallback for the purchase-price currency.
                InsERT.Moria.Asortymenty.IAsortymenty oRecTw = oUchwyt.PodajObiektTypu<InsERT.Moria.Asortymenty.IAsortymenty>();
                InsERT.Moria.Asortymenty.IJednostkiMiar oRecJM = oUchwyt.PodajObiektTypu<InsERT.Moria.Asortymenty.IJednostkiMiar>();
                InsERT.Moria.ModelDanych.IWalutyDaneDomyslne oDaneDomyslneWaluty = oUchwyt.PodajObiektTypu<InsERT.Moria.Waluty.IWaluty>().DaneDomyslne;
                InsERT.Moria.Asortymenty.IGrupyAsortymentu oRecGrupaTowarow = oUchwyt.PodajObiektTypu<InsERT.Moria.Asortymenty.IGrupyAsortymentu>();
                InsERT.Moria.Asortymenty.ICechyAsortymentu oRecCecha = oUchwyt.PodajObiektTypu<InsERT.Moria.Asortymenty.ICechyAsortymentu>();
                
                // Przejscie na symbol
                string sSymbol = "";
                try
                {
                    // A DataRow indexer throws when the column does not exist. The empty catch
                    // turns that into an empty symbol, and an empty symbol makes a new item get a
                    // tick-based symbol further down.
                    sSymbol = dr["Symbol"].ToString();
                }
                catch
                {}

                // Przejscie na rodzaj
                string sRodzaj = "";
                try
                {
                    // Upper-cased here and lower-cased again when tested. The type match is
                    // therefore case-insensitive whichever case the file uses.
                    sRodzaj = Convert.ToString(dr["Rodzaj"]).ToUpper();
                }
                catch
                {}

                string sWyszukujPo = "";
                try
                {
                    // WyszukiwaniePo is the key that every lookup mode searches with: a symbol, a
                    // basic barcode or any barcode, depending on the parameters. It is kept apart
                    // from the Symbol column, which only names a newly created item and the skip
                    // message.
                    sWyszukujPo = Convert.ToString(dr["WyszukiwaniePo"]);
                }
                catch
                {}
                // Each enabled lookup mode below overwrites this flag, so when several modes are
                // on, the last enabled one decides. For example, if the symbol is found but the
                // basic-barcode scan finds nothing, the flag ends false and a new item is created.
                bool TowarIstnieje = false;

                // Przejscie na wyszukuj po kodzie towaru
                if (parametry.WyszukajPoSymbolu == true)
                {
                    // Only whether the item exists is kept here. The found object is disposed
                    // straight away, and in update mode the item is looked up again by the same
                    // key.
                    using (InsERT.Moria.Asortymenty.IAsortyment TowarExist = oRecTw.Znajdz(sWyszukujPo))
                    {
                        TowarIstnieje = TowarExist != null;
                    }
                }

                // Przejscie na wyszukiwanie po podstawowym kodzie kreskowym
                if (parametry.WyszykujPoPodstawowymKodzieKreskowym == true)
                {
                    try
                    {
                        // This scans every item in the register. Items without a basic unit or
                        // primary barcode are passed over.
                        int licznik = oRecTw.Dane.Wszystkie().Count(z => z.PodstawowaJednostkaMiaryAsortymentu != null && z.PodstawowaJednostkaMiaryAsortymentu.PodstawowyKodKreskowy != null && z.PodstawowaJednostkaMiaryAsortymentu.PodstawowyKodKreskowy.Kod == sWyszukujPo);
                        // One or more items with this basic barcode counts as found. In update
                        // mode the later Single call throws if there is more than one.
                        TowarIstnieje = (licznik > 0);
                    }
                    catch
                    {
                        // Any error while scanning counts as not found, so in this mode a failed
                        // scan leads to a new item being created.
                        TowarIstnieje = false;
                    }
                }

                // Przejscie na wyszukiwanie po kodzie kreskowym
                if (parametry.WyszykujPoKodzieKreskowym == true)
                {
                    try
                    {
                        // Stays empty unless the query returns a row. An empty value means the
                        // barcode is not known.
                        string symbol_towaru = "";
                        // The format resource takes the code in its {0} slot. Each single quote is
                        // doubled first so the code stays inside a quoted SQL string literal; for
                        // example, O'Neil becomes O''Neil.
                        string sql_cmd = String.Format(Properties.Resources._WyszukujPoKodzieKreskowym_, sWyszukujPo.Replace("'", "''"));

                        // The connection object lives in application settings and is shared. It is
                        // opened only when not already open and closed again once the reader is
                        // done.
                        if (Properties.Settings.Default.sSqlConn.State != ConnectionState.Open) Properties.Settings.Default.sSqlConn.Open();
                        using (SqlCommand cmd = new SqlCommand())
                        {
                            cmd.CommandType = CommandType.Text;
                            cmd.Connection = Properties.Settings.Default.sSqlConn;
                            cmd.CommandText = sql_cmd;
                            // Only the first row's Symbol column is read. Any further matching
                            // rows are ignored, so the first one the query returns wins.
                            using (SqlDataReader dr2 = cmd.ExecuteReader())
                            {
                                if (dr2.HasRows == true)
                                {
                                    if (dr2.Read() == true)
                                    {
                                        symbol_towaru = dr2["Symbol"].ToString();
                                    }
                                }
                            }
                        }
                        if (Properties.Settings.Default.sSqlConn.State == ConnectionState.Open) Properties.Settings.Default.sSqlConn.Close();

                        // A blank Symbol from the query counts the same as no row at all.
                        if (!String.IsNullOrEmpty(symbol_towaru))
                        {
                            TowarIstnieje = true;
                        }
                    }
                    catch
                    {
                        // A failed lookup fails the row, so no duplicate of an existing item
                        // is created.
                        throw;
                    }
                }

                // There are three outcomes. If the item is not found it is added. If it is found
                // and bAktualizowac is true it is updated. If it is found and updating is off, the
                // else branch at the end skips the row.
                if(TowarIstnieje == false || (TowarIstnieje == true & bAktualizowac == true)) // Jesli nie istnieje dodaj
                {
                    if (TowarIstnieje == false) // Dodanie nowego towaru
                    {
                        InsERT.Moria.Asortymenty.ISzablonyAsortymentu oRecSzablonTW = oUchwyt.PodajObiektTypu<InsERT.Moria.Asortymenty.ISzablonyAsortymentu>();

                        // A fresh item object is created. The only Zapisz call on it is the one
                        // near the end of the method, after every column has been copied.
                        oTw = oRecTw.Utworz();
                        // The first test that matches wins, on the lower-cased text. "KPL" gives
                        // Komplet, "OPAKOWANIE" gives Opakowanie and "USŁUGA" gives Usluga. An
                        // empty or unknown value falls back to Towar, and any text containing "tw"
                        // is Towar even if it also contains "op".
                        if (sRodzaj.ToLower().Contains("towar") || sRodzaj.ToLower().Contains("tw"))
                            oTw.Dane.Rodzaj = oUchwyt.PodajObiektTypu<InsERT.Moria.Asortymenty.IRodzajeAsortymentu>().DaneDomyslne.Towar;
                        else if (sRodzaj.ToLower().Contains("usluga") || sRodzaj.ToLower().Contains("usługa") || sRodzaj.ToLower().Contains("usl") || sRodzaj.ToLower().Contains("usł"))
                            oTw.Dane.Rodzaj = oUchwyt.PodajObiektTypu<InsERT.Moria.Asortymenty.IRodzajeAsortymentu>().DaneDomyslne.Usluga;
                        else if (sRodzaj.ToLower().Contains("komplet") || sRodzaj.ToLower().Contains("kpl"))
                            oTw.Dane.Rodzaj = oUchwyt.PodajObiektTypu<InsERT.Moria.Asortymenty.IRodzajeAsortymentu>().DaneDomyslne.Komplet;
                        else if (sRodzaj.ToLower().Contains("opakowanie") || sRodzaj.ToLower().Contains("op"))
                            oTw.Dane.Rodzaj = oUchwyt.PodajObiektTypu<InsERT.Moria.Asortymenty.IRodzajeAsortymentu>().DaneDomyslne.Opakowanie;
                        else
                            oTw.Dane.Rodzaj = oUchwyt.PodajObiektTypu<InsERT.Moria.Asortymenty.IRodzajeAsortymentu>().DaneDomyslne.Towar;
                        // An empty Symbol column gets the current DateTime ticks as its symbol: a
                        // long decimal number taken from the clock when the row is processed.
                        oTw.Dane.Symbol = (sSymbol.Length > 0) ? sSymbol : DateTime.Now.Ticks.ToString();
                        // The message uses the column value, so a generated tick symbol does not
                        // appear in it.
                        sWynik = String.Format("{0} {1} - ", "Dodawanie", sSymbol);
                    }
                    else                       // Aktualizacja istniejącego
                    {
                        // Each enabled mode may replace oTw in the update branch. A later mode
                        // disposes the object an earlier one opened before reusing the variable,
                        // so only the last found item is edited.
                        if (parametry.WyszukajPoSymbolu == true)
                        {
                            // This object is not disposed here. It stays in use as oTw until it is
                            // saved at the end of the method, and the finally block disposes it.
                            oTw = oRecTw.Znajdz(sWyszukujPo);
                            // The message shows the search key rather than the item's own symbol.
                            sWynik = String.Format("{0} {1} - ", "Aktualizowanie", sWyszukujPo);
                        }

                        // Uses the same basic-barcode rule as the existence check above. Single,
                        // unlike the Count used there, also requires that exactly one item
                        // matches.
                        if (parametry.WyszykujPoPodstawowymKodzieKreskowym == true)
                        {
                            // Single throws when no item, or more than one item, has this basic
                            // barcode. The row then fails through the outer handler instead of
                            // picking one item at random. Items without one are passed over.
                            // An item found by an earlier mode is released first.
                            if (oTw != null) oTw.Dispose();
                            oTw = oRecTw.Znajdz(oRecTw.Dane.Wszystkie().Single(z => z.PodstawowaJednostkaMiaryAsortymentu != null && z.PodstawowaJednostkaMiaryAsortymentu.PodstawowyKodKreskowy != null && z.PodstawowaJednostkaMiaryAsortymentu.PodstawowyKodKreskowy.Kod == sWyszukujPo));
                            sWynik = String.Format("{0} {1} - ", "Aktualizowanie", sWyszukujPo);
                        }

                        if (parametry.WyszykujPoKodzieKreskowym == true)
                        {
                            try
                            {
                                // The same query as in the existence check is run again. This time
                                // the returned symbol is used to open the item for editing.
                                string symbol_towaru = "";
                                string sql_cmd = String.Format(Properties.Resources._WyszukujPoKodzieKreskowym_, sWyszukujPo.Replace("'", "''"));

                                if (Properties.Settings.Default.sSqlConn.State != ConnectionState.Open) Properties.Settings.Default.sSqlConn.Open();
                                using (SqlCommand cmd = new SqlCommand())
                                {
                                    cmd.CommandType = CommandType.Text;
                                    cmd.Connection = Properties.Settings.Default.sSqlConn;
                                    cmd.CommandText = sql_cmd;
                                    using (SqlDataReader dr2 = cmd.ExecuteReader())
                                    {
                                        if (dr2.HasRows == true)
                                        {
                                            if (dr2.Read() == true)
                                            {
                                                symbol_towaru = dr2["Symbol"].ToString();
                                            }
                                        }
                                    }
                                }
                                if (Properties.Settings.Default.sSqlConn.State == ConnectionState.Open) Properties.Settings.Default.sSqlConn.Close();

                                // When the query finds nothing, oTw keeps whatever an earlier
                                // enabled mode found. If this is the only mode, it stays null.
                                if (!String.IsNullOrEmpty(symbol_towaru))
                                {
                                    if (oTw != null) oTw.Dispose();
                                    // The item is reopened by the symbol the query returned, not
                                    // by the barcode itself.
                                    oTw = oRecTw.Znajdz(symbol_towaru);
                                    sWynik = String.Format("{0} {1} - ", "Aktualizowanie", sWyszukujPo);
                                }
                            }
                            catch
                            {
                                // The rethrow reaches the outer handler. The row then counts as
                                // skipped and the error goes to the caller.
                                throw;
                            }
                        }
                    }

                    // Przejscie na nazwe
                    string sNazwa = "";
                    try
                    {
                        // Like most fields below, the name is written only when the cell is
                        // non-empty. On update, an empty cell keeps the stored value instead of
                        // clearing it.
                        sNazwa = Convert.ToString(dr["Nazwa"]);
                    }
                    catch
                    {}
                    if (sNazwa.Length > 0)
                    {
                        oTw.Dane.Nazwa = sNazwa;
                    }

                    // Przejscie na podzielona platnosc
                    string sPodzPlat = "";
                    try
                    {
                        sPodzPlat = Convert.ToString(dr["PodzielonaPlatnosc"]);
                    }
                    catch
                    {}
                    if (sPodzPlat.Length > 0)
                    {
                        // ZamienStringNaByte gives 0 for text that is not a whole number from 0 to
                        // 255. For example, "1" gives 1, while "tak" or "300" give 0.
                        oTw.Dane.PodlegaPodzielonejPlatnosci = ZamienStringNaByte(sPodzPlat);
                    }

                    // Przejscie na grupy towarów JPK
                    List<string> ListaGrupJPK = new List<string>();

                    // Up to five GTU codes are collected from GrupaJPK1 to GrupaJPK5. Missing or
                    // empty columns are left out of the list.
                    try
                    {
                        string sGrupaJPK = Convert.ToString(dr["GrupaJPK1"]);
                        if (sGrupaJPK.Length > 0)
                            ListaGrupJPK.Add(sGrupaJPK);
                    }
                    catch
                    { }

                    try
                    {
                        string sGrupaJPK = Convert.ToString(dr["GrupaJPK2"]);
                        if (sGrupaJPK.Length > 0)
                            ListaGrupJPK.Add(sGrupaJPK);
                    }
                    catch
                    { }

                    try
                    {
                        string sGrupaJPK = Convert.ToString(dr["GrupaJPK3"]);
                        if (sGrupaJPK.Length > 0)
                            ListaGrupJPK.Add(sGrupaJPK);
                    }
                    catch
                    { }

                    try
                    {
                        string sGrupaJPK = Convert.ToString(dr["GrupaJPK4"]);
                        if (sGrupaJPK.Length > 0)
                            ListaGrupJPK.Add(sGrupaJPK);
                    }
                    catch
                    { }

                    try
                    {
                        string sGrupaJPK = Convert.ToString(dr["GrupaJPK5"]);
                        if (sGrupaJPK.Length > 0)
                            ListaGrupJPK.Add(sGrupaJPK);
                    }
                    catch
                    { }

                    if (ListaGrupJPK.Count > 0)
                    {
                        try
                        {
                            // The stored value is a sum of GTU bit flags. It starts from zero when
                            // nothing is stored yet, or when the AktualizacjaUsunGrupyJpk
                            // parameter says to replace the old groups instead of adding to them.
                            if (oTw.Dane.GrupaAsortymentuJpkVat == null || parametry.AktualizacjaUsunGrupyJpk == true) oTw.Dane.GrupaAsortymentuJpkVat = 0;

                            for (int i = 0; i < ListaGrupJPK.Count; i++)
                            {
                                try
                                {
                                    // A code is added only when its bit is not already set. For
                                    // example, stored 5 splits into [4,1]. Code "03" maps to 4,
                                    // which is present, so nothing changes. Code "02" maps to 2,
                                    // which is absent, so 5 becomes 7. An unknown code maps to 0
                                    // and adds nothing.
                                    if (ListaDodanychGTU(oTw.Dane.GrupaAsortymentuJpkVat.Value).Where(x => x == ZamienStringNaGTU(ListaGrupJPK[i])).FirstOrDefault() == 0)
                                        oTw.Dane.GrupaAsortymentuJpkVat += ZamienStringNaGTU(ListaGrupJPK[i]);
                                }
                                catch
                                { }
                            }
                        }
                        catch { }
                    }
                    
                    // Przejscie na Opis
                    string sOpis = "";
                    try
                    {
                        sOpis = Convert.ToString(dr["Opis"]);
                    }
                    catch
                    {}
                    if (sOpis.Length > 0)
                    {
                        // Opis is replaced only by a non-empty cell.
                        oTw.Dane.Opis = sOpis;
                    }

                    // Przejscie na towar podlega obr. vat
                    string sObrVat = "";
                    try
                    {
                        sObrVat = Convert.ToString(dr["TowarPodlegaObrotowiVAT"]);
                    }
                    catch
                    {}
                    if (sObrVat.Length > 0)
                    {
                        // ZamienStringNaBool reads only "1" or "true", in any case and with spaces
                        // removed, as true. Any other non-empty text writes false.
                        oTw.Dane.PodlegaObrotowiVATMarza = ZamienStringNaBool(sObrVat);
                    }

                    // Przejscie na zdjecie 1
                    bool zdjecie1_exist = false;
                    bool zdjecie2_exist = false;
                    bool zdjecie3_exist = false;
                    bool zdjecie4_exist = false;
                    bool zdjecie5_exist = false;
                    // These five flags only decide whether the item's existing media are cleared.
                    // Each picture column is read again below for the actual import.
                    try
                    {
                        zdjecie1_exist = Convert.ToString(dr["Zdjecie1"]).Length > 0;
                    }
                    catch
                    { }
                    try
                    {
                        zdjecie2_exist = Convert.ToString(dr["Zdjecie2"]).Length > 0;
                    }
                    catch
                    { }
                    try
                    {
                        zdjecie3_exist = Convert.ToString(dr["Zdjecie3"]).Length > 0;
                    }
                    catch
                    { }
                    try
                    {
                        zdjecie4_exist = Convert.ToString(dr["Zdjecie4"]).Length > 0;
                    }
                    catch
                    { }
                    try
                    {
                        zdjecie5_exist = Convert.ToString(dr["Zdjecie5"]).Length > 0;
                    }
                    catch
                    { }

                    // When the AktualizacjaZdjecia parameter is on and at least one picture column
                    // is filled, every media document is removed first. ToList takes a snapshot so
                    // Remove does not change the sequence being walked.
                    if (parametry.AktualizacjaZdjecia == true & (zdjecie1_exist == true | zdjecie2_exist == true | zdjecie3_exist == true | zdjecie4_exist == true | zdjecie5_exist == true)) // zdjecia
                        oTw.MediaDokumenty().ToList().ForEach(z => oTw.MediaDokumenty().Remove(z));

                    string sZdjecie1 = "";
                    try
                    {
                        sZdjecie1 = Convert.ToString(dr["Zdjecie1"]);
                    }
                    catch
                    {}
                    if (sZdjecie1.Length > 0)
                    {
                        try {
                            // A picture already stored under the same slot description is removed
                            // before the new one is added. SingleOrDefault throws if two share
                            // that description, and the catch then skips this slot.
                            MediaDokument md = oTw.MediaDokumenty().SingleOrDefault(z => z.Opis == "Zdjęcie 1");
                            if (md != null) oTw.MediaDokumenty().Remove(md);

                            // Name is the part after the last backslash, cut at its first dot;
                            // type is everything after the path's last dot. For example,
                            // "C:\img\shoe.front.jpg" gives name "shoe" and type "jpg".
                            string zNazwa = sZdjecie1.Split('\\').Last().Split('.').First();
                            string zTyp = sZdjecie1.Split('.').Last();
                            // The bitmap is loaded only to read its width and height, and is
                            // disposed once they are read. A missing file or a file that is not an
                            // image throws, and the catch skips just this picture.
                            System.Drawing.Bitmap zObraz = new System.Drawing.Bitmap(sZdjecie1);
                            // FileInfo supplies the byte size stored as Rozmiar.
                            System.IO.FileInfo fi = new System.IO.FileInfo(sZdjecie1);

                            // The entry is created through the item's media collection, and its
                            // fields are filled in one by one below.
                            IMediaDokument zdjecie1 = oTw.MediaDokumenty().UtworzMediaDokument();
                            zdjecie1.Dane.Nazwa = zNazwa;
                            // The description marks the slot. It is what the removal step above
                            // searches for the next time this item is imported.
                            zdjecie1.Dane.Opis = "Zdjęcie 1";
                            zdjecie1.Dane.Szerokosc = zObraz.Width;
                            zdjecie1.Dane.Wysokosc = zObraz.Height;
                            zObraz.Dispose();
                            zdjecie1.Dane.Typ = zTyp;
                            zdjecie1.Dane.Rozmiar = fi.Length;
                            zdjecie1.Dane.DokumentZawartosc = new DokumentZawartosc();
                            // The whole file is read into memory and stored as the document
                            // content.
                            zdjecie1.Dane.DokumentZawartosc.Dane = System.IO.File.ReadAllBytes(sZdjecie1);
                        }
                        catch {}
                    }
                    
                    string sZdjecie2 = "";
                    try
                    {
                        sZdjecie2 = Convert.ToString(dr["Zdjecie2"]);
                    }
                    catch
                    {}
                    if (sZdjecie2.Length > 0)
                    {
                        try {
                            // Slot 2 follows the slot 1 steps exactly, with its own column and the
                            // description "Zdjęcie 2".
                            MediaDokument md = oTw.MediaDokumenty().SingleOrDefault(z => z.Opis == "Zdjęcie 2");
                            if (md != null) oTw.MediaDokumenty().Remove(md);

                            string zNazwa = sZdjecie2.Split('\\').Last().Split('.').First();
                            string zTyp = sZdjecie2.Split('.').Last();
                            System.Drawing.Bitmap zObraz = new System.Drawing.Bitmap(sZdjecie2);
                            System.IO.FileInfo fi = new System.IO.FileInfo(sZdjecie2);

                            IMediaDokument zdjecie2 = oTw.MediaDokumenty().UtworzMediaDokument();
                            zdjecie2.Dane.Nazwa = zNazwa;
                            zdjecie2.Dane.Opis = "Zdjęcie 2";
                            zdjecie2.Dane.Szerokosc = zObraz.Width;
                            zdjecie2.Dane.Wysokosc = zObraz.Height;
                            zObraz.Dispose();
                            zdjecie2.Dane.Typ = zTyp;
                            zdjecie2.Dane.Rozmiar = fi.Length;
                            zdjecie2.Dane.DokumentZawartosc = new DokumentZawartosc();
                            zdjecie2.Dane.DokumentZawartosc.Dane = System.IO.File.ReadAllBytes(sZdjecie2);
                        }
                        catch {}
                    }

                    string sZdjecie3 = "";
                    try
                    {
                        sZdjecie3 = Convert.ToString(dr["Zdjecie3"]);
                    }
                    catch
                    {}
                    if (sZdjecie3.Length > 0)
                    {
                        try {
                            // Slot 3 is handled like slot 1, using column Zdjecie3 and description
                            // "Zdjęcie 3".
                            MediaDokument md = oTw.MediaDokumenty().SingleOrDefault(z => z.Opis == "Zdjęcie 3");
                            if (md != null) oTw.MediaDokumenty().Remove(md);

                            string zNazwa = sZdjecie3.Split('\\').Last().Split('.').First();
                            string zTyp = sZdjecie3.Split('.').Last();
                            System.Drawing.Bitmap zObraz = new System.Drawing.Bitmap(sZdjecie3);
                            System.IO.FileInfo fi = new System.IO.FileInfo(sZdjecie3);

                            IMediaDokument zdjecie3 = oTw.MediaDokumenty().UtworzMediaDokument();
                            zdjecie3.Dane.Nazwa = zNazwa;
                            zdjecie3.Dane.Opis = "Zdjęcie 3";
                            zdjecie3.Dane.Szerokosc = zObraz.Width;
                            zdjecie3.Dane.Wysokosc = zObraz.Height;
                            zObraz.Dispose();
                            zdjecie3.Dane.Typ = zTyp;
                            zdjecie3.Dane.Rozmiar = fi.Length;
                            zdjecie3.Dane.DokumentZawartosc = new DokumentZawartosc();
                            zdjecie3.Dane.DokumentZawartosc.Dane = System.IO.File.ReadAllBytes(sZdjecie3);
                        }
                        catch {}
                    }

                    string sZdjecie4 = "";
                    try
                    {
                        sZdjecie4 = Convert.ToString(dr["Zdjecie4"]);
                    }
                    catch
                    {}
                    if (sZdjecie4.Length > 0)
                    {
                        try {
                            // Slot 4 is handled like slot 1, using column Zdjecie4 and description
                            // "Zdjęcie 4".
                            MediaDokument md = oTw.MediaDokumenty().SingleOrDefault(z => z.Opis == "Zdjęcie 4");
                            if (md != null) oTw.MediaDokumenty().Remove(md);

                            string zNazwa = sZdjecie4.Split('\\').Last().Split('.').First();
                            string zTyp = sZdjecie4.Split('.').Last();
                            System.Drawing.Bitmap zObraz = new System.Drawing.Bitmap(sZdjecie4);
                            System.IO.FileInfo fi = new System.IO.FileInfo(sZdjecie4);

                            IMediaDokument zdjecie4 = oTw.MediaDokumenty().UtworzMediaDokument();
                            zdjecie4.Dane.Nazwa = zNazwa;
                            zdjecie4.Dane.Opis = "Zdjęcie 4";
                            zdjecie4.Dane.Szerokosc = zObraz.Width;
                            zdjecie4.Dane.Wysokosc = zObraz.Height;
                            zObraz.Dispose();
                            zdjecie4.Dane.Typ = zTyp;
                            zdjecie4.Dane.Rozmiar = fi.Length;
                            zdjecie4.Dane.DokumentZawartosc = new DokumentZawartosc();
                            zdjecie4.Dane.DokumentZawartosc.Dane = System.IO.File.ReadAllBytes(sZdjecie4);
                        }
                        catch {}
                    }

                    string sZdjecie5 = "";
                    try
                    {
                        sZdjecie5 = Convert.ToString(dr["Zdjecie5"]);
                    }
                    catch
                    {}
                    if (sZdjecie5.Length > 0)
                    {
                        try {
                            // Slot 5 is handled like slot 1, using column Zdjecie5 and description
                            // "Zdjęcie 5".
                            MediaDokument md = oTw.MediaDokumenty().SingleOrDefault(z => z.Opis == "Zdjęcie 5");
                            if (md != null) oTw.MediaDokumenty().Remove(md);

                            string zNazwa = sZdjecie5.Split('\\').Last().Split('.').First();
                            string zTyp = sZdjecie5.Split('.').Last();
                            System.Drawing.Bitmap zObraz = new System.Drawing.Bitmap(sZdjecie5);
                            System.IO.FileInfo fi = new System.IO.FileInfo(sZdjecie5);

                            IMediaDokument zdjecie5 = oTw.MediaDokumenty().UtworzMediaDokument();
                            zdjecie5.Dane.Nazwa = zNazwa;
                            zdjecie5.Dane.Opis = "Zdjęcie 5";
                            zdjecie5.Dane.Szerokosc = zObraz.Width;
                            zdjecie5.Dane.Wysokosc = zObraz.Height;
                            zObraz.Dispose();
                            zdjecie5.Dane.Typ = zTyp;
                            zdjecie5.Dane.Rozmiar = fi.Length;
                            zdjecie5.Dane.DokumentZawartosc = new DokumentZawartosc();
                            zdjecie5.Dane.DokumentZawartosc.Dane = System.IO.File.ReadAllBytes(sZdjecie5);
                        }
                        catch {}
                    }

                    // Przejscie na pelna charakterystyke
                    string sPelnaCharakterystyka = "";
                    try
                    {
                        sPelnaCharakterystyka = Convert.ToString(dr["PelnaCharakterystyka"]);
                    }
                    catch
                    {}
                    if (sPelnaCharakterystyka.Length > 0)
                    {
                        // The full description is replaced only by a non-empty cell, so an update
                        // with an empty cell keeps the stored text.
                        oTw.Dane.PelnaCharakterystyka = sPelnaCharakterystyka;
                    }


                    // Przejscie na stronę www
                    string sStronaWWW = "";
                    try
                    {
                        sStronaWWW = Convert.ToString(dr["StronaWWW"]);
                    }
                    catch
                    {}
                    if (sStronaWWW.Length > 0)
                    {
                        // The web page follows the same rule: only a non-empty cell replaces it.
                        oTw.Dane.StronaWWW = sStronaWWW;
                    }

                    // Przejscie na PKWiU
                    string sPKWiU = "";
                    try
                    {
                        sPKWiU = Convert.ToString(dr["PKWiU"]);
                    }
                    catch
                    {}
                    // PKWiU and the CN code below are copied as text, with no check on their
                    // format.
                    if (sPKWiU.Length > 0) oTw.Dane.PKWiU = sPKWiU;  

                    // Przejscie na kod CN
                    string sKodCN = "";
                    try
                    {
                        sKodCN = Convert.ToString(dr["KodCN"]);
                    }
                    catch
                    {}
                    if (sKodCN.Length > 0) oTw.Dane.KodCN = sKodCN;         

                    // Przejscie na pola wlasne 1-8
                    string strTekst = "";

                    // The eight simple custom fields each sit in their own try. A missing column
                    // skips just that field, and strTekst is reused as scratch space.
                    try
                    {
                        strTekst = Convert.ToString(dr["PoleWlasne1"]);
                        if (strTekst.Length > 0) oTw.Dane.PolaWlasne.PoleWlasne1 = strTekst;
                    }
                    catch
                    { }
                    try
                    {
                        strTekst = Convert.ToString(dr["PoleWlasne2"]);
                        if (strTekst.Length > 0) oTw.Dane.PolaWlasne.PoleWlasne2 = strTekst;
                    }
                    catch
                    { }
                    try
                    {
                        strTekst = Convert.ToString(dr["PoleWlasne3"]);
                        if (strTekst.Length > 0) oTw.Dane.PolaWlasne.PoleWlasne3 = strTekst;
                    }
                    catch
                    { }
                    try
                    {
                        strTekst = Convert.ToString(dr["PoleWlasne4"]);
                        if (strTekst.Length > 0) oTw.Dane.PolaWlasne.PoleWlasne4 = strTekst;
                    }
                    catch
                    { }
                    try
                    {
                        strTekst = Convert.ToString(dr["PoleWlasne5"]);
                        if (strTekst.Length > 0) oTw.Dane.PolaWlasne.PoleWlasne5 = strTekst;
                    }
                    catch
                    { }
                    try
                    {
                        strTekst = Convert.ToString(dr["PoleWlasne6"]);
                        if (strTekst.Length > 0) oTw.Dane.PolaWlasne.PoleWlasne6 = strTekst;
                    }
                    catch
                    { }
                    try
                    {
                        strTekst = Convert.ToString(dr["PoleWlasne7"]);
                        if (strTekst.Length > 0) oTw.Dane.PolaWlasne.PoleWlasne7 = strTekst;
                    }
                    catch
                    { }
                    try
                    {
                        strTekst = Convert.ToString(dr["PoleWlasne8"]);
                        if (strTekst.Length > 0) oTw.Dane.PolaWlasne.PoleWlasne8 = strTekst;
                    }
                    catch
                    { }

                    // Przejcie na pola zaawansowane
                    try
                    {
                        // Advanced custom fields are matched to columns named "<field
                        // name, spaces as _>_Wartosc". Each match is stored as "name|value" and split again
                        // below.
                        List<string> poleWlasneZaawansowane = new List<string>();
                        // The advanced custom-field service is asked first whether the item type
                        // supports such fields at all, and only then whether any are defined.
                        // Errors in this setup are rethrown by the catch at the end of the block.
                        IZaawansowanePolaWlasne serwisZaawansowanychPolWlasnych = oUchwyt.PodajObiektTypu<IZaawansowanePolaWlasne>();
                        bool czyObslugujeZaawansowanePolaWlasne = serwisZaawansowanychPolWlasnych.ObslugujeZaawansowanePolaWlasne(typeof(InsERT.Moria.ModelDanych.Asortyment));
                        bool czyPosiadaZaawansowanePolaWlasne = false;

                        if (czyObslugujeZaawansowanePolaWlasne == true)
                            czyPosiadaZaawansowanePolaWlasne = serwisZaawansowanychPolWlasnych.PosiadaZaawansowanePolaWlasne(typeof(InsERT.Moria.ModelDanych.Asortyment));

                        if (czyObslugujeZaawansowanePolaWlasne == true & czyPosiadaZaawansowanePolaWlasne == true)
                        {
                            // The accessor is tied to this item's data. Every value set through it
                            // below goes onto oTw.
                            var accessorPolWlasnychAsortyment = NexoHelperClass.Core.NexoHelperClass.AccessorPolWlasnychAsortyment(oTw.Dane);
                            List<IZaawansowanePoleWlasne> zaawansowanePolaWlasne = serwisZaawansowanychPolWlasnych.PobierzZaawansowanePolaWlasne<InsERT.Moria.ModelDanych.Asortyment>().ToList();
                            // Each defined field is matched by name to a column. Only fields whose
                            // column exists end up in the list.
                            if (zaawansowanePolaWlasne != null && zaawansowanePolaWlasne.Count > 0)
                            {
                                for (int i = 0; i < zaawansowanePolaWlasne.Count; i++)
                                {
                                    strTekst = "";
                                    // Starting with "|" makes name plus this text form
                                    // "name|value", which is split again below.
                                    string poleZap = "|";
                                    bool poleIstnieje = false;
                                    try
                                    {
                                        strTekst = zaawansowanePolaWlasne[i].Nazwa;
                                    }
                                    catch { }
                                    try
                                    {
                                        // A field named "Kolor bazowy" is read from column
                                        // "Kolor_bazowy_Wartosc". The list entry keeps the
                                        // original name with its space, because that name is used
                                        // for the lookup below.
                                        string nazwa_kolumny_wartosc = strTekst.Replace(" ", "_") + "_Wartosc";
                                        poleZap += dr[nazwa_kolumny_wartosc].ToString();
                                        // Reached only when the indexer did not throw, so a
                                        // missing column leaves the field out entirely.
                                        poleIstnieje = true;
                                    }
                                    catch { }
                                    if (poleIstnieje == true)
                                    {
                                        var poleZaw = strTekst + poleZap;
                                        poleWlasneZaawansowane.Add(poleZaw);
                                    }
                                }

                                if (poleWlasneZaawansowane.Count > 0)
                                {
                                    for (int i = 0; i < poleWlasneZaawansowane.Count; i++)
                                    {
                                        // tab[0] is the field name and tab[1] the value. A value
                                        // that itself contains "|" is cut at that character, since
                                        // only tab[1] is used.
                                        string[] tab = poleWlasneZaawansowane[i].Split('|');
                                        if (serwisZaawansowanychPolWlasnych.SprobujPobracZaawansowanePoleWlasne<InsERT.Moria.ModelDanych.Asortyment>(tab[0], out IZaawansowanePoleWlasne poleWlasne) == true)
                                        {
                                            try
                                            {
                                                // A system-dictionary field may point at warehouses,
                                                // currencies or bank accounts. Each getter is tried
                                                // in turn, and the first one that does not throw
                                                // sets the value and stops the rest.
                                                if (poleWlasne.JestReferencjaDoSlownika && poleWlasne.RodzajSlownika == RodzajSlownikowegoZrodlaDanych.SlownikSystemowy) // Referencja do słownika systemowego
                                                {
                                                    bool ustawiono_slownik_systemowy = false;
                                                    try
                                                    {
                                                        List<Magazyn> lista_magazynowSystemowy = accessorPolWlasnychAsortyment.PobierzWartosciTypuSlownikSystemowyMagazynow(tab[0]).ToList();
                                                        // A warehouse matches by name or symbol, ignoring
                                                        // case. When nothing matches, FirstOrDefault gives
                                                        // the default id, and that is passed to the setter
                                                        // unchanged.
                                                        int magazynySystemowy = lista_magazynowSystemowy.Where(x => x.Nazwa.ToLower() == tab[1].ToLower() || x.Symbol.ToLower() == tab[1].ToLower()).Select(x => x.Id).FirstOrDefault();
                                                        accessorPolWlasnychAsortyment.UstawWartoscTypuSlownikSystemowyMagazynow(tab[0], magazynySystemowy);
                                                        ustawiono_slownik_systemowy = true;
                                                    }
                                                    catch
                                                    { }
                                                    try
                                                    {
                                                        if (ustawiono_slownik_systemowy == false)
                                                        {
                                                            List<Waluta> lista_walutaSystemowy = accessorPolWlasnychAsortyment.PobierzWartosciTypuSlownikSystemowyWalut(tab[0]).ToList();
                                                            // Currencies are tried only when the warehouse
                                                            // attempt threw. Here the symbol is compared before
                                                            // the name, ignoring case.
                                                            var walutaSystemowy = lista_walutaSystemowy.Where(x => x.Symbol.ToLower() == tab[1].ToLower() || x.Nazwa.ToLower() == tab[1].ToLower()).Select(x => x.Id).FirstOrDefault();
                                                            accessorPolWlasnychAsortyment.UstawWartoscTypuSlownikSystemowyWalut(tab[0], walutaSystemowy);
                                                            ustawiono_slownik_systemowy = true;
                                                        }
                                                    }
                                                    catch
                                                    { }
                                                    try
                                                    {
                                                        if (ustawiono_slownik_systemowy == false)
                                                        {
                                                            List<RachunekBankowy> lista_rachunekBank = accessorPolWlasnychAsortyment.PobierzWartosciTypuSlownikSystemowyRachunkowBankowych(tab[0]).ToList();
                                                            // Bank accounts are the last choice. They match on
                                                            // description or name, ignoring case.
                                                            int rachBankSystemowy = lista_rachunekBank.Where(x => x.Opis.ToLower() == tab[1].ToLower() || x.Nazwa.ToLower() == tab[1].ToLower()).Select(x => x.Id).FirstOrDefault();
                                                            accessorPolWlasnychAsortyment.UstawWartoscTypuSlownikSystemowyRachunkowBankowych(tab[0], rachBankSystemowy);
                                                            ustawiono_slownik_systemowy = true;
                                                        }
                                                    }
                                                    catch
                                                    { }
                                                }

                                                else if (poleWlasne.JestReferencjaDoSlownika && poleWlasne.RodzajSlownika == RodzajSlownikowegoZrodlaDanych.SlownikWlasny_Lokalny) // Referencja do slownika wlasnego lokalnego
                                                {
                                                    try
                                                    {
                                                        List<ElementSlownikowegoZrodlaDanych<int>> lista_values = accessorPolWlasnychAsortyment.PobierzWartosciTypuSlownikWlasny(tab[0], true).ToList();
                                                        // A local dictionary entry is matched on its
                                                        // displayed value, ignoring case, and the entry's
                                                        // key is stored.
                                                        var sloProste = lista_values.Where(x => x.Wartosc.ToLower() == tab[1].ToLower()).Select(x => x.Klucz).FirstOrDefault();
                                                        accessorPolWlasnychAsortyment.UstawWartoscTypuSlownikWlasny(tab[0], sloProste);
                                                    }
                                                    catch
                                                    { }
                                                }
                                                else if (poleWlasne.JestReferencjaDoSlownika && poleWlasne.RodzajSlownika == RodzajSlownikowegoZrodlaDanych.SlownikWlasny_SQL)
                                                {
                                                    bool ok_SL = false;
                                                    try
                                                    {
                                                        if (ok_SL == false)
                                                        {
                                                            // An SQL dictionary is tried as Guid-keyed first and
                                                            // then as int-keyed. The int attempt runs only if
                                                            // the Guid one threw.
                                                            List<ElementSlownikowegoZrodlaDanych<Guid>> sloSqlGUID = accessorPolWlasnychAsortyment.PobierzWartosciTypuSlownikWlasnySqlByGuid(tab[0], true).ToList();
                                                            var xsloSqlGUID = sloSqlGUID.Where(x => x.Wartosc.ToLower() == tab[1].ToLower()).Select(x => x.Klucz).FirstOrDefault();
                                                            accessorPolWlasnychAsortyment.UstawWartoscTypuSlownikWlasnySqlByGuid(tab[0], xsloSqlGUID);
                                                            ok_SL = true;
                                                        }
                                                    }
                                                    catch { }
                                                    try
                                                    {
                                                        if (ok_SL == false)
                                                        {
                                                            List<ElementSlownikowegoZrodlaDanych<int>> sloSqlInt = accessorPolWlasnychAsortyment.PobierzWartosciTypuSlownikWlasnySqlByInt(tab[0], true).ToList();
                                                            var xsloSqlInt = sloSqlInt.Where(x => x.Wartosc.ToLower() == tab[1].ToLower()).Select(x => x.Klucz).FirstOrDefault();
                                                            accessorPolWlasnychAsortyment.UstawWartoscTypuSlownikWlasnySqlByInt(tab[0], xsloSqlInt);
                                                            ok_SL = true;
                                                        }
                                                    }
                                                    catch { }
                                                }
                                                else
                                                {
                                                    // Three text kinds take the value as is. Other
                                                    // scalar kinds are converted first, and a type not
                                                    // listed here is left unset.
                                                    if (poleWlasne.Typ == TypSkalarnyZaawansowanegoPolaWlasnego.Tekst |
                                                        poleWlasne.Typ == TypSkalarnyZaawansowanegoPolaWlasnego.TekstWielowierszowy |
                                                        poleWlasne.Typ == TypSkalarnyZaawansowanegoPolaWlasnego.Napis) // Tekst napis
                                                    {
                                                        accessorPolWlasnychAsortyment.UstawWartoscTypuTekst(tab[0], tab[1]);
                                                    }
                                                    else if (poleWlasne.Typ == TypSkalarnyZaawansowanegoPolaWlasnego.LiczbaRzeczywista) // Liczba rzeczywista
                                                    {
                                                        // The period is swapped for a comma before the
                                                        // culture-dependent conversion. For example, "3.75"
                                                        // becomes "3,75", which a comma-decimal culture
                                                        // reads as 3.75.
                                                        accessorPolWlasnychAsortyment.UstawWartoscTypuLiczbaRzeczywista(tab[0], Convert.ToDecimal(tab[1].Replace(".", ",")));
                                                    }
                                                    else if (poleWlasne.Typ == TypSkalarnyZaawansowanegoPolaWlasnego.LiczbaCalkowita) // Liczba calkowita
                                                    {
                                                        // Convert.ToInt32 rejects decimals and text. The
                                                        // per-field catch then leaves this one field unset.
                                                        accessorPolWlasnychAsortyment.UstawWartoscTypuLiczbaCalkowita(tab[0], Convert.ToInt32(tab[1]));
                                                    }
                                                    else if (poleWlasne.Typ == TypSkalarnyZaawansowanegoPolaWlasnego.Data) // Data
                                                    {
                                                        // Convert.ToDateTime follows the current culture's
                                                        // date format.
                                                        accessorPolWlasnychAsortyment.UstawWartoscTypuData(tab[0], Convert.ToDateTime(tab[1]));
                                                    }
                                                    else if (poleWlasne.Typ == TypSkalarnyZaawansowanegoPolaWlasnego.Logiczny) // Logiczny
                                                    {
                                                        // The same "1" or "true" rule as the other flags
                                                        // applies here.
                                                        accessorPolWlasnychAsortyment.UstawWartoscTypuLogicznego(tab[0], ZamienStringNaBool(tab[1]));
                                                    }
                                                }
                                            }
                                            catch
                                            { }

                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch(Exception)
                    {
                        // Errors from individual fields are already swallowed inside. Only
                        // failures in the service setup or the field listing get here and fail the
                        // whole row.
                        throw;
                    }

                    // Przejscie na stawke vat sprzedazy
                    string sStawkaVatSprz = "";
                    try
                    {
                        sStawkaVatSprz = Convert.ToString(dr["StawkaVatSprzedazy"]);
                    }
                    catch
                    {}
                    if (sStawkaVatSprz.Length > 0)
                    {
                        // The first matching substring wins: "23", then "8", "5", "0", "zw". For
                        // example, "0%" gives Stawka0 and "ZW" gives StawkaZW. Text matching none
                        // of them, such as "np", leaves the rate unchanged.
                        if (sStawkaVatSprz.Contains("23")) oTw.Dane.StawkaVatSprzedaz = oUchwyt.PodajObiektTypu<InsERT.Moria.Slowniki.IStawkiVat>().DaneDomyslne.Stawka23;
                        else
                            if (sStawkaVatSprz.Contains("8")) oTw.Dane.StawkaVatSprzedaz = oUchwyt.PodajObiektTypu<InsERT.Moria.Slowniki.IStawkiVat>().DaneDomyslne.Stawka8;
                        else
                                if (sStawkaVatSprz.Contains("5")) oTw.Dane.StawkaVatSprzedaz = oUchwyt.PodajObiektTypu<InsERT.Moria.Slowniki.IStawkiVat>().DaneDomyslne.Stawka5;
                        else
                                    if (sStawkaVatSprz.Contains("0")) oTw.Dane.StawkaVatSprzedaz = oUchwyt.PodajObiektTypu<InsERT.Moria.Slowniki.IStawkiVat>().DaneDomyslne.Stawka0;
                        else
                                        if (sStawkaVatSprz.ToLower().Contains("zw")) oTw.Dane.StawkaVatSprzedaz = oUchwyt.PodajObiektTypu<InsERT.Moria.Slowniki.IStawkiVat>().DaneDomyslne.StawkaZW;

                    }

                    // Przejscie na stawke vat zakupu
                    string sStawkaVatZakup = "";
                    try
                    {
                        sStawkaVatZakup = Convert.ToString(dr["StawkaVatZakupu"]);
                    }
                    catch
                    {}
                    if (sStawkaVatZakup.Length > 0)
                    {
                        // The purchase rate uses the same substring order as the sales rate.
                        if (sStawkaVatZakup.Contains("23")) oTw.Dane.StawkaVatKupno = oUchwyt.PodajObiektTypu<InsERT.Moria.Slowniki.IStawkiVat>().DaneDomyslne.Stawka23;
                        else
                            if (sStawkaVatZakup.Contains("8")) oTw.Dane.StawkaVatKupno = oUchwyt.PodajObiektTypu<InsERT.Moria.Slowniki.IStawkiVat>().DaneDomyslne.Stawka8;
                        else
                                if (sStawkaVatZakup.Contains("5")) oTw.Dane.StawkaVatKupno = oUchwyt.PodajObiektTypu<InsERT.Moria.Slowniki.IStawkiVat>().DaneDomyslne.Stawka5;
                        else
                                    if (sStawkaVatZakup.Contains("0")) oTw.Dane.StawkaVatKupno = oUchwyt.PodajObiektTypu<InsERT.Moria.Slowniki.IStawkiVat>().DaneDomyslne.Stawka0;
                        else
                                        if (sStawkaVatZakup.ToLower().Contains("zw")) oTw.Dane.StawkaVatKupno = oUchwyt.PodajObiektTypu<InsERT.Moria.Slowniki.IStawkiVat>().DaneDomyslne.StawkaZW;

                    }

                    // These eleven values describe the basic unit of measure and its barcodes and
                    // dimensions. Any one being filled starts the unit block below.
                    string PoKKraw = "";
                    string DoKKraw = "";
                    string Symbol = "";
                    string Nazwa = "";
                    string NazwaUF = "";
                    string typJm = "";
                    string OBJtowaru = "";
                    string Masa_towaru = "";
                    string Wysokosc_towaru = "";
                    string Szerokosc_towaru = "";
                    string Dlugosc_towaru = "";
                    try
                    {
                        PoKKraw = Convert.ToString(dr["PodstawowyKodKreskowy"]);
                    }
                    catch
                    { }
                    try
                    {
                        DoKKraw = Convert.ToString(dr["DodatkowyKodKreskowy"]);
                    }
                    catch
                    { }
                    try
                    {
                        Symbol = Convert.ToString(dr["PodstawowaJMSymbol"]);
                    }
                    catch
                    { }
                    try
                    {
                        Nazwa = Convert.ToString(dr["PodstawowaJMNazwa"]);
                    }
                    catch
                    { }
                    try
                    {
                        NazwaUF = Convert.ToString(dr["NazwaDlaUF"]);
                    }
                    catch
                    { }
                    try
                    {
                        typJm = Convert.ToString(dr["TypJM"]);
                    }
                    catch
                    { }
                    try
                    {
                        OBJtowaru = Convert.ToString(dr["ObjętośćTowaruWm3"]);
                    }
                    catch
                    { }
                    try
                    {
                        Masa_towaru = Convert.ToString(dr["MasaTowaruWkg"]);
                    }
                    catch
                    { }
                    try
                    {
                        Wysokosc_towaru = Convert.ToString(dr["WysokoscWm"]);
                    }
                    catch
                    { }
                    try
                    {
                        Szerokosc_towaru = Convert.ToString(dr["SzerokoscWm"]);
                    }
                    catch
                    { }
                    try
                    {
                        Dlugosc_towaru = Convert.ToString(dr["DlugoscWm"]);
                    }
                    catch
                    { }
                    try
                    {
                        // Everything here shares one catch. The first failure skips the rest of
                        // the unit, barcode and dimension updates for this row without failing the
                        // row.
                        if (!string.IsNullOrEmpty(PoKKraw) || !string.IsNullOrEmpty(DoKKraw) || !string.IsNullOrEmpty(Symbol) || !string.IsNullOrEmpty(Nazwa) || !string.IsNullOrEmpty(NazwaUF) || !string.IsNullOrEmpty(typJm) || !string.IsNullOrEmpty(OBJtowaru) || !string.IsNullOrEmpty(Masa_towaru) || !string.IsNullOrEmpty(Wysokosc_towaru) || !string.IsNullOrEmpty(Szerokosc_towaru) || !string.IsNullOrEmpty(Dlugosc_towaru))
                        {

                            InsERT.Moria.ModelDanych.JednostkaMiary jednostkaPodstawowaJM = null;
                            // With a unit symbol, that unit is found or created and attached to
                            // the item. Without one, the item's current basic unit is edited
                            // instead.
                            if (!string.IsNullOrEmpty(Symbol))
                            {
                                jednostkaPodstawowaJM = oRecJM.Dane.WyszukajPoSymbolu(Symbol);
                                // A unit missing from the register is created only when the
                                // DodawajNowaJM parameter allows it. Otherwise it stays null and
                                // no unit is attached.
                                if (jednostkaPodstawowaJM == null && parametry.DodawajNowaJM == true)
                                {
                                    using (InsERT.Moria.Asortymenty.IJednostkaMiary jObiektNewJm = oRecJM.Utworz())
                                    {
                                        jObiektNewJm.Dane.Symbol = Symbol;
                                        // The name falls back to the symbol when no name column is
                                        // filled.
                                        jObiektNewJm.Dane.Nazwa = (!string.IsNullOrEmpty(Nazwa) ? Nazwa : Symbol);
                                        if (!string.IsNullOrEmpty(NazwaUF)) jObiektNewJm.Dane.SymbolDlaUrzadzeniaFiskalnego = NazwaUF;
                                        // Precision 0 is set on every unit created here. The type
                                        // comes from the TypJM text, and unknown text gives the
                                        // helper's default of 5.
                                        jObiektNewJm.Dane.Precyzja = 0;
                                        jObiektNewJm.Dane.Typ = ZamienStringNaTypJM(typJm);
                                        // A failed save only writes out the errors. The unit's
                                        // data is still used below.
                                        if (!jObiektNewJm.Zapisz())
                                        {
                                            Rozszerzenia.WypiszBledy(jObiektNewJm);
                                        }
                                        jednostkaPodstawowaJM = jObiektNewJm.Dane;
                                    }
                                }

                                // If the item already carries this unit it is reused. Otherwise
                                // the unit becomes the item's basic unit.
                                var jednostkaMiar = oTw.Dane.JednostkiMiar.Where(j => j.JednostkaMiary.Symbol == Symbol).FirstOrDefault();
                                if (jednostkaMiar == null && jednostkaPodstawowaJM != null) jednostkaMiar = oTw.JednostkiMiary.UstawPodstawowaJednostkeMiary(jednostkaPodstawowaJM);
                                if (jednostkaMiar != null)
                                {
                                    if (!string.IsNullOrEmpty(PoKKraw))
                                    {
                                        KodKreskowy kod_kreskowy = new KodKreskowy() { Kod = PoKKraw };
                                        // A code already among the basic unit's barcodes is not
                                        // added again. It is also not made primary a second time.
                                        var juzIstnieje = oTw.Dane.PodstawowaJednostkaMiaryAsortymentu.Asortyment.PodstawowaJednostkaMiaryAsortymentu.KodyKreskowe.Where(k => k.Kod == kod_kreskowy.Kod).FirstOrDefault();
                                        if (juzIstnieje == null)
                                        {
                                            oTw.Dane.PodstawowaJednostkaMiaryAsortymentu.Asortyment.PodstawowaJednostkaMiaryAsortymentu.KodyKreskowe.Add(kod_kreskowy);
                                            // A newly added primary code also becomes the basic
                                            // unit's primary barcode, replacing the previous
                                            // primary.
                                            oTw.Dane.PodstawowaJednostkaMiaryAsortymentu.Asortyment.PodstawowaJednostkaMiaryAsortymentu.PodstawowyKodKreskowy = kod_kreskowy;
                                        }
                                    }

                                    if (!string.IsNullOrEmpty(DoKKraw))
                                    {
                                        KodKreskowy kod_kreskowy = new KodKreskowy() { Kod = DoKKraw };
                                        var juzIstnieje = oTw.Dane.PodstawowaJednostkaMiaryAsortymentu.Asortyment.PodstawowaJednostkaMiaryAsortymentu.KodyKreskowe.Where(k => k.Kod == kod_kreskowy.Kod).FirstOrDefault();
                                        // The additional code is appended only when absent, and it
                                        // never changes which barcode is primary.
                                        if (juzIstnieje == null)
                                            oTw.Dane.PodstawowaJednostkaMiaryAsortymentu.Asortyment.PodstawowaJednostkaMiaryAsortymentu.KodyKreskowe.Add(kod_kreskowy);
                                    }
                                    // ZamienStringNaDecimal turns text that will not parse into 0.
                                    // An unreadable measurement therefore writes 0 rather than
                                    // leaving the stored value.
                                    if (!string.IsNullOrEmpty(OBJtowaru)) jednostkaMiar.Objetosc = ZamienStringNaDecimal(OBJtowaru);
                                    if (!string.IsNullOrEmpty(Masa_towaru)) jednostkaMiar.Masa = ZamienStringNaDecimal(Masa_towaru);
                                    if (!string.IsNullOrEmpty(Wysokosc_towaru)) jednostkaMiar.RozmiarWysokosc = ZamienStringNaDecimal(Wysokosc_towaru);
                                    if (!string.IsNullOrEmpty(Szerokosc_towaru)) jednostkaMiar.RozmiarSzerokosc = ZamienStringNaDecimal(Szerokosc_towaru);
                                    if (!string.IsNullOrEmpty(Dlugosc_towaru)) jednostkaMiar.RozmiarDlugosc = ZamienStringNaDecimal(Dlugosc_towaru);
                                    // Giving any of the three sizes sets the size unit to the
                                    // register unit with symbol "m".
                                    if (!string.IsNullOrEmpty(Wysokosc_towaru) || !string.IsNullOrEmpty(Szerokosc_towaru) || !string.IsNullOrEmpty(Dlugosc_towaru))
                                        jednostkaMiar.JednostkaMiaryRozmiaru = oRecJM.Dane.WyszukajPoSymbolu("m");
                                }
                            }
                            else
                            {
                                // The item's current basic unit takes the dimensions when no unit
                                // symbol was given.
                                var podstawowa_jm = oTw.JednostkiMiary.PobierzPodstawowaJednostkaMiary();

                                // The code is written onto the existing primary barcode object. If
                                // there is none, this throws and the shared catch skips the rest
                                // of the block.
                                if (!string.IsNullOrEmpty(PoKKraw)) oTw.Dane.PodstawowaJednostkaMiaryAsortymentu.Asortyment.PodstawowaJednostkaMiaryAsortymentu.PodstawowyKodKreskowy.Kod = PoKKraw;
                                if (!string.IsNullOrEmpty(DoKKraw))
                                {
                                    // In this branch the additional barcode is added without first
                                    // checking whether it already exists.
                                    oTw.Dane.PodstawowaJednostkaMiaryAsortymentu.Asortyment.PodstawowaJednostkaMiaryAsortymentu.KodyKreskowe.Add(new KodKreskowy { Kod = DoKKraw });
                                }
                                if (!string.IsNullOrEmpty(OBJtowaru)) podstawowa_jm.Objetosc = ZamienStringNaDecimal(OBJtowaru);
                                if (!string.IsNullOrEmpty(Masa_towaru)) podstawowa_jm.Masa = ZamienStringNaDecimal(Masa_towaru);
                                if (!string.IsNullOrEmpty(Wysokosc_towaru)) podstawowa_jm.RozmiarWysokosc = ZamienStringNaDecimal(Wysokosc_towaru);
                                if (!string.IsNullOrEmpty(Szerokosc_towaru)) podstawowa_jm.RozmiarSzerokosc = ZamienStringNaDecimal(Szerokosc_towaru);
                                if (!string.IsNullOrEmpty(Dlugosc_towaru)) podstawowa_jm.RozmiarDlugosc = ZamienStringNaDecimal(Dlugosc_towaru);
                                if (!string.IsNullOrEmpty(Wysokosc_towaru) || !string.IsNullOrEmpty(Szerokosc_towaru) || !string.IsNullOrEmpty(Dlugosc_towaru))
                                    podstawowa_jm.JednostkaMiaryRozmiaru = oRecJM.Dane.WyszukajPoSymbolu("m");
                            }
                        }
                    }
                    catch
                    { }

                    // These twelve values describe an additional unit of measure. It is handled
                    // only when DodatkowaJMSymbol is filled.
                    string DodatPoKK = "";
                    string DodatDoKK = "";
                    string DodatPrzelicznik = "";
                    string DodatSymbol = "";
                    string DodatNazwa = "";
                    string DodatNazwaUF = "";
                    string DodatTypJM = "";
                    string DodatOBJtowaru = "";
                    string DodatMasa_towaru = "";
                    string DodatWysokosc_towaru = "";
                    string DodatSzerokosc_towaru = "";
                    string DodatDlugosc_towaru = "";
                    try
                    {
                        DodatPoKK = Convert.ToString(dr["DodatkowaJMPodstawowyKodKreskowy"]);
                    }
                    catch
                    { }
                    try
                    {
                        DodatDoKK = Convert.ToString(dr["DodatkowaJMDodatkowyKodKreskowy"]);
                    }
                    catch
                    { }
                    try
                    {
                        DodatPrzelicznik = Convert.ToString(dr["DodatkowaJMPrzelicznik"]);
                    }
                    catch
                    { }
                    try
                    {
                        DodatSymbol = Convert.ToString(dr["DodatkowaJMSymbol"]);
                    }
                    catch
                    { }
                    try
                    {
                        DodatNazwa = Convert.ToString(dr["DodatkowaJMNazwa"]);
                    }
                    catch
                    { }
                    try
                    {
                        DodatNazwaUF = Convert.ToString(dr["DodatkowaJMNazwaDlaUF"]);
                    }
                    catch
                    { }
                    try
                    {
                        DodatTypJM = Convert.ToString(dr["DodatkowaJMTypJM"]);
                    }
                    catch
                    { }
                    try
                    {
                        DodatOBJtowaru = Convert.ToString(dr["DodatkowaJMObjętośćTowaruWm3"]);
                    }
                    catch
                    { }
                    try
                    {
                        DodatMasa_towaru = Convert.ToString(dr["DodatkowaJMMasaTowaruWkg"]);
                    }
                    catch
                    { }
                    try
                    {
                        DodatWysokosc_towaru = Convert.ToString(dr["DodatkowaJMWysokoscWm"]);
                    }
                    catch
                    { }
                    try
                    {
                        DodatSzerokosc_towaru = Convert.ToString(dr["DodatkowaJMSzerokoscWm"]);
                    }
                    catch
                    { }
                    try
                    {
                        DodatDlugosc_towaru = Convert.ToString(dr["DodatkowaJMDlugoscWm"]);
                    }
                    catch
                    { }
                    try
                    {
                        if (!string.IsNullOrEmpty(DodatSymbol))
                        {
                            // The additional unit is defined in relation to the item's basic unit,
                            // so both must exist.
                            var podstawowa_jm = oTw.JednostkiMiary.PobierzPodstawowaJednostkaMiary();
                            var dodatkowyJednostkaMiary = oRecJM.Dane.WyszukajPoSymbolu(DodatSymbol);
                            // As for the basic unit, a missing unit is created only when the
                            // DodawajNowaJM parameter allows it.
                            if (dodatkowyJednostkaMiary == null && parametry.DodawajNowaJM == true)
                            {
                                using (InsERT.Moria.Asortymenty.IJednostkaMiary jObiektNewJm = oRecJM.Utworz())
                                {
                                    jObiektNewJm.Dane.Symbol = DodatSymbol;
                                    jObiektNewJm.Dane.Nazwa = (!string.IsNullOrEmpty(DodatNazwa)? DodatNazwa : DodatSymbol);
                                    if (!string.IsNullOrEmpty(DodatNazwaUF)) jObiektNewJm.Dane.SymbolDlaUrzadzeniaFiskalnego = DodatNazwaUF;
                                    jObiektNewJm.Dane.Precyzja = 0;
                                    jObiektNewJm.Dane.Typ = ZamienStringNaTypJM(DodatTypJM);
                                    if (!jObiektNewJm.Zapisz())
                                    {
                                        Rozszerzenia.WypiszBledy(jObiektNewJm);
                                    }
                                    dodatkowyJednostkaMiary = jObiektNewJm.Dane;
                                }
                            }

                            // Without a conversion factor the additional unit is not attached,
                            // even if the unit itself was just created.
                            if (podstawowa_jm != null && dodatkowyJednostkaMiary != null && !string.IsNullOrEmpty(DodatPrzelicznik))
                            {
                                // The factor text goes through the comma-swapping parser. For
                                // example, "0.5" gives 0.5, and text that will not parse gives 0.
                                decimal przelicznik_jm = ZamienStringNaDecimal(DodatPrzelicznik);
                                JednostkaMiaryAsortymentu dodatkowaJednostka = oTw.Dane.JednostkiMiar.Where(j => j.JednostkaMiary.Symbol == DodatSymbol).FirstOrDefault();
                                // The unit is added only when the item lacks it. Decimal.One and
                                // the parsed factor are passed along with the basic unit.
                                if (dodatkowaJednostka == null) dodatkowaJednostka = oTw.JednostkiMiary.DodajJednostkeMiary(dodatkowyJednostkaMiary, podstawowa_jm, Decimal.One, przelicznik_jm);
                                if (dodatkowaJednostka != null)
                                {
                                    if (!string.IsNullOrEmpty(DodatPoKK))
                                    {
                                        KodKreskowy kod_kreskowy = new KodKreskowy() { Kod = DodatPoKK };
                                        // The duplicate check looks only at the current primary
                                        // barcode. A code already among the unit's other barcodes
                                        // is added again and made primary.
                                        var juzIstnieje = (dodatkowaJednostka.PodstawowyKodKreskowy != null && dodatkowaJednostka.PodstawowyKodKreskowy.Kod == kod_kreskowy.Kod) ? dodatkowaJednostka.PodstawowyKodKreskowy : null;

                                        if (juzIstnieje == null)
                                        {
                                            dodatkowaJednostka.KodyKreskowe.Add(kod_kreskowy);
                                            dodatkowaJednostka.PodstawowyKodKreskowy = kod_kreskowy;
                                        }
                                    }

                                    if (!string.IsNullOrEmpty(DodatDoKK))
                                    {
                                        KodKreskowy kod_kreskowy = new KodKreskowy() { Kod = DodatDoKK };
                                        // The additional code is likewise checked only against the
                                        // primary barcode before it is appended.
                                        var juzIstnieje = (dodatkowaJednostka.PodstawowyKodKreskowy != null && dodatkowaJednostka.PodstawowyKodKreskowy.Kod == kod_kreskowy.Kod) ? dodatkowaJednostka.PodstawowyKodKreskowy : null;
                                        if (juzIstnieje == null)
                                        {
                                            dodatkowaJednostka.KodyKreskowe.Add(kod_kreskowy);
                                        }
                                    }
                                    // Dimensions on the additional unit follow the same rules as
                                    // on the basic unit, including the "m" size unit.
                                    if (!string.IsNullOrEmpty(DodatOBJtowaru)) dodatkowaJednostka.Objetosc = ZamienStringNaDecimal(DodatOBJtowaru);
                                    if (!string.IsNullOrEmpty(DodatMasa_towaru)) dodatkowaJednostka.Masa = ZamienStringNaDecimal(DodatMasa_towaru);
                                    if (!string.IsNullOrEmpty(DodatWysokosc_towaru)) dodatkowaJednostka.RozmiarWysokosc = ZamienStringNaDecimal(DodatWysokosc_towaru);
                                    if (!string.IsNullOrEmpty(DodatSzerokosc_towaru)) dodatkowaJednostka.RozmiarSzerokosc = ZamienStringNaDecimal(DodatSzerokosc_towaru);
                                    if (!string.IsNullOrEmpty(DodatDlugosc_towaru)) dodatkowaJednostka.RozmiarDlugosc = ZamienStringNaDecimal(DodatDlugosc_towaru);
                                    if (!string.IsNullOrEmpty(DodatWysokosc_towaru) || !string.IsNullOrEmpty(DodatSzerokosc_towaru) || !string.IsNullOrEmpty(DodatDlugosc_towaru))
                                        dodatkowaJednostka.JednostkaMiaryRozmiaru = oRecJM.Dane.WyszukajPoSymbolu("m");
                                }
                            }
                        }
                    }
                    catch
                    { }

                    // Przejscie na cena ewidencyjna
                    string sWartosc = "";
                    try
                    {
                        sWartosc = Convert.ToString(dr["CenaEwidencyjna"]);
                    }
                    catch
                    { }
                    if (sWartosc.Length > 0)
                    {
                        // This conversion is not inside a try. A value that will not parse after
                        // the period-to-comma swap throws and fails the whole row.
                        oTw.Dane.CenaEwidencyjna = Convert.ToDecimal(sWartosc.Replace(".", ","));
                    }

                    // przejscie na waluta ewidencyjna
                    sWartosc = "";
                    try
                    {
                        sWartosc = Convert.ToString(dr["WalutaEwidencyjna"]);
                    }
                    catch
                    { }
                    if (sWartosc.Length > 0)
                    {
                        // An unknown currency symbol falls back to the default PLN currency
                        // instead of leaving the field empty.
                        Waluta oWaluta = ZnajdzWalute(sWartosc);
                        if (oWaluta != null) oTw.Dane.WalutaCenyEwidencyjnej = oWaluta;
                        else oTw.Dane.WalutaCenyEwidencyjnej = oDaneDomyslneWaluty.PLN;
                    }

                    // Przejscie na grupe asortymentu
                    sWartosc = "";
                    try
                    {
                        sWartosc = Convert.ToString(dr["GrupaAsortymentu"]);
                    }
                    catch
                    { }
                    if (sWartosc.Length > 0)
                    {
                        // The group is looked up by the text in the cell.
                        InsERT.Moria.Asortymenty.IGrupaAsortymentu grupaAsortymentu = oRecGrupaTowarow.Znajdz(sWartosc);
                        // Group creation is governed by the import parameter DodawanieGrup. A
                        // missing group is left unset when creation is off.
                        if (grupaAsortymentu == null && parametry.DodawanieGrup == true)
                        {
                            using (InsERT.Moria.Asortymenty.IGrupaAsortymentu nowaGrupaAsortymentu = oRecGrupaTowarow.Utworz())
                            {
                                nowaGrupaAsortymentu.Dane.Nazwa = sWartosc;
                                if (!nowaGrupaAsortymentu.Zapisz())
                                {
                                    Rozszerzenia.WypiszBledy(nowaGrupaAsortymentu);
                                }

                                // The new group is assigned even when its save failed; the errors
                                // are only written out.
                                oTw.Dane.Grupa = nowaGrupaAsortymentu.Dane;
                            }
                        }
                        else if (grupaAsortymentu != null)
                        {
                            oTw.Dane.Grupa = grupaAsortymentu.Dane;
                        }
                    }

                    // With AktualizacjaCechy on, all features are removed whether or not any Cecha
                    // column is filled. A row with no feature columns therefore leaves the item
                    // with none.
                    if (parametry.AktualizacjaCechy == true) oTw.Dane.Cechy.ToList().ForEach(z => oTw.Dane.Cechy.Remove(z)); // czyszczenie cech

                    // Przejscie na Cechy
                    sWartosc = "";
                    try
                    {
                        sWartosc = Convert.ToString(dr["Cecha_1"]);
                    }
                    catch
                    { }
                    if (sWartosc.Length > 0)
                    {
                        // Each of the five feature columns is looked up by text. A found or newly
                        // created feature is added to the item.
                        InsERT.Moria.Asortymenty.ICechaAsortymentu cecha_Asortymentu = oRecCecha.Znajdz(sWartosc);
                        // Feature creation is governed by the import parameter DodawanieCechy. A
                        // missing feature is left out when creation is off. The same pattern
                        // repeats for Cecha_2 to Cecha_5.
                        if (cecha_Asortymentu == null && parametry.DodawanieCechy == true)
                        {
                            using (InsERT.Moria.Asortymenty.ICechaAsortymentu nowaCecha_Asortymentu = oRecCecha.Utworz())
                            {
                                nowaCecha_Asortymentu.Dane.Nazwa = sWartosc;
                                if (!nowaCecha_Asortymentu.Zapisz())
                                {
                                    Rozszerzenia.WypiszBledy(nowaCecha_Asortymentu);
                                }

                                oTw.Dane.Cechy.Add(nowaCecha_Asortymentu.Dane);
                            }
                        }
                        else if (cecha_Asortymentu != null)
                        {
                            oTw.Dane.Cechy.Add(cecha_Asortymentu.Dane);
                        }
                    }

                    sWartosc = "";
                    try
                    {
                        sWartosc = Convert.ToString(dr["Cecha_2"]);
                    }
                    catch
                    { }
                    if (sWartosc.Length > 0)
                    {
                        // Cecha_2 follows the Cecha_1 rules.
                        InsERT.Moria.Asortymenty.ICechaAsortymentu cecha_Asortymentu = oRecCecha.Znajdz(sWartosc);
                        if (cecha_Asortymentu == null && parametry.DodawanieCechy == true)
                        {
                            using (InsERT.Moria.Asortymenty.ICechaAsortymentu nowaCecha_Asortymentu = oRecCecha.Utworz())
                            {
                                nowaCecha_Asortymentu.Dane.Nazwa = sWartosc;
                                if (!nowaCecha_Asortymentu.Zapisz())
                                {
                                    Rozszerzenia.WypiszBledy(nowaCecha_Asortymentu);
                                }

                                oTw.Dane.Cechy.Add(nowaCecha_Asortymentu.Dane);
                            }
                        }
                        else if (cecha_Asortymentu != null)
                        {
                            oTw.Dane.Cechy.Add(cecha_Asortymentu.Dane);
                        }
                    }

                    sWartosc = "";
                    try
                    {
                        sWartosc = Convert.ToString(dr["Cecha_3"]);
                    }
                    catch
                    { }
                    if (sWartosc.Length > 0)
                    {
                        // Cecha_3 follows the Cecha_1 rules.
                        InsERT.Moria.Asortymenty.ICechaAsortymentu cecha_Asortymentu = oRecCecha.Znajdz(sWartosc);
                        if (cecha_Asortymentu == null && parametry.DodawanieCechy == true)
                        {
                            using (InsERT.Moria.Asortymenty.ICechaAsortymentu nowaCecha_Asortymentu = oRecCecha.Utworz())
                            {
                                nowaCecha_Asortymentu.Dane.Nazwa = sWartosc;
                                if (!nowaCecha_Asortymentu.Zapisz())
                                {
                                    Rozszerzenia.WypiszBledy(nowaCecha_Asortymentu);
                                }

                                oTw.Dane.Cechy.Add(nowaCecha_Asortymentu.Dane);
                            }
                        }
                        else if (cecha_Asortymentu != null)
                        {
                            oTw.Dane.Cechy.Add(cecha_Asortymentu.Dane);
                        }
                    }

                    sWartosc = "";
                    try
                    {
                        sWartosc = Convert.ToString(dr["Cecha_4"]);
                    }
                    catch
                    { }
                    if (sWartosc.Length > 0)
                    {
                        // Cecha_4 follows the Cecha_1 rules.
                        InsERT.Moria.Asortymenty.ICechaAsortymentu cecha_Asortymentu = oRecCecha.Znajdz(sWartosc);
                        if (cecha_Asortymentu == null && parametry.DodawanieCechy == true)
                        {
                            using (InsERT.Moria.Asortymenty.ICechaAsortymentu nowaCecha_Asortymentu = oRecCecha.Utworz())
                            {
                                nowaCecha_Asortymentu.Dane.Nazwa = sWartosc;
                                if (!nowaCecha_Asortymentu.Zapisz())
                                {
                                    Rozszerzenia.WypiszBledy(nowaCecha_Asortymentu);
                                }

                                oTw.Dane.Cechy.Add(nowaCecha_Asortymentu.Dane);
                            }
                        }
                        else if (cecha_Asortymentu != null)
                        {
                            oTw.Dane.Cechy.Add(cecha_Asortymentu.Dane);
                        }
                    }

                    sWartosc = "";
                    try
                    {
                        sWartosc = Convert.ToString(dr["Cecha_5"]);
                    }
                    catch
                    { }
                    if (sWartosc.Length > 0)
                    {
                        // Cecha_5 follows the Cecha_1 rules.
                        InsERT.Moria.Asortymenty.ICechaAsortymentu cecha_Asortymentu = oRecCecha.Znajdz(sWartosc);
                        if (cecha_Asortymentu == null && parametry.DodawanieCechy == true)
                        {
                            using (InsERT.Moria.Asortymenty.ICechaAsortymentu nowaCecha_Asortymentu = oRecCecha.Utworz())
                            {
                                nowaCecha_Asortymentu.Dane.Nazwa = sWartosc;
                                if (!nowaCecha_Asortymentu.Zapisz())
                                {
                                    Rozszerzenia.WypiszBledy(nowaCecha_Asortymentu);
                                }

                                oTw.Dane.Cechy.Add(nowaCecha_Asortymentu.Dane);
                            }
                        }
                        else if (cecha_Asortymentu != null)
                        {
                            oTw.Dane.Cechy.Add(cecha_Asortymentu.Dane);
                        }
                    }

                    // Aktualizacja minimalnego stanu magazynowego
                    try
                    {
                        // The value is cleared inside the try. A missing column then leaves it
                        // empty instead of carrying over the last feature name.
                        sWartosc = "";
                        sWartosc = Convert.ToString(dr["IloscMinimalna"]);
                    }
                    catch
                    { }
                    if (sWartosc.Length > 0)
                    {
                        // The same minimum stock is set for every warehouse in the register, not
                        // just one.
                        IList<Magazyn> magazyny = oUchwyt.PodajObiektTypu<InsERT.Moria.ModelOrganizacyjny.IMagazyny>().Dane.Wszystkie().ToList();
                        foreach (Magazyn magazyn in magazyny)
                        {
                            // decimal.TryParse uses the current culture and does not swap periods
                            // for commas. Text that fails to parse leaves every warehouse
                            // unchanged.
                            bool ok = decimal.TryParse(sWartosc, out decimal wartosc_liczbowa);
                            if (ok)
                            {
                                oTw.UstawStanMinimalny(magazyn, wartosc_liczbowa);
                            }
                        }
                    }

                    // Aktualizacja optymalnego stanu magazynowego
                    try
                    {
                        sWartosc = "";
                        sWartosc = Convert.ToString(dr["IloscOptymalna"]);
                    }
                    catch
                    { }
                    if (sWartosc.Length > 0)
                    {
                        // The optimum stock follows the same rule as the minimum: every warehouse
                        // gets the same value, or none does if parsing fails.
                        IList<Magazyn> magazyny = oUchwyt.PodajObiektTypu<InsERT.Moria.ModelOrganizacyjny.IMagazyny>().Dane.Wszystkie().ToList();
                        foreach (Magazyn magazyn in magazyny)
                        {
                            bool ok = decimal.TryParse(sWartosc, out decimal wartosc_liczbowa);
                            if (ok)
                            {
                                oTw.UstawStanOptymalny(magazyn, wartosc_liczbowa);
                            }
                        }
                    }

                    // Przejscie na uwagi
                    sWartosc = "";
                    try
                    {
                        sWartosc = Convert.ToString(dr["Uwagi"]);
                    }
                    catch
                    { }
                    if (sWartosc.Length > 0)
                    {
                        oTw.Dane.Uwagi = sWartosc;
                    }

                    // Przejscie na sprzedaż mobilna
                    sWartosc = "";
                    try
                    {
                        sWartosc = Convert.ToString(dr["DoSprzedazyMobilnej"]);
                    }
                    catch
                    { }
                    if (sWartosc.Length > 0)
                    {
                        bool ok = false;
                        // bool.TryParse accepts only "true" or "false", in any case. Unlike
                        // ZamienStringNaBool, "1" is rejected here and the flag keeps its value.
                        if (bool.TryParse(sWartosc, out ok) == true) oTw.Dane.SprzedazMobilna = ok;
                    }

                    // Przejscie na sklep internetowy
                    sWartosc = "";
                    try
                    {
                        sWartosc = Convert.ToString(dr["DoSklepuInternetowego"]);
                    }
                    catch
                    { }
                    if (sWartosc.Length > 0)
                    {
                        bool ok = false;
                        // The online-shop flag uses the same bool.TryParse rule.
                        if (bool.TryParse(sWartosc, out ok) == true) oTw.Dane.SklepInternetowy = ok;
                    }

                    // Przejscie na serwis aukcyjny
                    sWartosc = "";
                    try
                    {
                        // The column must be named exactly DoSerwisuAukyjnego for this flag to be
                        // read.
                        sWartosc = Convert.ToString(dr["DoSerwisuAukyjnego"]);
                    }
                    catch
                    { }
                    if (sWartosc.Length > 0)
                    {
                        bool ok = false;
                        if (bool.TryParse(sWartosc, out ok) == true) oTw.Dane.SerwisAukcyjny = ok;
                    }

                    // Przejscie na wyświetlaj komunikat
                    sWartosc = "";
                    try
                    {
                        sWartosc = Convert.ToString(dr["WyswietlajKomunikat"]);
                    }
                    catch
                    { }
                    if (sWartosc.Length > 0)
                    {
                        bool ok = false;
                        // The message flag also changes only on a valid "true" or "false".
                        if (bool.TryParse(sWartosc, out ok) == true) oTw.Dane.WyswietlajKomunikat = ok;
                    }

                    // These six values describe the main supplier. Only a filled
                    // DostawcaPodstawowy triggers the block.
                    string DostawcaP = "";
                    string SymbDostawaP = "";
                    string SrednCzasDP = "";
                    string DekCD = "";
                    string WalDCD = "";
                    string UwagiDP = "";
                    try
                    {
                        DostawcaP = Convert.ToString(dr["DostawcaPodstawowy"]);
                    }
                    catch
                    { }
                    try
                    {
                        SymbDostawaP = Convert.ToString(dr["SymbolUDostawcaPodstawowego"]);
                    }
                    catch
                    { }
                    try
                    {
                        SrednCzasDP = Convert.ToString(dr["SredniCzasDostawyDostawcyPodstawowego"]);
                    }
                    catch
                    { }
                    try
                    {
                        DekCD = Convert.ToString(dr["DeklarowanaCenaDostawcyPodstawowego"]);
                    }
                    catch
                    { }
                    try
                    {
                        WalDCD = Convert.ToString(dr["WalutaCenyDeklarowanejDostawcyPodstawowego"]);
                    }
                    catch
                    { }
                    try
                    {
                        UwagiDP = Convert.ToString(dr["UwagiDostawcyPodstawowego"]);
                    }
                    catch
                    { }
                    if (DostawcaP.Length > 0)
                    {
                        try
                        {
                            // The party is looked up by symbol, then name, then NIP. Last of all
                            // the text is compared with every party's numeric Id, so "123" can
                            // match the party with Id 123.
                            InsERT.Moria.ModelDanych.Podmiot dost = NexoHelperClass.Core.NexoHelperClass.Kontrahent_Szukaj(DostawcaP, NexoRozpoznajKontrahentaPo.Symbol);
                            if (dost == null) dost = NexoHelperClass.Core.NexoHelperClass.Kontrahent_Szukaj(DostawcaP, NexoRozpoznajKontrahentaPo.Nazwa);
                            if (dost == null) dost = NexoHelperClass.Core.NexoHelperClass.Kontrahent_Szukaj(DostawcaP, NexoRozpoznajKontrahentaPo.NIP);
                            // This fallback loads all parties and compares them in memory.
                            if (dost == null) dost = oUchwyt.PodajObiektTypu<InsERT.Moria.Klienci.IPodmioty>().Dane.Wszystkie().ToList().Where(x => x.Id.ToString() == DostawcaP).FirstOrDefault();
                            if (dost != null)
                            {
                                // With AktualizacjaDostawcy on, an existing link to the same party
                                // is removed first, so adding it again does not leave two links.
                                if (parametry.AktualizacjaDostawcy == true)
                                {
                                    InsERT.Moria.ModelDanych.Podmiot kh_Dostawa_akt = oTw.Dane.Dostawcy().ToList().Where(x => x.Podmiot.Id == dost.Id).Select(x => x.Podmiot).FirstOrDefault();
                                    if (kh_Dostawa_akt != null) oTw.Dostawcy.Usun(kh_Dostawa_akt);
                                }
                                oTw.Dostawcy.Dodaj(dost);

                                // The found party becomes the main supplier. The fields below are
                                // written onto that main-supplier entry.
                                oTw.Dostawcy.Podstawowy.Podmiot = dost;
                                if (!string.IsNullOrEmpty(SymbDostawaP)) oTw.Dostawcy.Podstawowy.Symbol = SymbDostawaP;
                                if (!string.IsNullOrEmpty(SrednCzasDP)) oTw.Dostawcy.Podstawowy.SredniCzasDostawy = ZamienStringNaInt(SrednCzasDP);
                                if (!string.IsNullOrEmpty(DekCD)) oTw.Dostawcy.Podstawowy.CenaDeklarowana = ZamienStringNaDecimal(DekCD);
                                // The currency is set even when its column is empty; ZnajdzWalute
                                // then looks up PLN.
                                oTw.Dostawcy.Podstawowy.WalutaCenyDeklarowanej = ZnajdzWalute(WalDCD);
                                if (!string.IsNullOrEmpty(UwagiDP)) oTw.Dostawcy.Podstawowy.Uwagi = UwagiDP;
                            }
                        }
                        catch
                        { }
                    }

                    string Dostawca = "";
                    string SymbDostawa = "";
                    string SrednCzasD = "";
                    string DekCD_D = "";
                    string WalDCD_D = "";
                    string UwagiD = "";
                    try
                    {
                        Dostawca = Convert.ToString(dr["Dostawca"]);
                    }
                    catch
                    { }
                    try
                    {
                        SymbDostawa = Convert.ToString(dr["SymbolUDostawcy"]);
                    }
                    catch
                    { }
                    try
                    {
                        SrednCzasD = Convert.ToString(dr["SredniCzasDostawyDostawcy"]);
                    }
                    catch
                    { }
                    try
                    {
                        DekCD_D = Convert.ToString(dr["DeklarowanaCenaDostawcy"]);
                    }
                    catch
                    { }
                    try
                    {
                        WalDCD_D = Convert.ToString(dr["WalutaCenyDeklarowanejDostawcy"]);
                    }
                    catch
                    { }
                    try
                    {
                        UwagiD = Convert.ToString(dr["UwagiDostawcy"]);
                    }
                    catch
                    { }
                    if (Dostawca.Length > 0)
                    {
                        try
                        {
                            // An ordinary supplier is found by the same four-step lookup as the
                            // main supplier.
                            InsERT.Moria.ModelDanych.Podmiot dost = NexoHelperClass.Core.NexoHelperClass.Kontrahent_Szukaj(Dostawca, NexoRozpoznajKontrahentaPo.Symbol);
                            if (dost == null) dost = NexoHelperClass.Core.NexoHelperClass.Kontrahent_Szukaj(Dostawca, NexoRozpoznajKontrahentaPo.Nazwa);
                            if (dost == null) dost = NexoHelperClass.Core.NexoHelperClass.Kontrahent_Szukaj(Dostawca, NexoRozpoznajKontrahentaPo.NIP);
                            if (dost == null) dost = oUchwyt.PodajObiektTypu<InsERT.Moria.Klienci.IPodmioty>().Dane.Wszystkie().ToList().Where(x => x.Id.ToString() == Dostawca).FirstOrDefault();
                            if (dost != null)
                            {
                                if (parametry.AktualizacjaDostawcy == true)
                                {
                                    InsERT.Moria.ModelDanych.Podmiot kh_Dostawa_akt = oTw.Dane.Dostawcy().ToList().Where(x => x.Podmiot.Id == dost.Id).Select(x => x.Podmiot).FirstOrDefault();
                                    if (kh_Dostawa_akt != null) oTw.Dostawcy.Usun(kh_Dostawa_akt);
                                }
                                // The entry returned by Dodaj receives the details. If it returns
                                // null, the details are dropped.
                                var kh_Dostawa = oTw.Dostawcy.Dodaj(dost);
                                if (kh_Dostawa != null)
                                {
                                    if (!string.IsNullOrEmpty(SymbDostawa)) kh_Dostawa.Symbol = SymbDostawa;
                                    if (!string.IsNullOrEmpty(SrednCzasD)) kh_Dostawa.SredniCzasDostawy = ZamienStringNaInt(SrednCzasD);
                                    if (!string.IsNullOrEmpty(DekCD_D)) kh_Dostawa.CenaDeklarowana = ZamienStringNaDecimal(DekCD_D);
                                    // As with the main supplier, an empty currency column sets
                                    // PLN.
                                    kh_Dostawa.WalutaCenyDeklarowanej = ZnajdzWalute(WalDCD_D);
                                    if (!string.IsNullOrEmpty(UwagiD)) kh_Dostawa.Uwagi = UwagiD;
                                }
                            }
                        }
                        catch
                        { }
                    }

                    string Producent = "";
                    string SymbProd = "";
                    string SrednProd = "";
                    string DekProd = "";
                    string WalDProd = "";
                    string UwagiP = "";
                    try
                    {
                        Producent = Convert.ToString(dr["Producent"]);
                    }
                    catch
                    { }
                    try
                    {
                        SymbProd = Convert.ToString(dr["SymbolUProducenta"]);
                    }
                    catch
                    { }
                    try
                    {
                        SrednProd = Convert.ToString(dr["SredniCzasDostawyProducenta"]);
                    }
                    catch
                    { }
                    try
                    {
                        DekProd = Convert.ToString(dr["DeklarowanaCenaProducenta"]);
                    }
                    catch
                    { }
                    try
                    {
                        WalDProd = Convert.ToString(dr["WalutaCenyDeklarowanejProducenta"]);
                    }
                    catch
                    { }
                    try
                    {
                        UwagiP = Convert.ToString(dr["UwagiProducenta"]);
                    }
                    catch
                    { }
                    if (Producent.Length > 0)
                    {
                        try
                        {
                            // The producer uses the same four-step party lookup.
                            InsERT.Moria.ModelDanych.Podmiot dost = NexoHelperClass.Core.NexoHelperClass.Kontrahent_Szukaj(Producent, NexoRozpoznajKontrahentaPo.Symbol);
                            if (dost == null) dost = NexoHelperClass.Core.NexoHelperClass.Kontrahent_Szukaj(Producent, NexoRozpoznajKontrahentaPo.Nazwa);
                            if (dost == null) dost = NexoHelperClass.Core.NexoHelperClass.Kontrahent_Szukaj(Producent, NexoRozpoznajKontrahentaPo.NIP);
                            if (dost == null) dost = oUchwyt.PodajObiektTypu<InsERT.Moria.Klienci.IPodmioty>().Dane.Wszystkie().ToList().Where(x => x.Id.ToString() == Producent).FirstOrDefault();
                            if (dost != null)
                            {
                                // With AktualizacjaUsunProducenta on, the current producer is
                                // removed first, but only if one is set.
                                if (parametry.AktualizacjaUsunProducenta == true && oTw.Dane.Producent() != null && oTw.Dane.Producent().Podmiot != null) oTw.Producent.Usun();
                                // The details below are written onto the producer entry returned
                                // here.
                                var producentP = oTw.Producent.Ustaw(dost, null);
                                if (producentP != null)
                                {
                                    if (!string.IsNullOrEmpty(SymbProd)) producentP.Symbol = SymbProd;
                                    if (!string.IsNullOrEmpty(SrednProd)) producentP.SredniCzasDostawy = ZamienStringNaInt(SrednProd);
                                    if (!string.IsNullOrEmpty(DekProd)) producentP.CenaDeklarowana = ZamienStringNaDecimal(DekProd);
                                    // An empty currency column again resolves to PLN.
                                    producentP.WalutaCenyDeklarowanej = ZnajdzWalute(WalDProd);
                                    if (!string.IsNullOrEmpty(UwagiP)) producentP.Uwagi = UwagiP;
                                }
                            }
                        }
                        catch
                        { }
                    }

                    string Odbiorca = "";
                    string SymbOdb = "";
                    string SrednOdb = "";
                    string DekOdb = "";
                    string WalDOdb = "";
                    string UwagiO = "";
                    try
                    {
                        Odbiorca = Convert.ToString(dr["Odbiorca"]);
                    }
                    catch
                    { }
                    try
                    {
                        SymbOdb = Convert.ToString(dr["SymbolUOdbiorcy"]);
                    }
                    catch
                    { }
                    try
                    {
                        SrednOdb = Convert.ToString(dr["SredniCzasDostawyOdbiorcy"]);
                    }
                    catch
                    { }
                    try
                    {
                        DekOdb = Convert.ToString(dr["DeklarowanaCenaOdbiorcy"]);
                    }
                    catch
                    { }
                    try
                    {
                        WalDOdb = Convert.ToString(dr["WalutaCenyDeklarowanejOdbiorcy"]);
                    }
                    catch
                    { }
                    try
                    {
                        UwagiO = Convert.ToString(dr["UwagiOdbiorcy"]);
                    }
                    catch
                    { }
                    if (Odbiorca.Length > 0)
                    {
                        try
                        {
                            // The recipient is found with the same four-step lookup.
                            InsERT.Moria.ModelDanych.Podmiot dost = NexoHelperClass.Core.NexoHelperClass.Kontrahent_Szukaj(Odbiorca, NexoRozpoznajKontrahentaPo.Symbol);
                            if (dost == null) dost = NexoHelperClass.Core.NexoHelperClass.Kontrahent_Szukaj(Odbiorca, NexoRozpoznajKontrahentaPo.Nazwa);
                            if (dost == null) dost = NexoHelperClass.Core.NexoHelperClass.Kontrahent_Szukaj(Odbiorca, NexoRozpoznajKontrahentaPo.NIP);
                            if (dost == null) dost = oUchwyt.PodajObiektTypu<InsERT.Moria.Klienci.IPodmioty>().Dane.Wszystkie().ToList().Where(x => x.Id.ToString() == Odbiorca).FirstOrDefault();
                            if (dost != null)
                            {
                                // With AktualizacjaUsunOdbiorce on, an existing link to the same
                                // party is removed before the party is added again.
                                if (parametry.AktualizacjaUsunOdbiorce == true)
                                {
                                    var odb = oTw.Dane.Odbiorcy().Where(x => x.Podmiot.Id == dost.Id).Select(x => x.Podmiot).FirstOrDefault();
                                    if (odb != null) oTw.Odbiorcy.Usun(odb);
                                }
                                var odbiorca = oTw.Odbiorcy.Dodaj(dost);
                                if (odbiorca != null)
                                {
                                    if (!string.IsNullOrEmpty(SymbOdb)) odbiorca.Symbol = SymbOdb;
                                    if (!string.IsNullOrEmpty(SrednOdb)) odbiorca.SredniCzasDostawy = ZamienStringNaInt(SrednOdb);
                                    if (!string.IsNullOrEmpty(DekOdb)) odbiorca.CenaDeklarowana = ZamienStringNaDecimal(DekOdb);
                                    // Unlike the supplier and producer blocks, the recipient's
                                    // currency is set only when its column is filled.
                                    if (!string.IsNullOrEmpty(WalDOdb)) odbiorca.WalutaCenyDeklarowanej = ZnajdzWalute(WalDOdb);
                                    if (!string.IsNullOrEmpty(UwagiO)) odbiorca.Uwagi = UwagiO;
                                }
                            }
                        }
                        catch
                        { }
                    }

                    // Aktualizacja cen cenniku

                    try
                    {
                        // Each price list in the register is matched to columns named after its
                        // title, with spaces turned into underscores, followed by a suffix such as
                        // "_CenaNetto" or "_Rabat".
                        List<string> cenniki = new List<string>();
                        var cennikiList = oUchwyt.PodajObiektTypu<InsERT.Moria.CennikiICeny.ICenniki>().Dane.Wszystkie().ToList();
                        for (int i = 0; i < cennikiList.Count; i++)
                        {
                            sWartosc = "";
                            // Each piece starts with "|". Joining them in a fixed order therefore
                            // always gives ten fields, even when columns are missing.
                            string walutaSTR = "|";
                            string podstKalk = "|";
                            string koszt = "|";
                            string zysk = "|";
                            string narzut = "|";
                            string marza = "|";
                            string cenaNetto = "|";
                            string cenaBrutto = "|";
                            string rabat = "|";

                            bool istnieje = false;
                            try
                            {
                                sWartosc = cennikiList[i].Tytul.Replace(" ", "_");
                            }
                            catch
                            { }
                            try
                            {
                                string nazwa_kolumny_Waluta = sWartosc + "_Waluta";
                                walutaSTR += dr[nazwa_kolumny_Waluta].ToString();
                                istnieje = true;
                            }
                            catch
                            { }
                            try
                            {
                                string nazwa_kolumny_PodstawaKalkulacji = sWartosc + "_PodstawaKalkulacji";
                                podstKalk += dr[nazwa_kolumny_PodstawaKalkulacji].ToString();
                                istnieje = true;
                            }
                            catch
                            { }
                            try
                            {
                                string nazwa_kolumny_Koszt = sWartosc + "_Koszt";
                                koszt += dr[nazwa_kolumny_Koszt].ToString();
                                istnieje = true;
                            }
                            catch
                            { }
                            try
                            {
                                string nazwa_kolumny_Zysk = sWartosc + "_Zysk";
                                zysk += dr[nazwa_kolumny_Zysk].ToString();
                                istnieje = true;
                            }
                            catch
                            { }
                            try
                            {
                                string nazwa_kolumny_Narzut = sWartosc + "_Narzut";
                                narzut += dr[nazwa_kolumny_Narzut].ToString();
                                istnieje = true;
                            }
                            catch
                            { }
                            try
                            {
                                string nazwa_kolumny_Marza = sWartosc + "_Marza";
                                marza += dr[nazwa_kolumny_Marza].ToString();
                                istnieje = true;
                            }
                            catch
                            { }
                            try
                            {
                                string nazwa_kolumny_CenaNetto = sWartosc + "_CenaNetto";
                                cenaNetto += dr[nazwa_kolumny_CenaNetto].ToString();
                                istnieje = true;
                            }
                            catch
                            { }
                            try
                            {
                                string nazwa_kolumny_CenaBrutto = sWartosc + "_CenaBrutto";
                                cenaBrutto += dr[nazwa_kolumny_CenaBrutto].ToString();
                                istnieje = true;
                            }
                            catch
                            { }
                            try
                            {
                                string nazwa_kolumny_Rabat = sWartosc + "_Rabat";
                                rabat += dr[nazwa_kolumny_Rabat].ToString();
                                istnieje = true;
                            }
                            catch
                            { }

                            // A price list is kept only if at least one of its nine columns exists
                            // in the row.
                            if (istnieje == true)
                            {
                                // For example, a list titled "Cena detaliczna" with only a net
                                // price of "10.5" gives "Cena_detaliczna|||||||10.5||". Split on
                                // "|", its index 7 is "10.5" and the other fields are empty.
                                var rekord_cennika = sWartosc + walutaSTR + podstKalk + koszt + zysk + narzut + marza + cenaNetto + cenaBrutto + rabat;
                                cenniki.Add(rekord_cennika);
                            }
                        }

                        if (cenniki.Count > 0)
                        {
                            for (int i = 0; i < cenniki.Count; i++)
                            {
                                try
                                {
                                    string[] tab = cenniki[i].Split('|');
                                    var cen = oUchwyt.PodajObiektTypu<InsERT.Moria.CennikiICeny.IPozycjeCennika>();
                                    // The item's entry for that list is found by title, ignoring
                                    // case, after the underscores are turned back into spaces.
                                    var pzCen = oTw.Dane.PozycjeCennika.Where(x => x.Cennik.Tytul.ToLower() == tab[0].ToLower().Replace("_", " ")).FirstOrDefault();
                                    // The price-list entry is opened and saved on its own, before
                                    // the item itself is saved.
                                    using (var zcen = cen.Znajdz(pzCen))
                                    {
                                        try
                                        {
                                            // Index 1 is the currency. Each later index is written
                                            // only when its field is non-empty.
                                            if (!string.IsNullOrEmpty(tab[1]))
                                                zcen.Dane.WalutaCenyBazowej = ZnajdzWalute(tab[1]);
                                            if (!string.IsNullOrEmpty(tab[2]))
                                            {
                                                // Index 2, read from the _PodstawaKalkulacji column,
                                                // is stored as the calculation price.
                                                zcen.Dane.CenaKalkulacyjna = Convert.ToDecimal(tab[2].Replace(".", ","));
                                            }
                                            if (!string.IsNullOrEmpty(tab[3]))
                                                zcen.Dane.SzacowanyKoszt = Convert.ToDecimal(tab[3].Replace(".", ","));
                                            if (!string.IsNullOrEmpty(tab[4]))
                                            {
                                                // Profit, markup and margin are set on the entry
                                                // object itself, not on its Dane record.
                                                zcen.Zysk = Convert.ToDecimal(tab[4].Replace(".", ","));
                                            }
                                            if (!string.IsNullOrEmpty(tab[5]))
                                            {
                                                zcen.Narzut = Convert.ToDecimal(tab[5].Replace(".", ","));
                                            }
                                            if (!string.IsNullOrEmpty(tab[6]))
                                            {
                                                zcen.Marza = Convert.ToDecimal(tab[6].Replace(".", ","));
                                            }

                                            if (!string.IsNullOrEmpty(tab[7]))
                                                zcen.Dane.CenaNetto = Convert.ToDecimal(tab[7].Replace(".", ","));
                                            // Index 8 is the gross price and index 9 the default
                                            // discount, both parsed after the period-to-comma
                                            // swap.
                                            if (!string.IsNullOrEmpty(tab[8]))
                                                zcen.Dane.CenaBrutto = Convert.ToDecimal(tab[8].Replace(".", ","));
                                            if (!string.IsNullOrEmpty(tab[9]))
                                                zcen.Dane.RabatDomyslny = Convert.ToDecimal(tab[9].Replace(".", ","));

                                            // A failed entry save is added to sWynik, but the row
                                            // goes on and can still succeed.
                                            if (!zcen.Zapisz())
                                            {
                                                Rozszerzenia.WypiszBledy(zcen);
                                                sWynik += " Nie zaktualizowano cennika. Błąd:\n" + Rozszerzenia.getBledy();
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // A conversion error is reported with the list's title
                                            // and does not stop the other lists.
                                            sWynik += "\nBłąd akrualizacji cennika: " + pzCen.Cennik.Tytul + "\n" + ex.Message;
                                        }
                                    }
                                }
                                catch
                                { }
                            }
                        }
                    }
                    catch
                    { }


                    // This is the only save of the item. Its result alone decides the return value
                    // and which counter moves.
                    if (!oTw.Zapisz())
                    {
                        Rozszerzenia.WypiszBledy(oTw);
                        sWynik += "Błąd zapisu kartoteki asortymentu:\n\n" + Rozszerzenia.getBledy();
                    }
                    else
                    {
                        bRetWynik = true;
                        // Counts only rows whose item actually saved.
                        iIleWczytano++;
                        sWynik += "OK";
                    }
                }
                else
                {
                    // A found item with updating off ends here without changes. The message shows
                    // the Symbol column, not the search key.
                    iIlePominieto++;
                    sWynik = String.Format("{0} {1}", "Pominięto", sSymbol);
                }
            }
            catch (Exception ex)
            {
                // Because an out parameter aliases the caller's variable, the message and stack
                // text added here stay visible to a caller that catches the exception.
                iIlePominieto++;
                string blad = String.Format("{0} {1}", ex.Message, ex.StackTrace);
                sWynik += blad;
                // A new exception carries only the message, so the caller does not get the
                // original type or stack.
                throw new Exception(ex.Message);
            }
            finally
            {
                // The item object is released after every row, saved or not.
                if (oTw != null) oTw.Dispose();
            }
            // False here means skipped or a failed save. A row that threw never gets this far.
            return bRetWynik;
        }
        /// <summary>
        /// Looks up a currency record by symbol. Any exception during the lookup, including a
        /// symbol that is not found, gives null.
        /// </summary>
        private static Waluta ZnajdzWalute(string symbol)
        {
            Waluta walSlo = null;
            try
            {
                // Empty or null input means PLN, which is why an empty currency column resolves to
                // PLN.
                if (string.IsNullOrEmpty(symbol)) symbol = "PLN";
                walSlo = NexoHelperClass.Core.NexoHelperClass.Sfera.PodajObiektTypu<InsERT.Moria.Waluty.IWaluty>().Znajdz(symbol).Dane;
            }
            catch
            { }
            return walSlo;
        }
        /// <summary>
        /// Converts a flag cell to bool; any other text, and null input, give false.
        /// </summary>
        private static bool ZamienStringNaBool(string wartosc)
        {
            bool zwrot = false;
            try
            {
                // For example, " True " becomes "true" and gives true, while "tak" gives false.
                // Null input throws inside the try and returns false.
                wartosc = wartosc.ToLower().Replace(" ", "");

                if (!string.IsNullOrEmpty(wartosc))
                    zwrot = (wartosc == "1" || wartosc == "true");
            }
            catch
            { }
            return zwrot;
        }
        /// <summary>
        /// Converts text to a byte. Anything Convert.ToByte rejects, such as "-1", "256" or "x",
        /// gives 0.
        /// </summary>
        private static byte ZamienStringNaByte(string wartosc)
        {
            byte zwrot = 0;
            try
            {
                wartosc = wartosc.ToLower().Replace(" ", "");

                if (!string.IsNullOrEmpty(wartosc))
                    zwrot = Convert.ToByte(wartosc);
            }
            catch
            { }
            return zwrot;
        }
        /// <summary>
        /// Converts text to an int after removing spaces, so "1 000" gives 1000. Text that will not
        /// parse, or that overflows, gives 0.
        /// </summary>
        private static int ZamienStringNaInt(string wartosc)
        {
            int zwrot = 0;
            try
            {
                wartosc = wartosc.ToLower().Replace(" ", "");

                if (!string.IsNullOrEmpty(wartosc))
                    zwrot = Convert.ToInt32(wartosc);
            }
            catch
            { }
            return zwrot;
        }
        /// <summary>
        /// Converts text to a decimal after removing spaces. Parsing follows the current culture,
        /// and any failure gives 0.
        /// </summary>
        private static decimal ZamienStringNaDecimal(string wartosc)
        {
            decimal zwrot = 0;
            try
            {
                // Periods become commas first. For example, "1 234.5" becomes "1234,5", which a
                // comma-decimal culture reads as 1234.5.
                wartosc = wartosc.ToLower().Replace(" ", "").Replace(".", ",");

                if (!string.IsNullOrEmpty(wartosc))
                    zwrot = Convert.ToDecimal(wartosc);
            }
            catch
            { }
            return zwrot;
        }
        /// <summary>
        /// Maps a GTU code from 1 to 13 onto one bit, 2 raised to the power of the code minus one.
        /// Codes 1 to 9 may have a leading zero; anything else gives 0.
        /// </summary>
        private static int ZamienStringNaGTU(string wartosc)
        {
            int zwrot = 0;
            try
            {
                wartosc = wartosc.ToLower().Replace(" ", "");

                if (!string.IsNullOrEmpty(wartosc))
                {
                    // For example, "03" gives 4 and "10" gives 512, while "010" or "14" give 0.
                    if (wartosc == "1" || wartosc == "01")
                        zwrot = 1;
                    else if (wartosc == "2" || wartosc == "02")
                        zwrot = 2;
                    else if (wartosc == "3" || wartosc == "03")
                        zwrot = 4;
                    else if (wartosc == "4" || wartosc == "04")
                        zwrot = 8;
                    else if (wartosc == "5" || wartosc == "05")
                        zwrot = 16;
                    else if (wartosc == "6" || wartosc == "06")
                        zwrot = 32;
                    else if (wartosc == "7" || wartosc == "07")
                        zwrot = 64;
                    else if (wartosc == "8" || wartosc == "08")
                        zwrot = 128;
                    else if (wartosc == "9" || wartosc == "09")
                        zwrot = 256;
                    else if (wartosc == "10")
                        zwrot = 512;
                    else if (wartosc == "11")
                        zwrot = 1024;
                    else if (wartosc == "12")
                        zwrot = 2048;
                    else if (wartosc == "13")
                        zwrot = 4096;
                }
            }
            catch
            { }
            return zwrot;
        }
        /// <summary>
        /// Breaks a GTU bit sum into its single bits, taking the largest first, so the caller can
        /// test whether one code is already set.
        /// </summary>
        private static List<int> ListaDodanychGTU(int wartosc)
        {
            List<int> zwrot = new List<int>();
            try
            {
                // Starting at 4096 covers codes 1 to 13. For example, 13 gives [8,4,1] and 0 gives
                // an empty list.
                int licznik = 4096;
                while (licznik > 0)
                {
                    if (wartosc >= licznik)
                    {
                        zwrot.Add(licznik);
                        wartosc -= licznik;
                    }
                    licznik = licznik / 2;
                }
            }
            catch { }
            return zwrot;
        }
        /// <summary>
        /// Converts the unit-type text into the number stored on a unit. Unrecognised, empty or
        /// null text keeps the default 5.
        /// </summary>
        private static int ZamienStringNaTypJM(string wartosc)
        {
            int zwrot = 5;
            try
            {
                wartosc = wartosc.ToLower().Replace(" ", "");

                // The first match wins. For example, "Masa" or "m" give 0, "objętość" gives 1,
                // "pow" gives 2, "dł" gives 3 and "c" gives 4.
                if (wartosc == "masa" || wartosc == "m" || wartosc == "0")
                    zwrot = 0;
                else if (wartosc == "objetosc" || wartosc == "objętość" || wartosc == "obj" || wartosc == "o" || wartosc == "1")
                    zwrot = 1;
                else
                    if (wartosc == "powierzchnia" || wartosc == "pow" || wartosc == "p" || wartosc == "2")
                    zwrot = 2;
                else
                        if (wartosc == "dlugosc" || wartosc == "długość" || wartosc == "dl" || wartosc == "dł" || wartosc == "d" || wartosc == "3")
                    zwrot = 3;
                else
                            if (wartosc == "czas" || wartosc == "c" || wartosc == "4")
                    zwrot = 4;
            }
            catch
            { }
            return zwrot;
        }
    }
}
