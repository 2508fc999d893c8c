using System.Drawing;

namespace Framework.UIComponent
{
    /// <summary>
    /// The skin of the framework's windows and the colours the controls share
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// Commercial: the dark skin of commercial machines; Consumer: the skin of the others
        /// </summary>
        public enum SkinEnum
        {
            Commercial,
            Consumer
        }

        /// <summary>The skin the dialogs and the show tab are drawn in</summary>
        public static SkinEnum SkinStyle = SkinEnum.Commercial;

        /// <summary>Background of the bar and the tab where desktop composition is off</summary>
        public static readonly Color commonBackColor = Color.FromArgb(39, 39, 39);
        public static readonly Color commercialEnabledTextColor = Color.FromArgb(2, 41, 68);
        public static readonly Color consumerEnabledTextColor = Color.FromArgb(0, 75, 95);
        public static readonly Color commonDisabledTextColor = Color.FromArgb(180, 180, 180);
    }
}
