using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;
using System.Drawing.Printing;
using ValneTix.UI.Controls;
using ValneTix.UI.Reports;

using ValneTix.Model.Core;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Functions on Competitors list form that encapsulate residual UI logic that
    /// shouldn't remain part of the presenter
    /// </summary>
    internal interface ICompetitorsListFormLogic
    {
        /// <summary>
        /// Called to determine whether membership check functionality should be available
        /// </summary>
        bool IsMemCheckAvailable { get; }

        /// <summary>
        /// Set up the UI for the grid based on the configuration policies
        /// </summary>
        /// <param name="mgr">Grid manager</param>
        void SetupGrid(GridManager mgr);

        /// <summary>
        /// Update competitor grid columns to match the active event's settings
        /// </summary>
        /// <param name="gridMgr">Grid manager</param>
        /// <param name="ev">Event to display</param>
        void UpdateGridColumns(GridManager gridMgr, FencingEvent ev);

        /// <summary>
        /// Convert a Competitor object to a row in the grid
        /// </summary>
        /// <param name="gridMgr">Grid manager</param>
        /// <param name="c">Competitor object</param>
        /// <returns>Row that can be added to the control</returns>
        DataGridViewRow CompetitorToGridRow(GridManager gridMgr, Competitor c);

        /// <summary>
        /// Validation on cell edits in the Competitors tab
        /// </summary>
        /// <param name="cell">Cell being edited on</param>
        /// <param name="colNum">Which column is this?</param>
        /// <param name="formattedVal">New formatted value</param>
        /// <param name="c">Competitor to be edited</param>
        /// <returns>True to continue; false to abort</returns>
        bool GridCellValidating(DataGridViewCell cell, GridColumnID colNum, object formattedVal, Competitor c);

        /// <summary>
        /// Handler for competitor grid cells, where that cell is currently rendering as a button
        /// </summary>
        /// <param name="c">Competitor record being edited</param>
        /// <param name="cell">Cell that was the button</param>
        /// <param name="mgr">Grid manager</param>
        /// <param name="colNum">Column number of the cell that was the button</param>
        bool GridCellValueChanged(Competitor c, DataGridViewCell cell, GridManager mgr, GridColumnID colNum);

        /// <summary>
        /// Add competitors to an event, including opening a dialog to get the list
        /// </summary>
        void AddCompetitors();

        /// <summary>
        /// Import competitors from a CSV file
        /// </summary>
        /// <returns>Whether error occurred - true = no error</returns>
        bool ImportCompetitors();

        /// <summary>
        /// Import competitors from an FIE-formatted XML file that contains data for one team event
        /// </summary>
        /// <param name="fname">XML file path</param>
        /// <returns>Whether error occurred - true = no error</returns>
        bool ImportFIEXmlCompetitors(string fname);

        /// <summary>
        /// Print team class membership forms - let caller select the forms to be printed
        /// </summary>
        void PrintTeamForms();

        /// <summary>
        /// Print mobile team class membership forms - let caller select the forms to be printed
        /// </summary>
        void PrintMobileTeamForms();

        /// <summary>
        /// Pop up window to display the fencers on each team,
        /// which is sometimes represented as an "invalid" list of competitors in equipment control
        /// </summary>
        void ShowTeamFencerList();

        /// <summary>
        /// Transfer competitor data to a row
        /// </summary>
        /// <param name="row">Row to update</param>
        /// <param name="gridMgr">Grid manager</param>
        void RefreshGridRow(DataGridViewRow row, GridManager gridMgr);

        /// <summary>
        /// Edit a competitor, common up to the point of calling out to the editor control
        /// </summary>
        /// <param name="row">Competitor/team row to edit</param>
        void EditCompetitor(DataGridViewRow row);

        /// <summary>
        /// Logic only performed when we know the cell being edited - to be called after editing the competitor
        /// and refreshing the row
        /// </summary>
        /// <param name="row">Row from Competitors that was edited</param>
        /// <param name="gridMgr">Grid manager</param>
        void UpdateCompetitorRowAfterEdit(DataGridViewRow row, GridManager gridMgr);

        /// <summary>
        /// Check membership in USA Fencing's site
        /// </summary>
        /// <param name="row">Competitor to check</param>
        void CheckMembership(DataGridViewRow row);

        /// <summary>
        /// Do a bulk check from the UI of a particular range of rows
        /// </summary>
        /// <param name="rows">Rows to check</param>
        bool CheckAllMemberships(IEnumerable<DataGridViewRow> rows);

        /// <summary>
        /// Update the displayed NCAA club name for some number of competitors
        /// </summary>
        /// <param name="rows">Rows representing those competitors</param>
        void RefreshNCAAClubs(IEnumerable<DataGridViewRow> rows);

        /// <summary>
        /// Store columns back into active authority data
        /// </summary>
        /// <param name="gridMgr">Grid manager</param>
        void PersistColumns(GridManager gridMgr);

        /// <summary>
        /// Get a print document with a designated page setup
        /// </summary>
        /// <param name="gridMgr">Grid manager</param>
        /// <param name="header">Page header</param>
        /// <param name="fontSize">Font size, points</param>
        /// <param name="bLandscape">Set landscape if true</param>
        /// <param name="bGridlines">Whether to show gridlines</param>
        /// <param name="bShadeAltLines">Whether to shade alternate lines</param>
        /// <returns>Print document - has to be disposed when done</returns>
        PrintDocument GetPrintDocument(GridManager gridMgr, ReportHeader header, int fontSize, bool bLandscape, bool bGridlines, bool bShadeAltLines);
    }
}
