using System.Windows.Forms;

namespace Framework.UIComponent
{
    /// <summary>
    /// The window a menu plug-in shows beside its app button: borderless, on top, out of the taskbar
    /// </summary>
    public class BaseMenu : Form
    {
        public BaseMenu()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
        }
    }
}
