/*
 * Builds the claim details page in code: styles and converters, a new view model as binding
 * context, and a header, download row and claim line list bound to it.
 */
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using QuanoLin.Mobile.Controls;
using QuanoLin.Mobile.Converters;
using QuanoLin.Mobile.ViewModels;
using SymeFen.Mobile.Converters;
using XamEffects;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace QuanoLin.Mobile.Views.Claims
{
    public partial class ClaimDetailsView : ClaimDetailsViewXaml
    {
        private void InitializeComponent()
        {
            var claimlineListView = new ListView(ListViewCachingStrategy.RecycleElement);
            var nameScope = new NameScope();
            NameScope.SetNameScope(this, nameScope);
            ((INameScope)nameScope).RegisterName("claimlineList", claimlineListView);
            if (claimlineListView.StyleId == null)
            {
                claimlineListView.StyleId = "claimlineList";
            }
            claimlineList = claimlineListView;

            var converters = new ResourceDictionary
            {
                { "not", new BooleanNegationConverter() },
                { "toDateTime", new PrinelorStringToDateTimeConverter() }
            };
            SetValue(BindingContextProperty, new ClaimDetailsViewModel());
            Resources.Add(converters);

            var sectionTitleLabel = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = View.MarginProperty, Value = LookupStaticResource("PlatformDefaultMargin") },
                    new Setter { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(NamedSize.Medium, typeof(Label)) }
                }
            };
            Resources.Add("sectionTitleLabel", sectionTitleLabel);

            var baseLabel = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand },
                    new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.FillAndExpand },
                    new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center },
                    new Setter { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(NamedSize.Default, typeof(Label)) }
                }
            };
            Resources.Add("baseLabel", baseLabel);

            var label = new Style(typeof(Label))
            {
                BasedOn = (Style)LookupStaticResource("baseLabel"),
                Setters =
                {
                    new Setter { Property = View.MarginProperty, Value = new Thickness(15, 0, 15, 5) },
                    new Setter { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(NamedSize.Small, typeof(Label)) },
                    new Setter { Property = Label.TextColorProperty, Value = LookupStaticResource("DarkTextColor") }
                }
            };
            Resources.Add("label", label);

            var value = new Style(typeof(Label))
            {
                BasedOn = (Style)LookupStaticResource("baseLabel"),
                Setters =
                {
                    new Setter { Property = View.MarginProperty, Value = new Thickness(0, 0, 15, 5) },
                    new Setter { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(NamedSize.Small, typeof(Label)) },
                    new Setter { Property = Label.TextColorProperty, Value = LookupStaticResource("PrimaryTextColor") }
                }
            };
            Resources.Add("value", value);

            var platformPadding = new OnPlatform<Thickness>
            {
                iOS = new Thickness(0, 8, 0, 8),
                Android = new Thickness(0, 15, 0, 15)
            };
            Resources.Add("PlatformPadding", platformPadding);

            var titleView = new StackLayout();
            var titleLabel = new Label
            {
                TextColor = (Color)LookupStaticResource("LightTextColor"),
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                FontAttributes = FontAttributes.Bold
            };
            titleLabel.SetBinding(Label.TextProperty, "Title");
            titleView.Children.Add(titleLabel);
            var claimNumberLabel = new Label
            {
                TextColor = (Color)LookupStaticResource("LightTextColor"),
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                FontAttributes = FontAttributes.Bold
            };
            claimNumberLabel.SetBinding(Label.TextProperty, "ClaimNumber");
            titleView.Children.Add(claimNumberLabel);
            NavigationPage.SetTitleView(this, titleView);

            var rootLayout = new AbsoluteLayout();
            var contentStack = new StackLayout
            {
                Margin = new Thickness(0),
                BackgroundColor = (Color)LookupStaticResource("WindowColor"),
                Spacing = 0
            };
            AbsoluteLayout.SetLayoutBounds(contentStack, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(contentStack, AbsoluteLayoutFlags.All);

            var headerGrid = new Grid
            {
                RowSpacing = 5,
                Padding = new Thickness(70, 15, 70, 15),
                BackgroundColor = (Color)LookupStaticResource("PrimaryColor"),
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };

            var profileGrid = new Grid
            {
                RowSpacing = 0,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(profileGrid, 0);

            var profileImage = new CachedImage { HeightRequest = 85 };
            profileImage.SetBinding(IsVisibleProperty, "ProfileImageAvailable");
            profileImage.SetBinding(CachedImage.SourceProperty, "ProfileImage");
            profileImage.Transformations.Add(new CircleTransformation());
            profileGrid.Children.Add(profileImage);

            var profilePlaceholder = new SvgImage { HeightRequest = 85 };
            profilePlaceholder.SetBinding(IsVisibleProperty, new Binding("ProfileImageAvailable", converter: (IValueConverter)LookupStaticResource("not")));
            Grid.SetRow(profilePlaceholder, 0);
            profilePlaceholder.SetValue(SvgImage.SvgImagePathProperty, "resource://QuanoLin.Mobile.Images.profile.svg");
            profilePlaceholder.FillColor = (Color)LookupStaticResource("LightTextColor");
            profilePlaceholder.HorizontalOptions = LayoutOptions.Center;
            profilePlaceholder.VerticalOptions = LayoutOptions.Center;
            profileGrid.Children.Add(profilePlaceholder);
            headerGrid.Children.Add(profileGrid);

            var nameLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                FontAttributes = FontAttributes.Bold,
                TextColor = (Color)LookupStaticResource("LightTextColor")
            };
            Grid.SetRow(nameLabel, 1);
            nameLabel.SetBinding(Label.TextProperty, "Name");
            headerGrid.Children.Add(nameLabel);

            var relationshipLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                TextColor = (Color)LookupStaticResource("LightTextColor")
            };
            Grid.SetRow(relationshipLabel, 2);
            relationshipLabel.SetBinding(Label.TextProperty, "Relationship");
            headerGrid.Children.Add(relationshipLabel);

            var benefitStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(benefitStack, 3);
            var benefitIcon = new SvgImage { HeightRequest = 15 };
            benefitIcon.SetBinding(SvgImage.SvgImagePathProperty, "BenefitNameImagePath");
            benefitIcon.FillColor = (Color)LookupStaticResource("LightTextColor");
            benefitIcon.HorizontalOptions = LayoutOptions.Center;
            benefitIcon.VerticalOptions = LayoutOptions.Center;
            benefitStack.Children.Add(benefitIcon);
            var benefitLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                TextColor = (Color)LookupStaticResource("LightTextColor")
            };
            benefitLabel.SetBinding(Label.TextProperty, "BenefitName");
            benefitStack.Children.Add(benefitLabel);
            headerGrid.Children.Add(benefitStack);
            contentStack.Children.Add(headerGrid);

            var listSection = new StackLayout
            {
                Spacing = 0,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.StartAndExpand
            };

            var eobSection = new StackLayout
            {
                HeightRequest = 40,
                Padding = new Thickness(15, 5, 15, 5),
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                BackgroundColor = (Color)LookupStaticResource("ViewSectionColor"),
                HorizontalOptions = LayoutOptions.Fill
            };
            eobSection.SetBinding(IsVisibleProperty, "EOBFileAvailable");
            eobSection.Margin = (OnPlatform<Thickness>)LookupStaticResource("PlatformPadding");
            eobSection.SetValue(TouchEffect.ColorProperty, (Color)LookupStaticResource("PrimaryColor"));
            eobSection.SetValue(EffectsConfig.ChildrenInputTransparentProperty, true);
            eobSection.SetBinding(Commands.TapProperty, "ExplainationOfBenefitsTappedCommand");

            var eobLabel = new Label();
            eobLabel.SetBinding(Label.TextProperty, "StringResources.ExplainationOfBenefitsButtonLabel");
            eobLabel.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
            eobLabel.TextColor = (Color)LookupStaticResource("ListItemTextColor");
            eobLabel.VerticalOptions = LayoutOptions.Center;
            eobLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            eobLabel.VerticalTextAlignment = TextAlignment.Center;
            eobSection.Children.Add(eobLabel);

            var eobIcon = new SvgImage
            {
                HeightRequest = 15,
                WidthRequest = 15,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End
            };
            eobIcon.FillColor = (Color)LookupStaticResource("ListItemChevronColor");
            eobIcon.SetValue(SvgImage.SvgImagePathProperty, "resource://QuanoLin.Mobile.Images.Claims.download.svg");
            eobSection.Children.Add(eobIcon);
            listSection.Children.Add(eobSection);

            var claimLinesHeaderLabel = new Label { Margin = new Thickness(15, 10, 15, 5) };
            claimLinesHeaderLabel.SetBinding(Label.TextProperty, "StringResources.ClaimLinesListHeaderText");
            claimLinesHeaderLabel.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
            claimLinesHeaderLabel.TextColor = (Color)LookupStaticResource("PrimaryTextColor");
            listSection.Children.Add(claimLinesHeaderLabel);

            claimlineListView.HasUnevenRows = true;
            claimlineListView.SetBinding(ListView.IsRefreshingProperty, "IsBusy");
            claimlineListView.IsPullToRefreshEnabled = true;
            claimlineListView.SetBinding(ListView.RefreshCommandProperty, "ListRefreshCommand");
            claimlineListView.ItemTapped += Handle_ItemTapped;
            claimlineListView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "ClaimLines");
            claimlineListView.SeparatorColor = (Color)LookupStaticResource("WindowColor");

            var claimLineTemplate = new DataTemplate();
            var claimLineTemplateLoader = new ClaimLineTemplateLoader
            {
                parentValues = new object[] { claimLineTemplate, claimlineListView, listSection, contentStack, rootLayout, this },
                root = this
            };
            ((IDataTemplate)claimLineTemplate).LoadTemplate = claimLineTemplateLoader.LoadDataTemplate;
            claimlineListView.ItemTemplate = claimLineTemplate;
            listSection.Children.Add(claimlineListView);
            contentStack.Children.Add(listSection);
            rootLayout.Children.Add(contentStack);

            Content = rootLayout;
        }

        /// <summary>
        /// Looks in page resources first, so styles added earlier, such as baseLabel, resolve;
        /// otherwise it falls back to the application's resources.
        /// </summary>
        private object LookupStaticResource(string key)
        {
            if (Resources.TryGetValue(key, out var resource))
            {
                return resource;
            }
            return Application.Current.Resources[key];
        }
    }
}
