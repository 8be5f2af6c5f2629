using System.Drawing;

namespace MyKad_Reading
{
    /// <summary>The read of Form1 in a small window that stays on top of other windows.</summary>
    public class FloatingWindows : Form1
    {
        public FloatingWindows()
        {
            TopMost = true;
            ClientSize = new Size(320, 120);
        }
    }
}
