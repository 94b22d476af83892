using System.Collections.Generic;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
    /// <summary>
    /// represents states that a wizard can take, i.e. a "step" in the wizard process
    /// </summary>
    public enum NewFIETournWizardState
    {
        Intro,
        TournInfo,
        Browse
    }

    /// <summary>
    /// Autonomous wizard interface; has no idea what window type wizard is implemented by
    /// </summary>
    public interface INewFIETournWizardView
    {
        // Individual wizard pages must determine their next action and place it in 
        // this enumerated type.
        /// <summary>
        /// Shows a wizard page and gets the next action (like Next or Back)
        /// </summary>
        /// <param name="curState">the wizard state, or "step", to show</param>
        /// <returns>The action the user took to end the wizard page</returns>
        WizardAction ShowWizardPage(NewFIETournWizardState curState);
    }

    public class NewFIETournamentWizardPresenter : UowPresenter
    {
        // the data for a tournament that will be created--some of the fields are filled
        // in by the wizard, others will be filled in by the user.
        private NewFIETournParams m_fieParams;
        /// <summary>
        /// Holds the pages already finished, so Back can return to the one shown before the current
        /// page.
        /// </summary>
        private Stack<NewFIETournWizardState> m_stateStack = new Stack<NewFIETournWizardState>();
        private INewFIETournWizardView m_view;

        private IEnumerable<Authority> m_auths;

        public NewFIETournamentWizardPresenter(INewFIETournWizardView view, NewFIETournParams fieParams)
        {
            m_view = view;
            m_fieParams = fieParams;

            // Authorities are read once at construction; later changes to the repository are not
            // seen by this wizard.
            IAuthorityRepository authRepo = GetRepository<IAuthorityRepository>();

            List<Authority> auths = new List<Authority>();
            foreach (Authority a in authRepo.GetAllAlphabetical(UnitOfWork))
            {
                auths.Add(a);
            }

            m_auths = auths;
        }

        public NewFIETournParams NewTournParams
        {
            get
            {
                return m_fieParams;
            }
        }

        public IEnumerable<Authority> Authorities
        {
            get
            {
                 return m_auths;
            }
        }

        /// <summary>
        /// The core of the wizard; runs each step consecutively
        /// </summary>
        /// <returns>true if the user finishes the wizard, false if he cancels it.</returns>
        public bool RunWizard()
        {
            // A null state starts the wizard at its first page.
            NewFIETournWizardState? nextState = ChangeToNextState(null);

            // A null next state means the last page was finished and the wizard completes.
            while (nextState != null)
            {
                WizardAction wa = m_view.ShowWizardPage(nextState.Value);

                if (wa == WizardAction.Cancel)
                    return false;
                else if (wa == WizardAction.Back)
                {
                    // Back on the first page would pop an empty stack and throw, so the view must
                    // not offer Back there.
                    nextState = m_stateStack.Pop();
                }
                else        // FinishStep
                {
                    // Any action other than Cancel or Back counts as finishing the current page.
                    m_stateStack.Push(nextState.Value);

                    nextState = ChangeToNextState(nextState.Value);
                }
            }

            return true;
        }

        /// <returns>null means that we're done running the wizard</returns>
        private NewFIETournWizardState? ChangeToNextState(NewFIETournWizardState? curState)
        {
            // Page order is Intro, TournInfo, Browse; finishing Browse returns null and ends the
            // wizard.
            NewFIETournWizardState? nextState = null;

            if (curState == null)
            {
                nextState = NewFIETournWizardState.Intro;
            }
            else if (curState == NewFIETournWizardState.Intro)
            {
                nextState = NewFIETournWizardState.TournInfo;
            }
            else if (curState == NewFIETournWizardState.TournInfo)
            {
                nextState = NewFIETournWizardState.Browse;
            }
            else
                return null;

            return nextState;
        }
    }
}
