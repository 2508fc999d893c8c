/*
 * Test menu plug-in whose BaseMenu form is 160 by 90 and steel blue. It reports not ready until a
 * one-shot timer fires 300 ms after construction; the timer then sets Ready and raises
 * OnUpdateMenu carrying UpdateObject.Ready. ShowMenu places the form's top-left corner at the
 * given point and ignores the edge.
 */
using System.Drawing;
using System.Threading;
using Framework.PluginInterface;
using Framework.UIComponent;

namespace Framework.Tests.Plugins
{
    /// <summary>
    /// A menu plug-in of the eAP with ID 7: it gets ready a moment after it is created and says so
    /// through OnUpdateMenu.
    /// </summary>
    public class TestMenuPlugin : ISlideMenu
    {
        private readonly BaseMenu menu = new BaseMenu();
        /// <summary>
        /// Kept in a field so the timer stays referenced until it fires, since an unreferenced
        /// System.Threading.Timer can be collected before then.
        /// </summary>
        private readonly Timer getReady;
        private bool ready = false;

        public event UpdateHandler OnUpdateMenu;

        public TestMenuPlugin()
        {
            menu.Size = new Size(160, 90);
            menu.BackColor = Color.SteelBlue;
            // The callback runs on a thread-pool thread, not on the thread that owns the menu
            // form.
            getReady = new Timer(delegate(object state)
            {
                ready = true;
                UpdateEventArgs args = new UpdateEventArgs(ID);
                args.UpdateObjects.Add(UpdateObject.Ready);
                if (OnUpdateMenu != null)
                {
                    OnUpdateMenu(this, args);
                }
            }, null, 300, Timeout.Infinite);
        }

        public int ID { get { return 7; } }
        public UILayoutEnum Type { get { return UILayoutEnum.TYPE1; } }
        public BaseMenu Menu { get { return menu; } }
        public bool Ready { get { return ready; } }

        public void ShowMenu(uint edge, Point startPosition)
        {
            menu.Location = startPosition;
            menu.Show();
        }

        public void HideMenu()
        {
            menu.Hide();
        }

        public void CloseMenu()
        {
            menu.Close();
        }
    }
}
