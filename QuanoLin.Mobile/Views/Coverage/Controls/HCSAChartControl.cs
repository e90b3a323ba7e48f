/*
 * Draws a semicircular gauge on a SkiaSharp canvas: a light gray half-ring across the top,
 * overlaid by a used arc and a remaining arc split by PercentageUsed. Each bindable property's
 * change callback calls InvalidateSurface, so OnPaintSurface runs again and reads the current
 * values. PercentageUsed is clamped to 0..100 in its callback, and the flag set there keeps the
 * colored arcs hidden until a value has passed through it.
 */
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using SkiaSharp;
using SkiaSharp.Views.Forms;

namespace QuanoLin.Mobile.Views.Coverage.Controls
{
    public class HCSAChartControl : SKCanvasView
    {
        public static BindableProperty UsedColorProperty = BindableProperty.Create(
            propertyName: "UsedColor",
            returnType: typeof(Color),
            declaringType: typeof(HCSAChartControl),
            defaultValue: Color.Green,
            propertyChanged: HandleUsedColorPropertyChanged);

        private static void HandleUsedColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            HCSAChartControl control = (HCSAChartControl) bindable;

            Color color = (Color) newValue;

            control.InvalidateSurface();
        }

        public Color UsedColor
        {
            get => (Color) GetValue(UsedColorProperty);
            set => SetValue(UsedColorProperty, value);
        }

        public static BindableProperty RemainColorProperty = BindableProperty.Create(
            propertyName: "RemainColor",
            returnType: typeof(Color),
            declaringType: typeof(HCSAChartControl),
            defaultValue: Color.Blue,
            propertyChanged: HandleRemainColorPropertyChanged);

        private static void HandleRemainColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            HCSAChartControl control = (HCSAChartControl) bindable;

            Color color = (Color) newValue;

            control.InvalidateSurface();
        }

        public Color RemainColor
        {
            get => (Color) GetValue(RemainColorProperty);
            set => SetValue(RemainColorProperty, value);
        }

        /// <summary>
        /// Computed on each read and not bindable, so bindings to it get no change notice; 30 used
        /// gives 70 remaining.
        /// </summary>
        public float PercentageRemain
        {
            get => 100 - PercentageUsed;
        }

        public static BindableProperty PercentageUsedProperty = BindableProperty.Create(
            propertyName: "PercentageUsed",
            returnType: typeof(float),
            declaringType: typeof(HCSAChartControl),
            defaultValue: -100.0f,
            propertyChanged: HandlePercentageUsedPropertyChanged);

        /// <summary>
        /// Stays false while PercentageUsed holds its default, so only the gray background arc is
        /// drawn until a value reaches the callback.
        /// </summary>
        private bool hasPercentageBeenSet = false;

        private static void HandlePercentageUsedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            HCSAChartControl control = (HCSAChartControl)bindable;

            float percentageUsed = (float)newValue;

            // An out-of-range value is replaced by the nearest bound, and that assignment fires
            // this callback again with the clamped value, which repaints and sets the flag;
            // returning here avoids doing it twice. For example, 130 becomes 100 and -5 becomes 0.
            if (percentageUsed > 100)
            {
                control.PercentageUsed = 100;
                return;
            }
            else if (percentageUsed < 0)
            {
                control.PercentageUsed = 0;
                return;
            }

            control.InvalidateSurface();
            control.hasPercentageBeenSet = true;            
        }

        public float PercentageUsed
        {
            get => (float)GetValue(PercentageUsedProperty);
            set => SetValue(PercentageUsedProperty, value);
        }

        protected override void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            var canvas = e.Surface.Canvas;

            // Clear
            canvas.Clear(this.BackgroundColor.ToSKColor());

            // Fix Aspect Ratio
            double scale = e.Info.Height / this.Height;
            // Height is in device-independent units and e.Info in pixels, so the ratio is the
            // pixel density; a 100-unit view drawn on 300 pixels gets a 60-pixel stroke.
            var strokeWidth = 20 * (float)scale;
            float roundLineOffset = strokeWidth / 2;

            using (var paint = new SKPaint
            {
                IsAntialias = true,
                Style = SKPaintStyle.Stroke,
                StrokeWidth = strokeWidth,
                Color = Color.IndianRed.ToSKColor(),
                IsStroke = true
            })
            {
                // The oval is twice the canvas height, so its centre sits on the bottom edge and
                // only its upper half is visible; the half-stroke inset keeps the thick line
                // inside the left, right and top edges. A 600x300 canvas with a 60-pixel stroke
                // gives a 540x540 oval at (30,30), centred at (300,300).
                SKRect rect = new SKRect()
                {
                    Size = new SKSize(e.Info.Width - strokeWidth, (e.Info.Height * 2) - strokeWidth),
                    Location = new SKPoint(roundLineOffset, roundLineOffset)
                };

                // Skia measures angles clockwise from the positive x axis, so -180 plus a sweep of
                // 180 runs from the left end over the top to the right end.
                float startAngle = -180;
                float sweepAngle = 0;
               
                sweepAngle = -startAngle;
                paint.Color = Xamarin.Forms.Color.FromHex("#FFEEEEEE").ToSKColor();

                using (var path = new SKPath())
                {
                    path.AddArc(rect, startAngle, sweepAngle);
                    canvas.DrawPath(path, paint);
                }

                // The used arc starts at the left end and the remaining arc continues from where
                // it stops; at 25 percent the first sweeps 45 degrees to -135 and the second
                // sweeps 135 degrees to 0.
                if (hasPercentageBeenSet)
                {
                    sweepAngle = PercentageUsed / 100 * 180;
                    paint.Color = UsedColor.ToSKColor();
                    using (var path = new SKPath())
                    {
                        path.AddArc(rect, startAngle, sweepAngle);
                        canvas.DrawPath(path, paint);
                    }

                    startAngle += sweepAngle;

                    sweepAngle = PercentageRemain / 100 * 180;
                    paint.Color = RemainColor.ToSKColor();
                    using (var path = new SKPath())
                    {
                        path.AddArc(rect, startAngle, sweepAngle);
                        canvas.DrawPath(path, paint);
                    }


                }
            }

            base.OnPaintSurface(e);
        }
    }
}
