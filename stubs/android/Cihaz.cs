// Android cihazinin stand-in'i: MainActivity'yi baslatir, eylemleri standart girdiden okur, her adimda ekrani yazar.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Webkit;
using Android.Widget;

Activity a = null;
Baslat();
string satir;
while (!a.Bitti && (satir = Console.ReadLine()) != null)
{
    var p = satir.Split(' ', 3);
    var d = AlertDialog.Acik.LastOrDefault();
    try
    {
        switch (p[0])
        {
            case "dokun":
                foreach (var h in new[] { MotionEventActions.Down, MotionEventActions.Up })
                    a.DispatchTouchEvent(new MotionEvent { ActionMasked = h, RawX = int.Parse(p[1]), RawY = int.Parse(p[2]) });
                break;
            case "basili":
                if (!a.Icerik.PerformLongClick()) Console.WriteLine("metin secimi acildi");
                break;
            case "geri": a.OnBackPressed(); break;
            case "bekle": System.Threading.Thread.Sleep(int.Parse(p[1])); break;
            case "sec": Ogeler<Spinner>(d)[int.Parse(p[1]) - 1].SetSelection(int.Parse(p[2]) - 1); break;
            case "yaz": Ogeler<EditText>(d)[int.Parse(p[1]) - 1].Text = p[2]; break;
            case "bas" when satir[4..] == d?.NegatifMetin:
                d.NegatifIslem(d, EventArgs.Empty);
                d.Dismiss();
                break;
            case "bas": Ogeler<Button>(d).First(b => b.Text == satir[4..]).PerformClick(); break;
            case "yeniden":
                // Clearing open dialogs and building a new activity in the same process stands in
                // for a relaunch. Saved settings survive it only because the stub's preference
                // store is static, not because anything is written to disk.
                AlertDialog.Acik.Clear();
                Baslat();
                continue;
            default: Console.WriteLine("bilinmeyen eylem: " + satir); continue;
        }
    }
    catch (Exception h) when (h is FormatException or IndexOutOfRangeException or ArgumentException or InvalidOperationException)
    {
        Console.WriteLine("yapilamadi: " + satir);
        continue;
    }
    Yaz();
}

void Baslat()
{
    a = new TorvoDex.MainActivity();
    a.Baslat();
    Yaz();
}

List<T> Ogeler<T>(AlertDialog d) => Gorunumler(d?.Gorunum).OfType<T>().ToList();

IEnumerable<View> Gorunumler(View v) => v is ViewGroup g ? g.Cocuklar.SelectMany(Gorunumler).Prepend(v) : new[] { v };

void Yaz()
{
    var w = (WebView)a.Icerik;
    var y = w.Yanit;
    var ui = (SystemUiFlags)a.Window.DecorView.SystemUiVisibility;
    Console.WriteLine($"sayfa: {w.Url} ({w.Yukleme}. yukleme)\nsunulan: " + (y == null ? "yok" : $"{y.MimeType} {y.Encoding ?? "-"} {w.Veri.Length} bayt") +
        $"\nyon: {a.RequestedOrientation}\nekran acik: {a.Window.Bayraklar.HasFlag(WindowManagerFlags.KeepScreenOn)}" +
        $"\ntam ekran: {ui.HasFlag(SystemUiFlags.Fullscreen | SystemUiFlags.HideNavigation | SystemUiFlags.ImmersiveSticky)}");
    foreach (var d in AlertDialog.Acik)
    {
        Console.WriteLine("pencere: " + d.Baslik);
        int liste = 0, alan = 0;
        foreach (var v in Gorunumler(d.Gorunum))
            if (v is Spinner s)
                Console.WriteLine($"  liste {++liste}: " + string.Join(" | ", s.Adapter.Ogeler.Select((o, i) => i == s.SelectedItemPosition ? $"[{o}]" : o)));
            else if (v is TextView t)
                Console.WriteLine((t is Button ? "  dugme: " : t is EditText ? $"  alan {++alan}: " : "  yazi: ") + t.Text);
        Console.WriteLine("  dugme: " + d.NegatifMetin);
    }
    foreach (var t in Toast.Gosterilenler) Console.WriteLine("toast: " + t);
    Toast.Gosterilenler.Clear();
}
