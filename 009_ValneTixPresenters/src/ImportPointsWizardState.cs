/*
 * Points import pages; SelectList comes before the CSV type and browse steps.
 */
namespace ValneTix.Presenters
{
    public enum ImportPointsWizardState { Intro, SelectList, CsvType, Browse, MapCols, Summary }
}
