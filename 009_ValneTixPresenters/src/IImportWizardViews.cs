namespace ValneTix.Presenters
{
    // The import wizards: each shows the page of the given state and returns the user's choice.

    public interface IImportClubsWizardView
    {
        WizardAction ShowWizardPage(ImportClubsWizardState state);
    }

    public interface IImportFencerWizardView
    {
        WizardAction ShowWizardPage(ImportFencerWizardState state);
    }

    public interface IImportPointRanksWizardView
    {
        WizardAction ShowWizardPage(ImportPointsWizardState state);
    }

    public interface IImportRefereeWizardView
    {
        WizardAction ShowWizardPage(ImportRefereeWizardState state);
    }

    public interface IImportEventRegCsvWizardView
    {
        WizardAction ShowWizardPage(ImportEventRegWizardState state);
    }
}
