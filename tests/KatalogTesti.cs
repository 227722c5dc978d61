/*
 * Opens the app's kiosk page from its Assets in headless Chromium with settings in the query
 * string and lets its timers run for a given time. It then checks the heading in the dumped DOM.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

namespace TorvoDex.Testler
{
    // Zamanlayicilar chromium'un sanal zamaninda isler: slayt ilerler, basa donme ilk sayfaya doner, sl=0'da sayfa kalir.
    public class KatalogTesti
    {
        [Theory]
        [InlineData("sl=1&ss=2&bd=5", 3000, "Urunlerimiz")]
        [InlineData("sl=1&ss=2&bd=5", 6000, "TORVODEX")]
        [InlineData("sl=0&ss=2&bd=0", 6000, "TORVODEX")]
        public void SlaytVeBasaDonmeSureleriSayfayiDegistirir(string ayarlar, int ms, string baslik)
        {
            string sayfa = Path.GetFullPath("../../../../src/TorvoDex/Assets/kiosk/index.html");
            // --virtual-time-budget fires timers without real waiting until that many milliseconds
            // of virtual time pass. --dump-dom then prints the DOM to the redirected output, and
            // each run gets its own new profile directory.
            using var tarayici = Process.Start(new ProcessStartInfo("chromium", "--headless --no-sandbox --disable-gpu --no-first-run --disable-background-networking --allow-file-access-from-files " +
                $"--user-data-dir={Directory.CreateTempSubdirectory().FullName} --virtual-time-budget={ms} --dump-dom \"file://{sayfa}?{ayarlar}\"") { RedirectStandardOutput = true });
            Assert.Contains($"<h1 id=\"baslik\">{baslik}</h1>", tarayici.StandardOutput.ReadToEnd());
        }
    }
}
