/*
 * Builds the profile page in code: it registers a negation converter and styles, then fills a
 * scrolling grid with header, email, password, security-question and banking sections bound to
 * UserProfileViewModel.
 */
using System.Collections.Generic;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using QuanoLin.Mobile.Controls;
using QuanoLin.Mobile.ViewModels.Account;
using SymeFen.Mobile.Converters;
using Xamarin.Forms;
using XamEffects;

namespace QuanoLin.Mobile.Views.Account
{
    public partial class UserProfileView : UserProfileViewXaml
    {
        private void InitializeComponent()
        {
            var notConverter = new BooleanNegationConverter();
            var converters = new ResourceDictionary
            {
                { "not", notConverter }
            };

            BindingContext = new UserProfileViewModel();
            Resources.Add(converters);

            var sectionColumnDefinition = new ColumnDefinitionCollection
            {
                new ColumnDefinition { Width = GridLength.Star },
                new ColumnDefinition { Width = GridLength.Auto }
            };
            Resources.Add("sectionColumnDefinition", sectionColumnDefinition);

            var sectionRowDefinition = new RowDefinitionCollection
            {
                new RowDefinition { Height = GridLength.Star },
                new RowDefinition { Height = GridLength.Star }
            };
            Resources.Add("sectionRowDefintion", sectionRowDefinition);

            var bankSection = new Style(typeof(Grid));
            bankSection.Setters.Add(new Setter { Property = Grid.RowSpacingProperty, Value = 0d });
            bankSection.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0d, 10d) });
            bankSection.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = GetStaticResource("ViewSectionColor") });
            bankSection.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.FillAndExpand });
            bankSection.Setters.Add(new Setter { Property = TouchEffect.ColorProperty, Value = GetStaticResource("PrimaryColor") });
            bankSection.Setters.Add(new Setter { Property = EffectsConfig.ChildrenInputTransparentProperty, Value = true });
            Resources.Add("bankSection", bankSection);

            var section = new Style(typeof(Grid)) { BasedOn = bankSection };
            section.Setters.Add(new Setter { Property = Grid.ColumnDefinitionsProperty, Value = sectionColumnDefinition });
            section.Setters.Add(new Setter { Property = VisualElement.MinimumHeightRequestProperty, Value = 64d });
            section.Setters.Add(new Setter { Property = Grid.RowDefinitionsProperty, Value = sectionRowDefinition });
            section.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = new Binding("IsSsoEnabled", converter: notConverter) });
            Resources.Add("section", section);

            var baseLabel = new Style(typeof(Label));
            baseLabel.Setters.Add(new Setter { Property = View.MarginProperty, Value = GetStaticResource("PlatformDefaultMargin") });
            baseLabel.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = GetStaticResource("DarkTextColor") });
            baseLabel.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.End });
            baseLabel.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.StartAndExpand });
            Resources.Add("baseLabel", baseLabel);

            var titleLabel = new Style(typeof(Label)) { BasedOn = baseLabel };
            titleLabel.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(NamedSize.Small, typeof(Label)) });
            Resources.Add("titleLabel", titleLabel);

            var valueLabel = new Style(typeof(Label)) { BasedOn = baseLabel };
            valueLabel.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = GetStaticResource("PrimaryTextColor") });
            valueLabel.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Start });
            valueLabel.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(NamedSize.Medium, typeof(Label)) });
            valueLabel.Setters.Add(new Setter { Property = Grid.RowProperty, Value = 1 });
            Resources.Add("valueLabel", valueLabel);

            var bankValueLabel = new Style(typeof(Label)) { BasedOn = valueLabel };
            bankValueLabel.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.FillAndExpand });
            bankValueLabel.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.EndAndExpand });
            bankValueLabel.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.End });
            bankValueLabel.Setters.Add(new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center });
            bankValueLabel.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 16d });
            Resources.Add("bankValueLabel", bankValueLabel);

            var bankLabel = new Style(typeof(Label)) { BasedOn = baseLabel };
            bankLabel.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.FillAndExpand });
            bankLabel.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
            bankLabel.Setters.Add(new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center });
            bankLabel.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 16d });
            bankLabel.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.FromHex("#686868") });
            Resources.Add("bankLabel", bankLabel);

            var editLabel = new Style(typeof(Label)) { BasedOn = baseLabel };
            editLabel.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(NamedSize.Default, typeof(Label)) });
            editLabel.Setters.Add(new Setter { Property = Grid.ColumnProperty, Value = 1 });
            editLabel.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.End });
            editLabel.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = GetStaticResource("PrimaryColor") });
            Resources.Add("editLabel", editLabel);

            var layout = new Grid
            {
                RowSpacing = 0d,
                Margin = new Thickness(0d)
            };
            layout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            layout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            layout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            layout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            layout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // Header with profile picture, name and username
            var header = new Grid { RowSpacing = 0d };
            header.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            header.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            header.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var headerBackground = new BoxView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = (Color)GetStaticResource("PrimaryColor"),
                HeightRequest = 175d
            };
            Grid.SetRowSpan(headerBackground, 3);
            header.Children.Add(headerBackground);

            var profileImageGrid = new Grid
            {
                Margin = new Thickness(10d),
                RowSpacing = 0d,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 105d
            };
            profileImageGrid.SetBinding(Commands.TapProperty, "ProfileImageTappedCommand");
            profileImageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            profileImageGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var profileImage = new CachedImage { HeightRequest = 85d };
            profileImage.SetBinding(VisualElement.IsVisibleProperty, "ProfileImageAvailable");
            profileImage.SetBinding(CachedImage.SourceProperty, "ProfileImage");
            profileImage.Transformations.Add(new CircleTransformation());
            profileImageGrid.Children.Add(profileImage);

            var profilePlaceholder = new SvgImage { HeightRequest = 85d };
            profilePlaceholder.SetBinding(VisualElement.IsVisibleProperty, new Binding("ProfileImageAvailable", converter: notConverter));
            Grid.SetRow(profilePlaceholder, 0);
            profilePlaceholder.SetValue(SvgImage.SvgImagePathProperty, "resource://QuanoLin.Mobile.Images.profile.svg");
            profilePlaceholder.FillColor = (Color)GetStaticResource("LightTextColor");
            profilePlaceholder.HorizontalOptions = LayoutOptions.Center;
            profilePlaceholder.VerticalOptions = LayoutOptions.Center;
            profileImageGrid.Children.Add(profilePlaceholder);

            var editImage = new SvgImage
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start,
                HeightRequest = 25d
            };
            editImage.SetValue(SvgImage.SvgImagePathProperty, "resource://QuanoLin.Mobile.Images.edit.svg");
            editImage.SetBinding(SvgImage.FillColorProperty, "EditImageColor");
            profileImageGrid.Children.Add(editImage);
            header.Children.Add(profileImageGrid);

            var nameLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                FontAttributes = FontAttributes.Bold,
                TextColor = (Color)GetStaticResource("LightTextColor")
            };
            Grid.SetRow(nameLabel, 1);
            nameLabel.SetBinding(Label.TextProperty, "Name");
            header.Children.Add(nameLabel);

            var usernameLabel = new Label
            {
                Margin = new Thickness(0d, 0d, 0d, 10d),
                HorizontalOptions = LayoutOptions.Center,
                TextColor = (Color)GetStaticResource("LightTextColor")
            };
            Grid.SetRow(usernameLabel, 2);
            usernameLabel.SetBinding(Label.TextProperty, "Username");
            header.Children.Add(usernameLabel);
            layout.Children.Add(header);

            // Email
            var emailSection = new Grid
            {
                Style = section,
                Margin = new Thickness(0d, 0d, 0d, 10d)
            };
            Grid.SetRow(emailSection, 1);
            emailSection.SetBinding(Commands.TapProperty, "EmailEditTappedCommand");

            var emailTitle = new Label { Style = titleLabel };
            emailTitle.SetBinding(Label.TextProperty, "StringResources.EmailText");
            emailSection.Children.Add(emailTitle);

            var emailValue = new Label { Style = valueLabel };
            Grid.SetRow(emailValue, 1);
            emailValue.SetBinding(Label.TextProperty, "Useremail");
            emailSection.Children.Add(emailValue);

            var emailEdit = new Label { Style = editLabel };
            Grid.SetColumn(emailEdit, 1);
            emailEdit.SetBinding(Label.TextProperty, "StringResources.EditText");
            emailSection.Children.Add(emailEdit);
            layout.Children.Add(emailSection);

            // Password
            var passwordSection = new Grid { Style = section };
            Grid.SetRow(passwordSection, 2);
            passwordSection.SetBinding(Commands.TapProperty, "PasswordEditTappedCommand");

            var passwordTitle = new Label { Style = titleLabel };
            passwordTitle.SetBinding(Label.TextProperty, "StringResources.PasswordText");
            passwordSection.Children.Add(passwordTitle);

            var passwordValue = new Label
            {
                Style = valueLabel,
                Text = "*********"
            };
            passwordSection.Children.Add(passwordValue);

            var passwordEdit = new Label { Style = editLabel };
            passwordEdit.SetBinding(Label.TextProperty, "StringResources.EditText");
            passwordSection.Children.Add(passwordEdit);
            layout.Children.Add(passwordSection);

            // Security question
            var securityQuestionSection = new Grid { Style = section };
            Grid.SetRow(securityQuestionSection, 3);
            securityQuestionSection.SetBinding(Commands.TapProperty, "SecuirtyQuestionEditTappedCommand");

            var securityQuestionTitle = new Label { Style = titleLabel };
            securityQuestionTitle.SetBinding(Label.TextProperty, "StringResources.SecurityQuestionText");
            securityQuestionSection.Children.Add(securityQuestionTitle);

            var securityQuestionValue = new Label { Style = valueLabel };
            securityQuestionValue.SetBinding(Label.TextProperty, "SecurityQuestion");
            securityQuestionSection.Children.Add(securityQuestionValue);

            var securityQuestionEdit = new Label { Style = editLabel };
            securityQuestionEdit.SetBinding(Label.TextProperty, "StringResources.EditText");
            securityQuestionSection.Children.Add(securityQuestionEdit);
            layout.Children.Add(securityQuestionSection);

            // Banking
            var bankingSection = new Grid
            {
                Style = bankSection,
                RowSpacing = 5d
            };
            Grid.SetRow(bankingSection, 4);
            bankingSection.SetBinding(Commands.TapProperty, "BankingEditTappedCommand");
            bankingSection.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            bankingSection.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            bankingSection.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            bankingSection.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            bankingSection.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            bankingSection.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            bankingSection.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var bankingTitle = new Label { Style = titleLabel };
            bankingTitle.SetBinding(Label.TextProperty, "StringResources.BankingText");
            bankingSection.Children.Add(bankingTitle);

            var bankingEdit = new Label { Style = editLabel };
            bankingEdit.SetBinding(Label.TextProperty, "StringResources.EditText");
            bankingSection.Children.Add(bankingEdit);

            var transitNumberTitle = new Label { Style = bankLabel };
            Grid.SetRow(transitNumberTitle, 1);
            transitNumberTitle.SetBinding(Label.TextProperty, "StringResources.TransitNumberText");
            bankingSection.Children.Add(transitNumberTitle);

            var transitNumberValue = new Label { Style = bankValueLabel };
            Grid.SetRow(transitNumberValue, 1);
            Grid.SetColumn(transitNumberValue, 1);
            transitNumberValue.SetBinding(Label.TextProperty, "TransitNumber");
            bankingSection.Children.Add(transitNumberValue);

            var institutionNumberTitle = new Label { Style = bankLabel };
            Grid.SetRow(institutionNumberTitle, 2);
            institutionNumberTitle.SetBinding(Label.TextProperty, "StringResources.InstitutionNumberText");
            bankingSection.Children.Add(institutionNumberTitle);

            var institutionNumberValue = new Label { Style = bankValueLabel };
            Grid.SetRow(institutionNumberValue, 2);
            Grid.SetColumn(institutionNumberValue, 1);
            institutionNumberValue.SetBinding(Label.TextProperty, "InstitutionNumber");
            bankingSection.Children.Add(institutionNumberValue);

            var accountNumberTitle = new Label { Style = bankLabel };
            Grid.SetRow(accountNumberTitle, 3);
            accountNumberTitle.SetBinding(Label.TextProperty, "StringResources.AccountNumberText");
            bankingSection.Children.Add(accountNumberTitle);

            var accountNumberValue = new Label { Style = bankValueLabel };
            Grid.SetRow(accountNumberValue, 3);
            Grid.SetColumn(accountNumberValue, 1);
            accountNumberValue.SetBinding(Label.TextProperty, "AccountNumber");
            bankingSection.Children.Add(accountNumberValue);
            layout.Children.Add(bankingSection);

            var scrollView = new ScrollView { Content = layout };
            Content = scrollView;
        }

        private object GetStaticResource(string key)
        {
            // Page resources are checked first, so a page key hides an application key with the
            // same name.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;

            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;

            // A missing key throws here, which stops InitializeComponent.
            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }
    }
}
