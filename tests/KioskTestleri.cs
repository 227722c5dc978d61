/*
 * Most tests run the compiled device stub as a child process: they write a script of actions to
 * its standard input and split its output into screen dumps. Each assertion then picks a dump by
 * its position in that script. One test instead builds MainActivity in this process and loads
 * addresses into its WebView directly, since the stub's loading is synchronous.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Android.Webkit;
using Xunit;

namespace TorvoDex.Testler
{
    public class KioskTestleri
    {
        /// <summary>
        /// Five taps at the top-left corner, (10, 10).
        /// </summary>
        private const string Bes = "dokun 10 10\ndokun 10 10\ndokun 10 10\ndokun 10 10\ndokun 10 10\n";
        private const string Adres = "https://katalog.local/index.html?";

        // Her ekran dokumu bir blok: [0] acilis, sonra eylem basina bir.
        private static string[] Calistir(string girdi)
        {
            using var cihaz = Process.Start(new ProcessStartInfo("dotnet", AppContext.BaseDirectory + "TorvoDex.Cihaz.dll") { RedirectStandardInput = true, RedirectStandardOutput = true });
            cihaz.StandardInput.Write(girdi);
            cihaz.StandardInput.Close();
            // Each dump the stub prints starts with "sayfa: ", so splitting on it leaves blocks
            // that begin with the page address. Actions the stub rejects or does not know print no
            // dump, so they take no block.
            return cihaz.StandardOutput.ReadToEnd().Split("sayfa: ", StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void AcilistaKayitliAyarlarlaKatalogTamEkranAcilir()
        {
            // With empty input only the launch dump is printed.
            var acilis = Calistir("")[0];
            Assert.StartsWith(Adres + "bd=60&sl=0&ss=10 (1. yukleme)\nsunulan: text/html utf-8 ", acilis);
            Assert.Contains("yon: FullSensor\nekran acik: True\ntam ekran: True", acilis);
        }

        [Fact]
        public void KatalogAssetsKiosktanUzantisininTuruyleSunulur()
        {
            // The activity is built in-process, so the stub's synchronous LoadUrl fills Yanit and
            // Veri before the next line reads them.
            var etkinlik = new MainActivity();
            etkinlik.Baslat();
            var web = (WebView)etkinlik.Icerik;
            web.LoadUrl("https://katalog.local/");
            Assert.Equal(System.IO.File.ReadAllBytes(AppContext.BaseDirectory + "Assets/kiosk/index.html"), web.Veri);
            web.LoadUrl("https://katalog.local/katalog-config.json");
            Assert.Equal(("application/json", "utf-8"), (web.Yanit.MimeType, web.Yanit.Encoding));
            web.LoadUrl("https://katalog.local/yok.css");
            // A file missing from the assets and a different host both give a null response.
            Assert.Null(web.Yanit);
            web.LoadUrl("https://baska.local/index.html");
            Assert.Null(web.Yanit);
        }

        [Fact]
        public void SolUstKoseyeBesHizliDokunusAyarlariAcar()
        {
            // Block 0 is the launch dump, so block 5 follows the fifth corner tap.
            Assert.Contains("pencere: TORVODEX — Ayarlar\n", Calistir(Bes)[5]);
        }

        [Fact]
        public void KoseDisiYavasVeAcikkenDokunuslarIkinciPencereAcmaz()
        {
            string disari = string.Concat(Enumerable.Repeat("dokun 250 10\ndokun 10 200\n", 5));
            // Trace: ten taps away from the corner give blocks 1-10 and four corner taps give
            // 11-14. The wait is block 15, so the first Bes is 16-20 and opens the window at 20.
            // The second Bes is 21-25, while the window is open, and Vazgec is 26. No window in 26
            // shows that those later taps did not stack a second dialog.
            var b = Calistir(disari + "dokun 10 10\ndokun 10 10\ndokun 10 10\ndokun 10 10\nbekle 2600\n" + Bes + Bes + "bas Vazgec\n");
            Assert.DoesNotContain("pencere", string.Concat(b[..20]));
            Assert.Contains("pencere", b[20]);
            Assert.DoesNotContain("pencere", b[26]);
        }

        [Fact]
        public void KaydetAyarlariSaklarUygularVeYenidenAcilistaKullanir()
        {
            // Blocks: Bes 1-5, the four field actions 6-9, Kaydet 10, and the restart 11. The
            // restart builds a new activity, which is why its load count goes back to 1.
            var b = Calistir(Bes + "sec 1 3\nyaz 1 30\nsec 2 2\nyaz 2 5\nbas Kaydet\nyeniden\n");
            Assert.StartsWith(Adres + "bd=30&sl=1&ss=5 (2. yukleme)\n", b[10]);
            Assert.EndsWith("yon: Landscape\nekran acik: True\ntam ekran: True\ntoast: Ayarlar kaydedildi.\n", b[10]);
            Assert.StartsWith(Adres + "bd=30&sl=1&ss=5 (1. yukleme)\n", b[11]);
            Assert.Contains("yon: Landscape", b[11]);
        }

        [Fact]
        public void GecersizSurelerVarsayilanlaKaydedilir()
        {
            // Kaydet lands on blocks 8 and 16. In both runs, durations that fail to parse or are
            // negative come back as the defaults bd=60 and ss=10.
            var b = Calistir(Bes + "yaz 1 abc\nyaz 2 2\nbas Kaydet\n" + Bes + "yaz 1 -5\nyaz 2 x\nbas Kaydet\n");
            Assert.StartsWith(Adres + "bd=60&sl=0&ss=10 (2. yukleme)", b[8]);
            Assert.StartsWith(Adres + "bd=60&sl=0&ss=10 (3. yukleme)", b[16]);
        }

        [Fact]
        public void VazgecKaydetmedenBasaDonYenidenYukleyerekKapatirPencereYineAcilir()
        {
            // Blocks: Bes 1-5, typing 6, Vazgec 7, Bes 8-12, and Basa Don 13, which reloads
            // without a window. The last Bes is 14-18. Block 12 showing 60 proves that the unsaved
            // 30 was discarded.
            var b = Calistir(Bes + "yaz 1 30\nbas Vazgec\n" + Bes + "bas Basa Don (yeniden yukle)\n" + Bes);
            Assert.StartsWith(Adres + "bd=60&sl=0&ss=10 (1. yukleme)", b[7]);
            Assert.Contains("alan 1: 60", b[12]);
            Assert.StartsWith(Adres + "bd=60&sl=0&ss=10 (2. yukleme)", b[13]);
            Assert.DoesNotContain("pencere", b[7] + b[13]);
            Assert.Contains("pencere", b[18]);
        }

        [Fact]
        public void KiosktanCikUygulamayiKapatir()
        {
            // Six blocks means the launch plus five taps. Neither the exit button nor the tap
            // after it adds a dump.
            Assert.Equal(6, Calistir(Bes + "bas Kiosk'tan Cik (uygulamayi kapat)\ndokun 10 10\n").Length);
        }

        [Fact]
        public void GeriTusuSayfaGecmisindeDonerKiosktanCikmaz()
        {
            // Blocks: Bes 1-5, typing 6, Kaydet 7, then a back press at 8 returns to the bd=60
            // page. A tenth block means the second back press still printed a dump, so the app
            // stayed open.
            var b = Calistir(Bes + "yaz 1 30\nbas Kaydet\ngeri\ngeri\n");
            Assert.StartsWith(Adres + "bd=30", b[7]);
            Assert.StartsWith(Adres + "bd=60", b[8]);
            Assert.Equal(10, b.Length);
        }

        [Fact]
        public void BasiliTutmakHicbirSeyYapmaz()
        {
            // The stub prints the text-selection line only when the long-click is not consumed.
            Assert.DoesNotContain("metin secimi", string.Concat(Calistir("basili\n")));
        }
    }
}
