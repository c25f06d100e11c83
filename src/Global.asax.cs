/*
 * At startup, disables database initialization for the entity context, registers Web API and
 * global filters, then maps the default route.
 */
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;

namespace SharedLayoutExample
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            System.Data.Entity.Database.SetInitializer<Models.Database1Entities>(null);
            GlobalConfiguration.Configure(WebApiConfig.Register);
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            // An empty path resolves to Home/Index; id may be omitted.
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}", new { controller = "Home", action = "Index", id = UrlParameter.Optional });
        }
    }
}
