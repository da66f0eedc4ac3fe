/*
 * Handles the site's main flow: sign-in, registration, posting problems and messages, and JSON
 * lookups for cascading location dropdowns and yearly attribute data. Signed-in state lives in
 * Session. UserLogin and GetRegistered store the user's name in "UN" and id in "UID". Index and
 * saveProblemPost require "UID" to hold an int, and HomePage clears both keys so those actions
 * redirect back to it. Each action opens its own NDVEntities1 context and reads or saves through
 * it. The dropdown endpoints form a chain from province to district to tehsil to town to union
 * council, and each returns the names and ids that feed the next call.
 */
using NDV.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;

namespace NDV.Controllers
{
    public class HomeController : Controller
    {
        /// <summary>
        /// Copy of the signed-in user's id, set by Index and UserLogin for use during that call.
        /// </summary>
        public int uid;
        public ActionResult Index()
        {
            // A missing session value, or the empty string left by HomePage, fails the int test
            // and sends the visitor to HomePage instead of reading an invalid id.
            if (!(Session["UID"] is int)) return RedirectToAction("HomePage");
            uid = (int) Session["UID"];
            NDVEntities1 Ndb = new NDVEntities1();
            // queryp holds only this user's posts, while queryp1 holds every post from every user;
            // both are loaded fully into memory for the view.
            List<Problem_Post> queryp = Ndb.Problem_Post.Where(x1 => x1.User_ID == uid).ToList();

            List<Problem_Post> queryp1 = Ndb.Problem_Post.ToList();
            
            
            ViewBag.data = queryp;
            ViewBag.Alldata = queryp1;
            ViewBag.uname = Session["UN"];
            ViewBag.ud = Session["UID"];
            return View();
        }

        public ActionResult HomePage()
        {

            Session["UN"] = "";
            // Setting UID to a string rather than removing it still makes Index and
            // saveProblemPost fail their int check, which in effect signs the visitor out.
            Session["UID"] = "";
            return View();
        }
        public ActionResult ErrorPage()
        {
            // Only the name is cleared here; UID is left as it was, so an int id that is still set
            // passes Index's check.
            Session["UN"] = "";
            return View();
        }

        [HttpPost]
        public ActionResult saveProblemPost()
        {
            if (!(Session["UID"] is int)) return RedirectToAction("HomePage");
            NDVEntities1 Ndb = new NDVEntities1();
            Problem_Post p = new Problem_Post();
            // Find looks up by primary key using the boxed int from the session; if no user has
            // that key, Find returns null and the next line throws.
            User_Info u = Ndb.User_Info.Find(Session["UID"]);
            p.User_ID = u.User_ID;
            // msg1 is the posted form field holding the problem text.
            p.Problem = Request["msg1"];
            
            Ndb.Problem_Post.Add(p);
            Ndb.SaveChanges();
            return RedirectToAction("Index");
        }

        [HttpPost]
        public ActionResult SaveMessages()
        {
            // Stores a contact message from the un, em, ph and msg form fields and needs no
            // sign-in; it still redirects to Index, which sends visitors without a session id on
            // to HomePage.
            NDVEntities1 Ndb = new NDVEntities1();
            UserMessage u = new UserMessage();
            u.Username = Request["un"];
            u.Email = Request["em"];
            u.PhoneNo = Request["ph"];
            u.Message = Request["msg"];
            Ndb.UserMessages.Add(u);
            Ndb.SaveChanges();
            return RedirectToAction("Index");
        }


