// Stand-in for the Owin package's Owin.IAppBuilder (not served here): the builder a startup
// class's Configuration(IAppBuilder) method fills; here it only collects HttpMessageHandlers.
namespace Owin
{
    public interface IAppBuilder
    {
        IAppBuilder Use(object middleware, params object[] args);
    }
}
