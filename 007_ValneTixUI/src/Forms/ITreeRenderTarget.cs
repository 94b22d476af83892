using System.Drawing;

using ValneTix.Model.Core;
using ValneTix.Presenters;

namespace ValneTix.UI.Forms
{
    interface ITreeRenderTarget
    {
        Font NameFont { get; }
        Font RefereeFont { get; }
        Font RefereeConflictFont { get; }
        /// <summary>
        /// The brush is paired with RefereeConflictFont for conflicting referees.
        /// </summary>
        Brush RefereeConflictColor { get; }
        Font AffilFont { get; }

        int NameOffsetX { get; }

        /// <summary>
        /// Set true to prevent editing of scores and referee assignments on screen
        /// </summary>
        bool ReadOnly { get; }

        bool DrawClubs { get; } // Control drawing of club affilations
        bool DrawDivisions { get; } // Control drawing of division affilations
        bool DrawCountries { get; } // Control drawing of country affilations

        /// <summary>
        /// Only meaningful when more than one country can apply.
        /// </summary>
        bool DrawAdditionalCountries { get; } // Control drawing of countries other than primary (if applicable)
        bool DrawRatings { get; } // Control drawing of ratings and ranks

        bool DrawBoutIDs { get; }

        bool DrawBoutNums { get; }
        bool DrawTimes { get; }
        bool DrawBoutStripNums { get; }
        bool DrawReferees { get; }
        bool DrawFlags { get; }

        /// <summary>
        /// Controls whether incomplete affiliations are drawn (i.e. affils that could be used if needed)
        /// </summary>
        bool DrawIncompleteBoutAffils { get; }

        /// <summary>
        /// Controls whether to include initial seeds on the boxes
        /// </summary>
        bool DrawInitialSeeds { get; }

        /// <summary>
        /// This is called before each bout is drawn. The returned brush, together with editable and
        /// bFirstCol, lets the target style each bout.
        /// </summary>
        Brush PreDrawBout(ElimBoutViewModel bout, int x, int y, bool editable, bool bFirstCol);

        /// <summary>
        /// This is called before each competitor is drawn and returns the brush to use.
        /// </summary>
        Brush PreDrawCompetitor(CompetitorViewModel c);
    }
}
