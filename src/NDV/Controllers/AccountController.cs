/*
 * Serves the user profile and error pages; each action returns its default view with no model or
 * data.
 */
using Newtonsoft.Json.Linq;
using System.Web;
using System.Web.Mvc;


namespace NDV.Controllers
{
    public class AccountController : Controller
    {
        //
        // GET: /Account/
        public ActionResult UserProfile()
        {
            return View();
        }
        //
        // GET: /Account/
        public ActionResult Error()
        {
            return View();
        }
    }
}
