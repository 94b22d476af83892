/*
 * Base form that holds one presenter, set by a subclass through SetPresenter, and disposes it when
 * the form is disposed from managed code.
 */
using System.Windows.Forms;
using ValneTix.Presenters;

namespace ValneTix.UI.Forms
{
    public class FTForm : Form
    {
        protected void SetPresenter(UowPresenter pres)
        {
            // Overwrites any earlier presenter without disposing it; only the one held at dispose
            // time is disposed.
            m_presenter = pres;
        }
        #region Overrides

        /// <summary>
        /// Clean up resources.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && m_presenter != null)
            {
                m_presenter.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region MemberVariables
        UowPresenter m_presenter;
        #endregion
    }
}
