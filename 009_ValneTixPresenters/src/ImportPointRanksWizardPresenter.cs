/*
 * Drives a page-by-page import of point ranks from a CSV file. RunWizard shows each page through
 * the view, and ChangeToNextState picks the following page. Column mapping is skipped when the
 * importer already has a selected format. A stack of visited pages lets Back retrace the path
 * actually taken.
 */
using System.Collections.Generic;

using ValneTix.Model.Core;
using ValneTix.Model.CsvImport;

namespace ValneTix.Presenters
{
	public class ImportPointRanksWizardPresenter : UowPresenter
	{
		private PointRanksCsvImporter m_importer;
		/// <summary>
		/// Pages already passed with a forward action. Back pops the most recent one.
		/// </summary>
		private Stack<ImportPointsWizardState> m_stateStack;
		private IImportPointRanksWizardView m_view;

		public ImportPointRanksWizardPresenter(IImportPointRanksWizardView view, Model.Repository.IUnitOfWork existingUow, 
			Authority auth, PointList pl, Weapon w, GenderMix gender)
			: base(existingUow)
		{
			m_view = view;
			m_importer = new PointRanksCsvImporter(UnitOfWork, auth, pl, w, gender);
			m_stateStack = new Stack<ImportPointsWizardState>();
		}

		public PointRanksCsvImporter Importer
		{
			get { return m_importer; }
		}

		public bool RunWizard()
		{
			ImportPointsWizardState? curState = ChangeToNextState(null);
			while(curState.HasValue)
			{
				WizardAction act = m_view.ShowWizardPage(curState.Value);
				if(act == WizardAction.Cancel)
					return false;

				if(act == WizardAction.Back)
					curState = m_stateStack.Pop();
				else
				{
					// The page is pushed before advancing so that Back can return to it. When no
					// page follows Summary, the wizard finishes and returns true.
					m_stateStack.Push(curState.Value);
					curState = ChangeToNextState(curState.Value);
					if(curState == null)
						return true;
				}
			}
			return true;
		}

		private ImportPointsWizardState? ChangeToNextState(ImportPointsWizardState? curState)
		{
			ImportPointsWizardState? nextState = null;
			if(curState == null)
			{
				nextState = ImportPointsWizardState.Intro;
			}
			else if(curState == ImportPointsWizardState.Intro)
			{
				nextState = ImportPointsWizardState.SelectList;
			}
			else if(curState == ImportPointsWizardState.SelectList)
			{
				nextState = ImportPointsWizardState.CsvType;
			}
			else if(curState == ImportPointsWizardState.CsvType)
			{
				nextState = ImportPointsWizardState.Browse;
			}
			else if(curState == ImportPointsWizardState.Browse)
			{
				// With no selected format, the MapCols page comes next. With one, Browse goes
				// straight to Summary.
				if(m_importer.SelectedFormat == null)
					nextState = ImportPointsWizardState.MapCols;
				else
					nextState = ImportPointsWizardState.Summary;
			}
			else if(curState == ImportPointsWizardState.MapCols)
				nextState = ImportPointsWizardState.Summary;

			return nextState;
		}
	}
}
