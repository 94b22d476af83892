/*
 * Creates the IUnitOfWork objects that repository calls take as their context.
 */
using ValneTix.Common;
using ValneTix.Model.Core;

namespace ValneTix.Model.Repository
{
    public interface IUnitOfWorkFactory
    {
        IUnitOfWork CreateUnitOfWork();
    }
}
