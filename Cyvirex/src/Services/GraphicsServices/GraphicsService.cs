using FFImageLoading;
using Cyvirex.Services.CrashServices;
using System;
using System.Linq;
using System.Reflection;

namespace Cyvirex.Services.GraphicsServices
{
    public class GraphicsService
    {
        private readonly CrashService _crashService;

        public GraphicsService(CrashService crashService)
        {
            _crashService = crashService;
        }

        // Preload images so that they display the first time. Only works for embedded svg files
        public void PreloadImages()
        {
            // Get all svg files in the main package
            var all = Assembly.Load("App").GetManifestResourceNames().Where(b => b.EndsWith(".svg"));

            foreach (string file in all)
            {
                try
                {
                    // The assembly query parameter names the assembly of the running Application
                    // type, which may differ from "App", the assembly the names were read from.
                    ImageService.Instance.LoadEmbeddedResource(file + "?assembly=" + Uri.EscapeUriString(Xamarin.Forms.Application.Current.GetType()?.GetTypeAssemblyFullName())).Preload();
                }
                catch (Exception ex)
                {
                    // Not awaited; the crash report runs in the background while the loop
                    // continues.
                    _crashService.RegisterCrash("GraphicsService.cs:PreloadImages", ex).ConfigureAwait(false);
                }
            }
        }
    }
}
