// Stand-in for Android.Graphics and Android.Graphics.Drawables: colours, bitmaps that remember the colour drawn on
// them (there are no pixels here), and drawables that keep their name or colour for the screen printout.
using System;

namespace Android.Graphics
{
    public struct Color : IEquatable<Color>
    {
        readonly int argb;

        public Color(int argb) { this.argb = argb; }
        public Color(int r, int g, int b) : this(r, g, b, 255) { }
        public Color(int r, int g, int b, int a) { argb = (a & 0xff) << 24 | (r & 0xff) << 16 | (g & 0xff) << 8 | (b & 0xff); }
        public Color(byte r, byte g, byte b, byte a) : this((int)r, g, b, a) { }

        public byte A => (byte)(argb >> 24);
        public byte R => (byte)(argb >> 16);
        public byte G => (byte)(argb >> 8);
        public byte B => (byte)argb;

        public int ToArgb() => argb;
        public static Color Argb(int alpha, int red, int green, int blue) => new Color(red, green, blue, alpha);
        public static implicit operator int(Color c) => c.argb;

        public static readonly Color Transparent = new Color(0);
        public static readonly Color Black = new Color(unchecked((int)0xff000000));
        public static readonly Color White = new Color(-1);

        public bool Equals(Color other) => argb == other.argb;
        public override bool Equals(object obj) => obj is Color c && Equals(c);
        public override int GetHashCode() => argb;
        public static bool operator ==(Color a, Color b) => a.argb == b.argb;
        public static bool operator !=(Color a, Color b) => a.argb != b.argb;
        public override string ToString() => $"#{(uint)argb:X8}";
    }

    public class Point : Java.Lang.Object
    {
        public Point() { }
        public Point(int x, int y) { X = x; Y = y; }
        public int X { get; set; }
        public int Y { get; set; }
        public override string ToString() => $"Point({X}, {Y})";
    }

    [Flags]
    public enum PaintFlags
    {
        AntiAlias = 1,
        FilterBitmap = 2,
        Dither = 4,
        UnderlineText = 8,
        StrikeThruText = 16,
        FakeBoldText = 32
    }

    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3
    }

    public class Paint : Java.Lang.Object
    {
        public Paint() { }
        public Color Color { get; set; } = Color.Black;

        public class FontMetricsInt : Java.Lang.Object
        {
            public int Top { get; set; }
            public int Ascent { get; set; }
            public int Descent { get; set; }
            public int Bottom { get; set; }
            public int Leading { get; set; }
        }
    }

    public class Bitmap : Java.Lang.Object
    {
        Bitmap(int width, int height) { Width = width; Height = height; }

        public int Width { get; }
        public int Height { get; }

        // The last colour drawn on the bitmap (null: blank).
        public Color? DrawnColor { get; internal set; }

        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            if (width <= 0 || height <= 0) throw new Java.Lang.IllegalArgumentException("width and height must be > 0");
            return new Bitmap(width, height);
        }

        public sealed class Config : Java.Lang.Object
        {
            Config(string name) { Name = name; }
            public string Name { get; }
            public static Config Argb8888 { get; } = new Config("ARGB_8888");
        }
    }

    public class Canvas : Java.Lang.Object
    {
        readonly Bitmap bitmap;
        public Canvas(Bitmap bitmap) { this.bitmap = bitmap; }

        public virtual void DrawCircle(float cx, float cy, float radius, Paint paint) => bitmap.DrawnColor = paint.Color;
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        // What the screen printout shows of the drawable: its colour, or null.
        internal virtual Color? ShownColor => null;
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) { Color = color; }
        public Color Color { get; set; }
        internal override Color? ShownColor => Color;
    }

    // A shape (e.g. the XML <shape> drawables the layouts name): only its fill colour is kept.
    public class GradientDrawable : Drawable
    {
        Color? color;
        public GradientDrawable() { }
        public void SetColor(int argb) => color = new Color(argb);
        internal override Color? ShownColor => color;
    }

    // A drawable named by the app ("@drawable/name" or a framework attribute), whose image is not here.
    // It shows like a shape: blank until the app sets a colour on it.
    internal sealed class NamedDrawable : GradientDrawable
    {
        public NamedDrawable(string name) { Name = name; }
        public string Name { get; }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }
        public Bitmap Bitmap { get; }
        internal override Color? ShownColor => Bitmap?.DrawnColor;
    }
}
