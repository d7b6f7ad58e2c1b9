/*
 * Drives the whole app from its main page by tapping buttons and list rows, then asserts on
 * titles, row order, labels, colours and HTML. Each test gets a new JobTests instance, so each
 * starts on a new App's main page. Shared helpers read the top page of the navigation stack.
 * Tapping a row means setting the ListView's SelectedItem, as a device tap would.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xamarin.Forms;
using Xunit;
using GPAntibiotics;

// The app lives in static state (Application.Current, DataController), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GPAntibiotics.Tests
{
    /// <summary>The jobs of shared/JOBS.md, tapped through App as a user would.</summary>
    public class JobTests
    {
        // Started as MainActivity starts it, over the stand-in's platform.
        readonly NavigationPage navigation;

        /// <summary>
        /// Init must run before App is built, so that Device.PlatformServices is set when the pages
        /// are created.
        /// </summary>
        public JobTests()
        {
            DeviceStandIn.Platform.Init();
            navigation = (NavigationPage)new App().MainPage;
        }

        Page Current => navigation.CurrentPage;

        /// <summary>
        /// Single throws on zero or several matches, so a page used here must hold exactly one
        /// element of type T.
        /// </summary>
        T Find<T>() where T : Element => Current.Descendants().OfType<T>().Single();

        /// <summary>
        /// Matching is on exact button text; a missing or repeated label fails the test.
        /// </summary>
        void Tap(string button) => Current.Descendants().OfType<Button>().Single(b => b.Text == button).SendClicked();

        /// <summary>
        /// A snapshot of the current rows; taken again after a search changes ItemsSource.
        /// </summary>
        object[] Rows => Find<ListView>().ItemsSource.Cast<object>().ToArray();

        /// <summary>
        /// Index counts rows as shown. After Adult, index 2 is Skin / Soft Tissue and index 3 is
        /// URTI.
        /// </summary>
        void TapRow(int index) => Find<ListView>().SelectedItem = Rows[index];

        /// <summary>
        /// Throws InvalidCastException unless the current list holds Infection rows.
        /// </summary>
        string[] Names => Rows.Cast<Infection>().Select(i => i.InfectionName).ToArray();

        [Fact]
        public void StartShowsMainPage()
        {
            Assert.Equal("GP Antibiotics", Current.Title);
            // Button order is the order the page lays them out.
            Assert.Equal(new[] { "Adult", "Child", "Important Info", "About", "Settings" }, Current.Descendants().OfType<Button>().Select(b => b.Text));
            Assert.Equal("mainPageIcon", ((FileImageSource)Find<Image>().Source).File);
        }

        [Fact]
        public void AdultListsAllSystemsThenEachAdultSystemByFullName()
        {
            Tap("Adult");

            Assert.Equal("Adult", Current.Title);
            Assert.Equal("PLEASE SELECT A SYSTEM", ((Layout<View>)Find<ListView>().Header).Children.OfType<Label>().Single().Text);
            var systems = Rows.Cast<System>().ToArray();
            // All systems comes first. The rest follow their full names, so Upper (URTI) precedes
            // Urinary (UTI).
            Assert.Equal(new[] { "All systems", "LRTI", "Skin / Soft Tissue", "URTI", "UTI" }, systems.Select(s => s.ShortName));
            // Index 3 is URTI, the same row SystemRowShowsItsInfectionsByName opens.
            Assert.Equal(Color.FromHex("f2ab55"), systems[3].Color);
        }

        [Fact]
        public void ChildListsOnlyChildSystems()
        {
            Tap("Child");

            Assert.Equal("Child", Current.Title);
            Assert.Equal(new[] { "All systems", "URTI", "UTI" }, Rows.Cast<System>().Select(s => s.ShortName));
        }

        [Fact]
        public void SystemRowShowsItsInfectionsByName()
        {
            Tap("Adult");
            TapRow(3);

            // The pushed page is titled with the system's full name, not its short name.
            Assert.Equal("Upper Respiratory Tract Infection", Current.Title);
            Assert.Equal(new[] { "Acute otitis media", "Acute sinusitis", "Acute sore throat" }, Names);
            Assert.All(Rows.Cast<Infection>(), i => Assert.Equal("URTI", i.SystemShortName));
        }

        [Fact]
        public void AllSystemsShowsEveryInfectionOfThatAge()
        {
            Tap("Child");
            TapRow(0);

            Assert.Equal("All systems", Current.Title);
            // Child has only URTI and UTI, so All systems yields one infection from each.
            Assert.Equal(new[] { "Acute sore throat", "Lower UTI" }, Names);
        }

        [Fact]
        public void SearchKeepsRowsContainingTextIgnoringCase()
        {
            Tap("Adult");
            TapRow(0);
            var search = Find<SearchBar>();

            // Upper-case SORE still finds Acute sore throat, so the filter ignores case.
            search.Text = "SORE";
            Assert.Equal(new[] { "Acute sore throat" }, Names);
            search.Text = "xyz";
            Assert.Empty(Names);
            // A null text restores the unfiltered list: all six adult infections.
            search.Text = null;
            Assert.Equal(6, Names.Length);
        }

        [Fact]
        public void InfectionRowShowsItsDetails()
        {
            Tap("Adult");
            // Row 2 opens Skin / Soft Tissue; row 0 there is Cellulitis.
            TapRow(2);
            TapRow(0);

            Assert.Equal("Infection", Current.Title);
            var labels = Current.Descendants().OfType<Label>().ToArray();
            // The first label is the system heading, coloured as its list row. The rest follow in
            // page order.
            Assert.Equal("Skin / Soft Tissue Infections", labels[0].Text);
            Assert.Equal(Color.FromHex("a9afd3"), labels[0].BackgroundColor);
            Assert.Equal(new[] { "Cellulitis", "First line: flucloxacillin 500mg to 1g four times daily",
                "Penicillin allergy: clarithromycin 500mg twice daily", "Second line: doxycycline 200mg on day 1, then 100mg once daily",
                "Duration: 5 to 7 days", "COMMENTS:", "Mark the edge of the erythema to follow its course." },
                labels.Skip(1).Select(l => l.Text));
        }

        [Fact]
        public void ImportantInfoShowsGuidance()
        {
            Tap("Important Info");

            var html = ((HtmlWebViewSource)Find<WebView>().Source).Html;
            Assert.Contains("<h2>Aims</h2>", html);
            Assert.Contains("<h2>Useful Links</h2>", html);
        }

        [Fact]
        public void AboutShowsTheManifestsVersion()
        {
            // The expected version is read from the manifest in the test output directory, so the
            // test follows the manifest without a literal version.
            var manifest = XDocument.Load(Path.Combine(global::System.AppContext.BaseDirectory, "AndroidManifest.xml"));
            var versionName = manifest.Root.Attribute(XName.Get("versionName", "http://schemas.android.com/apk/res/android")).Value;

            Tap("About");

            Assert.Contains("<p>App version: " + versionName + "</p>", ((HtmlWebViewSource)Find<WebView>().Source).Html);
        }

        [Fact]
        public void SettingsShowsSettingsPage()
        {
            Tap("Settings");

            Assert.IsType<SettingsPage>(Current);
            Assert.Equal("Settings", Current.Title);
            Assert.Contains(Current.Descendants().OfType<Label>(), l => l.Text == "Start developing now");
        }

        [Fact]
        public void ClearedSelectionOpensNothingAndBackReturns()
        {
            Tap("Adult");
            var systems = Find<ListView>();
            TapRow(1);
            // Depth 3 is main page, system list and infection list. The SelectedItem is then null:
            // the page clears the selection, and that clearing pushes nothing.
            Assert.Equal(3, navigation.StackDepth);
            Assert.Null(systems.SelectedItem);

            var infections = Find<ListView>();
            TapRow(0);
            // Depth 4 with a null selection again: one push per tap, none for the clearing.
            Assert.Equal(4, navigation.StackDepth);
            Assert.Null(infections.SelectedItem);

            // Back pops only the infection page, returning to the Lower Respiratory Tract
            // Infection list.
            navigation.SendBackButtonPressed();
            Assert.Equal("Lower Respiratory Tract Infection", Current.Title);
        }
    }
}
