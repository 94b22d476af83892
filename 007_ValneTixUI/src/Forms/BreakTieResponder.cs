using System.Windows.Forms;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Asks who won a bout entered with a tied score, and warns about saber scores that cannot be
    /// tied.
    /// </summary>
    class BreakTieResponder : IBreakTieResponder
    {
        /// <summary>
        /// True when the first competitor takes the victory; bCancel is set when the question is
        /// cancelled.
        /// </summary>
        public bool OnTieScore(Competitor c1, Competitor c2, int score, out bool bCancel)
        {
            return OnTieScore(NameBuilder.BuildName(c1, true), NameBuilder.BuildName(c2, true), score, out bCancel);
        }

        public bool OnTieScore(string name1, string name2, int score, out bool bCancel)
        {
            using (var dlg = new BreakTieForm(name1, name2, score))
            {
                DialogResult res = dlg.ShowDialog();
                bCancel = res == DialogResult.Cancel;
                return res == DialogResult.Yes;
            }
        }

        public void OnInvalidSaberScore(int score)
        {
            UIUtil.ShowError(string.Format(Strings.BreakTieResponder_InvalidSaberScore, score), "InvalidSaberScore");
        }
    }
}
