/*
 * Settings page with no logic of its own; its content comes from XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GPAntibiotics
{
    public partial class SettingsPage : ContentPage
    {
        public SettingsPage()
        {
            // Builds the controls declared in the page's XAML markup.
            InitializeComponent();
        }
    }
}
