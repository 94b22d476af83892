/*
 * Fencer import wizard pages in declared order; Intro has value 0 and so is the default.
 */
namespace ValneTix.Presenters
{
    public enum ImportFencerWizardState { Intro, CsvType, Browse, MapCols, SelectDivs, Summary }
}
