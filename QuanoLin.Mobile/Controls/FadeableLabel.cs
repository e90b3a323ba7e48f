using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Controls
{
    public class FadeableLabel : Label
    {
        public FadeableLabel()
        {
            LineBreakMode = LineBreakMode.WordWrap;
        }

        public string Text
        {
            get { return (string) GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public static BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(FadeableLabel), null,
                propertyChanging: HandleTextPropertyChanging);

        private static void HandleTextPropertyChanging(BindableObject bindable, object oldValue, object newValue)
        {
            var fadeableLabel = (FadeableLabel) bindable;
            fadeableLabel?.FadeWhenTextChanging();
        }

        private async void FadeWhenTextChanging()
        {
            if (DeviceInfo.Platform == DevicePlatform.Android && Battery.EnergySaverStatus == EnergySaverStatus.On)
            {
                Task.Factory.StartNew(async () =>
                {
                    await Task.Delay(160);
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        base.Text = Text;
                    });
                }).ConfigureAwait(false);
            }
            else
            {
                await this.FadeTo(0, 150, Easing.SinOut);

                base.Text = Text;

                await this.FadeTo(1, 150, Easing.SinOut);

            }
        }
    }
}
