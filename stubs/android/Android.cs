// Android cihazinin ve Mono.Android'in stand-in'i: yalnizca cagrilan uyeler. Ekran cizmez, ag yok.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace _Microsoft.Android.Resource.Designer { public class ResourceConstant { } }

namespace Java.Lang
{
    public class Object { }
    public static class JavaSystem { public static void Exit(int kod) => Environment.Exit(kod); }
}

namespace Android.Resource { public static class Layout { public const int SimpleSpinnerItem = 17367048, SimpleSpinnerDropDownItem = 17367049; } }

namespace Android.App
{
    public class ActivityAttribute : Attribute
    {
        public string Label, Theme;
        public bool MainLauncher;
        public ScreenOrientation ScreenOrientation;
        public ConfigChanges ConfigurationChanges;
    }

    public class Activity : Context
    {
        public Window Window = new();
        public ScreenOrientation RequestedOrientation;
        public View Icerik;
        public bool Bitti;

        public void Baslat() { OnCreate(null); OnWindowFocusChanged(true); }
        protected virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual void OnWindowFocusChanged(bool hasFocus) { }
        public virtual void OnBackPressed() => FinishAffinity();   // Android'deki gibi aktiviteyi bitirir
        public virtual bool DispatchTouchEvent(MotionEvent e) => Icerik != null;
        public void SetContentView(View v) => Icerik = v;
        /// <summary>
        /// Runs the action at once on the calling thread, whereas Android posts it to the UI
        /// thread's queue when called from another thread.
        /// </summary>
        public void RunOnUiThread(Action islem) => islem();
        public void FinishAffinity() => Bitti = true;
    }

    public class AlertDialog
    {
        public static List<AlertDialog> Acik = new();
        public string Baslik, NegatifMetin;
        public View Gorunum;
        public EventHandler NegatifIslem;
        public event EventHandler DismissEvent;
        public void Show() => Acik.Add(this);
        public void Dismiss() { if (Acik.Remove(this)) DismissEvent?.Invoke(this, EventArgs.Empty); }

        public class Builder(Context ctx)
        {
            private readonly AlertDialog _d = new();
            public Builder SetTitle(string t) { _d.Baslik = t; return this; }
            public Builder SetView(View v) { _d.Gorunum = v; return this; }
            public Builder SetNegativeButton(string t, EventHandler h) { _d.NegatifMetin = t; _d.NegatifIslem = h; return this; }
            public AlertDialog Create() => _d;
        }
    }
}

namespace Android.Content
{
    public enum FileCreationMode { Private }

    public class Context
    {
        // Surec boyunca ortak: yeniden acilis kaydedileni gorur.
        private static readonly Dictionary<string, SharedPreferences> _tercihler = new();
        public AssetManager Assets = new();
        public Resources Resources = new();
        /// <summary>
        /// Preferences live only in this static dictionary, so they outlast an activity within the
        /// same process but not the process itself; Android keeps them in a file.
        /// </summary>
        public SharedPreferences GetSharedPreferences(string ad, FileCreationMode mod) =>
            _tercihler.TryGetValue(ad, out var t) ? t : _tercihler[ad] = new();
    }

    public class SharedPreferences
    {
        private readonly Dictionary<string, object> _degerler = new();
        public int GetInt(string a, int v) => _degerler.TryGetValue(a, out var d) ? (int)d : v;
        public bool GetBoolean(string a, bool v) => _degerler.TryGetValue(a, out var d) ? (bool)d : v;
        public SharedPreferencesEditor Edit() => new(_degerler);
    }

    public class SharedPreferencesEditor(Dictionary<string, object> hedef)
    {
        private readonly Dictionary<string, object> _bekleyen = new();
        public void PutInt(string a, int d) => _bekleyen[a] = d;
        public void PutBoolean(string a, bool d) => _bekleyen[a] = d;
        public void Apply() { foreach (var k in _bekleyen) hedef[k.Key] = k.Value; }
    }

    // assets/: uygulamanin Assets/'i, derleme ciktisinin yaninda.
    public class AssetManager { public Stream Open(string yol) => File.OpenRead(AppContext.BaseDirectory + "Assets/" + yol); }

    public class Resources { public DisplayMetrics DisplayMetrics = new(); }
    /// <summary>
    /// Fixed at 1920x1080 and density 1.5, while Android reports the real screen's values.
    /// </summary>
    public class DisplayMetrics { public int WidthPixels = 1920, HeightPixels = 1080; public float Density = 1.5f; }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Unspecified, Portrait, Landscape, ReversePortrait, ReverseLandscape, FullSensor }

    [Flags]
    public enum ConfigChanges { KeyboardHidden = 32, Orientation = 128, ScreenLayout = 256, UiMode = 512, ScreenSize = 1024, SmallestScreenSize = 2048 }
}

namespace Android.OS
{
    public class Bundle { }
    /// <summary>
    /// Environment.TickCount64 counts from system start including sleep, while Android's
    /// uptimeMillis leaves deep sleep out.
    /// </summary>
    public static class SystemClock { public static long UptimeMillis() => Environment.TickCount64; }
}

namespace Android.Graphics
{
    public record struct Color(uint Argb)
    {
        public static Color Gray = new(0xFF888888);
        /// <summary>
        /// Only hex is handled, and missing alpha digits become F. A name such as red is not looked
        /// up: its letters after the first are read as hex, where Android returns the named color.
        /// </summary>
        public static Color ParseColor(string s) => new(Convert.ToUInt32(s[1..].PadLeft(8, 'F'), 16));
    }
}

