// Stands in for Android.Graphics and Android.Graphics.Drawables of the Xamarin.Android bindings.
using System.Globalization;

namespace Android.Graphics
{
    public struct Color
    {
        readonly int _argb;
        public Color(int argb) => _argb = argb;
        internal Color(byte r, byte g, byte b, byte a) => _argb = (a << 24) | (r << 16) | (g << 8) | b;

        public static Color Transparent => new Color(0);
        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color LightGray => new Color(unchecked((int)0xFFD3D3D3));

        /// <summary>#RRGGBB or #AARRGGBB.</summary>
        public static Color ParseColor(string colorString)
        {
            // Only hex, with or without '#', is read; Android also accepts colour names such as
            // "red" and throws IllegalArgumentException on bad input, where this throws
            // FormatException.
            var value = uint.Parse(colorString.TrimStart('#'), NumberStyles.HexNumber);
            if (colorString.Length == 7) value |= 0xFF000000;
            return new Color(unchecked((int)value));
        }

        public static implicit operator int(Color color) => color._argb;

        public override string ToString() => "#" + _argb.ToString("X8");
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) => Color = color;
        internal Color Color { get; }
        public override string ToString() => "colour " + Color;
    }

    public enum ShapeType
    {
        Rectangle = 0,
    }

    public class GradientDrawable : Drawable
    {
        ShapeType _shape;
        Color _color;
        int _strokeWidth;
        Color _strokeColor;
        float[] _radii = new float[8];

        public void SetShape(ShapeType shape) => _shape = shape;
        public void SetColor(Color argb) => _color = argb;
        public void SetStroke(int width, Color color) => (_strokeWidth, _strokeColor) = (width, color);
        public void SetCornerRadius(float radius) => _radii = new[] { radius, radius, radius, radius, radius, radius, radius, radius };
        public void SetCornerRadii(float[] radii) => _radii = radii;

        public override string ToString() =>
            $"{_shape} fill {_color} stroke {_strokeWidth}px {_strokeColor} radii [{string.Join(" ", _radii)}]";
    }
}
