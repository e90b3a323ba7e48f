/*
 * Builds the contact page and shows its map centred on one fixed position within a one-kilometre
 * radius, with a labelled place pin at that spot.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Settings
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ContactUsView : ContactUsViewXaml
	{
		public ContactUsView ()
		{
			InitializeComponent ();
            InitializeInternal(false, false);

            // This runs after InitializeComponent, which creates the map field from the XAML.
            map.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(43.4127291, -79.7236278), Distance.FromKilometers(1.0)));
            // The pin uses the same position as the region centre, so it appears in the middle of
            // the visible area.
            map.Pins.Add(new Pin
            {
                Position = new Position(43.4127291, -79.7236278),
                Label = "Sample Plan Office (SPO)",
                Type = PinType.Place,
                Address = "100 Sample Avenue, Suite 1, Springfield",
			});
        }
    }
}