        //----------------------------------------------USER SIGIN CODE BEGINS------------------------------------------//     
        [HttpPost]
        public ActionResult UserLogin()
        {
            bool valid = false;
            NDVEntities1 Ndb = new NDVEntities1();
            string mail = Request["lem"]; string word = Request["lps"];
            // Rows are first filtered by email in the database, then ToList moves them into
            // memory, because the password check runs in .NET and cannot be turned into SQL.
            // VerifyHashedPassword compares the typed password against the salted hash that
            // HashPassword stored at registration.
            var q = Ndb.User_Info.Where(z => z.Email.Equals(mail)).ToList().Where(z => Crypto.VerifyHashedPassword(z.Password, word));

            foreach (var v in q)
            {
                if (v.Email.Equals(mail))
                {
                    Session["UN"] = v.User_Name;
                    Session["UID"] = v.User_ID;
                    uid = v.User_ID;
                    valid = true;
                }
                else
                {
                    Session["UN"] = "";
                    Session["UID"] = 0;
                    valid = false;
                }
            }
            // With a known email and the right password, q yields that user and valid becomes
            // true; with a wrong password or an unknown email, q is empty, the loop never runs,
            // valid stays false and the visitor goes to ErrorPage.
            if (valid)
            { return RedirectToAction("Index"); }
            else { return RedirectToAction("ErrorPage"); }
        }
        //----------------------------------------------USER SIGIN CODE END------------------------------------------//     

                //----------------------------------------------USER REGISTER CODE BEGINS------------------------------------------//     
        [HttpPost]
        public ActionResult GetRegistered()
        {
            NDVEntities1 Ndb = new NDVEntities1();
            User_Info u = new User_Info();
            // First and last names are joined with one space, so fname "A" and lname "B" give "A
            // B".
            u.User_Name = Request["fname"] + " " + Request["lname"];
            u.Email = Request["email"];
            u.Phone_No = Request["phone"];
            // Only the hash is stored; HashPassword salts each call, so the same password hashes
            // differently every time and must be checked with VerifyHashedPassword.
            u.Password = Crypto.HashPassword(Request["pswd"]);
            u.CNIC_No = Request["cnic"];
            u.Job = Request["job"];
            u.Location = Request["loc"];
            Ndb.User_Info.Add(u);
            Ndb.SaveChanges();

            //Put data in session
            Session["UN"] = u.User_Name;
            // Read after SaveChanges, by which point Entity Framework has written any
            // database-generated key back to u.
            Session["UID"] = u.User_ID;
       
            return RedirectToAction("Index");
        }



        /// <summary>
        /// Returns JSON true when some user already has email n and false otherwise; AllowGet is
        /// needed because MVC refuses JSON responses to GET requests by default.
        /// </summary>
        public JsonResult UserExist(string n)
        {
            Console.WriteLine(n);
            NDVEntities1 Ndb = new NDVEntities1();
            bool result = true;
            User_Info v = Ndb.User_Info.Where(y => y.Email.Equals(n)).FirstOrDefault();
            //if the inputted email is found in the database, return true
            if (v != null && v.Email.Equals(n))
            {
                result = true;
            }
            else //else return false
            {
                result = false;
            }
            return Json(result, JsonRequestBehavior.AllowGet);
        }
        //----------------------------------------------USER REGISTER CODE END------------------------------------------//     



