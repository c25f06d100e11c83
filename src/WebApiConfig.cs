/*
 * Maps Web API requests shaped api/{controller}/{id} to controllers with id optional, so both
 * api/values and api/values/5 match.
 */
using System.Web.Http;

namespace SharedLayoutExample
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // Web API routes
            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{id}",
                defaults: new { id = RouteParameter.Optional }
            );
        }
    }
}
