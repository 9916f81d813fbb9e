// Stands in for SkiaSharp.Views.Forms, which the app imports but does not use.
namespace SkiaSharp.Views.Forms { class SkiaViewsFormsNamespace { } }
