using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ValneTix.Model.Core;
using ValneTix.Presenters;
using ValneTix.UI.Controls;
using ValneTix.UI.Properties;
using ValneTix.UI.Reports;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Runs the seeding grid of the initial seeding form: one row per competitor in seeding order
    /// (the row's Tag is the competitor), with print and save buttons for the list.
    /// </summary>
    internal class SeedingFormManager
    {
        private readonly Form m_form;
        private readonly InitialSeedingPresenter m_pres;
        private readonly GridManager m_gridMgr = new GridManager();

        public SeedingFormManager(Form form, InitialSeedingPresenter pres)
        {
            m_form = form;
            m_pres = pres;
        }

        public void Initialize(DataGridView grid, Button butPrint, Button butSave)
        {
            // The order of the rows is the seeding, so the user may not sort the grid.
            m_gridMgr.InitialzeGrid(grid, false, false, GridManager.GridFontSize.Small, GridColumnID.Seed);
            m_gridMgr.AddTextColumn(GridColumnID.Seed, Strings.GridColumnHeader_Seed, "");
            m_gridMgr.AddTextColumn(GridColumnID.FullName, Strings.GridColumnHeader_Name, "");
            m_gridMgr.AddTextColumn(GridColumnID.ClubAbbr, Strings.GridColumnHeader_Club, "");
            m_gridMgr.AddTextColumn(GridColumnID.Division, Strings.GridColumnHeader_Division, "");
            m_gridMgr.AddTextColumn(GridColumnID.Country, Strings.GridColumnHeader_Country, "");
            m_gridMgr.AddTextColumn(GridColumnID.WeaponRating, Strings.GridColumnHeader_Rating, "");
            m_gridMgr.AddRankPointsColumn(GridColumnID.Rank1, true, Strings.SeedingFormManager_Rank, "");
            m_gridMgr.AddRankPointsColumn(GridColumnID.Rank2, true, Strings.SeedingFormManager_Rank_2, "");
            m_gridMgr.SetColumnFillWeight(GridColumnID.Seed, 30);
            m_gridMgr.SetColumnFillWeight(GridColumnID.FullName, 200);
            m_gridMgr.SetGridUnsortable();

            bool bDivs = false;
            foreach (Competitor c in m_pres.SeededCompetitors)
                bDivs |= c.Division != null;
            m_gridMgr.SetColumnVisible(GridColumnID.Division, bDivs);

            PopulateGrid(grid, m_pres.SeededCompetitors);

            butPrint.Click += (s, e) => m_gridMgr.Print(GetHeader());
            butSave.Click += (s, e) => m_gridMgr.Save(GetHeader());
        }

        public void PopulateGrid(DataGridView grid, IEnumerable<Competitor> competitors)
        {
            grid.Rows.Clear();
            int seed = 1;
            foreach (Competitor c in competitors)
            {
                DataGridViewRow row = m_gridMgr.CreateRow(c);
                m_gridMgr.SetCellValue(row, GridColumnID.Seed, seed.ToString());
                m_gridMgr.SetCellValue(row, GridColumnID.FullName, NameBuilder.BuildName(c, true));
                m_gridMgr.SetCellValue(row, GridColumnID.ClubAbbr, AffiliationBuilder.Build(c.Club1, c.Club2, null, null, false));
                m_gridMgr.SetCellValue(row, GridColumnID.Division, c.Division?.Abbreviation ?? "");
                m_gridMgr.SetCellValue(row, GridColumnID.Country, c.Country?.Abbreviation ?? "");

                Individual ind = c as Individual;
                if (ind != null)
                {
                    m_gridMgr.SetCellValue(row, GridColumnID.WeaponRating, ind.RatingInEvent?.ToString() ?? "");
                    m_gridMgr.SetCellValue(row, GridColumnID.Rank1, ind.PrimaryRankInEvent);
                    m_gridMgr.SetCellValue(row, GridColumnID.Rank2, ind.SecondaryRankInEvent);
                }
                m_gridMgr.AddNewRow(row);
                seed++;
            }
        }

        private ReportHeader GetHeader()
        {
            return Report.GetEventReportHeader(m_form.Text, null, m_pres.Event);
        }
    }
}
