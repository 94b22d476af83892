using System;
using System.Windows.Forms;
using Xunit;

namespace ValneTix.Tests
{
    public partial class RoundScreenTests
    {
        // The hold before the tableau is posted: Restart timer is offered as the
        // presenter's CanRestartTimer says, so not while held and again once the hold has ended.
        [Fact]
        public void TheEliminationTimerIsRestartedOutsideAHoldOnly()
        {
            Control evCtl = OpenEvent(RegisteredTournament());
            ScoreWholePool(Field(StartPools(evCtl), "poolGrid"));
            Answering(() => Command(evCtl, "StartNextRound"),
                Ok("PoolRoundResultsForm"),
                ("SelectNextRoundForm", f => { ((RadioButton)Field(f, "butDE")).Checked = true; Click(f, "butOk"); }),
                Ok("ElimRoundOptionsForm"));
            Control elim = Round(evCtl);
            var restart = (ToolStripItem)Field(elim, "butRestartTimer");
            Assert.True(restart.Visible);

            restart.PerformClick();
            Assert.True(((Control)Field(elim, "holdPanel")).Visible);
            Assert.False(restart.Visible);

            // Posted now: the timer's next tick ends the hold.
            Answering(() => Command(elim, "ReleaseHold"), Box(DialogResult.Yes));
            Call(elim, "holdTimer_Tick", null, EventArgs.Empty);
            Assert.False(((Control)Field(Round(evCtl), "holdPanel")).Visible);
            Assert.True(((ToolStripItem)Field(Round(evCtl), "butRestartTimer")).Visible);
        }
    }
}
