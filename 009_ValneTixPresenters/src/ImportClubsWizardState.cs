/*
 * Club import wizard pages in declared order; Intro has value 0 and so is the default.
 */
namespace ValneTix.Presenters
{
    public enum ImportClubsWizardState { Intro, CsvType, Browse, MapCols, Summary }
}
