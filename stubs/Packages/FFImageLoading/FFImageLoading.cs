// Stands in for FFImageLoading (shared part): the cached and SVG image views, their sources, and the
// image service the app preloads through. The Android renderer is in stubs/Android.
using System;
using System.Collections.Generic;
using System.Reflection;
using Xamarin.Forms;

namespace FFImageLoading
{
    public interface IImageService
    {
        Work.TaskParameter LoadEmbeddedResource(string resourceUri);
    }

    public class ImageService : IImageService
    {
        public static IImageService Instance { get; } = new ImageService();

        /// <summary>Describes the load; nothing is decoded until the image is shown.</summary>
        public Work.TaskParameter LoadEmbeddedResource(string resourceUri) => new Work.TaskParameter(resourceUri);
    }

    public static class TaskParameterExtensions
    {
        /// <summary>Loads the image now: the embedded resource "name?assembly=full name" is read from its assembly.</summary>
        public static void Preload(this Work.TaskParameter parameters)
        {
            var parts = parameters.Path.Split("?assembly=");
            using var stream = Assembly.Load(Uri.UnescapeDataString(parts[1])).GetManifestResourceStream(parts[0])
                ?? throw new System.IO.FileNotFoundException("No embedded resource " + parts[0]);
            stream.CopyTo(System.IO.Stream.Null);
        }
    }

    public static class AssemblyExtensions
    {
        public static string GetTypeAssemblyFullName(this Type type) => type?.GetTypeInfo().Assembly.FullName;
    }
}

namespace FFImageLoading.Work
{
    public class TaskParameter
    {
        public TaskParameter(string path) => Path = path;
        public string Path { get; }
    }
}

namespace FFImageLoading.Forms
{
    public class CachedImage : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(CachedImage));

        public ImageSource Source { get => (ImageSource)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
        public bool? BitmapOptimizations { get; set; }
        public bool DownsampleToViewSize { get; set; }
    }

    /// <summary>An image embedded in an assembly, named by a resource:// uri.</summary>
    public class EmbeddedResourceImageSource : ImageSource
    {
        public EmbeddedResourceImageSource(Uri uri) => Uri = uri;
        public Uri Uri { get; }
    }
}

namespace FFImageLoading.Svg.Forms
{
    public class SvgCachedImage : FFImageLoading.Forms.CachedImage
    {
        public Dictionary<string, string> ReplaceStringMap { get; set; }
    }

    public class SvgImageSource : ImageSource
    {
        public SvgImageSource(string resource, Assembly sourceAssembly) { Resource = resource; SourceAssembly = sourceAssembly; }
        public string Resource { get; }
        public Assembly SourceAssembly { get; }

        public static SvgImageSource FromResource(string resource, Assembly sourceAssembly = null)
            => new SvgImageSource(resource, sourceAssembly);
    }
}
