/*
 * Loads the map page, checks the extent and the layer names it prints, then posts a click that
 * passes on any success status.
 */
using System.Threading.Tasks;
using Xunit;

namespace NDV.Tests
{
    public class MapTests
    {
        [Fact]
        public async Task MapIndexShowsTheDistrictLayersExtentAndAClickReachesClickEvent()
        {
            var site = new Site();
            string page = await site.Get("/Map/Index");
            // The order is MinX, MinY, MaxX, MaxY.
            Assert.Contains("Extent: 66.7, 24.7, 74.6, 34.2", page);
            Assert.Contains("Layers: PakLayer, DivisionLayer, DistrictLayer", page);
            await site.Post("/Map/ClickEvent", "x", "120", "y", "80");
        }
    }
}
