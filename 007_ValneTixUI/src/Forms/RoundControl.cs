/*
 * A base control for one round's view. It keeps the main view and its own command map, which is
 * chained to the parent map. It shows database, import and round-aborted messages to the user.
 * Control commands are dropped until UpdateRound has run once.
 */
using System;
using ValneTix.Common;
using ValneTix.Presenters;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
	// Base class for classes that outline the UI of a single round (flow, pools, DE, and etc).
	class RoundControl : System.Windows.Forms.UserControl, IRoundView
	{
		protected IMainView	m_mainView;
		protected CommandMap m_commandMap;
		protected bool		m_bFirstUpdate = true;
		
		/// <summary>
		/// This constructor leaves m_mainView and m_commandMap null.
		/// </summary>
		protected RoundControl()
		{}

		protected RoundControl(CommandMap parentMap, IMainView mainView)
		{
			m_mainView = mainView;
			m_commandMap = new CommandMap(parentMap);
		}

		protected virtual void OnControlCommand(object sender, EventArgs e)
		{
			// Events raised while controls are being filled before the first UpdateRound are not
			// forwarded as commands.
			if (!m_bFirstUpdate)
				m_commandMap.ProcessControlEvent(sender);
		}
		
		#region IRoundView Members

		public virtual void UpdateRound(IUnitOfWork uow, Round r)
		{
			// Overrides need to reach this line so that later control events are passed to the
			// command map.
			m_bFirstUpdate = false;
		}
		
		public void ShowDatabaseException( FTDatabaseException ex)
		{
			m_mainView.ShowDatabaseException(ex);
		}

		public void ShowImportFIEXmlError( FTException fex)
		{
			String msg = ErrorCodeStrings.Get( fex.ErrorCode);
			UIUtil.ShowError( Strings.RoundControl_UnableToLoadXML + "\n" + msg, "XML");
		}
        #endregion

        public void ShowVSMImportError(FTException fex)
        {
            string msg = ErrorCodeStrings.Get(fex.ErrorCode);
            UIUtil.ShowError(Strings.RoundControl_Unable_to_import_VSM_scores + "\n" + msg, "VSMImport");
        }

        public void AnnounceRoundAborted()
        {
            System.Windows.Forms.MessageBox.Show(Strings.RoundControl_RoundAborted, Strings.RoundControl_RoundAbortedTitle);
        }
    }
}
