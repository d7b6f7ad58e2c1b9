/*
 * Main menu whose tap handlers each build a fresh page and push it onto the navigation stack; the
 * adult and child handlers open the same system-selection page, differing only in its boolean
 * argument and title.
 */
using System;
using Xamarin.Forms;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Net.Http;

namespace GPAntibiotics
{
	public partial class MainPage : ContentPage
	{
		public MainPage()
		{
			InitializeComponent ();

			// An empty back-button title means pages pushed from here show no text beside their
			// back arrow.
			NavigationPage.SetBackButtonTitle (this, "");
		}
	
		async void TappedSettings (object sender, EventArgs e)
		{
			SettingsPage s = new SettingsPage ();
		
			await Navigation.PushAsync(s);
		}

		async void TappedAdult (object sender, EventArgs e)
		{
			// True goes with the Adult title here, while TappedChild passes false with Child.
			SelectSystemPage s = new SelectSystemPage (true);
			s.Title = "Adult";

			await Navigation.PushAsync (s);
		}

		async void TappedChild (object sender, EventArgs e)
		{
			SelectSystemPage s = new SelectSystemPage (false);
			s.Title = "Child";

			await Navigation.PushAsync (s);
		}

		async void TappedImportantInfo (object sender, EventArgs e)
		{
			ImportantInfoPage s = new ImportantInfoPage ();

			await Navigation.PushAsync (s);
		}

		async void TappedAbout (object sender, EventArgs e)
		{
			AboutPage s = new AboutPage ();

			await Navigation.PushAsync (s);
		}
	}
}
