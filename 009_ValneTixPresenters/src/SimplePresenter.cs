/*
 * Base for presenters that open their own unit of work from the factory registered in the IoC
 * container.
 */
using ValneTix.Model.Repository;
using ValneTix.Common;

namespace ValneTix.Presenters
{
    public abstract class SimplePresenter : ViewModelBase
    {
        protected static IUnitOfWork CreateUnitOfWork()
        {
            IUnitOfWork uow = IoC.Resolve<IUnitOfWorkFactory>().CreateUnitOfWork();

            return uow;
        }
    }
}
