using Xamarin.Forms;

namespace GPAntibiotics
{
	public partial class App : Application
	{
		public App ()
		{
			InitializeComponent ();

			// The data must be loaded before any list or colour lookup.
			DataController.LoadJsonData ();

			// MainPage pushes every other page with Navigation.PushAsync, so it sits in a NavigationPage.
			MainPage = new NavigationPage (new MainPage ());
		}
	}
}
