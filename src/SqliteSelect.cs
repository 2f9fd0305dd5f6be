/*
 * Reads values from a SQLite database for the rest of the program: single settings from one-row
 * tables, whole tables for display, and totals that are summed in C#. Every method gets its own
 * connection from SqliteConnections (getdata, or getdata2 for eskiveriler), runs one query, and
 * disposes the connection when its using block ends. No state is shared between calls, so they can
 * run in any order. Methods that read Rows[0] throw IndexOutOfRangeException when their table has
 * no rows, so those tables must hold at least one row.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Windows.Forms;

namespace KasaDefterim
{
    /// <summary>
    /// Holds only static query methods and has no fields; callers use it without creating an
    /// instance.
    /// </summary>
    class SqliteSelect
    {
        /// <summary>
        /// Returns Surum, UpdateSurum and DataSurum from the first row of Guncelleme, in that
        /// order; a NULL cell comes back as an empty string because DBNull.ToString yields one.
        /// </summary>
        public static String[] GuncellemeKontrol()
        {
            DataTable table = new DataTable();
            using (SQLiteConnection conn = SqliteConnections.getdata())
            {
                SQLiteCommand Command = new SQLiteCommand("SELECT Surum,UpdateSurum,DataSurum from Guncelleme", conn);
                // The connection is opened before Fill, so the adapter leaves it open and the
                // using block closes it.
                conn.Open();

                SQLiteDataAdapter adapter = new SQLiteDataAdapter(Command);
                DataSet dataset = new DataSet();
                adapter.Fill(dataset);
                table = dataset.Tables[0];
                // The array positions follow the column order in the SELECT, so callers read index
                // 0 as Surum, 1 as UpdateSurum and 2 as DataSurum.
                String[] values = { table.Rows[0][0].ToString(), table.Rows[0][1].ToString(), table.Rows[0][2].ToString() };
                return values;
            }
        }
        /// <summary>
        /// Returns how many rows Bilgiler has, so 0 means the table is empty; every column of every
        /// row is loaded only to be counted.
        /// </summary>
        public static int bilgivarmi()
        {
            DataTable table = new DataTable();
            using (SQLiteConnection conn = SqliteConnections.getdata())
            {
                SQLiteCommand Command = new SQLiteCommand("select * from Bilgiler", conn);
                conn.Open();
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(Command);
                DataSet dataset = new DataSet();
                adapter.Fill(dataset);
                table = dataset.Tables[0];
                return table.Rows.Count;
            }
        }
        /// <summary>
        /// Returns the listed Bilgiler columns in this fixed order, so callers that index columns
        /// by position depend on it.
        /// </summary>
        public static DataTable Bilgiler()
        {
            DataTable table = new DataTable();
            using (SQLiteConnection conn = SqliteConnections.getdata())
            {
                SQLiteCommand Command = new SQLiteCommand("select Tarih,Marka,IsletimSistemi,Islemci,UrunKod,Il,Ilce,Firma,Unvan,Gsm,Mail,Lisans,Ucret from Bilgiler", conn);
                conn.Open();
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(Command);
                DataSet dataset = new DataSet();
                adapter.Fill(dataset);
                table = dataset.Tables[0];
                return table;
            }
        }
        /// <summary>
        /// Returns the largest Kimlik in durum as text, e.g. "42"; on an empty table MAX gives
        /// NULL, which ExecuteScalar returns as DBNull, and that becomes an empty string.
        /// </summary>
        public static String kod()
        {
            using (SQLiteConnection conn = SqliteConnections.getdata())
            {
                SQLiteCommand Command = new SQLiteCommand("select MAX(Kimlik) from durum", conn);
                conn.Open();
                object value = Command.ExecuteScalar();
                return value.ToString();
            }
        }
        /// <summary>
        /// Returns gelen from the second matching row only when exactly two durum rows share this
        /// kod; with one or three matches it returns an empty string. With no ORDER BY, which row
        /// is second is whatever order SQLite returns.
        /// </summary>
        public static string pesinatogren(string kod)
        {
            DataTable table = new DataTable();
            using (SQLiteConnection conn = SqliteConnections.getdata())
            {
                SQLiteCommand Command = new SQLiteCommand("select gelen from durum where kod=@kod", conn);
                Command.Parameters.AddWithValue("@kod", kod);
                conn.Open();
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(Command);
                adapter.Fill(table);
                String deger = String.Empty;
                if (table.Rows.Count == 2)
                {
                    deger = table.Rows[1][0].ToString();
                }
                return deger;
            }
        }
        /// <summary>
        /// Returns durum rows whose vtarih lies between the two bounds, both included; the bounds
        /// are bound as text, so they must use the same format as the stored vtarih values to
        /// match.
        /// </summary>
        public static DataTable PosHesabKontrol(String tarih,String tarih2)
        {
            DataTable table = new DataTable();
            using (SQLiteConnection conn = SqliteConnections.getdata())
            {
                SQLiteCommand Command = new SQLiteCommand("select Kimlik,vtarih,pstutar,tarih,aciklama,hesap,kart,gelen,gider,kod,tur,odeme from durum where vtarih between @tarih and @tarih2", conn);
                Command.Parameters.AddWithValue("@tarih",tarih);
                Command.Parameters.AddWithValue("@tarih2",tarih2);
                conn.Open();
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(Command);
                DataSet dataset = new DataSet();
                adapter.Fill(dataset);
                table = dataset.Tables[0];
                return table;
            }
        }
        /// <summary>
        /// Returns aciklama from the first durum row with this kod and an empty-string pstutar;
        /// Convert.ToString turns both a missing row (null) and a NULL cell into an empty string,
        /// so this never throws on no match.
        /// </summary>
        public static string posaciklama(String kod)
        {
            using (SQLiteConnection conn = SqliteConnections.getdata())
            {
                SQLiteCommand Command = new SQLiteCommand("Select aciklama From durum where kod=@kod and pstutar=''", conn);
                Command.Parameters.AddWithValue("@kod", kod);
                conn.Open();
                object value = Command.ExecuteScalar();
                return Convert.ToString(value);
            }
        }

        /// <summary>
        /// Returns firma from the first row of firma; with no row ExecuteScalar returns null and
        /// ToString throws, so the table must hold a row.
        /// </summary>
        public static string Firmaadi()
        {
            using (SQLiteConnection conn = SqliteConnections.getdata())
            {
                SQLiteCommand Command = new SQLiteCommand("Select firma From firma", conn);
                conn.Open();
                object value = Command.ExecuteScalar();
                return value.ToString();
            }
        }
        /// <summary>
        /// Returns every column of durum rows on this exact tarih, leaving out the VALÖR type.
        /// </summary>
        public static DataTable IslemleriGoster(String tarih)
        {
            DataTable table = new DataTable();
            using (SQLiteConnection conn = SqliteConnections.getdata())
            {
                // IS NOT treats NULL as an ordinary value, so rows with a NULL tur are kept here,
                // whereas != would drop them.
                SQLiteCommand Command = new SQLiteCommand("select * from durum where tarih = @tar1 and tur is not 'VALÖR'", conn);
                Command.Parameters.AddWithValue("@tar1", tarih);
                conn.Open();

                SQLiteDataAdapter adapter = new SQLiteDataAdapter(Command);
                DataSet dataset = new DataSet();
                adapter.Fill(dataset);
                table = dataset.Tables[0];
                return table;
            }
        }
        /// <summary>
        /// Sums Bakiye over all accounts and formats the total as currency with two decimals in the
        /// current culture; e.g. 100.5 and 20 give 120.50 with the culture's currency symbol, and
        /// an empty table gives zero.
        /// </summary>
        public static String BakiyelerToplami()
        {
            DataTable table = new DataTable();
            using (SQLiteConnection conn = SqliteConnections.getdata())
            {
                SQLiteCommand Command = new SQLiteCommand("select Bakiye from hesaplar ", conn);
                conn.Open();

                SQLiteDataAdapter adapter = new SQLiteDataAdapter(Command);
                DataSet dataset = new DataSet();
                adapter.Fill(dataset);
                table = dataset.Tables[0];
                decimal toplam = 0;
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    // Each cell is parsed with the current culture; a NULL Bakiye becomes an empty
                    // string, and Convert.ToDecimal then throws FormatException.
                    toplam += Convert.ToDecimal(table.Rows[i][0].ToString());
                }
                return toplam.ToString("C2");
            }
        }
        /// <summary>
        /// Returns durum from the first row of ilkgiris, the same row yardim reads its value from.
        /// </summary>
        public static String İlkGiris()
        {
            DataTable table = new DataTable();
            using (SQLiteConnection conn = SqliteConnections.getdata())
            {
                SQLiteCommand Command = new SQLiteCommand("select durum from ilkgiris", conn);
                conn.Open();

                SQLiteDataAdapter adapter = new SQLiteDataAdapter(Command);
                DataSet dataset = new DataSet();
                adapter.Fill(dataset);
                table = dataset.Tables[0];
                String deger = table.Rows[0][0].ToString();
                return deger;
            }
        }
        /// <summary>
        /// Returns every column and row of bankaoran.
        /// </summary>
        public static DataTable BankalariGetir()
        {
            DataTable table = new DataTable();
            using (SQLiteConnection conn = SqliteConnections.getdata())
            {
                SQLiteCommand Command = new SQLiteCommand("Select * From bankaoran", conn);
                conn.Open();

                SQLiteDataAdapter adapter = new SQLiteDataAdapter(Command);
                DataSet dataset = new DataSet();
                adapter.Fill(dataset);
                table = dataset.Tables[0];
                return table;
            }
        }
        /// <summary>
        /// Returns yardim from the first row of ilkgiris as text, or an empty string if it is NULL.
        /// </summary>
        public static String yardim()
        {
            DataTable table = new DataTable();
            using (SQLiteConnection conn = SqliteConnections.getdata())
            {
                SQLiteCommand Command = new SQLiteCommand("select yardim from ilkgiris", conn);
                conn.Open();

                SQLiteDataAdapter adapter = new SQLiteDataAdapter(Command);
                DataSet dataset = new DataSet();
                adapter.Fill(dataset);
                table = dataset.Tables[0];
                String deger = table.Rows[0][0].ToString();
                return deger;
            }
        }
        /// <summary>
        /// Sums one column over durum rows whose tarih lies between the bounds and whose tur equals
        /// the given type. The type picks the column: GELİR sums gelen, POS sums pos, SATIŞ sums
        /// satis, and any other value sums gider. For example, tur "POS" with pos cells "100" and
        /// empty gives 100 + 0 = 100.
        /// </summary>
        public static decimal ToplamGosterimler(String tarih1,string tarih2, String tur)
        {
            DataTable table = new DataTable();
            using (SQLiteConnection conn = SqliteConnections.getdata())
            {
                SQLiteCommand Command = new SQLiteCommand("select gelen,gider,satis,pos from durum where tarih between @tar1 and @tar2 and tur=@tur", conn);
                Command.Parameters.AddWithValue("@tar1", tarih1);
                Command.Parameters.AddWithValue("@tar2", tarih2);
                Command.Parameters.AddWithValue("@tur", tur);
                conn.Open();

                SQLiteDataAdapter adapter = new SQLiteDataAdapter(Command);
                DataSet dataset = new DataSet();
                adapter.Fill(dataset);
                table = dataset.Tables[0];
                decimal toplam = 0;
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    String gelen = table.Rows[i][0].ToString();
                    String gider = table.Rows[i][1].ToString();
                    String satis = table.Rows[i][2].ToString();
                    String pos = table.Rows[i][3].ToString();
                    // NULL cells arrive as empty strings, and each is replaced with "0" so
                    // Convert.ToDecimal counts it as zero instead of throwing FormatException.
                    if (string.IsNullOrEmpty(gelen))
                    {
                        gelen = "0";
                    }
                    if (string.IsNullOrEmpty(gider))
                    {
                        gider = "0";
                    }
                    if (string.IsNullOrEmpty(satis))
                    {
                        satis = "0";
                    }
                    if (string.IsNullOrEmpty(pos))
                    {
                        pos = "0";
                    }
                    // The == tests are exact and case-sensitive, so a differently cased or spelled
                    // type such as "gelir" falls through to the gider branch.
                    if (tur == "GELİR")
                    {
                        toplam += Convert.ToDecimal(gelen);
                    }
                    else
                    {
                        if (tur == "POS")
                        {
                            toplam += Convert.ToDecimal(pos);
                        }
                        else
                        {
                            if (tur == "SATIŞ")
                            {
                                toplam += Convert.ToDecimal(satis);
                            }
                            else
                            {
                                toplam += Convert.ToDecimal(gider);
                            }
                        }
                    }
                }
                return toplam;
            }
        }
       
        /// <summary>
        /// Returns every column and row of hesaplar.
        /// </summary>
        public static DataTable HesaplariGetir()
        {
            DataTable table = new DataTable();
            using (SQLiteConnection conn = SqliteConnections.getdata())
            {
                SQLiteCommand Command = new SQLiteCommand("Select * From hesaplar", conn);
                conn.Open();
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(Command);
                DataSet dataset = new DataSet();
                adapter.Fill(dataset);
                table = dataset.Tables[0];
                return table;
            }
        }
        /// <summary>
        /// Returns one row for each distinct turgorunen value in durum; NULL, if present, appears
        /// once.
        /// </summary>
        public static DataTable Turlerifarkligeti()
        {
            DataTable table = new DataTable();
            using (SQLiteConnection conn = SqliteConnections.getdata())
            {
                SQLiteCommand Command = new SQLiteCommand("Select DISTINCT turgorunen From durum", conn);
                conn.Open();
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(Command);
                DataSet dataset = new DataSet();
                adapter.Fill(dataset);
                table = dataset.Tables[0];
                return table;
            }
        }
        /// <summary>
        /// Returns columns a1 to a16 of the bankaoran rows whose hesapp equals the given value;
        /// this can be zero rows or more than one.
        /// </summary>
        public static DataTable OranlariGetir(String hesap)
        {
            DataTable table = new DataTable();
            using (SQLiteConnection conn = SqliteConnections.getdata())
            {
                SQLiteCommand Command = new SQLiteCommand("Select a1,a2,a3,a4,a5,a6,a7,a8,a9,a10,a11,a12,a13,a14,a15,a16 From bankaoran where hesapp=@hesapp", conn);
                Command.Parameters.AddWithValue("@hesapp", hesap);
                conn.Open();
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(Command);
                DataSet dataset = new DataSet();
                adapter.Fill(dataset);
                table = dataset.Tables[0];
                return table;
            }
        }
        public static DataTable DetaySorgula2(String tarih1, String tarih2, String sart, String kolon)
        {
            DataTable table = new DataTable();
            using (SQLiteConnection conn = SqliteConnections.getdata())
            {
                // kolon must name a durum column, and sart must be empty or begin with its own
                // connector such as "and", since it follows the range with nothing added between.
                SQLiteCommand Command = new SQLiteCommand("Select vtarih,aciklama,hesap,gelen,gider From durum where " + kolon + " between @tar1 and @tar2 " + sart, conn);
                Command.Parameters.AddWithValue("@tar1", tarih1);
                Command.Parameters.AddWithValue("@tar2", tarih2);
                conn.Open();
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(Command);
                DataSet dataset = new DataSet();
                adapter.Fill(dataset);
                table = dataset.Tables[0];
                return table;
            }
        }
        /// <summary>
        /// Works like DetaySorgula2 but returns tarih, tur, turgorunen, aciklama, hesap, satis,
        /// gelen and gider, and always leaves out POS rows.
        /// </summary>
        public static DataTable DetaySorgula(String tarih1, String tarih2, String sart, String kolon)
        {
            DataTable table = new DataTable();
            using (SQLiteConnection conn = SqliteConnections.getdata())
            {
                // Because != yields NULL when tur is NULL, rows with a NULL tur are dropped here,
                // unlike the IS NOT test in IslemleriGoster; kolon and sart follow the same rules
                // as in DetaySorgula2.
                SQLiteCommand Command = new SQLiteCommand("Select tarih,tur,turgorunen,aciklama,hesap,satis,gelen,gider From durum where tur !='POS' and " + kolon + " between @tar1 and @tar2 " + sart, conn);
                Command.Parameters.AddWithValue("@tar1", tarih1);
                Command.Parameters.AddWithValue("@tar2", tarih2);
                conn.Open();
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(Command);
                DataSet dataset = new DataSet();
                adapter.Fill(dataset);
                table = dataset.Tables[0];
                return table;
            }
        }
        /// <summary>
        /// Returns every row of durum from the database that getdata2 connects to, not the one used
        /// by all the other methods.
        /// </summary>
        public static DataTable eskiveriler()
        {
            DataTable table = new DataTable();
            using (SQLiteConnection conn = SqliteConnections.getdata2())
            {
                SQLiteCommand Command = new SQLiteCommand("Select * From durum", conn);
                conn.Open();
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(Command);
                DataSet dataset = new DataSet();
                adapter.Fill(dataset);
                table = dataset.Tables[0];
                return table;
            }
        }
        /// <summary>
        /// Sums Bakiye over the accounts whose HesapAdi matches, so duplicate names are added
        /// together and an unknown name gives 0.
        /// </summary>
        public static decimal HesapBakiyesi(String hesap)
        {
            DataTable table = new DataTable();
            using (SQLiteConnection conn = SqliteConnections.getdata())
            {
                SQLiteCommand Command = new SQLiteCommand("Select Bakiye From hesaplar where HesapAdi=@hesap", conn);
                Command.Parameters.AddWithValue("@hesap", hesap);
                conn.Open();
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(Command);
                DataSet dataset = new DataSet();
                adapter.Fill(dataset);
                table = dataset.Tables[0];
                decimal toplam = 0;
                if (table.Rows.Count != 0)
                {
                    for (int i = 0; i < table.Rows.Count; i++)
                    {
                        // A NULL Bakiye becomes an empty string here, which makes
                        // Convert.ToDecimal throw FormatException.
                        toplam += Convert.ToDecimal(table.Rows[i][0].ToString());
                    }
                }
                return toplam;

            }
        }

        /// <summary>
        /// Sums gelen over the GELİR rows of durum with this kod and returns 0 when none match.
        /// </summary>
        public static decimal Baglikodbakiye(String kod)
        {
            DataTable table = new DataTable();
            using (SQLiteConnection conn = SqliteConnections.getdata())
            {
                decimal gelen=0;
                SQLiteCommand Command = new SQLiteCommand("Select gelen From durum where tur='GELİR' and kod=@kod", conn);
                Command.Parameters.AddWithValue("@kod", kod);
                conn.Open();
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(Command);
                DataSet dataset = new DataSet();
                adapter.Fill(dataset);
                table = dataset.Tables[0];
               
                if (table.Rows.Count != 0)
                {
                    for (int i = 0; i < table.Rows.Count; i++)
                    {
                        // Unlike ToplamGosterimler, an empty or NULL gelen is not replaced with
                        // zero, so such a row makes Convert.ToDecimal throw FormatException.
                        gelen += Convert.ToDecimal(table.Rows[i][0].ToString());
                    }
                }
                return gelen;

            }
        }
       
        /// <summary>
        /// Returns yer from the first row of yedekyeri, or an empty string if it is NULL.
        /// </summary>
        public static String Yedekyeri()
        {
            DataTable table = new DataTable();
            using (SQLiteConnection conn = SqliteConnections.getdata())
            {
                SQLiteCommand Command = new SQLiteCommand("select yer from yedekyeri", conn);
                conn.Open();

                SQLiteDataAdapter adapter = new SQLiteDataAdapter(Command);
                DataSet dataset = new DataSet();
                adapter.Fill(dataset);
                table = dataset.Tables[0];
                String deger = table.Rows[0][0].ToString();
                return deger;
            }
        }
        /// <summary>
        /// Returns sifre from the first row of the sifre table exactly as stored, or an empty
        /// string if it is NULL.
        /// </summary>
        public static String Sifre()
        {
            DataTable table = new DataTable();
            using (SQLiteConnection conn = SqliteConnections.getdata())
            {
                SQLiteCommand Command = new SQLiteCommand("select sifre from sifre", conn);
                conn.Open();

                SQLiteDataAdapter adapter = new SQLiteDataAdapter(Command);
                DataSet dataset = new DataSet();
                adapter.Fill(dataset);
                table = dataset.Tables[0];
                String deger = table.Rows[0][0].ToString();
                return deger;
            }
        }
    }
}
