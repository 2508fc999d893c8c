/*
 * Checks three Framework.Library helpers against the temporary registry and a real form: the dock
 * edge and tab position stored in the HKCU framework key, the default browser parsed from the http
 * open command in HKCR, and the window slide.
 */
using System.Drawing;
using System.Windows.Forms;
using Framework.Library;
using Framework.Library.Enum;
using Microsoft.Win32;
using Xunit;

namespace Framework.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void DockAndTabPositionDefaultToTopAndCentredThenKeepWhatIsSet()
        {
            // An emptied key makes the getters return their defaults rather than values left by
            // earlier runs.
            TestRegistry.NewFrameworkKey(Registry.CurrentUser).Close();
            Assert.Equal(ABEdge.ABE_TOP, ETFRegistryConfig.HKCU.Dock);
            Assert.Equal(-1, ETFRegistryConfig.HKCU.eTabPosX);

            ETFRegistryConfig.HKCU.Dock = ABEdge.ABE_BOTTOM;
            ETFRegistryConfig.HKCU.eTabPosX = 321;
            Assert.Equal(ABEdge.ABE_BOTTOM, ETFRegistryConfig.HKCU.Dock);
            Assert.Equal(321, ETFRegistryConfig.HKCU.eTabPosX);
        }

        [Fact]
        public void DefaultBrowserIsTheProgramOfTheHttpOpenCommand()
        {
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(@"http\shell\open\command"))
            {
                // An empty value name sets the key's default value; a quoted path with spaces
                // comes back without its quotes or arguments.
                key.SetValue("", "\"C:\\Program Files\\Web Browser\\browser.exe\" -osint -url \"%1\"");
                Assert.Equal(@"C:\Program Files\Web Browser\browser.exe", Helper.GetDefaultBrowser());

                // An unquoted command yields the text before the first space.
                key.SetValue("", "/usr/bin/browser %1");
                Assert.Equal("/usr/bin/browser", Helper.GetDefaultBrowser());
            }
            Registry.ClassesRoot.DeleteSubKeyTree("http");
            // Once the whole http tree is gone there is no command to read, and the call throws.
            Assert.Throws<System.InvalidOperationException>(() => Helper.GetDefaultBrowser());
        }

        [Fact]
        public void SlideEndsWithTheWindowAtItsTarget()
        {
            using (Form form = new Form())
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(0, 0);
                form.Show();
                Helper.Slide(form.Handle, true, 120, 80);
                // The location is checked as soon as Slide returns, so the slide has to have ended
                // by then.
                Assert.Equal(new Point(120, 80), form.Location);
            }
        }
    }
}
