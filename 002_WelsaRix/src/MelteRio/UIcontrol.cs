/*
 * Callback signatures for finished UI settings and password check results.
 */
using System.Windows.Forms;

namespace MelteRio
{
    public delegate void UISettingCompleteEventFunction();
    public delegate void UISettingFinshPassword(bool isCorrect);
}
