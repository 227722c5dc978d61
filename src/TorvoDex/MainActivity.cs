using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using System;
using System.IO;

namespace TorvoDex
{
    // Ekrana stretch; ayarlar gizli tap; yerel katalog assets/kiosk/'tan servis ediliyor.
    [Activity(Label = "@string/app_name",
        Theme = "@style/KioskTema",
        MainLauncher = true,
        ScreenOrientation = ScreenOrientation.Unspecified,
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.SmallestScreenSize |
                               ConfigChanges.ScreenLayout | ConfigChanges.UiMode | ConfigChanges.KeyboardHidden)]
    public class MainActivity : Activity
    {
        private const string KioskPref = "torvodex_kiosk";
        private WebView _web;

        // Gizli erisim: sol-ust kosede ~5 hizli dokunus -> ayarlar.
        private long _ilkTapMs;
        private int _tapSayac;
        private bool _ayarAcik;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Window?.AddFlags(WindowManagerFlags.KeepScreenOn);
            YonUygula(YonYukle());

            // WebView DevTools (chrome://inspect), yalniz Debug derlemede
#if DEBUG
            WebView.SetWebContentsDebuggingEnabled(true);
#endif

            _web = new WebView(this);
            var s = _web.Settings;
            s.JavaScriptEnabled = true;            // index.js
            s.DomStorageEnabled = true;
            s.MediaPlaybackRequiresUserGesture = false;
            s.CacheMode = CacheModes.NoCache;       // OTA sonrası zorla yenile
            s.BuiltInZoomControls = false;
            s.SetSupportZoom(false);
            s.TextZoom = 100;                        // ne font büyüsün ne tasarım — olduğu gibi

            _web.SetBackgroundColor(Color.ParseColor("#06080B"));
            _web.OverScrollMode = OverScrollMode.Never;
            _web.LongClickable = false;
            _web.SetOnLongClickListener(new LongClickYut());
            _web.HapticFeedbackEnabled = false;

            _web.SetWebViewClient(new KioskWebViewClient(this));
            _web.SetWebChromeClient(new WebChromeClient());

            SetContentView(_web);
            _web.LoadUrl(KatalogUrl());
        }

        private string KatalogUrl()
        {
            var p = GetSharedPreferences(KioskPref, FileCreationMode.Private);
            int bd = p.GetInt("basaDon", 60);
            bool sl = p.GetBoolean("slaytAcik", false);
            int ss = p.GetInt("slaytSure", 10);
            return $"https://katalog.local/index.html?bd={bd}&sl={(sl ? 1 : 0)}&ss={ss}";
        }

        public override void OnWindowFocusChanged(bool hasFocus)
        {
            base.OnWindowFocusChanged(hasFocus);
            if (hasFocus) Immersif();
        }

        private void Immersif()
        {
            var dv = Window?.DecorView;
            if (dv == null) return;
            dv.SystemUiVisibility = (StatusBarVisibility)(
                SystemUiFlags.HideNavigation |
                SystemUiFlags.ImmersiveSticky |
                SystemUiFlags.Fullscreen |
                SystemUiFlags.LayoutStable |
                SystemUiFlags.LayoutHideNavigation |
                SystemUiFlags.LayoutFullscreen);
        }

        public override void OnBackPressed()
        {
            if (_web != null && _web.CanGoBack()) _web.GoBack();
            // Geri tuşu görsel+basılı-tut basa dön getirisi olmasın diye kapalı bırakıldı.
        }

        // ekran üstüne dokunulan her noktayı WebView'e de gönder + 5 dokunuş gizli tap.
        public override bool DispatchTouchEvent(MotionEvent e)
        {
            if (e != null && e.ActionMasked == MotionEventActions.Down)
            {
                var m = Resources.DisplayMetrics;
                float ex = Math.Min(m.WidthPixels * 0.18f, 240f);
                float ey = Math.Min(m.HeightPixels * 0.18f, 240f);
                if (e.RawX <= ex && e.RawY <= ey)
                {
                    long simdi = SystemClock.UptimeMillis();
                    if (simdi - _ilkTapMs > 2500) { _tapSayac = 0; _ilkTapMs = simdi; }
                    _tapSayac++;
                    if (_tapSayac >= 5)
                    {
                        _tapSayac = 0;
                        if (!_ayarAcik) AyarAc();
                    }
                }
            }
            return base.DispatchTouchEvent(e);
        }

