/*
 * Shows one infection's details on a page by copying each field of the given Infection into the
 * XAML labels once, when the page is built.
 */
using Xamarin.Forms;

namespace GPAntibiotics
{
	public partial class InfectionPage : ContentPage
	{
		private Infection infection;
		public InfectionPage(Infection infection)
		{
			// Must run before the label assignments, because it creates the labels they write to.
			InitializeComponent();
			// Pages pushed from this one show no text beside their back arrow.
			NavigationPage.SetBackButtonTitle(this, "");
			Title = "Infection";
			this.infection = infection;

			TopLabel.Text = this.infection.System;
			TopLabel.BackgroundColor = this.infection.SystemColor;
			InfectionNameLabel.Text = this.infection.InfectionName;
			FirstLineLabel.Text = this.infection.FirstLine;
			PenLabel.Text = this.infection.PenAllergy;
			SecondLineLabel.Text = this.infection.SecondLine;
			DurationLabel.Text = "Duration: " + this.infection.Duration;
			CommentsLabel.Text = this.infection.Comments;


		}
	}
}
