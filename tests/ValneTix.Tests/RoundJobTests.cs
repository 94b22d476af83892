using System.Linq;
using System.Windows.Forms;
using ValneTix.Model.Core;
using Xunit;

namespace ValneTix.Tests
{
    /// <summary>
    /// Jobs of the round screens that change an event already under way, each run from the real
    /// MainWindow's event tab as a user would.
    /// </summary>
    [Collection("LocalDatabase")]
    public class RoundJobTests : ProgramDriver
    {
        [Fact]
        public void UnfinishingAndAbortingAnFieEventTakeAReasonAndGoBackARoundEach()
        {
            var window = NewMainWindow(FinishedTournament("FIE", "Satellite"));
            Control evCtl = OpenEvent(window);

            // A change report with no reason is refused by the program's own warning.
            Answering(() => Command(evCtl, "UnfinishEvent"),
                Box(DialogResult.Yes),
                ("FIEChangeReportForm", f => Click(f, "butOk")),
                Box(DialogResult.OK),
                ("FIEChangeReportForm", f => { Type(f, "txtOther", "Score typed wrong"); Click(f, "butOk"); }));
            using (var uow = Uow())
            {
                FencingEvent ev = Current(window, uow).Events.Single();
                Assert.False(ev.IsFinished);
                Assert.IsType<EliminationRound>(ev.CurrentRound);
            }

            Answering(() => Command(evCtl, "AbortRound"),
                ("AbortRoundForm", f => { Type(f, "txtVerify", Text("AbortRoundForm_Verify")); Click(f, "butOk"); }),
                ("FIEChangeReportForm", f => { Type(f, "txtOther", "Wrong draw"); Click(f, "butOk"); }));
            using (var uow = Uow())
            {
                FencingEvent ev = Current(window, uow).Events.Single();
                Assert.IsType<RegRound>(ev.CurrentRound);
                Assert.Equal(new[] { "Score typed wrong", "Wrong draw" }, ev.FIEChanges.OrderBy(c => c.Time).Select(c => c.Reason.Single()));
            }
        }
    }
}