        // ---------- Yon (0=auto, 1=dikey, 2=yatay, 3=dikey-ters, 4=yatay-ters) ----------
        private static ScreenOrientation YonEnum(int y) => y switch
        {
            1 => ScreenOrientation.Portrait,
            2 => ScreenOrientation.Landscape,
            3 => ScreenOrientation.ReversePortrait,
            4 => ScreenOrientation.ReverseLandscape,
            _ => ScreenOrientation.FullSensor,
        };

        private int YonYukle() =>
            GetSharedPreferences(KioskPref, FileCreationMode.Private).GetInt("yon", 0);

        private void YonKaydet(int y)
        {
            var e = GetSharedPreferences(KioskPref, FileCreationMode.Private).Edit();
            e.PutInt("yon", y);
            e.Apply();
        }

        private void YonUygula(int y)
        {
            RequestedOrientation = YonEnum(y);
        }

        private void AyarAc()
        {
            RunOnUiThread(() =>
            {
                _ayarAcik = true;
                float dp = Resources.DisplayMetrics.Density;
                int pad = (int)(16 * dp);

                var kutu = new LinearLayout(this) { Orientation = Orientation.Vertical };
                kutu.SetPadding(pad, pad, pad, pad);

                var p = GetSharedPreferences(KioskPref, FileCreationMode.Private);

                kutu.AddView(Etiket("Ekran yonu"));
                var yonSpinner = Spin(new[] { "Otomatik (doner)", "Dikey", "Yatay", "Dikey (ters)", "Yatay (ters)" }, YonYukle());
                kutu.AddView(yonSpinner);

                kutu.AddView(Etiket("Basa donme suresi (sn, 0 = kapali)"));
                var bdInput = new EditText(this) { Hint = "orn. 60", Text = p.GetInt("basaDon", 60).ToString() };
                bdInput.InputType = Android.Text.InputTypes.ClassNumber;
                kutu.AddView(bdInput);

                kutu.AddView(Etiket("Otomatik slayt gecisi (sayfalar arasi)"));
                var slSpinner = Spin(new[] { "Kapali", "Acik" }, p.GetBoolean("slaytAcik", false) ? 1 : 0);
                kutu.AddView(slSpinner);

                kutu.AddView(Etiket("Slayt gecis suresi (sn)"));
                var ssInput = new EditText(this) { Hint = "orn. 10", Text = p.GetInt("slaytSure", 10).ToString() };
                ssInput.InputType = Android.Text.InputTypes.ClassNumber;
                kutu.AddView(ssInput);

                var yenileBtn = new Button(this) { Text = "Basa Don (yeniden yukle)" };
                var kaydetBtn = new Button(this) { Text = "Kaydet" };
                var cikBtn = new Button(this) { Text = "Kiosk'tan Cik (uygulamayi kapat)" };
                kutu.AddView(yenileBtn);
                kutu.AddView(kaydetBtn);
                kutu.AddView(cikBtn);

                var sv = new ScrollView(this);
                sv.AddView(kutu);

                var dlg = new AlertDialog.Builder(this)
                    .SetTitle("TORVODEX — Ayarlar")
                    .SetView(sv)
                    .SetNegativeButton("Vazgec", (o, a) => { })
                    .Create();

                void Uygula()
                {
                    int yi = yonSpinner.SelectedItemPosition;
                    YonKaydet(yi);
                    YonUygula(yi);

                    var e = GetSharedPreferences(KioskPref, FileCreationMode.Private).Edit();
                    e.PutInt("basaDon", int.TryParse(bdInput.Text, out var a) && a >= 0 ? a : 60);
                    e.PutBoolean("slaytAcik", slSpinner.SelectedItemPosition == 1);
                    e.PutInt("slaytSure", int.TryParse(ssInput.Text, out var b) && b >= 3 ? b : 10);
                    e.Apply();
                    _web.LoadUrl(KatalogUrl());
                }

                yenileBtn.Click += (o, a) => { _web.LoadUrl(KatalogUrl()); dlg.Dismiss(); };
                kaydetBtn.Click += (o, a) =>
                {
                    Uygula();
                    Toast.MakeText(this, "Ayarlar kaydedildi.", ToastLength.Short).Show();
                    dlg.Dismiss();
                };
                cikBtn.Click += (o, a) =>
                {
                    dlg.Dismiss();
                    FinishAffinity();
                    Java.Lang.JavaSystem.Exit(0);
                };

                dlg.DismissEvent += (_, __) => _ayarAcik = false;
                dlg.Show();
            });
        }

