/*
 * Base tab page that keeps one round's ID and an optional RoundControl filling the page, and
 * forwards round updates to that control.
 */
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Presenters;
using System.Windows.Forms;

namespace ValneTix.UI.Forms
{
    abstract class RoundTabPage : TabPage
    {
        private long m_roundID;

        protected RoundControl m_roundControl = null;
        protected RoundTabPage(long roundID, RoundControl roundControl)
        {
            m_roundID = roundID;

            m_roundControl = roundControl;
            if (roundControl != null)
            {
                // Fill docking makes the control resize with the tab page.
                roundControl.Dock = DockStyle.Fill;
                Controls.Add(roundControl);
            }
        }

        public long RoundID { get { return m_roundID; } }

        /// <summary>
        /// Does nothing when the page was built without a control.
        /// </summary>
        public void UpdateRound(IUnitOfWork uow, Round r)
        {
            if (m_roundControl != null)
                m_roundControl.UpdateRound(uow, r);

        }
    }
}
