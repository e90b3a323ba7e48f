/*
 * Builds the sign-in view from an API error and a completion callback, chains the username field
 * to the password field, and blocks back navigation.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Account
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class AuthenticateView : AuthenticateViewXaml
  {
    public AuthenticateView(SymeFen.Mobile.Core.ApiError apiError, Action callbackWhenDone)
    {
      InitializeComponent();
      InitializeInternal(false, true);

      ViewModel.ApiError = apiError;
      ViewModel.CallbackWhenDone = callbackWhenDone;

      // Pressing return in the username field moves focus to the password field.
      usernameEntry.ReturnCommand = new Command(() => passwordEntry.Focus());
    }

    protected override bool OnBackButtonPressed()
    {
      // Returning true marks the back press as handled, so it does not dismiss this view.
      return true;
    }
  }
}
