using System.Windows.Forms;

namespace DorneVia
{
    /// <summary>
    /// A button that draws no focus cues (the dotted rectangle) when it has the focus.
    /// </summary>
    public class NoFocusCueButton : Button
    {
        protected override bool ShowFocusCues
        {
            get { return false; }
        }
    }
}
