/*
 * Event registration import pages; here Browse comes before CsvType, unlike the fencer import
 * wizard.
 */
namespace ValneTix.Presenters
{
    public enum ImportEventRegWizardState { Intro, Browse, CsvType, MapCols, SelectEvent, Summary }
}
