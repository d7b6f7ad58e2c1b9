// Stand-in for the Android device and Xamarin.Forms' Android platform (Forms.Init, the renderers
// and MainActivity), neither of which can be had on these machines. It plays the platform's part for
// the shared project: Device.PlatformServices, the ISystemResourcesProvider and the
// IAppVersionProvider are its own, it starts the app as MainActivity does (new App()), shows the
// current page of the navigation stack as text and takes taps from standard input. Only what the
// app's pages call does work; the rest throws NotSupportedException.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using GPAntibiotics;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

[assembly: Dependency(typeof(DeviceStandIn.AppVersionProvider))]

namespace DeviceStandIn
{
    public static class Platform
    {
        /// <summary>What Forms.Init does on the device: the platform services and system resources.</summary>
        public static void Init()
        {
            Xamarin.Forms.Device.PlatformServices = new PlatformServices();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
        }

        static void Main()
        {
            Init();
            var app = new App();
            var navigation = (NavigationPage)app.MainPage;
            while (true)
            {
                var screen = new Screen(navigation.CurrentPage);
                Console.WriteLine(screen.Text);
                Console.Write("> ");
                var line = Console.ReadLine();
                if (line == null || line == "q") return;
                if (line == "")
                {
                    // The back key: at the root Android closes the activity.
                    if (!navigation.SendBackButtonPressed()) return;
                }
                else if (line.StartsWith("/"))
                    screen.Type(line.Substring(1));
                else if (int.TryParse(line, out int number) && number >= 1 && number <= screen.Taps.Count)
                    screen.Taps[number - 1]();
                else
                    Console.WriteLine("Type a number to tap, /text to search, an empty line to go back or q to quit.");
            }
        }
    }

    /// <summary>A page drawn as text: labels, numbered buttons and list rows, colours as hex.</summary>
    class Screen
    {
        public readonly List<Action> Taps = new List<Action>();
        public readonly string Text;
        readonly Page page;

        public Screen(Page page)
        {
            this.page = page;
            var lines = new List<string> { "== " + page.Title + " ==" };
            Draw(page, lines);
            Text = string.Join(Environment.NewLine, lines);
        }

        /// <summary>Types into the page's search bar.</summary>
        public void Type(string text)
        {
            var searchBar = page.Descendants().OfType<SearchBar>().FirstOrDefault();
            if (searchBar != null) searchBar.Text = text;
        }

        void Draw(Element element, List<string> lines)
        {
            switch (element)
            {
                case Button button:
                    Taps.Add(button.SendClicked);
                    lines.Add("[" + Taps.Count + "] " + button.Text);
                    return;
                case Label label:
                    lines.Add(Hex(label.BackgroundColor) + (label.FormattedText?.ToString() ?? label.Text));
                    return;
                case BoxView _:
                case Xamarin.Forms.Shapes.Shape _:
                    if (((View)element).BackgroundColor != Color.Default) lines.Add(Hex(((View)element).BackgroundColor).Trim());
                    return;
                case Image image:
                    lines.Add("(" + ((image.Source as FileImageSource)?.File ?? "image") + ")");
                    return;
                case SearchBar searchBar:
                    lines.Add("Search: " + searchBar.Text);
                    return;
                case WebView webView:
                    lines.Add(PlainText((webView.Source as HtmlWebViewSource)?.Html ?? ""));
                    return;
                case ListView listView:
                    if (listView.Header is View header) Draw(header, lines);
                    foreach (var item in listView.ItemsSource ?? new object[0])
                    {
                        var cell = (ViewCell)listView.ItemTemplate.CreateContent();
                        cell.BindingContext = item;
                        var row = new List<string>();
                        Draw(cell.View, row);
                        Taps.Add(() => listView.SelectedItem = item);
                        lines.Add("[" + Taps.Count + "] " + string.Join(" ", row));
                    }
                    return;
            }
            foreach (var child in element.LogicalChildren) Draw(child, lines);
        }

        static string Hex(Color color) => color == Color.Default ? "" : color.ToHex() + " ";

        static string PlainText(string html)
        {
            html = Regex.Replace(html, "<(head|style)>.*?</\\1>", "", RegexOptions.Singleline);
            html = Regex.Replace(html, "</?(p|h2|li|ul|ol)>", "\n");
            html = WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", ""));
            return string.Join("\n", html.Split('\n').Select(l => l.Trim()).Where(l => l != ""));
        }
    }

    class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>The installed package's versionName, read from the app's AndroidManifest.xml.</summary>
    class AppVersionProvider : IAppVersionProvider
    {
        public string AppVersion
        {
            get
            {
                using (var manifest = typeof(AppVersionProvider).Assembly.GetManifestResourceStream("AndroidManifest.xml"))
                    return XDocument.Load(manifest).Root.Attribute(XName.Get("versionName", "http://schemas.android.com/apk/res/android")).Value;
            }
        }
    }

    class PlatformServices : IPlatformServices
    {
        // One thread plays the device's main thread, so work sent to it runs at once.
        public bool IsInvokeRequired => false;
        public void BeginInvokeOnMainThread(Action action) => action();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string RuntimePlatform => Xamarin.Forms.Device.Android;

        // Android's text sizes in scaled pixels.
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Caption: return 12;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Title: return 24;
                case NamedSize.Header: return 96;
                default: return 14;
            }
        }

        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public Ticker CreateTicker() => throw new NotSupportedException();
        public string GetHash(string input) => throw new NotSupportedException();
        public string GetMD5Hash(string input) => throw new NotSupportedException();
        public Color GetNamedColor(string name) => throw new NotSupportedException();
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        public void OpenUriAction(Uri uri) => throw new NotSupportedException();
        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
        public void QuitApplication() => throw new NotSupportedException();
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
    }
}
