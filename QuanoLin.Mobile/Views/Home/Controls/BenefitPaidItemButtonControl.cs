/*
 * A tappable square tile showing a benefit's coloured icon above its name, used to pick an item. A
 * touch that is not cancelled toggles Selected and then hands the tile to the callback, which
 * decides what the other tiles show. Selecting a tile removes its overlay, but deselecting does
 * not add one, so callers dim a tile by calling ShowOverlay, which lays a translucent box of the
 * tile's own background colour over both grid rows.
 */
using System;
using QuanoLin.Data.Models;
using QuanoLin.Mobile.Controls;
using SymeFen.Mobile.Controls;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.SymeFen;

namespace QuanoLin.Mobile.Views.Home.Controls
{
    public class BenefitPaidItemButtonControl : TouchableContentView
    {
        public BenefitPaidItemButtonControl(BenefitPaidItem item, Action<BenefitPaidItemButtonControl> onTappedCallback)
        {
            OnTappedCallback = onTappedCallback;
            Item = item;

            HeightRequest = "iuoe".Equals("iuoe", StringComparison.OrdinalIgnoreCase) ? 73 : 65;
            WidthRequest = "iuoe".Equals("iuoe", StringComparison.OrdinalIgnoreCase) ? 73 : 65;
            // Requires the application resources to hold a Color under ViewSectionColor; the
            // overlay later copies this colour.
            BackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources["ViewSectionColor"];
            Margin = this.IsiOS() ? new Thickness(5, 0, 5, 0) : new Thickness(10, 0, 10, 0);

            var root = new Grid
            {
                RowDefinitions = new RowDefinitionCollection
                {
                    new RowDefinition { Height = GridLength.Auto }, //Image
                    new RowDefinition { Height = GridLength.Star }, //Label
                },
                RowSpacing = 0,
                ColumnSpacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // Content must be set before Create runs, since Root reads the Grid back from Content.
            Content = root;

            Create();
        }

        BoxView currentOverlay;

        public override bool OnTouchUp(bool cancelTouch)
        {
            var rtn = base.OnTouchUp(cancelTouch);
            if (!cancelTouch)
            {
                // The toggle goes through the setter, so becoming selected also drops any overlay;
                // the callback runs after the new state is set.
                Selected = !_Selected;
                OnTappedCallback?.Invoke(this);
            }
            return rtn;
        }

        public void ShowOverlay()
        {
            // At most one overlay per tile; repeat calls do nothing.
            if (currentOverlay == null)
            {
                // A dimmed tile counts as unselected, so its next tap toggles it to selected and
                // removes the overlay.
                _Selected = false;
                currentOverlay = new BoxView
                {
                    Color = this.BackgroundColor,
                    CornerRadius = 0,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Opacity = 0.75
                };
                // Spans both rows so icon and label are both faded by the 0.75 opacity cover.
                Grid.SetRowSpan(currentOverlay, 2);
                Root.Children.Add(currentOverlay);
            }
        }

        public void RemoveOverlay()
        {
            if (currentOverlay != null)
            {
                Root.Children.Remove(currentOverlay);
                currentOverlay = null;
            }
        }

        bool _Selected;

        public bool Selected
        {
            get { return _Selected; }
            set
            {
                _Selected = value;
                if (_Selected)
                {
                    RemoveOverlay();
                }
            }
        }

        public BenefitPaidItem Item { get; private set; }

        /// <summary>
        /// Null if Content is replaced by something other than a Grid.
        /// </summary>
        Grid Root
        {
            get
            {
                return Content as Grid;
            }
        }

        Action<BenefitPaidItemButtonControl> OnTappedCallback { get; set; }

        void Create()
        {
            Root.Children.Add(new SvgImage
            {
                HeightRequest = "iuoe".Equals("iuoe", StringComparison.OrdinalIgnoreCase) ? 37 : 29,
                WidthRequest = "iuoe".Equals("iuoe", StringComparison.OrdinalIgnoreCase) ? 37 : 29,
                Margin = new Thickness(0, 0, 0, 5),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                FillColor = Item.GetColorForItem(),
                SvgImagePath = Item.GetImageForItem()
            });
            // Children indexes depend on add order: the icon is child 0 in the Auto row, the label
            // child 1 in the Star row.
            Grid.SetRow(Root.Children[0], 0);

            Root.Children.Add(new Label
            {
                Text = ShortenText(Item.BenefitName),
                VerticalTextAlignment = TextAlignment.Start,
                LineBreakMode = LineBreakMode.TailTruncation,
                Margin = this.IsiOS() ? new Thickness(0, 0, 0, 0) : new Thickness(0, 0, 0, 0),
                TextColor = (Color)Xamarin.Forms.Application.Current.Resources["DarkTextColor"],
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = this.IsiOS() ? Device.GetNamedSize(NamedSize.Small, typeof(Label)) : Device.GetNamedSize(NamedSize.Default, typeof(Label))
            });
            Grid.SetRow(Root.Children[1], 1);
        }

        string ShortenText(string text)
        {
            var split = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // Names of one or two words, and blank ones that split to nothing, are kept as they
            // are.
            if(split.Length <= 2)
            {
                return text;
            }

            //shorten
            var sb = new System.Text.StringBuilder();
            // Longer names become uppercase initials, e.g. "dental care plan basic" becomes
            // "DCPB".
            foreach(var t in split)
            {
                sb.Append($"{t[0].ToString().ToUpper()}");
            }
            return sb.ToString();
        }
    }
}
