/*
 * Adds HandleErrorAttribute to every MVC action, so unhandled action exceptions go through its
 * error handling.
 */
using System.Web;
using System.Web.Mvc;

namespace SharedLayoutExample
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }
    }
}
