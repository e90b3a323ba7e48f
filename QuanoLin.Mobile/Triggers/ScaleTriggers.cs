/*
 * Trigger actions that animate an element in or out: scale from zero to full size, scale down to
 * zero, slide back to its resting place, or slide up by its own height. Invoke is async void, so
 * the trigger returns before the animation ends.
 */
using Xamarin.Forms;

namespace QuanoLin.Mobile.Triggers
{
    public class ScaleInTrigger : TriggerAction<VisualElement>
    {
        public uint Duration { get; set; } = 250;

        public Easing Easing { get; set; } = Easing.SinOut;

        public bool SetVisibility { get; set; } = true;

        protected override async void Invoke(VisualElement sender)
        {
            if (SetVisibility)
            {
                // Starting from scale 0 makes the element grow from nothing; with SetVisibility
                // off it grows from its current scale.
                sender.Scale = 0;
                sender.IsVisible = true;
            }

            await sender.ScaleTo(1, Duration, Easing);
        }
    }

    public class ScaleOutTrigger : TriggerAction<VisualElement>
    {
        public uint Duration { get; set; } = 250;

        public Easing Easing { get; set; } = Easing.SinIn;

        public bool SetVisibility { get; set; } = true;

        protected override async void Invoke(VisualElement sender)
        {
            await sender.ScaleTo(0, Duration, Easing);

            // Hides only if the scale really reached 0, so an element whose scale was changed
            // meanwhile stays visible.
            if (SetVisibility && sender.Scale == 0)
            {
                sender.IsVisible = false;
            }
        }
    }

    public class SlideInTrigger : TriggerAction<VisualElement>
    {
        public uint Duration { get; set; } = 250;

        protected override async void Invoke(VisualElement sender)
        {
            sender.IsVisible = true;
            await sender.TranslateTo(0, 0, Duration, Easing.SinOut);
        }
    }

    public class SlideOutTrigger : TriggerAction<VisualElement>
    {
        public uint Duration { get; set; } = 250;

        protected override async void Invoke(VisualElement sender)
        {
            // Moves up by the height measured when the trigger fires, then hides the element.
            await sender.TranslateTo(0, -sender.Height, Duration, Easing.SinIn);
            sender.IsVisible = false;
        }
    }
}
