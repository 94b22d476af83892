using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace ValneTix.Tests
{
    /// <summary>
    /// The pool list of a pool round that a tournament file brings in with its pools made.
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
    }
}
