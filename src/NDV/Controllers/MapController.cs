/*
 * Builds a map of administrative boundaries from three shapefiles in App_Data and hands it to both
 * the view and the session. Index creates the map and stacks the country outline, the adm1 layer
 * labelled by NAME_1 and the adm3 layer labelled by NAME_3 into one overlay. It then fits the
 * starting view to the adm3 layer. ClickEvent later finds that adm3 layer again through the
 * overlay and layer keys set in Index, and closes it.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.UI.WebControls;
using ThinkGeo.MapSuite.Core;
using ThinkGeo.MapSuite.MvcEdition;


namespace NDV.Controllers
{
    public class MapController : Controller
    {
        //
        // GET: /Map/

        Map Map1;
        public ActionResult Index()
        {
            //Map1
            Map1 = new Map("map", new Unit(100, UnitType.Percentage), new Unit(510));
            Map1.MapTools.ScaleLine.Enabled = true;
            Map1.MapUnit = GeographyUnit.DecimalDegree;
            Map1.MapTools.MouseCoordinate.MouseCoordinateType = MouseCoordinateType.Default;
            Map1.MapTools.MouseCoordinate.Enabled = true;
            Map1.Cursor = CursorType.Hand;

            Map1.MapBackground.BackgroundBrush = new GeoSolidBrush(GeoColor.GeographicColors.ShallowOcean);
            ShapeFileFeatureLayer featurelayer1 = new ShapeFileFeatureLayer(Server.MapPath("~/App_Data/PAK_adm0.shp"));

            featurelayer1.ZoomLevelSet.ZoomLevel01.DefaultAreaStyle = AreaStyles.Country1;
            featurelayer1.ZoomLevelSet.ZoomLevel01.ApplyUntilZoomLevel = ApplyUntilZoomLevel.Level20;


            // Creates a spatial index file beside the adm0 shapefile; this runs on every Index
            // request.
            ShapeFileFeatureLayer.BuildIndexFile(Server.MapPath("~/App_Data/PAK_adm0.shp"));

            ShapeFileFeatureLayer featurelayer2 = new ShapeFileFeatureLayer(Server.MapPath("~/App_Data/PAK_adm1.shp"));
            featurelayer2.ZoomLevelSet.ZoomLevel01.DefaultTextStyle = TextStyles.Capital3("NAME_1");
            featurelayer2.ZoomLevelSet.ZoomLevel01.ApplyUntilZoomLevel = ApplyUntilZoomLevel.Level20;

            ShapeFileFeatureLayer featurelayer3 = new ShapeFileFeatureLayer(Server.MapPath("~/App_Data/PAK_adm3.shp"));
            // Labels from this layer appear only from zoom level 7 through 20, drawn in 8-point
            // underlined black Arial.
            featurelayer3.ZoomLevelSet.ZoomLevel07.DefaultTextStyle = TextStyles.CreateSimpleTextStyle("NAME_3", "Arial", 8, DrawingFontStyles.Underline, GeoColor.StandardColors.Black, 3, 3);
            featurelayer3.ZoomLevelSet.ZoomLevel07.ApplyUntilZoomLevel = ApplyUntilZoomLevel.Level20;
            featurelayer3.DrawingMarginPercentage = 50;

            LayerOverlay layerOverlay = new LayerOverlay("StaticOverlay");
            layerOverlay.IsBaseOverlay = false;
            layerOverlay.Layers.Add("PakLayer", featurelayer1);
            layerOverlay.Layers.Add("DivisionLayer", featurelayer2);
            layerOverlay.Layers.Add("DistrictLayer", featurelayer3);


            // The layer is opened so its bounding box can be read on the next line, and it stays
            // open until ClickEvent closes it.
            featurelayer3.Open();

            Map1.CurrentExtent = featurelayer3.GetBoundingBox();

            Map1.CustomOverlays.Add(layerOverlay);
            ViewBag.data = Map1; Session["map"] = Map1;
            return View();
        }
        [MapActionFilter]
        public void ClickEvent(Map map, GeoCollection<object> args)
        {
            // The "StaticOverlay" and "DistrictLayer" keys must match the names given in Index, or
            // this lookup fails.
            LayerOverlay layerOverlay = (LayerOverlay)map.CustomOverlays["StaticOverlay"];
            ShapeFileFeatureLayer featurelayer = (ShapeFileFeatureLayer)layerOverlay.Layers["DistrictLayer"];
            featurelayer.Close();
        }
    }
}
