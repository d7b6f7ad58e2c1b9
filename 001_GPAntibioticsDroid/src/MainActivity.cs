/*
 * Launcher activity that starts the shared Xamarin.Forms app. Declaring screen-size and
 * orientation changes keeps Android from recreating it on rotation.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;

namespace GPAntibiotics.Droid
{
    [Activity(Label = "GP Antibiotics", Theme = "@style/MainTheme", MainLauncher = true,
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Forms must be initialised before new App() builds its Xamarin.Forms pages.
            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
            LoadApplication(new App());
        }
    }
}
