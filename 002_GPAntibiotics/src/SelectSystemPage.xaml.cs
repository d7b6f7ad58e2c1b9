/*
 * Shows the adult or child body systems from DataController and, when one is tapped, pushes an
 * infection-selection page for that system with the same age flag.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GPAntibiotics
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectSystemPage : ContentPage
    {
        public bool IsAdult = false;

        public SelectSystemPage(bool IsAdult)
        {
            InitializeComponent();
            Xamarin.Forms.NavigationPage.SetBackButtonTitle(this, "");   //Remove back button title.
            this.IsAdult = IsAdult;

            // The list is chosen once here, so changing IsAdult later does not refresh it.
            List<System> Systems = this.IsAdult ? DataController.AdultSystems : DataController.ChildSystems;
            SystemView.ItemsSource = Systems;
        }

        async void SystemSelection(object sender, SelectedItemChangedEventArgs e)
        {
            System SelectedSystem = ((ListView)sender).SelectedItem as System;
            // Clearing the selection below raises this event again with null, and returning here
            // stops a second push.
            if (SelectedSystem == null) return;

            SelectInfectionPage sip = new SelectInfectionPage(this.IsAdult, SelectedSystem);
            sip.Title = SelectedSystem.DisplayName;
            // After the push the selection is cleared so the same row can be tapped again.
            await Navigation.PushAsync(sip);

            ((ListView)sender).SelectedItem = null;
        }
    }
}
