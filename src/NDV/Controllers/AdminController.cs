/*
 * Serves the admin dashboard page by returning its default view with no data.
 */
using System.Web;
using System.Web.Mvc;


namespace NDV.Controllers
{
    public class AdminController : Controller
    {
        //
        // GET: /Admin/
        public ActionResult AdminDashboard()
        {
            
            return View();
        }
    }
}
