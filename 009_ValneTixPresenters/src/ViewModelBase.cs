using ValneTix.Common;

namespace ValneTix.Presenters
{
    /// <summary>
    /// Base of the view models and presenters: gives them the repositories registered with IoC.
    /// </summary>
    public abstract class ViewModelBase
    {
        protected static T GetRepository<T>()
        {
            return IoC.Resolve<T>();
        }
    }
}
