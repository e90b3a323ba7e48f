// Stand-in for FFImageLoading.Forms, FFImageLoading.Svg.Forms, FFImageLoading.Transformations and FFImageLoading.Work
// (CachedImage, SvgCachedImage, EmbeddedResourceImageSource, transformations): written from the app's callers;
// the views hold their values as bindable properties; nothing is loaded, decoded or drawn.
using System;
using System.Collections.Generic;
using FFImageLoading.Work;
using Xamarin.Forms;

namespace FFImageLoading.Work
{
    public interface ITransformation
    {
    }
}

namespace FFImageLoading.Forms
{
    public class CachedImage : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(CachedImage));

        public static readonly BindableProperty AspectProperty = BindableProperty.Create(nameof(Aspect), typeof(Aspect), typeof(CachedImage), Aspect.AspectFit);

        public static readonly BindableProperty TransformationsProperty = BindableProperty.Create(nameof(Transformations), typeof(List<ITransformation>), typeof(CachedImage),
            defaultValueCreator: b => new List<ITransformation>());

        [TypeConverter(typeof(ImageSourceConverter))]
        public ImageSource Source
        {
            get => (ImageSource)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public Aspect Aspect
        {
            get => (Aspect)GetValue(AspectProperty);
            set => SetValue(AspectProperty, value);
        }

        public List<ITransformation> Transformations
        {
            get => (List<ITransformation>)GetValue(TransformationsProperty);
            set => SetValue(TransformationsProperty, value);
        }
    }

    // An image shipped as an embedded resource, named by a resource://Assembly.Folder.file URI.
    public class EmbeddedResourceImageSource : ImageSource
    {
        public EmbeddedResourceImageSource(Uri uri)
        {
            Uri = uri;
        }

        public Uri Uri { get; }

        // Uri lower-cases the host part, resource names keep their case in OriginalString.
        public override string ToString() => Uri?.OriginalString;
    }

    // XAML image sources: resource:// URIs name embedded resources, http(s) URIs web images, anything else a file.
    public class ImageSourceConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            if (value != null && Uri.TryCreate(value, UriKind.Absolute, out var uri) && uri.Scheme == "resource")
            {
                return new EmbeddedResourceImageSource(uri);
            }
            return (ImageSource)value;
        }
    }
}

namespace FFImageLoading.Svg.Forms
{
    public class SvgCachedImage : FFImageLoading.Forms.CachedImage
    {
        public static readonly BindableProperty ReplaceStringMapProperty = BindableProperty.Create(nameof(ReplaceStringMap), typeof(Dictionary<string, string>), typeof(SvgCachedImage),
            defaultValueCreator: b => new Dictionary<string, string>());

        // Text replacements applied to the SVG before it is drawn (e.g. a fill colour).
        public Dictionary<string, string> ReplaceStringMap
        {
            get => (Dictionary<string, string>)GetValue(ReplaceStringMapProperty);
            set => SetValue(ReplaceStringMapProperty, value);
        }
    }
}

namespace FFImageLoading.Transformations
{
    public class CircleTransformation : ITransformation
    {
    }

    public enum CornerTransformType
    {
        AllRounded
    }

    public class CornersTransformation : ITransformation
    {
        public CornersTransformation(double cornersSize, CornerTransformType cornersTransformType)
        {
            CornersSize = cornersSize;
            CornersTransformType = cornersTransformType;
        }

        public double CornersSize { get; }

        public CornerTransformType CornersTransformType { get; }
    }
}
