using System.Web;
using System.Windows.Forms;

using ValneTix.Common;
using ValneTix.Api.v1;

namespace NorroRel
{
  /// <summary>
  /// Generic utility functions used commonly across the application
  /// </summary>
  internal static class UIUtil
  {
    /// <summary>
    /// Generic connection error message
    /// </summary>
    public static void ShowConnectionError()
    {
      // The first resource line is followed by a blank line and then a numbered list. For example:
      // "Intro\n\n1. A\n2. B\n3. C".
      MessageBox.Show(
                      Properties.Resources.UIUtil_ConnectionError1 + "\n\n1. " +
                      Properties.Resources.UIUtil_ConnectionError2 + "\n2. " +
                      Properties.Resources.UIUtil_ConnectionError3 + "\n3. " +
                      Properties.Resources.UIUtil_ConnectionError4,
                      Properties.Resources.UIUtil_Error,
                      MessageBoxButtons.OK,
                      MessageBoxIcon.Error);
    }
  }
}
