<%@ Application Inherits="SharedLayoutExample.MvcApplication" %>
