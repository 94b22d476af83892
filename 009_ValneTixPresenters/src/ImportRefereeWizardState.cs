/*
 * Referee import wizard pages, in the same sequence as the fencer import wizard.
 */
namespace ValneTix.Presenters
{
    public enum ImportRefereeWizardState { Intro, CsvType, Browse, MapCols, SelectDivs, Summary }
}
