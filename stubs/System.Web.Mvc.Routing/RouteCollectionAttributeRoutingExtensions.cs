// Stand-in for ASP.NET MVC 5's RouteCollection.MapMvcAttributeRoutes(): maps each controller action
// that carries a RouteAttribute through Mono's System.Web.Mvc 3 MapRoute.
using System;
using System.Linq;
using System.Reflection;
using System.Web.Compilation;
using System.Web.Routing;

namespace System.Web.Mvc
{
    public static class RouteCollectionAttributeRoutingExtensions
    {
        public static void MapMvcAttributeRoutes(this RouteCollection routes)
        {
            foreach (Assembly asm in BuildManager.GetReferencedAssemblies())
            {
                Type[] types;
                try
                {
                    types = asm.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    types = ex.Types.Where(t => t != null).ToArray();
                }

                foreach (Type type in types.Where(t => t.IsPublic && !t.IsAbstract && typeof(Controller).IsAssignableFrom(t)
                                                       && t.Name.EndsWith("Controller", StringComparison.OrdinalIgnoreCase)))
                {
                    string controller = type.Name.Substring(0, type.Name.Length - "Controller".Length);
                    foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Instance))
                    {
                        // Unlike MVC 5, only a Route on an action method counts: RoutePrefix and
                        // controller-level routes are ignored, and inline constraints such as
                        // {id:int} are not parsed.
                        RouteAttribute route = (RouteAttribute)Attribute.GetCustomAttribute(method, typeof(RouteAttribute));
                        if (route != null)
                            routes.MapRoute(type.FullName + "." + method.Name, route.Template,
                                new { controller = controller, action = method.Name }, new[] { type.Namespace });
                    }
                }
            }
        }
    }
}
