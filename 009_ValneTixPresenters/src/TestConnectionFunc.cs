/*
 * Callback type that takes a server, a user name and a password, and returns nothing.
 */
namespace ValneTix.Presenters
{
    public delegate void TestConnectionFunc(string server, string username, string password);
}
