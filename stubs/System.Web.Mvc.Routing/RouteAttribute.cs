// Stand-in for ASP.NET MVC 5's System.Web.Mvc.RouteAttribute (attribute routing), which Mono's MVC 3 lacks.
using System;

namespace System.Web.Mvc
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RouteAttribute : Attribute
    {
        public RouteAttribute() : this(String.Empty)
        {
        }

        public RouteAttribute(string template)
        {
            Template = template;
        }

        public string Template { get; private set; }
    }
}
