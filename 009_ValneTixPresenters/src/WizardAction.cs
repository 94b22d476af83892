/*
 * Result of a wizard page. Cancel is value 0, so an unassigned WizardAction reads as Cancel.
 */
namespace ValneTix.Presenters
{
    public enum WizardAction { Cancel, Back, Next }
}
