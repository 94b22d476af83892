using System;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
    /// <summary>
    /// A presenter that works in one unit of work for its whole life. A unit of work passed in is
    /// shared with the caller and stays open; one created here is closed by Dispose.
    /// </summary>
    public abstract class UowPresenter : SimplePresenter, IDisposable
    {
        private IUnitOfWork m_uow;
        private bool m_bOwnsUow;

        protected UowPresenter()
            : this(null)
        {
        }

        protected UowPresenter(IUnitOfWork existingUOW)
        {
            if (existingUOW == null)
            {
                m_uow = CreateUnitOfWork();
                m_bOwnsUow = true;
            }
            else
                m_uow = existingUOW;
        }

        public IUnitOfWork UnitOfWork
        {
            get { return m_uow; }
        }

        public void Dispose()
        {
            if (m_bOwnsUow && m_uow != null)
                m_uow.Dispose();
            m_uow = null;
        }
    }
}
