using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Model.Core;
using Xunit;

namespace ValneTix.Tests
{
    /// <summary>
    /// The pool lists of a pool round: the round screen's, for a round a tournament file brings in
    /// with its pools made, and Print pools', offered once setup has made the pools.
    /// </summary>
    [Collection("LocalDatabase")]
    public class PoolListTests : ProgramDriver
    {
        [Fact]
        public void OpeningTheSampleEventShowsItsPoolRoundWithThePoolSelected()
        {
            var window = NewMainWindow(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleTournament.ftx"));
            Control pools = Round(OpenEvent(window));
            Assert.Equal("PoolControl", pools.GetType().Name);
            Assert.Equal(0, Control<ListBox>(pools, "lbPools").SelectedIndex);
        }

        [Fact]
        public void PrintPoolsIsOfferedOnlyOnceSetupHasMadeThePools()
        {
            var window = NewMainWindow(SavedTournament("USFA", "Setup Open", Weapon.Foil, CheckInState.CheckedIn, "A", "B", "C", "D", "E", "F"));
            Control pools = Round(StartPools(window));
            ToolStripItem print = Control<ToolStripDropDownButton>(pools, "mnuPrint").DropDownItems["mnuPrintPools"];
            // In setup the round has only its temporary pools: no score sheets to print yet.
            Assert.False(print.Available);

            Answering(() => Command(pools, "CompleteSetup"), Box(DialogResult.Yes));
            Assert.True(print.Available);
            Answering(() => print.PerformClick(), ("PrintPoolsForm", f =>
            {
                Assert.Equal(new[] { "Pool 1", "Pool 2" }, Control<CheckedListBox>(f, "lbPools").CheckedItems.Cast<string>().ToArray());
                f.Close();
            }));
        }
    }
}
