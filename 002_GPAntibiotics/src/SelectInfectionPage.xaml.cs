/*
 * Lists the infections for one body system and age group, filters them by search text and opens a
 * detail page for the chosen one. The constructor loads the full list once into _allInfections,
 * which the search handler filters case-insensitively on each change; choosing an item pushes its
 * page, then clears the selection so the same row can be chosen again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GPAntibiotics
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectInfectionPage : ContentPage
    {
        public System System;
        public bool IsAdult;
        private List<Infection> _allInfections;

        public SelectInfectionPage(bool IsAdult, System system)
        {
            InitializeComponent();
            NavigationPage.SetBackButtonTitle(this, "");
            this.Title = system.ShortName;
            this.IsAdult = IsAdult;
            this.System = system;
            this._allInfections = DataController.infectionsForSystem(this.System, this.IsAdult);
            InfectionsListView.ItemsSource = _allInfections;
        }

        async void InfectionSelection(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection below fires this handler again with a null item, which this
            // check ignores.
            if (!(((ListView)sender).SelectedItem is Infection item)) return;

            var page = new InfectionPage(item);
            await Navigation.PushAsync(page);

            ((ListView)sender).SelectedItem = null;
        }

        private void OnTextChanged(object sender, EventArgs e)
        {
            SearchBar searchBar = (SearchBar)sender;
            if (searchBar.Text == null)
            {
                InfectionsListView.ItemsSource = _allInfections;
            }
            else
            {
                // Empty search text still matches every name, because Contains with an empty
                // string returns true.
                InfectionsListView.ItemsSource = _allInfections.Where(x => x.InfectionName.ToLower().Contains(searchBar.Text.ToLower()));
            }
        }
    }
}