        private TextView Etiket(string t)
        {
            var tv = new TextView(this) { Text = t };
            tv.SetPadding(0, (int)(10 * Resources.DisplayMetrics.Density), 0, 4);
            tv.SetTextColor(Color.Gray);
            return tv;
        }

        private Spinner Spin(string[] ogeler, int secili)
        {
            var s = new Spinner(this);
            var ad = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, ogeler);
            ad.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            s.Adapter = ad;
            if (secili >= 0 && secili < ogeler.Length) s.SetSelection(secili);
            return s;
        }

        // ---------------- Yardimcilar ----------------

        private sealed class KioskWebViewClient : WebViewClient
        {
            private readonly Android.Content.Context _ctx;
            public KioskWebViewClient(Android.Content.Context ctx)
            {
                _ctx = ctx;
            }

            // assets/kiosk/* dosyalarini https://katalog.local/... altinda servis et
            public override WebResourceResponse ShouldInterceptRequest(WebView view, IWebResourceRequest request)
            {
                var uri = request?.Url;
                if (uri == null || !string.Equals(uri.Host, "katalog.local", StringComparison.OrdinalIgnoreCase))
                    return base.ShouldInterceptRequest(view, request);

                string path = uri.Path ?? "/";
                if (path == "/" || path.Length == 0) path = "/index.html";
                string assetYolu = "kiosk" + path;    // kiosk/index.html, kiosk/katalog-config.json, ...

                try
                {
                    Stream stream = _ctx.Assets.Open(assetYolu);
                    string mime = MimeBul(path);
                    string kodlama = (mime.StartsWith("text/") || mime.Contains("javascript") || mime.Contains("json") || mime.Contains("svg"))
                        ? "utf-8" : null;
                    return new WebResourceResponse(mime, kodlama, stream);
                }
                catch
                {
                    return base.ShouldInterceptRequest(view, request);
                }
            }

            private static string MimeBul(string path)
            {
                int i = path.LastIndexOf('.');
                string uzanti = i >= 0 ? path.Substring(i + 1).ToLowerInvariant() : "";
                return uzanti switch
                {
                    "html" or "htm" => "text/html",
                    "js" or "mjs" => "text/javascript",
                    "css" => "text/css",
                    "json" => "application/json",
                    "svg" => "image/svg+xml",
                    "png" => "image/png",
                    "jpg" or "jpeg" => "image/jpeg",
                    "webp" => "image/webp",
                    "gif" => "image/gif",
                    "mp4" => "video/mp4",
                    "webm" => "video/webm",
                    "ico" => "image/x-icon",
                    "woff2" => "font/woff2",
                    "woff" => "font/woff",
                    "ttf" => "font/ttf",
                    "otf" => "font/otf",
                    _ => "application/octet-stream",
                };
            }
        }

        private sealed class LongClickYut : Java.Lang.Object, View.IOnLongClickListener
        {
            public bool OnLongClick(View v) => true; // basılı tut devre dışı
        }
    }
}
