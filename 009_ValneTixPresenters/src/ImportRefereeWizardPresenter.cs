/*
 * Runs a page-by-page wizard that imports referees from a CSV file. RunWizard shows each page
 * through the view and keeps a stack of visited pages for Back. ChangeToNextState chooses the next
 * page from the importer's selected format and whether it needs a division choice. Only when the
 * last page is passed are the importer's people added to the tournament as referees.
 */
using System.Collections.Generic;

using ValneTix.Model.Core;
using ValneTix.Model.CsvImport;

namespace ValneTix.Presenters
{
	public class ImportRefereeWizardPresenter : UowPresenter
	{
		private ICsvImporter m_importer;
		private Stack<ImportRefereeWizardState> m_stateStack;
		private IImportRefereeWizardView m_view;

		public ImportRefereeWizardPresenter(IImportRefereeWizardView view, Model.Repository.IUnitOfWork existingUow, Authority auth)
			: base(existingUow)
		{
			m_view = view;
			m_importer = new RefereeCsvImporter(UnitOfWork, auth);
			m_stateStack = new Stack<ImportRefereeWizardState>();
		}

		public ICsvImporter Importer
		{
			get { return m_importer; }
		}

		public IEnumerable<Referee> RunWizard(Tournament t)
		{
			// Filled only after the final page, so Cancel or a null tournament returns an empty
			// list.
			List<Referee> refs = new List<Referee>();
			ImportRefereeWizardState? curState = ChangeToNextState(null);
			while(curState.HasValue)
			{
				WizardAction act = m_view.ShowWizardPage(curState.Value);
				if(act == WizardAction.Cancel)
					return refs;

				if(act == WizardAction.Back)
					curState = m_stateStack.Pop();
				else
				{
					m_stateStack.Push(curState.Value);
					curState = ChangeToNextState(curState.Value);
					// A null next state means Summary was passed. The loop then ends and the
					// referees created here are returned.
					if(curState == null && t != null && m_importer.ImportedPeople != null)
					{
						foreach(Person p in m_importer.ImportedPeople)
						{
							refs.Add(t.AddReferee(p));
						}
					}
				}
			}
			return refs;
		}

		private ImportRefereeWizardState? ChangeToNextState(ImportRefereeWizardState? curState)
		{
			ImportRefereeWizardState? nextState = null;
			if(curState == null)
			{
				nextState = ImportRefereeWizardState.Intro;
			}
			else if(curState == ImportRefereeWizardState.Intro)
			{
				nextState = ImportRefereeWizardState.CsvType;
			}
			else if(curState == ImportRefereeWizardState.CsvType)
			{
				nextState = ImportRefereeWizardState.Browse;
			}
			else if(curState == ImportRefereeWizardState.Browse)
			{
				// Browse with a format and no division need goes straight to Summary. Without a
				// format it goes to MapCols, then to SelectDivs if the importer needs divisions,
				// then to Summary.
				if(m_importer.SelectedFormat == null)
					nextState = ImportRefereeWizardState.MapCols;
				else
				{
					if(m_importer.NeedDivisionSelection)
						nextState = ImportRefereeWizardState.SelectDivs;
					else
						nextState = ImportRefereeWizardState.Summary;
				}
			}
			else if(curState == ImportRefereeWizardState.MapCols)
			{
				if(m_importer.NeedDivisionSelection)
					nextState = ImportRefereeWizardState.SelectDivs;
				else
					nextState = ImportRefereeWizardState.Summary;
			}
			else if(curState == ImportRefereeWizardState.SelectDivs)
				nextState = ImportRefereeWizardState.Summary;

			return nextState;
		}
	}
}
