/*
 * Builds the About screen by assembling an HTML document in code and showing it in the web view
 * declared in the page's XAML. The app version is the only dynamic value: it comes from a
 * platform-specific IAppVersionProvider resolved through the Xamarin.Forms DependencyService, so
 * each platform project must register an implementation before this page is created.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GPAntibiotics
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage : ContentPage
    {
        public AboutPage()
        {
            // InitializeComponent creates the webView field from the XAML, so it must run before
            // the Source assignment at the end of the constructor.
            InitializeComponent();

            // The result is used without a null check, so a registered implementation is a
            // precondition for opening this page.
            var versionProvider = DependencyService.Get<IAppVersionProvider>();
            var version = versionProvider.AppVersion;
            var source = new HtmlWebViewSource();
            // The viewport meta tag fixes the scale at 1.0 and blocks zooming so text fits the
            // device width; the inline style sets font, colour and size for every paragraph
            // appended below.
            source.Html = @"<head><meta name='viewport' content='width=device-width, initial-scale=1.0, maximum-scale=1.0, minimum-scale=1.0, user-scalable=no'></head>" +
            "<style>" +
            "body { font-family: 'HelveticaNeue-Regular', 'Helvetica Neue Regular', 'Helvetica Neue', Helvetica, Arial, 'Lucida Grande', sans-serif; font-weight: 300; color: #17468b; font-size: 20px;} " +
            "</style> " +
            "<body> ";
            // Each fragment is concatenated onto the same Html property, so append order is
            // display order.
            source.Html += "<p>GP Antibiotics app is a medical reference for education.</p>";
            source.Html += "<p>The app is not medical advice nor an attempt to practise medicine.The app is aimed at healthcare professionals, specifically those working in primary care.</p> ";
            source.Html += "<p>The developers believe it to be accurate but it should not be assumed error-free.The advice is specific to NHS Greater Glasgow and Clyde.It may not be applicable to the user's local healthcare area.</p>";

            source.Html += "<p><a href = 'https://www.fsrh.org/standards-and-guidance/documents/ceu-clinical-guidance-drug-interactions-with-hormonal/' > Public Health England</a> is the primary source for the guidance included in this app although it has been adapted by NHS Greater Glasgow and Clyde.</p>";
            source.Html += "<p>If the user has health concerns, they should contact a healthcare professional.</p>";
            source.Html += "<p>The user assumes all responsibility for using the information provided.</p>";
            source.Html += "<p>GP Antibiotics app is a collaboration between:";
            source.Html += "<ul>";
            source.Html += "<li>Dr Alex Morgan, infectious diseases consultant at the Brownlee Centre for Infectious and Communicable Diseases</li>";
            source.Html += "<li>The NHS GGC Prescribing team</li>";
            source.Html += "<li><a href = 'https://staff.example/profile/'> Dr Chris Taylor</a>, NHS doctor with an interest in app development</li>";
            source.Html += "<li><a href = 'https://developer.example/'> Mr Sam Carter</a>, professional software developer</li>";
            source.Html += "</ul></p>";

            // The version paragraph is appended last, just before the body is closed, so it
            // appears at the bottom of the page.
            source.Html += "<p>App version: " + version + "</p>";
            source.Html += "</body>";
            // Source is assigned only once the markup is complete.
            webView.Source = source;
        }
    }
}
