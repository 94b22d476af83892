using System;
using System.Collections.Generic;

using ValneTix.Model.Core;

namespace ValneTix.UI
{
    /// <summary>
    /// Delegate with no arguments for a tick raised once per second.
    /// </summary>
    internal delegate void OneSecondTickEventHandler();

    /// <summary>
    /// Encapsulates a score edit control that can be used to edit elimination scores
    /// </summary>
    internal interface IElimScoreControl : IDisposable
    {
        bool Visible { set; }       // Set visibility of control

        string TopName { get; set; } // Name of competitor/team being displayed in top row
        string BottomName { get; set; } // Name of competitor/team being displayed in bottom row

        bool ScoreEntryEnabled { get; set; } // Controls whether score entry (not comps or bout attribs) are allowed

        /// <summary>
        /// Scores read while this is true do not reflect a resolved bout.
        /// </summary>
        bool HasUnhandledTies { get; } // Query for unhandled ties - do not read scores until this is false

        bool AnyWDX { get; } // Query if W/D/X are set for either row

        /// <summary>
        /// Write-only; it shows or hides the no-show and scratch section.
        /// </summary>
        bool ShowScratchNoShow { set; } // Determines if "NS/SC" section is shown

        bool TopWithdrawn { get; set; } // Whether top row should show "W"
        bool BotWithdrawn { get; set; } // Whether bottom row should show "W"

        bool TopBlackCard { get; set; } // Whether top row should show "X"
        bool BotBlackCard { get; set; } // Whether bottom row should show "X"

        /// <summary>
        /// These are the no-show flags for each row, alongside the W and X flags above.
        /// </summary>
        bool TopNoShow { get; set; }
        bool BotNoShow { get; set; }

        /// <summary>
        /// Set input focus to the first appropriate control in the score edit control
        /// </summary>
        void SelectFirstControl();

        /// <summary>
        /// Set the scores to be displayed and/or edited
        /// </summary>
        /// <param name="topScores">Scores, top fencer</param>
        /// <param name="botScores">Scores, bottom fencer</param>
        void SetScores(IEnumerable<BoutScore> topScores, IEnumerable<BoutScore> botScores);

        /// <summary>
        /// Clear the existing score without editing them
        /// </summary>
        void ClearScores();

        /// <summary>
        /// Ensure that all scores are valid and the bout can be committed
        /// </summary>
        /// <returns>True if all good, false if otherwise</returns>
        bool ValidateScores();

        /// <summary>
        /// Update the control with a list of available refs
        /// </summary>
        /// <param name="r">Round object with directorate to list of refs that can be assigned to this round</param>
        /// <param name="selRef">Currently selected ref; or null if if none</param>
        /// <param name="bNoSig1">Whether selRef is also not signed in</param>
        /// <param name="selVideo">Currently selected video ref; or null if if none</param>
        /// <param name="bNoSig2">Whether selVideo is also not signed in</param>
        void UpdateReferees(Round r, Referee selRef, bool bNoSig1, Referee selVideo, bool bNoSig2);

        /// <summary>
        /// Do what's needed to persist changes other than scores. Call after edits finished.
        /// </summary>
        bool PersistNonScoreChanges();

        /// <summary>
        /// Get current scores
        /// </summary>
        /// <returns>Updated scores, based on the user inputs</returns>
        IEnumerable<BoutScore> GetScores();
    }
}
