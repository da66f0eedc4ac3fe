// Stand-in for ThinkGeo Map Suite MVC Edition, which no registry serves: only the members that
// MapController and the Map view call. The map renders as a plain box of its size and background
// colour showing its current extent and its overlays' layer names; nothing is drawn.
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.UI.WebControls;
using ThinkGeo.MapSuite.Core;

namespace ThinkGeo.MapSuite.MvcEdition
{
    public enum MouseCoordinateType { Default }
    public enum CursorType { Default, Hand }

    public class MapTool { public bool Enabled { get; set; } }
    public class MouseCoordinateMapTool : MapTool { public MouseCoordinateType MouseCoordinateType { get; set; } }
    public class MapTools
    {
        public MapTool ScaleLine = new MapTool();
        public MouseCoordinateMapTool MouseCoordinate = new MouseCoordinateMapTool();
    }
    public class MapBackground { public GeoSolidBrush BackgroundBrush { get; set; } }

    public abstract class Overlay
    {
        protected Overlay(string name) { Name = name; }
        public string Name { get; private set; }
    }

    public class LayerOverlay : Overlay
    {
        public LayerOverlay(string name) : base(name) { Layers = new GeoCollection<object>(); }
        public bool IsBaseOverlay { get; set; }
        public GeoCollection<object> Layers { get; private set; }
    }

    public class Map : IHtmlString
    {
        /// <summary>For MVC's model binder; MapActionFilter then hands the action the Map kept in the session.</summary>
        public Map() : this(null, Unit.Empty, Unit.Empty) { }

        public Map(string id, Unit width, Unit height)
        {
            Id = id; Width = width; Height = height;
            MapTools = new MapTools(); MapBackground = new MapBackground(); CustomOverlays = new GeoCollection<Overlay>();
        }
        public string Id { get; private set; }
        public Unit Width { get; private set; }
        public Unit Height { get; private set; }
        public MapTools MapTools { get; private set; }
        public MapBackground MapBackground { get; private set; }
        public GeoCollection<Overlay> CustomOverlays { get; private set; }
        public GeographyUnit MapUnit { get; set; }
        public CursorType Cursor { get; set; }
        public RectangleShape CurrentExtent { get; set; }

        /// <summary>
        /// MapBackground.BackgroundBrush must be set before rendering, or reading its Color throws
        /// a NullReferenceException here.
        /// </summary>
        public string ToHtmlString()
        {
            var layers = CustomOverlays.Values.OfType<LayerOverlay>().SelectMany(o => o.Layers.Keys);
            return string.Format("<div id=\"{0}\" style=\"width:{1};height:{2};background:{3}\"><p>Extent: {4}</p><p>Layers: {5}</p></div>",
                Id, Width, Height, MapBackground.BackgroundBrush.Color.Html, HttpUtility.HtmlEncode(CurrentExtent), HttpUtility.HtmlEncode(string.Join(", ", layers)));
        }
    }

    /// <summary>Hands the action the Map kept in Session["map"] and the request's form values as args.</summary>
    public class MapActionFilterAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            var form = filterContext.HttpContext.Request.Form;
            var args = new GeoCollection<object>();
            foreach (string key in form) args.Add(key, form[key]);
            filterContext.ActionParameters["map"] = filterContext.HttpContext.Session["map"];
            filterContext.ActionParameters["args"] = args;
        }
    }
}
