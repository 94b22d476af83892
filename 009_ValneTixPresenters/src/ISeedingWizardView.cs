/*
 * Seeding wizard pages and a view that shows one page at a time; SelectType is value 0 and so the
 * default.
 */
using ValneTix.Model.Core;

namespace ValneTix.Presenters
{
    public enum SeedingWizardState
    {
        SelectType, SelectTeamType, SelectStandardRule, SelectCustomType, SelectPrimaryList,
        SelectSecondaryList, SelectRanksOnlyLists, SelectTeamPointList, Summary
    }

    public interface ISeedingWizardView
    {
        /// <summary>
        /// The presenter passes the current page and whether Back is allowed, and the view returns
        /// a WizardAction.
        /// </summary>
        WizardAction ShowWizardPage(SeedingWizardState curState, bool bAllowBack);
        PointList EditNewPointList();
    }
}
