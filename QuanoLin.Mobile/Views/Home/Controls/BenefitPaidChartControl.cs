/*
 * Draws a half-ring chart in which each benefit paid item takes a slice of a 180-degree arc in
 * proportion to its paid amount. Setting the item list recomputes the shared Total and repaints,
 * while setting the selected item only repaints. Each paint lays a light grey half-ring first,
 * then the item slices over it from left to right, lightening the unselected items when one is
 * selected.
 */
using System.Collections.Generic;
using System.Linq;
using QuanoLin.Data.Models;
using QuanoLin.Mobile.Controls;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Views.Home.Controls
{
    public class BenefitPaidChartControl : SKCanvasView
    {
        public static BindableProperty BenefitPaidItemsProperty = BindableProperty.Create("BenefitPaidItems", typeof(List<BenefitPaidItem>),
                                                                 typeof(BenefitPaidChartControl),
                                                                 propertyChanged: HandleBenefitPaidItemsPropertyChanged);

        public static BindableProperty SelectedItemProperty = BindableProperty.Create("SelectedItem", typeof(BenefitPaidItem),
                                                                 typeof(BenefitPaidChartControl),
                                                                 propertyChanged: HandleSelectedItemPropertyChanged);

        private static void HandleBenefitPaidItemsPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (BenefitPaidChartControl)bindable;
            var items = (List<BenefitPaidItem>)newValue;
            // Total is only computed here, when a new list value is assigned, and a null list
            // gives 0; OnPaintSurface divides each item's amount by it.
            control.Total = items == null ? 0 : items.Sum(t => t.TotalPaidAmount);
            control.InvalidateSurface();
        }

        private static void HandleSelectedItemPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (BenefitPaidChartControl)bindable;
            BenefitPaidItem selectedItem = (BenefitPaidItem)newValue;

            // Selection only changes the colours chosen at paint time, so a repaint is enough.
            control.InvalidateSurface();
        }

        public BenefitPaidChartControl()
        {
            HorizontalOptions = LayoutOptions.FillAndExpand;
            VerticalOptions = LayoutOptions.FillAndExpand;
        }

        public BenefitPaidItem SelectedItem
        {
            set { SetValue(SelectedItemProperty, value); }
            get { return (BenefitPaidItem)GetValue(SelectedItemProperty); }
        }

        public List<BenefitPaidItem> BenefitPaidItems
        {
            set { SetValue(BenefitPaidItemsProperty, value); }
            get { return (List<BenefitPaidItem>)GetValue(BenefitPaidItemsProperty); }
        }

        double Total { set; get; }

        protected override void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            var canvas = e.Surface.Canvas;
            canvas.Clear(BackgroundColor.ToSKColor());
            // Ratio of canvas pixels to device-independent units, so the 20-unit stroke keeps its
            // look on any screen density; e.g. 300 px over 150 units gives scale 2 and a 40 px
            // stroke.
            var scale = e.Info.Height / Height;
            var strokeWidth = 20f * (float)scale;
            var horizontalStrokeInset = strokeWidth / 2f;
            using (var paint = new SKPaint
            {
                IsAntialias = true,
                Style = SKPaintStyle.Stroke,
                StrokeWidth = strokeWidth,
                Color = Xamarin.Forms.Color.IndianRed.ToSKColor(),
                IsStroke = true
            })
            {

                // The oval is twice the canvas height so only its upper half lies on the canvas;
                // it is inset by half the stroke and shrunk by a full stroke so the stroke edge is
                // not clipped.
                var rect = new SKRect
                {
                    Size = new SKSize(e.Info.Width - strokeWidth, (e.Info.Height * 2) - strokeWidth),
                    Location = new SKPoint(horizontalStrokeInset, horizontalStrokeInset),
                };

                // Skia angles grow clockwise from the positive x axis, so starting at -180 and
                // sweeping 180 traces the top half from the left end to the right end.
                var startAngle = -180f;
                var arcAngle =  0f;
               
                arcAngle = -startAngle;

                paint.Color = Xamarin.Forms.Color.FromHex("#FFEEEEEE").ToSKColor();
                using (var path = new SKPath())
                {
                    path.AddArc(rect, startAngle, arcAngle);
                    canvas.DrawPath(path, paint);
                }

                foreach(var item in BenefitPaidItems ?? new List<BenefitPaidItem>())
                {
                    // Slice share of the half-ring: amounts 30 and 70 with Total 100 give sweeps
                    // of 54 and 126 degrees, the first from -180 to -126, the second from -126 to
                    // 0.
                    arcAngle = (float)(item.TotalPaidAmount / Total) * 180f;
                    if(SelectedItem == null)
                    {
                        paint.Color = item.GetColorForItem().ToSKColor();
                    }
                    else if(item == SelectedItem)
                    {
                        paint.Color = item.GetColorForItem().ToSKColor();
                    }
                    else
                    {
                        // With a selection active, every other slice is lightened so the selected
                        // one stands out.
                        paint.Color = item.GetColorForItem().AddLuminosity(0.35).ToSKColor();
                    }
                   
                    using (var path = new SKPath())
                    {
                        path.AddArc(rect, startAngle, arcAngle);
                        canvas.DrawPath(path, paint);
                    }
                    // The next slice starts where this one ended, so slices follow one another in
                    // list order.
                    startAngle = startAngle + arcAngle;
                }
            }
            base.OnPaintSurface(e);
        }
    }
}
