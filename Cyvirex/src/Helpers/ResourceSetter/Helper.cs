using Xamarin.Forms;

namespace Cyvirex.Helpers.ResourceSetter
{
    public static class Helper
    {
        /// <summary>
        /// Adds or replaces each application resource, so DynamicResource users pick up the new value.
        /// </summary>
        public static void SetResources(params (string key, object value)[] items)
        {
            foreach (var (key, value) in items)
                Application.Current.Resources[key] = value;
        }

        public static Setter Add(BindableProperty property, object value) => new Setter { Property = property, Value = value };
    }
}
