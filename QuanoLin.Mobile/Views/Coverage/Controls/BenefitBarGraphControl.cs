/*
 * Draws a horizontal bar split into a remaining segment on the left and a used segment on the
 * right, sized from a percentage. Two color properties and the used percentage are bindable, and
 * any change to them invalidates the surface, so OnPaintSurface runs again. The percentage handler
 * clamps the value to 0–100 and records that a value has arrived. Painting lays a light gray track
 * across the whole width and adds the two colored segments only after a percentage has been set.
 */
using Newtonsoft.Json.Linq;
using QuanoLin.Mobile.ViewModels.Coverage;
using QuanoLin.Mobile.Views.Coverage.Pension;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Views.Coverage.Controls
{
    public class BenefitBarGraphControl : SKCanvasView
    {
        #region Settable and Gettable properties

        /// <summary>The color used to show the benefits that have been used.</summary>
        public static BindableProperty UsedColorProperty =
            BindableProperty.Create( propertyName: "UsedColor",
                                     returnType: typeof( Color ),
                                     declaringType: typeof( BenefitBarGraphControl ),
                                     defaultValue: Color.Green,
                                     defaultValueCreator: null,
                                     propertyChanged: HandleUsedColorPropertyChanged );

        /// <summary>
        /// Only repaints; the new color is read back through UsedColor during the next
        /// OnPaintSurface.
        /// </summary>
        private static void HandleUsedColorPropertyChanged( BindableObject bindable, object oldValue, object newValue )
        {
            var control = ( BenefitBarGraphControl )bindable;
            var color = ( Color )newValue;
            control.InvalidateSurface();
        }

        public Color UsedColor
        {
            get
            {
                return ( Color )GetValue( UsedColorProperty );
            }
            set
            {
                SetValue( UsedColorProperty, value );
            }
        }

        /// <summary>The color used to show the benefits still remaining.</summary>
        public static BindableProperty RemainColorProperty =
            BindableProperty.Create( propertyName: "RemainColor",
                                     returnType: typeof( Color ),
                                     declaringType: typeof( BenefitBarGraphControl ),
                                     defaultValue: Color.Blue,
                                     defaultValueCreator: null,
                                     propertyChanged: HandleRemainColorPropertyChanged );

        private static void HandleRemainColorPropertyChanged( BindableObject bindable, object oldValue, object newValue )
        {
            var control = ( BenefitBarGraphControl )bindable;
            var color = ( Color )newValue;
            control.InvalidateSurface();
        }

        public Color RemainColor
        {
            get
            {
                return ( Color )GetValue( RemainColorProperty );
            }
            set
            {
                SetValue( RemainColorProperty, value );
            }
        }
           
        /// <summary>
        /// Derived, not stored, so it follows PercentageUsed: 30 used gives 70 remaining, while the
        /// unset default of -100 gives 200.
        /// </summary>
        public float PercentageRemain
        {
            get
            {
                return 100 - PercentageUsed;
            }
        }

        /// <summary>The percentage used of this benefit.</summary>
        public static BindableProperty PercentageUsedProperty =
            BindableProperty.Create( propertyName: "PercentageUsed",
                                     returnType: typeof( float ),
                                     declaringType: typeof( BenefitBarGraphControl ),
                                     defaultValue: -100f,
                                     defaultValueCreator: null,
                                     propertyChanged: HandlePercentageUsedPropertyChanged );

        /// <summary>
        /// Clamping writes the property again, which re-enters this handler with the clamped value;
        /// for 150 the inner call runs with 100, then the outer call finishes, so the surface is
        /// invalidated and the flag set twice.
        /// </summary>
        private static void HandlePercentageUsedPropertyChanged( BindableObject bindable, object oldValue, object newValue )
        {
            var control = ( BenefitBarGraphControl )bindable;
            var percentageUsed = ( float )newValue;

            if( percentageUsed > 100 )
                control.PercentageUsed = 100;
            else if( percentageUsed < 0 )
                control.PercentageUsed = 0;

            control.InvalidateSurface();
            control.hasPercentageBeenSet = true;
        }

        public float PercentageUsed
        {
            get
            {
                return ( float )GetValue( PercentageUsedProperty );
            }
            set
            {
                SetValue( PercentageUsedProperty, value );
            }
        }
        #endregion

        #region Override Methods

        /// <summary>
        /// Stays false until the PercentageUsed change handler first runs; the -100 default never
        /// passes through that handler, so until then only the gray track is painted.
        /// </summary>
        private bool hasPercentageBeenSet = false;

        protected override void OnPaintSurface( SKPaintSurfaceEventArgs e )
        {
            var canvas = e.Surface.Canvas;
            canvas.Clear( BackgroundColor.ToSKColor() );
            float strokeWidth = 30;
            // e.Info is in pixels and Height in device-independent units, so the ratio turns the
            // 30-unit stroke into pixels: a 40-unit tall view rendered 120 pixels high gives scale
            // 3, a 90-pixel stroke and a 45-pixel offset.
            double scale = e.Info.Height / Height;
            strokeWidth *= ( float )scale;
            float offset = strokeWidth / 2;

            using( SKPaint borderPaint = new SKPaint() )
            {
                borderPaint.IsAntialias = true;
                borderPaint.Style = SKPaintStyle.Stroke;
                borderPaint.StrokeWidth = strokeWidth;
                borderPaint.Color = Color.IndianRed.ToSKColor();
                borderPaint.IsStroke = true;

                // A stroke is centered on the rectangle's edge, so shrinking by the stroke width
                // and shifting by half of it keeps the band inside the canvas; with the numbers
                // above, the 30-pixel tall rect at y 45 is stroked from 0 to 120.
                SKRect borderRect = new SKRect
                {
                    Size = new SKSize( e.Info.Width - strokeWidth, e.Info.Height - strokeWidth ),
                    Location = new SKPoint( offset, offset ),
                };

                using( var path = new SKPath() )
                {
                    // An empty path draws nothing, so the track is skipped when nothing remains.
                    if( PercentageRemain > 0 )
                        path.AddRect( borderRect );

                    // Replaces the IndianRed set above before anything is drawn.
                    borderPaint.Color = Color.FromHex( "#FFEEEEEE" ).ToSKColor();
                    canvas.DrawPath( path, borderPaint );
                }

                if( hasPercentageBeenSet )
                {
                    // The remaining segment starts at the left edge: in a 400-pixel wide canvas
                    // with a 90-pixel stroke and 25 used, its width is 400*0.75-90 = 210 at x 45,
                    // so its stroke covers 0 to 300.
                    var remainingRect = new SKRect
                    {
                        Size = new SKSize( e.Info.Width * ( ( PercentageRemain ) / 100 ) - strokeWidth, e.Info.Height - strokeWidth ),
                        Location = new SKPoint( offset, offset ),
                    };

                    using( var path = new SKPath() )
                    {
                        if( PercentageRemain > 0 )
                            path.AddRect( remainingRect );

                        borderPaint.Color = RemainColor.ToSKColor();
                        canvas.DrawPath( path, borderPaint );
                    }

                    // The used segment starts where the remaining one ends: continuing the
                    // example, x is 300+45 = 345 and the width is 400*0.25-90 = 10, so its stroke
                    // covers 300 to 400.
                    var usedRect = new SKRect
                    {
                        Size = new SKSize( e.Info.Width * ( PercentageUsed / 100 ) - strokeWidth, e.Info.Height - strokeWidth ),
                        Location = new SKPoint( (e.Info.Width * ( PercentageRemain / 100 )) + offset, offset ),
                    };
                    using( var path = new SKPath() )
                    {
                        // At 0 used the path stays empty and the remaining segment fills the whole
                        // bar.
                        if( PercentageUsed > 0 )
                            path.AddRect( usedRect );

                        borderPaint.Color = UsedColor.ToSKColor();
                        canvas.DrawPath( path, borderPaint );
                    }
                }
            }
            // Runs after the control's own drawing, so anything PaintSurface subscribers draw
            // lands on top.
            base.OnPaintSurface( e );
        }
        #endregion
    }
}
