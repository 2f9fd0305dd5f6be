/*
 * xUnit tests that fill a fresh database with rows and check what each SqliteSelect query returns.
 * The constructor moves the current directory to an empty temporary folder and sets the culture to
 * tr-TR, and Dispose undoes both. Each test seeds rows through Calistir and then compares the
 * query output, flattened by Satirlar or Aciklamalar.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace KasaDefterim
{
    // Every test gets a fresh working folder, so getdata() creates KasaDefterim.db from the schema.
    public class SqliteSelectTests : IDisposable
    {
        /// <summary>
        /// Saved while the object is built, before the constructor changes them, so Dispose can
        /// restore them; the Guid gives every test instance its own folder.
        /// </summary>
        readonly String eskiKlasor = Environment.CurrentDirectory;
        readonly CultureInfo eskiKultur = Thread.CurrentThread.CurrentCulture;
        readonly String klasor = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public SqliteSelectTests()
        {
            Directory.CreateDirectory(klasor);
            Environment.CurrentDirectory = klasor;
            // tr-TR uses a comma as the decimal separator, so the stored text '1250,50' is
            // expected to come back as 1250.50.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("tr-TR");
        }

        public void Dispose()
        {
            // The current directory must leave the folder before the folder is deleted
            // recursively.
            Environment.CurrentDirectory = eskiKlasor;
            Thread.CurrentThread.CurrentCulture = eskiKultur;
            Directory.Delete(klasor, true);
        }

        /// <summary>
        /// Calistir goes through getdata, so its first call in a test creates the database; one
        /// string may hold several statements separated by semicolons.
        /// </summary>
        static void Calistir(String sql)
        {
            using (SQLiteConnection conn = SqliteConnections.getdata())
            {
                conn.Open();
                new SQLiteCommand(sql, conn).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Each row becomes its values joined with bars, so an empty value leaves two bars side by
        /// side, as in the expected detail rows.
        /// </summary>
        static String[] Satirlar(DataTable table)
        {
            return table.Rows.Cast<DataRow>().Select(r => String.Join("|", r.ItemArray)).ToArray();
        }

        /// <summary>
        /// The arrays are compared element by element, so the order of the rows matters.
        /// </summary>
        static String[] Aciklamalar(DataTable table)
        {
            return table.Rows.Cast<DataRow>().Select(r => r["aciklama"].ToString()).ToArray();
        }

        [Fact]
        public void SurumKaydi()
        {
            // An update with no where clause only works because the schema already holds a
            // Guncelleme row; the three values come back in column order.
            Calistir("update Guncelleme set Surum='2.1', UpdateSurum='2.2', DataSurum='2.3'");
            Assert.Equal(new[] { "2.1", "2.2", "2.3" }, SqliteSelect.GuncellemeKontrol());
        }

        [Fact]
        public void KayitBilgileri()
        {
            Assert.Equal(0, SqliteSelect.bilgivarmi());
            Calistir("insert into Bilgiler values ('01.12.2026','Marka','Windows','i5','K1','Ankara','Cankaya','Firma','Unvan','555','a@b.c','L1','100')");
            Assert.Equal(1, SqliteSelect.bilgivarmi());
            Assert.Equal(new[] { "01.12.2026|Marka|Windows|i5|K1|Ankara|Cankaya|Firma|Unvan|555|a@b.c|L1|100" }, Satirlar(SqliteSelect.Bilgiler()));
        }

        [Fact]
        public void FirmaAdi()
        {
            Calistir("update firma set firma='Yildiz Ticaret'");
            Assert.Equal("Yildiz Ticaret", SqliteSelect.Firmaadi());
        }

        [Fact]
        public void ProgramAyarlari()
        {
            Calistir("update ilkgiris set durum='1', yardim='2'; update yedekyeri set yer='D:\\Yedek'; update sifre set sifre='1234'");
            Assert.Equal("1", SqliteSelect.İlkGiris());
            Assert.Equal("2", SqliteSelect.yardim());
            Assert.Equal("D:\\Yedek", SqliteSelect.Yedekyeri());
            Assert.Equal("1234", SqliteSelect.Sifre());
        }

        [Fact]
        public void HesaplarVeBakiyeler()
        {
            // Balances are stored as comma text: 1250,50 + 100 = 1350.50, shown in tr-TR currency
            // format; an unknown account gives 0.
            Calistir("insert into hesaplar values ('Kasa','1250,50'), ('Banka','100')");
            Assert.Equal(new[] { "Kasa|1250,50", "Banka|100" }, Satirlar(SqliteSelect.HesaplariGetir()));
            Assert.Equal(1250.50m, SqliteSelect.HesapBakiyesi("Kasa"));
            Assert.Equal(0m, SqliteSelect.HesapBakiyesi("Yok"));
            Assert.Equal(1350.50m.ToString("C2"), SqliteSelect.BakiyelerToplami());
        }

        [Fact]
        public void BankaTaksitOranlari()
        {
            // The second bank sets only hesapp and a1, yet it still counts as a row; OranlariGetir
            // returns the sixteen rate columns of one bank.
            Calistir("insert into bankaoran values ('Ziraat','1','2','3','4','5','6','7','8','9','10','11','12','13','14','15','16');"
                + "insert into bankaoran (hesapp, a1) values ('Garanti','9')");
            Assert.Equal(2, SqliteSelect.BankalariGetir().Rows.Count);
            Assert.Equal(new[] { "1|2|3|4|5|6|7|8|9|10|11|12|13|14|15|16" }, Satirlar(SqliteSelect.OranlariGetir("Ziraat")));
        }

        [Fact]
        public void GununHareketleri_ValorHaric()
        {
            Calistir("insert into durum (tarih, tur, turgorunen, aciklama) values "
                + "('2026-12-01','GELİR','Gelir','a'), ('2026-12-01','VALÖR','Valör','b'), ('2026-12-02','GELİR','Gelir','c')");
            // Only 'a' is returned: 'b' is a VALÖR row and 'c' falls on another date; kod gives
            // "3" after three inserts, and the duplicate Gelir is listed once.
            Assert.Equal(new[] { "a" }, Aciklamalar(SqliteSelect.IslemleriGoster("2026-12-01")));
            Assert.Equal("3", SqliteSelect.kod());
            Assert.Equal(new[] { "Gelir", "Valör" }, Satirlar(SqliteSelect.Turlerifarkligeti()));
        }

        [Fact]
        public void TurlereGoreToplamlar()
        {
            // Each type sums only its own column within the date range: for GELİR, 100,25 plus an
            // empty value gives 100.25, and the 2026-12-09 row is outside the range; the 1s in
            // other columns are never added.
            Calistir("insert into durum (tarih, tur, gelen, pos, satis, gider) values "
                + "('2026-12-01','GELİR','100,25','1','1','1'), ('2026-12-02','GELİR','','1','1','1'), ('2026-12-09','GELİR','500','1','1','1'), "
                + "('2026-12-01','POS','1','200','1','1'), ('2026-12-01','SATIŞ','1','1','300','1'), ('2026-12-01','GİDER','1','1','1','40,5')");
            Assert.Equal(100.25m, SqliteSelect.ToplamGosterimler("2026-12-01", "2026-12-05", "GELİR"));
            Assert.Equal(200m, SqliteSelect.ToplamGosterimler("2026-12-01", "2026-12-05", "POS"));
            Assert.Equal(300m, SqliteSelect.ToplamGosterimler("2026-12-01", "2026-12-05", "SATIŞ"));
            Assert.Equal(40.5m, SqliteSelect.ToplamGosterimler("2026-12-01", "2026-12-05", "GİDER"));
        }

        [Fact]
        public void DetayRaporlari()
        {
            Calistir("insert into durum (tarih, vtarih, tur, turgorunen, aciklama, hesap, satis, gelen, gider) values "
                + "('2026-12-01','2026-12-03','GELİR','Gelir','a','Kasa','','10',''), ('2026-12-01','2026-12-03','POS','Pos','b','Kasa','','20',''), "
                + "('2026-12-01','2026-12-03','GİDER','Gider','c','Banka','','','5')");
            // The filter is passed as raw SQL and appended to the query. DetaySorgula covers 12-01
            // to 12-02 by tarih and leaves out the Kasa POS row. DetaySorgula2 filters by vtarih
            // and keeps both Kasa rows.
            Assert.Equal(new[] { "2026-12-01|GELİR|Gelir|a|Kasa||10|" }, Satirlar(SqliteSelect.DetaySorgula("2026-12-01", "2026-12-02", "and hesap='Kasa'", "tarih")));
            Assert.Equal(new[] { "2026-12-03|a|Kasa|10|", "2026-12-03|b|Kasa|20|" }, Satirlar(SqliteSelect.DetaySorgula2("2026-12-03", "2026-12-03", "and hesap='Kasa'", "vtarih")));
        }

        [Fact]
        public void PosVeValorTakibi()
        {
            Calistir("insert into durum (vtarih, pstutar, aciklama, gelen, kod, tur) values ('2026-12-10','','Taksitli satis','1000','K1','GELİR'), "
                + "('2026-12-20','500','Pesinat','250,5','K1','GELİR'), ('2026-12-30','500','Taksit','99','K1','VALÖR')");
            // The 12-30 row is outside the range. The balance for K1 is 1000 + 250,5 = 1250.5; the
            // VALÖR row's 99 is not included.
            Assert.Equal(new[] { "Taksitli satis", "Pesinat" }, Aciklamalar(SqliteSelect.PosHesabKontrol("2026-12-01", "2026-12-25")));
            Assert.Equal("Taksitli satis", SqliteSelect.posaciklama("K1"));
            Assert.Equal(1250.5m, SqliteSelect.Baglikodbakiye("K1"));
        }

        [Fact]
        public void Pesinat_YalnizIkiSatirdaIkincisi()
        {
            Calistir("insert into durum (gelen, kod) values ('1000','K2'), ('250','K2'), ('1000','K3'), ('1','K3'), ('2','K3')");
            // K2 has exactly two rows, so its second amount is returned; K3 has three rows and
            // gives an empty string.
            Assert.Equal("250", SqliteSelect.pesinatogren("K2"));
            Assert.Equal("", SqliteSelect.pesinatogren("K3"));
        }

        [Fact]
        public void EskiVeriler_OncekiSurumunDosyasindan()
        {
            Calistir("insert into durum (aciklama) values ('eski')");
            File.Copy("KasaDefterim.db", "KasaDefterimEski.db");
            Calistir("insert into durum (aciklama) values ('yeni')");
            // Only 'eski' appears, because eskiveriler reads the copy made before 'yeni' was
            // inserted.
            Assert.Equal(new[] { "eski" }, Aciklamalar(SqliteSelect.eskiveriler()));
        }
    }
}
