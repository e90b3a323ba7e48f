// Stand-in for Xamarin.Forms.Xaml (XamlCompilation, XamlFilePath, XamlResourceId attributes, XamlParseException, XmlLineInfo):
// written from the app's callers and the stand-in's XamlG step.
using System;
using System.Xml;

namespace Xamarin.Forms.Xaml
{
    [Flags]
    public enum XamlCompilationOptions
    {
        Skip = 1 << 0,
        Compile = 1 << 1
    }

    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class, Inherited = false)]
    public sealed class XamlCompilationAttribute : Attribute
    {
        public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions)
        {
            XamlCompilationOptions = xamlCompilationOptions;
        }

        public XamlCompilationOptions XamlCompilationOptions { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class XamlFilePathAttribute : Attribute
    {
        /// <summary>
        /// Without [CallerFilePath] the path stays empty unless it is passed; Xamarin.Forms fills
        /// in the caller's source file.
        /// </summary>
        public XamlFilePathAttribute(string filePath = "")
        {
            FilePath = filePath;
        }

        public string FilePath { get; }
    }

    // Written by the XamlG step for every .xaml: which manifest resource holds the XAML of a type (Type is null without x:Class).
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class XamlResourceIdAttribute : Attribute
    {
        public XamlResourceIdAttribute(string resourceId, string path, Type type)
        {
            ResourceId = resourceId;
            Path = path;
            Type = type;
        }

        public string ResourceId { get; set; }
        public string Path { get; set; }
        public Type Type { get; set; }
    }

    public class XamlParseException : Exception
    {
        public XamlParseException(string message, IXmlLineInfo xmlInfo = null, Exception innerException = null)
            : base(message, innerException)
        {
            XmlInfo = xmlInfo;
        }

        public IXmlLineInfo XmlInfo { get; }
    }

    public class XmlLineInfo : IXmlLineInfo
    {
        public XmlLineInfo()
        {
        }

        public XmlLineInfo(int linenumber, int lineposition)
        {
            LineNumber = linenumber;
            LinePosition = lineposition;
        }

        public int LineNumber { get; }
        public int LinePosition { get; }

        /// <summary>
        /// A line number of 0 counts as no line info here; Xamarin.Forms reports true for any
        /// instance made with the two-argument constructor.
        /// </summary>
        public bool HasLineInfo() => LineNumber > 0;
    }
}