namespace Android.Text { public enum InputTypes { ClassNumber = 2 } }

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags { KeepScreenOn = 128 }

    [Flags]
    public enum SystemUiFlags { HideNavigation = 2, Fullscreen = 4, LayoutStable = 256, LayoutHideNavigation = 512, LayoutFullscreen = 1024, ImmersiveSticky = 4096 }

    public enum StatusBarVisibility { Visible }
    public enum OverScrollMode { Never = 2 }
    public enum MotionEventActions { Down, Up }

    public class MotionEvent { public MotionEventActions ActionMasked; public float RawX, RawY; }

    public class Window
    {
        public View DecorView = new(null);
        public WindowManagerFlags Bayraklar;
        public void AddFlags(WindowManagerFlags f) => Bayraklar |= f;
    }

    public class View(Context ctx)
    {
        private IOnLongClickListener _uzunBasma;
        public StatusBarVisibility SystemUiVisibility;
        public OverScrollMode OverScrollMode;
        public bool LongClickable, HapticFeedbackEnabled;
        public event EventHandler Click;
        public void SetBackgroundColor(Color c) { }
        public void SetPadding(int sol, int ust, int sag, int alt) { }
        public void SetOnLongClickListener(IOnLongClickListener l) { _uzunBasma = l; LongClickable = true; }
        public bool PerformLongClick() => _uzunBasma?.OnLongClick(this) ?? false;
        public void PerformClick() => Click?.Invoke(this, EventArgs.Empty);

        public interface IOnLongClickListener { bool OnLongClick(View v); }
    }

    public class ViewGroup(Context ctx) : View(ctx)
    {
        public List<View> Cocuklar = new();
        public void AddView(View v) => Cocuklar.Add(v);
    }
}

namespace Android.Widget
{
    public enum Orientation { Horizontal, Vertical }
    public enum ToastLength { Short, Long }

    public class LinearLayout(Context ctx) : ViewGroup(ctx) { public Orientation Orientation; }
    public class ScrollView(Context ctx) : ViewGroup(ctx) { }

    public class TextView(Context ctx) : View(ctx) { public string Text, Hint; public void SetTextColor(Color c) { } }

    public class EditText(Context ctx) : TextView(ctx) { public Android.Text.InputTypes InputType; }
    public class Button(Context ctx) : TextView(ctx) { }

    public class Spinner(Context ctx) : View(ctx)
    {
        public ArrayAdapter<string> Adapter;
        public int SelectedItemPosition;
        public void SetSelection(int konum) => SelectedItemPosition = konum;
    }

    public class ArrayAdapter<T>(Context ctx, int kaynak, IList<T> ogeler)
    {
        public IList<T> Ogeler => ogeler;
        public void SetDropDownViewResource(int k) { }
    }

    public class Toast(string metin)
    {
        public static List<string> Gosterilenler = new();
        public static Toast MakeText(Context ctx, string metin, ToastLength sure) => new(metin);
        public void Show() => Gosterilenler.Add(metin);
    }
}

namespace Android.Net
{
    public class Uri(string adres)
    {
        private readonly System.Uri _u = new(adres);
        public string Host => _u.Host;
        public string Path => System.Uri.UnescapeDataString(_u.AbsolutePath);
    }
}

namespace Android.Webkit
{
    public enum CacheModes { Default, NoCache = 2 }

    public class WebSettings
    {
        public bool JavaScriptEnabled, DomStorageEnabled, MediaPlaybackRequiresUserGesture, BuiltInZoomControls;
        public CacheModes CacheMode;
        public int TextZoom;
        public void SetSupportZoom(bool z) { }
    }

    public interface IWebResourceRequest { Android.Net.Uri Url { get; } }

    public record WebResourceResponse(string MimeType, string Encoding, Stream Data);

    public class WebViewClient
    {
        // Yanit yoksa WebView adresi agdan ister; bu cihazda ag yok.
        public virtual WebResourceResponse ShouldInterceptRequest(WebView view, IWebResourceRequest request) => null;
    }

    public class WebChromeClient { }

    public class WebView(Context ctx) : View(ctx)
    {
        private readonly List<string> _gecmis = new();
        private WebViewClient _istemci;
        public WebSettings Settings = new();
        public string Url => _gecmis[^1];
        public WebResourceResponse Yanit;
        public byte[] Veri;
        public int Yukleme;

        public static void SetWebContentsDebuggingEnabled(bool a) { }
        public void SetWebViewClient(WebViewClient c) => _istemci = c;
        public void SetWebChromeClient(WebChromeClient c) { }
        /// <summary>
        /// Unlike Android, loading finishes before LoadUrl returns, so Yanit and Veri can be read
        /// right after it, and no page script runs.
        /// </summary>
        public void LoadUrl(string url) { _gecmis.Add(url); Yukle(); }
        public bool CanGoBack() => _gecmis.Count > 1;
        public void GoBack() { _gecmis.RemoveAt(_gecmis.Count - 1); Yukle(); }

        // Android'deki gibi istemcinin ShouldInterceptRequest'ine sorar.
        private void Yukle()
        {
            Yukleme++;
            Yanit = _istemci?.ShouldInterceptRequest(this, new Istek(new(Url)));
            var m = new MemoryStream();
            using (Yanit?.Data) Yanit?.Data.CopyTo(m);
            Veri = m.ToArray();
        }

        private record Istek(Android.Net.Uri Url) : IWebResourceRequest;
    }
}
