/*
 * Pages of the database transfer wizard; the view shows one page and returns the user's
 * WizardAction.
 */
namespace ValneTix.Presenters
{
    public enum TransferDatabaseWizardState { Intro, XferMode, Browse, Confirm, Summary }

    public interface ITransferDatabaseWizardView
    {
        WizardAction ShowWizardPage(TransferDatabaseWizardState curState);
    }
}
