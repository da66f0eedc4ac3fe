// Stand-in for ThinkGeo Map Suite Core, which no registry serves: only the members that
// MapController and the Map view call. It reads shapefiles for real and draws nothing.
using System;
using System.Collections.Generic;
using System.IO;
using ThinkGeo.MapSuite.MvcEdition;

namespace ThinkGeo.MapSuite.Core
{
    public enum GeographyUnit { DecimalDegree }
    public enum ApplyUntilZoomLevel { Level20 = 20 }
    public enum DrawingFontStyles { Regular, Bold, Italic, Underline }

    public class GeoColor
    {
        public GeoColor(int red, int green, int blue) { Html = string.Format("#{0:x2}{1:x2}{2:x2}", red, green, blue); }
        public string Html { get; private set; }
        public static class GeographicColors { public static readonly GeoColor ShallowOcean = new GeoColor(160, 200, 230); }
        public static class StandardColors { public static readonly GeoColor Black = new GeoColor(0, 0, 0); }
    }

    public class GeoSolidBrush
    {
        public GeoSolidBrush(GeoColor color) { Color = color; }
        public GeoColor Color { get; private set; }
    }

    public class AreaStyle { }
    public static class AreaStyles { public static readonly AreaStyle Country1 = new AreaStyle(); }

    public class TextStyle { }

    public static class TextStyles
    {
        /// <summary>
        /// Both methods ignore every argument and return an empty TextStyle, so nothing is
        /// labelled; in ThinkGeo they build a style that labels each feature with the value of the
        /// named column.
        /// </summary>
        public static TextStyle Capital3(string columnName) { return new TextStyle(); }
        public static TextStyle CreateSimpleTextStyle(string columnName, string fontName, float size, DrawingFontStyles style, GeoColor color, float xOffset, float yOffset)
        {
            return new TextStyle();
        }
    }

    public class ZoomLevel
    {
        public AreaStyle DefaultAreaStyle { get; set; }
        public TextStyle DefaultTextStyle { get; set; }
        public ApplyUntilZoomLevel ApplyUntilZoomLevel { get; set; }
    }

    public class ZoomLevelSet
    {
        public ZoomLevel ZoomLevel01 = new ZoomLevel(), ZoomLevel07 = new ZoomLevel();
    }

    public class RectangleShape
    {
        public RectangleShape(double minX, double minY, double maxX, double maxY) { MinX = minX; MinY = minY; MaxX = maxX; MaxY = maxY; }
        public double MinX { get; private set; }
        public double MinY { get; private set; }
        public double MaxX { get; private set; }
        public double MaxY { get; private set; }
        public override string ToString() { return string.Format("{0}, {1}, {2}, {3}", MinX, MinY, MaxX, MaxY); }
    }

    /// <summary>Items kept in the order added, each under its key.</summary>
    public class GeoCollection<T> : Dictionary<string, T>
    {
        public void Add(T item) { Add(item is Overlay overlay ? overlay.Name : Count.ToString(), item); }
    }

    public class ShapeFileFeatureLayer
    {
        FileStream shp;
        public ShapeFileFeatureLayer(string shapePathFileName) { ShapePathFileName = shapePathFileName; ZoomLevelSet = new ZoomLevelSet(); }
        public string ShapePathFileName { get; private set; }
        public ZoomLevelSet ZoomLevelSet { get; private set; }
        public int DrawingMarginPercentage { get; set; }

        public void Open() { shp = File.OpenRead(ShapePathFileName); }
        public void Close() { if (shp != null) shp.Dispose(); shp = null; }

        /// <summary>The extent in the .shp header: Xmin, Ymin, Xmax, Ymax at byte 36.</summary>
        public RectangleShape GetBoundingBox()
        {
            if (shp == null) throw new InvalidOperationException("The layer is not open.");
            shp.Position = 36;
            var reader = new BinaryReader(shp);
            return new RectangleShape(reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble());
        }

        /// <summary>Writes beside the .shp an .idx of each record's offset and content length, in 16-bit words, big-endian as in the .shp.</summary>
        public static void BuildIndexFile(string shapePathFileName)
        {
            byte[] shp = File.ReadAllBytes(shapePathFileName);
            using (var idx = File.Create(Path.ChangeExtension(shapePathFileName, ".idx")))
            {
                for (int offset = 100; offset + 8 <= shp.Length; offset += 8 + 2 * BigEndian(shp, offset + 4))
                {
                    idx.Write(new[] { (byte)(offset >> 25), (byte)(offset >> 17), (byte)(offset >> 9), (byte)(offset >> 1) }, 0, 4);
                    idx.Write(shp, offset + 4, 4);
                }
            }
        }

        static int BigEndian(byte[] bytes, int at) { return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3]; }
    }
}
