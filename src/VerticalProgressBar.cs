using System.Windows.Forms;

namespace JalsaTor
{
    /// <summary>
    /// A ProgressBar drawn upright: the PBS_VERTICAL window style makes it fill from the bottom.
    /// </summary>
    public class VerticalProgressBar : ProgressBar
    {
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.Style |= 0x04;   // PBS_VERTICAL
                return cp;
            }
        }
    }
}