        //Drop down and cascade functions
        [HttpPost]
        public JsonResult provinceToDistrict( District pid )
        {           
            NDVEntities1 Ndb = new NDVEntities1();
            // pid is a District bound from the posted data, and only its Province_ID is used.
            // Names and ids come from two queries with the same filter and are returned as n1 and
            // n2; the three cascade actions below follow this shape for the next level down.
            string[] dlist = Ndb.Districts.Where(x => x.Province_ID == pid.Province_ID).Select(x=>x.District_Name).ToArray();
            int[] dids = Ndb.Districts.Where(x => x.Province_ID == pid.Province_ID).Select(x => x.District_ID).ToArray();

            dynamic w = new {n1=dlist,n2=dids};

                return Json(w, JsonRequestBehavior.AllowGet);          
        }
        [HttpPost]
        public JsonResult districtToTehsil(Tehsil did)
        { 
            NDVEntities1 Ndb = new NDVEntities1();
            // Only District_ID of the bound Tehsil is read; an id with no matching rows gives two
            // empty arrays.
            string[] tlist = Ndb.Tehsils.Where(x => x.District_ID == did.District_ID).Select(x => x.Tehsil_Name).ToArray();
            int[] tids = Ndb.Tehsils.Where(x => x.District_ID == did.District_ID).Select(x => x.Tehsil_ID).ToArray();

            dynamic w = new { n1 = tlist, n2 = tids };
            return Json(w, JsonRequestBehavior.AllowGet);
        }
        [HttpPost]
        public JsonResult tehsilToTown(Town tid)
        { 
            NDVEntities1 Ndb = new NDVEntities1();
            string[] tlist = Ndb.Towns.Where(x => x.Tehsil_ID == tid.Tehsil_ID).Select(x => x.Town_Name).ToArray();
            int[] tids = Ndb.Towns.Where(x => x.Tehsil_ID == tid.Tehsil_ID).Select(x => x.Town_ID).ToArray();
            dynamic w = new { n1 = tlist, n2 = tids };
            return Json(w, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public JsonResult townToUC(Union_Council uid)
        { 
            NDVEntities1 Ndb = new NDVEntities1();
            // Here uid is the bound Union_Council parameter, which hides the controller's uid
            // field inside this method.
            string[] tlist = Ndb.Union_Council.Where(x => x.Town_ID == uid.Town_ID).Select(x => x.UC_Name).ToArray();
            int[] tids = Ndb.Union_Council.Where(x => x.Town_ID == uid.Town_ID).Select(x => x.UC_ID).ToArray();
            dynamic w = new { n1 = tlist, n2 = tids };
            return Json(w, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public JsonResult changeAttribute(NDV.Models.Attribute aid)
        {
            NDVEntities1 Ndb = new NDVEntities1();
            // Fetches one scenario per fixed year for this attribute; First throws
            // InvalidOperationException if any of the three years has no row.
            Scenerio sc1 = Ndb.Scenerios.Where(y => y.Attribute_ID == aid.Attribute_ID && y.Year == 2007).First();
            Scenerio sc2 = Ndb.Scenerios.Where(y => y.Attribute_ID == aid.Attribute_ID && y.Year == 2008).First();
            Scenerio sc3 = Ndb.Scenerios.Where(y => y.Attribute_ID == aid.Attribute_ID && y.Year == 2009).First();

            string[] mnames = Ndb.Multi_Value.Where(x => x.Scenerio_ID == sc1.Scenerio_ID).Select(x => x.M_Attr_Name).ToArray();
            int?[] mvals = Ndb.Multi_Value.Where(x => x.Scenerio_ID == sc1.Scenerio_ID).Select(x => x.M_Attr_Value).ToArray();

            string[] mnames2 = Ndb.Multi_Value.Where(x => x.Scenerio_ID == sc2.Scenerio_ID).Select(x => x.M_Attr_Name).ToArray();
            int?[] mvals2 = Ndb.Multi_Value.Where(x => x.Scenerio_ID == sc2.Scenerio_ID).Select(x => x.M_Attr_Value).ToArray();

            string[] mnames3 = Ndb.Multi_Value.Where(x => x.Scenerio_ID == sc3.Scenerio_ID).Select(x => x.M_Attr_Name).ToArray();
            int?[] mvals3 = Ndb.Multi_Value.Where(x => x.Scenerio_ID == sc3.Scenerio_ID).Select(x => x.M_Attr_Value).ToArray();

            // The array is positional. Index 0 holds the year labels, followed by a names array
            // and a values array for each year in order. For example, if 2008 has names ["A","B"]
            // with values [3,null], then obj[3] is ["A","B"] and obj[4] is [3,null]; the values
            // are int?, so nulls pass through to the JSON.
            object[] obj = new object[]
            {
                new string[]{"2007","2008","2009"},
                mnames,
                mvals,
                mnames2,
                mvals2,
                mnames3,
                mvals3
            };
            return Json(obj, JsonRequestBehavior.AllowGet);
        }
    }
}
