/*
 * Serves the site's account, movie and rating pages over one Database1Entities context held by the
 * controller and disposed with it. Sign-in puts the matched user's Id in Session["User"]. isAdmin
 * reloads that user and checks its type. The user listing, user deletion and movie add or delete
 * actions redirect to SignIn when that check fails. Most remaining actions only render a view.
 */
using SharedLayoutExample.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Data.Entity;

namespace SharedLayoutExample.Controllers
{
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Every action on this instance uses this one context; Dispose below releases it.
        /// </summary>
        Database1Entities ctx = new Database1Entities();
        /// <summary>
        /// Only a signed-in user whose stored type is exactly "admin" passes; if the session key
        /// matches no user row, ?. yields null and the check is false.
        /// </summary>
        bool isAdmin()
        {
            return ctx.Users.Find(Session["User"])?.type == "admin";
        }
        protected override void Dispose(bool disposing)
        {
            ctx.Dispose();
            base.Dispose(disposing);
        }
        public ActionResult SignIn()
        {
            return View();
        }
        public ActionResult SignUp()
        {
            return View();
        }
        /// <summary>
        /// Answers JSON true when some user already has this email and false otherwise; AllowGet
        /// lets the JSON be returned to GET requests.
        /// </summary>
        public ActionResult CheckUserEmail(string Email)
        {
            User user = ctx.Users.FirstOrDefault(m => m.Email == Email);
            if (user == null)
            {
                return Json(false, JsonRequestBehavior.AllowGet);
            }
            return Json(true, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Exclude keeps request data from setting type, so sign-up cannot choose the role; if any
        /// of the five checked fields is null, nothing is saved.
        /// </summary>
        public ActionResult SignUptodb([Bind(Exclude = "type")] User u)
        {
            if (u.Name == null || u.Address == null || u.Country == null || u.Gender == null || u.Password == null)
            {
              return View("SignupError");
            }
            ctx.Users.Add(u);
            ctx.SaveChanges();
            return View("success");
        }
        /// <summary>
        /// Both matching branches store the user's Id in Session["User"], which isAdmin and rate
        /// read later; no match on email and password renders "err".
        /// </summary>
        public ActionResult signInTodb(string email, string password)
        {
            User uu = ctx.Users.FirstOrDefault(x=>x.Email==email && x.Password==password);
            if (uu != null && uu.type =="admin")
            {
                Session["User"] = uu.Id;
                return View("admin");
            }
            if (uu != null)
            {
                Session["User"] = uu.Id;
                return View("Index");
            }
            return View("err");
            
           
        }
        public ActionResult Contact()
        {
            return View();
        }
        public ActionResult about()
        {
            return View();
        }
        public ActionResult theatre()
        {
            return View();
        }
        public ActionResult admin()
        {
            return View();
        }
        public ActionResult addUser()
        {
            return View("SignUp");
        }
        public ActionResult varifyUser()
        {
            if (!isAdmin()) return RedirectToAction("SignIn");
            return View(ctx.Users.ToList());
        }

        public ActionResult delete(int Id)
        {
            if (!isAdmin()) return RedirectToAction("SignIn");
            User uu = null;
            try
            {
                // First throws when no user has this Id; the empty catch leaves uu null, so Id 42
                // with no row renders "error" instead of failing.
                uu = ctx.Users.First((x) => x.Id.Equals(Id));
            }
            catch (Exception ee)
            {
            }
            if (uu == null)
            {
                return View("error");
            }
            else
            {
                ctx.Users.Remove(uu);
                ctx.SaveChanges();
                return View("success");
            }
        }
        public ActionResult Show()
        {
            if (!isAdmin()) return RedirectToAction("SignIn");
            return View(ctx.Users.ToList());
        }
        public ActionResult success()
        {
            return View();
        }
        /// <summary>
        /// Shows the first movie whose Name contains the text; no match, or any exception from the
        /// query, leaves m null and renders "error".
        /// </summary>
        public ActionResult search(string search)
        {
            movy m = null;
            try
            {
                m = ctx.movies.FirstOrDefault(x=>x.Name.Contains(search));
            }
            catch(Exception ee)
            {

            }
            if (m==null)
            {
                return View("error");
            }
            else
            {
                return View(m);
            }
            
        }
        [HttpPost]
        public ActionResult SaveFile()
        {
            for (int i = 0; i < Request.Files.Count; i++)
            {
                HttpPostedFileBase file = Request.Files[i];
                // GetFileName drops any client directory, so an upload named C:\docs\a.png is
                // written to ~/Files/a.png; with no files the loop is skipped and it just
                // redirects.
                file.SaveAs(Server.MapPath("~/Files/" + Path.GetFileName(file.FileName)));
            }
            return RedirectToAction("Index");
        }
        public ActionResult add()
        {
            return View();
        }
        public ActionResult addMovie(movy m)
        {
            if (!isAdmin()) return RedirectToAction("SignIn");
            ctx.movies.Add(m);
            ctx.SaveChanges();
         
            return View("success");
        }
        /// <summary>
        /// Lists every movie, highest Rating first; top below returns the same list.
        /// </summary>
        public ActionResult ShowAll()
        {
            return View(ctx.movies.OrderByDescending(x=>x.Rating).ToList());
        }
        public ActionResult delMovie(int Id)
        {
            if (!isAdmin()) return RedirectToAction("SignIn");
            movy m = null;
            try
            {
                // Same lookup as delete: a missing Id throws, is caught, and ends in the "error"
                // view.
                m = ctx.movies.First(x => x.Id.Equals(Id));
            }
            catch (Exception ee)
            {
            }
            if (m == null)
            {
                return View("error");
            }
            else
            {
                ctx.movies.Remove(m);
                ctx.SaveChanges();
                return View("success");
            }
        }
        public ActionResult error()
        {
            return View();
        }
        public ActionResult showMovi(int Id)
        {
            movy m = ctx.movies.Where(x=>x.Id==Id).FirstOrDefault();
            if (m!=null)
            return View(m);
            return View("error");
        }
        public ActionResult top()
        {
            return View(ctx.movies.OrderByDescending(x => x.Rating).ToList());

        }
        /// <summary>
        /// movieId comes from the raw request and the user key from the session, both stored as
        /// strings, so Id 7 becomes "7"; without a session, nothing is saved.
        /// </summary>
        public ActionResult rate(Comment c)
        {
            var movieId = Request["movieId"];
            if (Session["User"] != null)
            {
                String userId = Session["User"].ToString();
                c.movieId = movieId;
                c.userId = userId;
                ctx.Comments.Add(c);
                ctx.SaveChanges();
                return View();
            }
            return RedirectToAction("SignIn");
        }
        public ActionResult SignupError()
        {
            return View();

        }
        
    }
}
