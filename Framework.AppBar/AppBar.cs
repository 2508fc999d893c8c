/*
 * Runs a borderless, top-most bar that registers with the Windows shell as an application desktop
 * toolbar on the top or bottom screen edge. It draws a three-slice background and lays out a row
 * of application buttons; a click on a button is raised as a launch event. Much of the state is
 * static and shared by every instance: dock edge, skin, machine type, visual-effect flag and the
 * loaded bitmaps. QuerySetPos agrees the bar rectangle with the shell, CalculatePosition places
 * the logo, hide button and app buttons inside it, and HideBar and HideBarByLauncher slide the bar
 * on or off screen. On COMMERCIAL machines a separate ShowTab window stays visible while the bar
 * is away, and the bar is centred horizontally on that tab. ApplyUIResources must run before
 * painting or QuerySetPos, because both read the background bitmaps it loads.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Framework.Library;
using Framework.Library.Enum;
using Framework.Library.Struct;
using Framework.UIComponent;
using Framework.PluginInterface;
using Framework.AppBar.Resources;
using System.Drawing;
using Framework.Host;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using Framework.AppBar.ShowTab;
using Framework.AppBar.ContextMenu;
using Framework.AppBar.Dialog;
using SkinEnum = Framework.UIComponent.Common.SkinEnum;

namespace Framework.AppBar
{
    /// <summary>
    /// Main App bar window - only one instance is allowed to create in every time (system limitation)
    /// </summary>
    public class AppBar : System.Windows.Forms.Form
    {
        /// <summary>
        /// Flag passed to WTSRegisterSessionNotification in OnHandleCreated; after that
        /// registration succeeds, WM_WTSSESSION_CHANGE messages reach WndProc.
        /// </summary>
        private const int NotifyForThisSession = 0;
        /// <summary>
        /// Compared with the raw ABM_GETSTATE result in GetTaskBarEdge and in the ABN_POSCHANGED
        /// handler. When the result equals this value, the taskbar rectangle is not read:
        /// GetTaskBarEdge returns None, and the right-edge adjustment is skipped.
        /// </summary>
        public const uint taskBarState = 3;
        /// <summary>
        /// Insert-after handles and flags for SetWindowPos in the full-screen-app notification.
        /// They move the bar (and tab) out of, or back to the top of, the z-order without moving,
        /// resizing or activating them.
        /// </summary>
        private const int HWND_NOTOPMOST = -2;
        private const int HWND_TOP = 0;
        private const uint SWP_NOSIZE_NOMOVE_NOACTIVATE = 0x0013;
        /// <summary>
        /// True once ABM_NEW has succeeded. RegisterAppBar reads it to choose between registering
        /// and removing, and DockChanges sets it again after re-registering.
        /// </summary>
        private bool barRegistered = false;
        /// <summary>
        /// Gates the slide-out. HideBar and HideBarByLauncher only move the bar off screen when
        /// this flag and their hide argument are both true. On COMMERCIAL machines HideBar also
        /// slides out when the tab reports the bar as hidden.
        /// </summary>
        private bool autoHideEnabled = true;
        /// <summary>
        /// Message number registered in RegisterAppBar and put into every APPBARDATA this class
        /// builds. WndProc sends messages carrying this number to AppBarCallBack. It stays 0 until
        /// registration.
        /// </summary>
        private int callbackMsgID = 0;
        /// <summary>
        /// Bar height in pixels, taken from the left background slice in ApplyUIResources and used
        /// as the off-screen offset -AB_HEIGHT when docked top. It is still 0 when the constructor
        /// runs, so AB_BottomY starts out equal to the screen height.
        /// </summary>
        private int AB_HEIGHT = 0;
        /// <summary>
        /// True while the bar is on screen. Callers pass it back as the hide argument to toggle the
        /// bar: HideBarByLauncher(slidedIn) hides a visible bar and brings back a hidden one, then
        /// sets this flag to the new state.
        /// </summary>
        private bool slidedIn = true;
        /// <summary>
        /// On-screen Y for bottom and top docking. QuerySetPos sets these from the shell-adjusted
        /// rectangle, and the slide-in branches use them as their target.
        /// </summary>
        private int AB_BottomY = 0;
        private int AB_TopY = 0;
        /// <summary>
        /// Extra left inset for the logo when composition is on: 9 logical pixels scaled by DPI,
        /// which gives 11 at 120 DPI (9 × 1.25 = 11.25, truncated). It is 0 without composition.
        /// </summary>
        private int shawdowWidth = 0;
        /// <summary>
        /// Static, so it applies to every instance. When true, AppBar_Load and the ABN_POSCHANGED
        /// callback flip the bar to the edge opposite a top or bottom taskbar.
        /// </summary>
        private static bool autoOppositeToTaskBar = false;
        /// <summary>
        /// Bar width computed by QuerySetPos from the button count. CalculatePosition and
        /// CalculateAppBtnPosition copy it onto the form, so it is 0 until QuerySetPos has run.
        /// </summary>
        private int appBarWidth = 0;
        /// <summary>
        /// Left offset of the first app button; it also serves as the right margin in QuerySetPos
        /// and as the area in which the hide button is centred. It is 170 logical pixels with
        /// composition and 160 without, scaled by DPI.
        /// </summary>
        private int AppButtonLeftStart = 170;
        /// <summary>
        /// Gap between neighbouring buttons, scaled once in the constructor. At 120 DPI, 30 becomes
        /// 37 (37.5 truncated).
        /// </summary>
        private int appButtonDistance = 30;
        /// <summary>
        /// Screen cursor position filled in by timer_Tick.
        /// </summary>
        private POINT cursorPos;

        /// <summary>
        /// Horizontal DPI read from the form's scaling state. Every resource choice only tests DPI
        /// == 96, so any other value selects the _120 image set.
        /// </summary>
        public int DPI = 96;
        /// <summary>
        /// DPI divided by 96, for example 1.25 at 120 DPI. Every logical pixel offset in the layout
        /// is multiplied by it.
        /// </summary>
        private double DPIScaleRate = 1;
        /// <summary>
        /// Button size used for layout. The constructor resets it to 48 × DPIScaleRate, which is 60
        /// × 60 at 120 DPI.
        /// </summary>
        private Size appButtonSize = new Size(48, 48);
        
        /// <summary>
        /// Portal handle created event - triggered when the appbar window handle is created
        /// </summary>
        public event EventHandler OnPortalHandleCreated;

        /// <summary>
        /// Click menu item - triggered when mouse is clicked on any menu item
        /// </summary>
        public event ContextMenuItemClickHandler OnMenuItemClicked;

        /// <summary>
        /// Launch process - triggered when an application button is clicked
        /// </summary>
        public event LaunchProcessHandler OnLaunchProcess;
        #region Constructor

        /// <summary>
        /// Static constructor - read the configured dock position
        /// </summary>
        static AppBar()
        {
            // Runs before the first instance is built, so the configured edge is in place before
            // the constructor lays anything out.
            GetDockPosition();
        }

        /// <summary>
        /// Get Dock Position
        /// </summary>
        private static void GetDockPosition()
        {
           
            // Goes through the DockEgde setter, so a stored edge other than top or bottom is
            // ignored and the default ABE_TOP stays.
            DockEgde = ETFRegistryConfig.HKCU.Dock;
        }

        /// <summary>
        /// AppBar - class constructor
        /// </summary>
        public AppBar()
        {
            // The child controls must exist before the layout below, and the DPI read depends on
            // the form's scaling state that InitializeComponent sets up (AutoScaleMode.Dpi).
            InitializeComponent();

            DPI = (int)this.CurrentAutoScaleDimensions.ToPointF().X;
            DPIScaleRate = this.CurrentAutoScaleDimensions.ToPointF().X / 96f;
            // Both the button size and the gap are scaled here. appButtonDistance is scaled in
            // place, so calling this constructor path twice on one instance would scale it twice.
            appButtonSize = new Size((int)(48 * DPIScaleRate), (int)(48 * DPIScaleRate));
            appButtonDistance = (int)(appButtonDistance * DPIScaleRate);

            // With composition the form is black, which goes with the glass frame applied later by
            // ExtendFrame; it also gets a 9-pixel shadow inset and a 170 margin. Without
            // composition it uses the common back colour, no inset and a 160 margin, and
            // iniVisualEffectState records that the program started without composition.
            if (Win32Lib.DwmIsCompositionEnabled())
            {
                this.BackColor = Color.Black;

                isVisualEffectEnabled = true;
                shawdowWidth = (int)(9 * DPIScaleRate);
                AppButtonLeftStart = (int)(170 * DPIScaleRate);
            }
            else
            {
                this.BackColor = Framework.UIComponent.Common.commonBackColor;
                isVisualEffectEnabled = false;
                iniVisualEffectState = false;
                shawdowWidth = 0;
                AppButtonLeftStart = (int)(160 * DPIScaleRate);
            }
            // Hover timer for slide menus. OnPaintHoveredAppBtn starts it, and timer_Tick checks
            // after 3 seconds whether the cursor is still over the button or its menu. It is
            // created disabled.
            timer = new Timer();
            timer.Interval = 3000;//ms
            timer.Tick += new EventHandler(timer_Tick);
            timer.Enabled = false;

            // AB_HEIGHT is still 0 here, so this equals the screen height until QuerySetPos stores
            // the real value.
            AB_BottomY = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height - AB_HEIGHT;
            AB_TopY = 0;

            // appBarWidth is still 0 and there are no buttons or tab yet. This call therefore only
            // places the logo and hide button and refreshes taskBarWidth. The real layout follows
            // QuerySetPos in AppBar_Load.
            CalculatePosition();            
        }

        #endregion

        #region Variables / Properties / Classes (Public/Private)

        #region Public


        /// <summary>
        /// TaskBar position definitions
        /// </summary>
        public enum TaskBarDockedEdge
        {
            Bottom,
            Right,
            Top,
            Left,
            /// <summary>
            /// None is returned only by GetTaskBarEdge, when the state check skips the rectangle;
            /// GetEdge never produces it.
            /// </summary>
            None
        }

        /// <summary>
        /// Item identifiers passed to OnMenuItemClicked by the context-menu click handlers.
        /// </summary>
        public enum ContextMenuItemEnum
        {
            PasswordSetup,
            NotificationCenter,
            Tutorial,
            OnlineSupport,
            About,
            Help,
            Exit
        }

        /// <summary>
        /// The launch handler receives the clicked button's FilePath in ProcEventArgs, with an
        /// empty string as the second argument.
        /// </summary>
        public delegate void ContextMenuItemClickHandler(object sender, ContextMenuItemEnum item);
        public delegate void LaunchProcessHandler(object sender, ProcEventArgs args);

        #endregion
        #region Properties

        /// <summary>
        /// avaliable appbar edge positions (top/bottom edges only)
        /// </summary>
        public static ABEdge DockEgde
        {
            get
            {
                return dockEdge;
            }
            set
            {
                // Only top and bottom are stored; any other value is dropped without notice and
                // the previous edge stays. Assigning the edge does not move anything, which is why
                // callers follow it with DockChanges.
                if ((value == ABEdge.ABE_TOP) || (value == ABEdge.ABE_BOTTOM))
                {
                    dockEdge = value;
                }
            }
        }

        /// <summary>
        /// AppBar display position switch flag
        /// If set, the appbar is moved to the edge opposite to the TaskBar
        /// </summary>
        public static bool AutoOppositeToTaskBar
        {
            // Read only at load and when the shell reports a taskbar position change, so changing
            // it later takes effect on the next such event.
            get
            {
                return autoOppositeToTaskBar;
            }
            set
            {
                autoOppositeToTaskBar = value;
            }
        }

        /// <summary>
        /// Computer type - consumer or commercial
        /// </summary>
        public ComputerType AlririoMachineType
        {
            // An instance property over a static field: setting it on one instance changes it for
            // all. COMMERCIAL enables the ShowTab branches in the show, hide, position and message
            // code.
            get
            {
                
                return alririoMachineType;
            }
            set
            {
                 alririoMachineType = value;
            }
        }

        /// <summary>
        /// AppBar auto hide switch flag
        /// </summary>
        public bool AutoHideEnabled
        {
            get
            {
                return autoHideEnabled;
            }
            set
            {
                autoHideEnabled = value;
            }
        }

        /// <summary>
        /// Define current UI type
        /// </summary>
        public static SkinEnum Skin
        {
            // Selects the Commercial or Consumer images in ApplyUIResources and AddApps. A change
            // only shows after those run again.
            get
            {
                return skin;
            }
            set
            {
                skin = value;
            }
        }

        /// <summary>
        /// AppButton collections
        /// </summary>
        public System.Collections.ObjectModel.Collection<AppButton> AppBtnCollection
        {
            get
            {
                // Created on first read, so this property never returns null even though the
                // public backing field starts out null.
                if (appBtnCollection == null)
                {
                    appBtnCollection = new System.Collections.ObjectModel.Collection<AppButton>();
                }
                return appBtnCollection;
            }
        }


        #endregion
        #endregion
        #region ShowTab       
        /// <summary>
        /// AppButton collection backing field
        /// </summary>

        public System.Collections.ObjectModel.Collection<AppButton> appBtnCollection = null;
        #endregion

        #region Public Var

        /// <summary>
        /// Width of the taskbar window rectangle, written by GetNonAutoHideTaskBarEdge and
        /// GetTaskBarEdge. For a side taskbar it is the horizontal space the bar and tab keep clear
        /// of. It stays 0 until one of those methods reads the taskbar.
        /// </summary>
        public int taskBarWidth = 0;
        /// <summary>
        /// When true, a launch from an app button, or the clicked-by-app-buttons window message,
        /// toggles the bar through HideBarByLauncher.
        /// </summary>
        public bool HideBarByClickingeAPs = false;

        private Timer timer = null;
        /// <summary>
        /// Slide menu opened by the last hovered button, or null. RestoreAppButtonState hides it
        /// and clears this field.
        /// </summary>
        private ISlideMenu currentDisplayedSlideMenu = null;
        /// <summary>
        /// Button the hover timer is watching. timer_Tick reads its Bounds, so the timer should
        /// only run while this field is set.
        /// </summary>
        private AppButton currentFocusedAppButton = null;
        /// <summary>
        /// X of each button after the last layout, in collection order; a new array is built on
        /// each layout that has at least one button.
        /// </summary>
        private int[] currentBtnPosX = null;

        /// <summary>
        /// Tab window that stays on screen while the bar is away on COMMERCIAL machines. It is null
        /// until the first hide, the first-launch branch of AppBar_Shown, or a composition change
        /// creates it.
        /// </summary>
        public ShowTab.ShowTab showTab = null;

        #endregion
        #region Private Var

        /// <summary>
        /// Checked when a full-screen app closes; only a non-zero value makes that branch raise the
        /// bar with HWND_TOP.
        /// </summary>
        private IntPtr hWndPrev = IntPtr.Zero;

        /// <summary>
        /// EasyPortal style definitions. Commercial or consumer ui design
        /// </summary>
        private static SkinEnum skin = SkinEnum.Commercial;

        /// <summary>
        /// Default position
        /// </summary>
        private static ABEdge dockEdge = ABEdge.ABE_TOP;

        /// <summary>
        /// Load images
        /// </summary>
        private static Bitmap ETLogoImage = null;
        /// <summary>
        /// The background is drawn in three slices: left and right at their own size, and the
        /// middle tiled between them in OnPaint.
        /// </summary>
        private static Bitmap bgImage_L = null;
        private static Bitmap bgImage_M = null;
        private static Bitmap bgImage_R = null;

        /// <summary>
        /// Hide-button state images. DockChanges and AppBar_Load copy them to hideBtn after each
        /// ApplyUIResources call.
        /// </summary>
        private static Bitmap hideBtnNormalImage = null;
        private static Bitmap hideBtnHoverImage = null;
        private static Bitmap hideBtnPressedImage = null;
        private static Bitmap hideBtnDisabledImage = null;

        /// <summary>
        /// Machine type definition
        /// </summary>
        private static ComputerType alririoMachineType = ComputerType.CONSUMER;

        /// <summary>
        /// visual effect is enabled or not
        /// </summary>
        public static bool isVisualEffectEnabled = true;

        /// <summary>
        /// True when WTSRegisterSessionNotification succeeded. Dispose unregisters only in that
        /// case.
        /// </summary>
        private bool registeried = false;

        /// <summary>
        /// Program first time launch flag
        /// </summary>
        public static bool isFirstTimeLaunchInDT = false;
        /// <summary>
        /// Is application launched when Visual_effect is disable flag
        /// </summary>
        public bool iniVisualEffectState = true;
        #endregion
        #region Designer

        /// <summary>
        /// Designer container for components; Dispose disposes it when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Private Methods

        /// <summary>
        /// Load UI resources for the current dock edge, DPI and skin
        /// </summary>
        public void ApplyUIResources()
        {
            // Image sets are chosen along three axes: dock edge (Down images at the bottom, Up
            // images otherwise), DPI (exactly 96 versus the _120 set) and skin. The background set
            // also depends on whether composition is on.
            switch (DockEgde)
            {
                case ABEdge.ABE_BOTTOM:

                    if (DPI == 96)
                    {
                        hideBtnNormalImage = ((skin == SkinEnum.Commercial) ? AppBarRes.Commercial_HideBtn_Down_N : AppBarRes.Consumer_HideBtn_Down_N);
                        hideBtnHoverImage = ((skin == SkinEnum.Commercial) ? AppBarRes.Commercial_HideBtn_Down_H : AppBarRes.Consumer_HideBtn_Down_H);
                        hideBtnPressedImage = ((skin == SkinEnum.Commercial) ? AppBarRes.Commercial_HideBtn_Down_P : AppBarRes.Consumer_HideBtn_Down_P);
                        hideBtnDisabledImage = ((skin == SkinEnum.Commercial) ? AppBarRes.Commercial_HideBtn_Down_D : AppBarRes.Consumer_HideBtn_Down_D);

                        if (isVisualEffectEnabled == true)
                        {
                            bgImage_L = AppBarRes.PortalBottom_BG_L;
                            bgImage_M = AppBarRes.PortalBottom_BG_M;
                            bgImage_R = AppBarRes.PortalBottom_BG_R;
                            // With composition no transparency key is set. Without it the key
                            // (255, 0, 255) is used, and the form renders any pixel of exactly
                            // that colour see-through.
                            this.TransparencyKey = Color.Empty;
                        }
                        else
                        {
                            bgImage_L = AppBarRes.PortalBottomNoTransparent_BG_L;
                            bgImage_M = AppBarRes.PortalBottomNoTransparent_BG_M;
                            bgImage_R = AppBarRes.PortalBottomNoTransparent_BG_R;
                            this.TransparencyKey = Color.FromArgb(255, 0, 255);
                        }
                    }
                    else
                    {
                        hideBtnNormalImage = ((skin == SkinEnum.Commercial) ? AppBarRes.Commercial_HideBtn_Down_N_120 : AppBarRes.Consumer_HideBtn_Down_N_120);
                        hideBtnHoverImage = ((skin == SkinEnum.Commercial) ? AppBarRes.Commercial_HideBtn_Down_H_120 : AppBarRes.Consumer_HideBtn_Down_H_120);
                        hideBtnPressedImage = ((skin == SkinEnum.Commercial) ? AppBarRes.Commercial_HideBtn_Down_P_120 : AppBarRes.Consumer_HideBtn_Down_P_120);
                        hideBtnDisabledImage = ((skin == SkinEnum.Commercial) ? AppBarRes.Commercial_HideBtn_Down_D_120 : AppBarRes.Consumer_HideBtn_Down_D_120);

                        if (isVisualEffectEnabled == true)
                        {
                            bgImage_L = AppBarRes.PortalBottom_BG_L_120;
                            bgImage_M = AppBarRes.PortalBottom_BG_M_120;
                            bgImage_R = AppBarRes.PortalBottom_BG_R_120;
                            this.TransparencyKey = Color.Empty;
                        }
                        else
                        {
                            bgImage_L = AppBarRes.PortalBottomNoTransparent_BG_L_120;
                            bgImage_M = AppBarRes.PortalBottomNoTransparent_BG_M_120;
                            bgImage_R = AppBarRes.PortalBottomNoTransparent_BG_R_120;
                            this.TransparencyKey = Color.FromArgb(255, 0, 255);
                        }
                    }
                    break;

                // Top, right and any other value share the Up images. The setter only stores top
                // or bottom, so in practice this is the top case.
                case ABEdge.ABE_TOP:
                case ABEdge.ABE_RIGHT:
                default:
                    if (DPI == 96)
                    {
                        hideBtnNormalImage = ((Skin == SkinEnum.Commercial) ? AppBarRes.Commercial_HideBtn_Up_N : AppBarRes.Consumer_HideBtn_Up_N);
                        hideBtnHoverImage = ((Skin == SkinEnum.Commercial) ? AppBarRes.Commercial_HideBtn_Up_H : AppBarRes.Consumer_HideBtn_Up_H);
                        hideBtnPressedImage = ((Skin == SkinEnum.Commercial) ? AppBarRes.Commercial_HideBtn_Up_P : AppBarRes.Consumer_HideBtn_Up_P);
                        hideBtnDisabledImage = ((Skin == SkinEnum.Commercial) ? AppBarRes.Commercial_HideBtn_Up_D : AppBarRes.Consumer_HideBtn_Up_D);

                        if (isVisualEffectEnabled == true)
                        {
                            bgImage_L = AppBarRes.PortalTop_BG_L;
                            bgImage_M = AppBarRes.PortalTop_BG_M;
                            bgImage_R = AppBarRes.PortalTop_BG_R;
                            this.TransparencyKey = Color.Empty;
                        }
                        else
                        {
                            bgImage_L = AppBarRes.PortalNoTransparent_BG_L;
                            bgImage_M = AppBarRes.PortalNoTransparent_BG_M;
                            bgImage_R = AppBarRes.PortalNoTransparent_BG_R;
                            this.TransparencyKey = Color.FromArgb(255, 0, 255);
                        }
                    }
                    else
                    {
                        hideBtnNormalImage = ((Skin == SkinEnum.Commercial) ? AppBarRes.Commercial_HideBtn_Up_N_120 : AppBarRes.Consumer_HideBtn_Up_N_120);
                        hideBtnHoverImage = ((Skin == SkinEnum.Commercial) ? AppBarRes.Commercial_HideBtn_Up_H_120 : AppBarRes.Consumer_HideBtn_Up_H_120);
                        hideBtnPressedImage = ((Skin == SkinEnum.Commercial) ? AppBarRes.Commercial_HideBtn_Up_P_120 : AppBarRes.Consumer_HideBtn_Up_P_120);
                        hideBtnDisabledImage = ((Skin == SkinEnum.Commercial) ? AppBarRes.Commercial_HideBtn_Up_D_120 : AppBarRes.Consumer_HideBtn_Up_D_120);

                        if (isVisualEffectEnabled == true)
                        {
                            bgImage_L = AppBarRes.PortalTop_BG_L_120;
                            bgImage_M = AppBarRes.PortalTop_BG_M_120;
                            bgImage_R = AppBarRes.PortalTop_BG_R_120;
                            this.TransparencyKey = Color.Empty;
                        }
                        else
                        {
                            bgImage_L = AppBarRes.PortalNoTransparent_BG_L_120;
                            bgImage_M = AppBarRes.PortalNoTransparent_BG_M_120;
                            bgImage_R = AppBarRes.PortalNoTransparent_BG_R_120;
                            this.TransparencyKey = Color.FromArgb(255, 0, 255);
                        }
                    }
                    break;
            }

            if (DPI == 96)
            {
                ETLogoImage = AppBarRes.Empowering_logotype;
            }
            else
            {
                ETLogoImage = AppBarRes.Empowering_logotype_120;
            }
            eLogo.Image = ETLogoImage;
            // The bar height follows the left background slice, so it changes with edge, DPI and
            // composition. QuerySetPos and OnPaint read these same bitmaps, so both need this
            // method to have run first.
            AB_HEIGHT = bgImage_L.Height;
            this.Invalidate();
        }

        /// <summary>
        /// Calculate AB size, position of the AppBar window, AppBuutons and ShowTab
        /// </summary>
        public void CalculatePosition()
        {
            // The form width is reset from appBarWidth, so QuerySetPos should already have run for
            // the current button count.
            this.Width = appBarWidth;

            if (DockEgde == ABEdge.ABE_TOP)
            {
                // Top dock: the logo sits 15 logical pixels in from the left plus the shadow
                // inset, and 8 down. At 120 DPI with composition this gives 18 + 11 = 29 for X and
                // 10 for Y.
                this.eLogo.Location = new Point((int)(15 * DPIScaleRate) + shawdowWidth, (int)(8 * DPIScaleRate));

                // The hide button is centred in the right margin, which is AppButtonLeftStart
                // wide. Example: width 600, margin 170, button 20 wide gives X = 600 - 85 - 10 =
                // 505.
                this.hideBtn.Location = new Point(this.Width - AppButtonLeftStart / 2 - this.hideBtn.Width / 2, (int)(15 * DPIScaleRate));
            }
            else
            {
                // Bottom dock: both controls are anchored to the bar's bottom edge, the logo 6 and
                // the hide button 13 logical pixels above it.
                this.eLogo.Location = new Point((int)(15 * DPIScaleRate) + shawdowWidth, this.Height - eLogo.Height - (int)(6 * DPIScaleRate));

                this.hideBtn.Location = new Point(this.Width - AppButtonLeftStart / 2 - this.hideBtn.Width / 2, (int)(this.Height - 13 * DPIScaleRate - this.hideBtn.Height));
            }

            // The bar's horizontal place depends on the tab, and the button places depend on the
            // width set above; this method changes neither Y nor height.
            CalculateAppBarPosition();
            CalculateAppBtnPosition();
        }

        /// <summary>
        /// Calculate AppBar position function
        /// </summary>
        public void CalculateAppBarPosition()
        {
            // Called before the tab check, so taskBarWidth is refreshed on every call even when
            // there is no tab.
            TaskBarDockedEdge taskBarEdge = GetTaskBarEdge();
            int screenWidth = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Width;
            int showTabX;
            int showTabWith;

            // Without a tab the bar keeps its X. Y is never changed in this method.
            if (showTab != null)
            {
                showTabX = showTab.Location.X;
                showTabWith = showTab.Width;

                if (taskBarEdge == TaskBarDockedEdge.Right)
                {
                    // The bar is centred on the tab when that fits; otherwise it is clamped to the
                    // left screen edge or to the left of a right-side taskbar. Example: screen
                    // 1920, bar 600, tab 100, taskbar 60 allows centring for 250 <= X <= 1920 -
                    // 350 - 60 = 1510; a tab at X 800 puts the bar at 550.
                    if ((showTabX >= (this.Width - showTabWith) / 2) && (showTabX <= (screenWidth - (this.Width + showTabWith) / 2 - taskBarWidth)))
                    {
                        this.Location = new Point(showTabX - (this.Width - showTabWith) / 2, this.Location.Y);
                    }
                    else if (showTabX < (this.Width - showTabWith) / 2)
                    {
                        this.Location = new Point(0, this.Location.Y);
                    }
                    else
                    {
                        this.Location = new Point(screenWidth - this.Width - taskBarWidth, this.Location.Y);
                    }
                }
                else if (taskBarEdge == TaskBarDockedEdge.Left)
                {
                    // Same rule with the left limit moved right by the taskbar width; when the bar
                    // cannot be centred on the tab on the left side, it is clamped to X =
                    // taskBarWidth.
                    if ((showTabX >= (this.Width - showTabWith) / 2 + taskBarWidth) && (showTabX <= (screenWidth - (this.Width + showTabWith) / 2)))
                    {
                        this.Location = new Point(showTabX - (this.Width - showTabWith) / 2, this.Location.Y);
                    }
                    else if (showTabX < (this.Width - showTabWith) / 2 + taskBarWidth)
                    {
                        this.Location = new Point(taskBarWidth, this.Location.Y);
                    }
                    else
                    {
                        this.Location = new Point(screenWidth - this.Width, this.Location.Y);
                    }
                }
                else
                {
                    // Bottom, top or None: only the screen edges limit the bar.
                    if ((showTabX >= (this.Width - showTabWith) / 2) && (showTabX <= (screenWidth - (this.Width + showTabWith) / 2)))
                    {
                        this.Location = new Point(showTabX - (this.Width - showTabWith) / 2, this.Location.Y);
                    }
                    else if (showTabX < (this.Width - showTabWith) / 2)
                    {
                        this.Location = new Point(0, this.Location.Y);
                    }
                    else
                    {
                        this.Location = new Point(screenWidth - this.Width, this.Location.Y);
                    }
                }
            }
        }

        /// <summary>
        /// Calculate AppButton position function
        /// </summary>
        public void CalculateAppBtnPosition()
        {
            // Vertical inset of 3 pixels at 96 DPI and 7 otherwise, used only when docked top.
            int posYOffset = (DPI == 96) ? 3 : 7;
            // With no buttons nothing moves and currentBtnPosX keeps its previous array.
            if (AppBtnCollection.Count > 0)
            {
                currentBtnPosX = new int[AppBtnCollection.Count];
                this.Width = appBarWidth;

                for (int i = 0; i < AppBtnCollection.Count; i++)
                {
                    AppButton appButton = AppBtnCollection[i];

                    if (DockEgde == ABEdge.ABE_TOP)
                    {
                        // Buttons step by their own width plus the gap. At 96 DPI, button 48 and
                        // gap 30 give X = 170, 248 and 326 for three buttons.
                        appButton.Location = new Point(AppButtonLeftStart + i * (appButton.Size.Width + appButtonDistance), posYOffset);
                    }
                    else if (DockEgde == ABEdge.ABE_BOTTOM)
                    {
                        // Bottom dock: each button sits 1 pixel above the bar's bottom, using
                        // appButtonSize rather than the button's own height. Edges other than top
                        // or bottom leave the location unchanged.
                        appButton.Location = new Point(AppButtonLeftStart + i * (appButton.Size.Width + appButtonDistance), this.Height - appButtonSize.Height - 1);
                    }
                    currentBtnPosX[i] = appButton.Location.X;
                }

            }
        }

        /// <summary>
        /// docktype is changes
        /// </summary>
        public void DockChanges()
        {
            // First we need to notify the system that we are closing if we've been docked previously.
            // Then register again in order to give us the opportunity to change positions.
            SHAppBarMessage(ABMsg.ABM_REMOVE);
            // Reset before re-registering, so the flag reflects only whether this ABM_NEW
            // succeeded.
            barRegistered = false;
            barRegistered = SHAppBarMessage(ABMsg.ABM_NEW) != 0;

            // Images must be reloaded before QuerySetPos, which sizes the bar from bgImage_L.
            ApplyUIResources();

            // hideBtn holds its own image references, so the new edge's images have to be copied
            // over explicitly.
            this.hideBtn.NormalImage = hideBtnNormalImage;
            this.hideBtn.HoverImage = hideBtnHoverImage;
            this.hideBtn.PressedImage = hideBtnPressedImage;
            this.hideBtn.DisabledImage = hideBtnDisabledImage;

            // Requesting position from OS, for notify OS that we have switched to alternative positions.
            QuerySetPos();
            // Set Calculate current button position 
            CalculatePosition();

            // The tab snaps to Y 0 at the top, or to screen height minus its height at the bottom,
            // for example 1080 - 30 = 1050.
            if (showTab != null)
            {
                if (DockEgde == ABEdge.ABE_TOP)
                {
                    showTab.currentY = 0;
                }
                else
                {
                    showTab.currentY = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height - showTab.Size.Height;
                }

                showTab.UpdateDockedPostion();
            }
            this.Invalidate();
        }

        /// <summary>
        /// Add Application button to AppBar
        /// </summary>
        /// <param name="count">Application btn count</param>
        /// <param name="application">Application value</param>
        public void AddApps(int count, Host.Application application)
        {
            // Buttons are appended in call order, and that order fixes each button's slot in
            // CalculateAppBtnPosition.
            AppButton btn = new AppButton();

            btn.AppID = application.ID;
            btn.Name = application.AppName;
            btn.FilePath = application.FilePath;
            btn.HasMenu = application.HasMenu;
            // Size 48 × DPIScaleRate, matching appButtonSize so the layout arithmetic agrees with
            // the real controls.
            btn.Size = new System.Drawing.Size((int)(48 * DPIScaleRate), (int)(48 * DPIScaleRate));
           
            // The commercial skin uses shared frame images plus the app's own CommercialAppImage.
            // The consumer skin uses the app's own state images and no separate app image.
            if (skin == SkinEnum.Commercial)
            {
                if(DPI == 96)
                {                  
                    btn.NormalImage = AppBarRes.Commercial_ApBtn_N;
                    btn.HoverImage = AppBarRes.Commercial_ApBtn_H;
                    btn.PressedImage = AppBarRes.Commercial_ApBtn_P;
                    btn.DisabledImage = AppBarRes.Commercial_ApBtn_D;
                    btn.AppImage = application.CommercialAppImage;
                }
                else
                {      
                    btn.NormalImage = AppBarRes.Commercial_ApBtn_N_120;
                    btn.HoverImage = AppBarRes.Commercial_ApBtn_H_120;
                    btn.PressedImage = AppBarRes.Commercial_ApBtn_P_120;
                    btn.DisabledImage = AppBarRes.Commercial_ApBtn_D_120;
                    btn.AppImage = application.CommercialAppImage;
                }
            }
            else
            {
                // Consumer images are taken only when exactly three are supplied (normal, hover,
                // pressed); otherwise no state images are assigned here. The normal image doubles
                // as the disabled one.
                if (application.ConsumerAppImages != null && application.ConsumerAppImages.Length == 3)
                {
                    btn.NormalImage = application.ConsumerAppImages[0];
                    btn.HoverImage = application.ConsumerAppImages[1];
                    btn.PressedImage = application.ConsumerAppImages[2];
                    btn.DisabledImage = btn.NormalImage;
                }
                btn.AppImage = null;
            }
            btn.AppNameImage = application.AppNameImage;

            // Hover opens the slide menu and starts the hover timer. Down, up, click and move
            // together tell a real click apart from a press during which the button moved.
            btn.MouseHover += new EventHandler(OnPaintHoveredAppBtn);
            btn.MouseClick += new MouseEventHandler(btn_MouseClick);
            btn.MouseDown += new MouseEventHandler(btn_MouseDown);
            btn.MouseUp += new MouseEventHandler(btn_MouseUp);
            btn.Move += new EventHandler(btn_Move);
            // Added to Controls so it is drawn, and to AppBtnCollection for width and layout.
            // QuerySetPos and CalculatePosition must run afterwards for the new button to get its
            // place.
            this.Controls.Add(btn);
            AppBtnCollection.Add(btn);
        }

        /// <summary>
        /// isBtnMouseDown records a left press on a button. isMouseMoving blocks the launch in
        /// btn_MouseClick when the button's Move event fired during the press.
        /// </summary>
        private bool isBtnMouseDown = false;
        private bool isMouseMoving = false;
        /// <summary>
        /// Application button move event function
        /// </summary>
        /// <param name="sender">button</param>
        /// <param name="e">EventArgs</param>
        private void btn_Move(object sender, EventArgs e)
        {        
             // Any change to the button's location counts as motion. btn_MouseDown clears the flag
             // before the press, and btn_MouseUp and btn_MouseClick clear it after use.
             isMouseMoving = true;
        }

        private void btn_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button arms this handling. BringToFront keeps the pressed button above
            // its neighbours.
            if (e.Button == MouseButtons.Left)
            {
                isMouseMoving = false;
                // Cleared so the next left release can hide the button's menu once.
                hidedMenu = false;            
                isBtnMouseDown = true;
                AppButton button = sender as AppButton;
                if (button != null)
                {
                    button.BringToFront();
                }
            }
        }

        private void btn_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (isBtnMouseDown == true)
                {
                    AppButton button = sender as AppButton;

                    if (button != null)
                    {
                        // display menu only for "has/menu" apps:
                        if (button.HasMenu == true)
                        {
                            // The slide menu lives in the button's Tag. A left release hides it at
                            // most once per press, tracked by hidedMenu.
                            ISlideMenu menu = button.Tag as ISlideMenu;

                            if (menu != null)
                            {
                                if (hidedMenu == false)
                                {
                                    menu.HideMenu();
                                    hidedMenu = true;
                                }   
                            }
                        }
                    }
                }
            }
            isMouseMoving = false;
        }

        private void btn_MouseClick(object sender, MouseEventArgs e)
        {
            // Stops the hover timer so timer_Tick does not act on this button while the launch
            // runs.
            timer.Enabled = false;
            AppButton button = sender as AppButton;


            if (button != null)
            {

                // display menu only for "has/menu" apps:
                if (button.HasMenu == true)
                {
                    ISlideMenu menu = button.Tag as ISlideMenu;

                    if (menu != null)
                    {
                        menu.HideMenu();
                    }
                }
                // Launches only when there is a subscriber and the button did not move during the
                // press; the handler receives the button's FilePath.
                if ((this.OnLaunchProcess != null) && (isMouseMoving == false))
                {
                    OnLaunchProcess(sender, new ProcEventArgs(button.FilePath, ""));

                    // The current slidedIn is passed as the hide flag. A visible bar slides away
                    // and the form is then hidden and minimised; a hidden bar comes back and is
                    // shown.
                    if (HideBarByClickingeAPs == true)
                    {
                        HideBarByLauncher(slidedIn);

                        //if in dialog, not hide all
                        if (AboutDialog.isAboutDialogRunning == false)
                        {
                            // HideBarByLauncher has already flipped slidedIn, so the value tested
                            // here is the new state.
                            if (slidedIn == true)//show window
                            {
                                this.WindowState = FormWindowState.Normal;
                                this.Show();

                            }
                            else
                            {
                                this.Hide();
                                this.WindowState = FormWindowState.Minimized;
                            }
                        }
                    }
                }
            }
            isMouseMoving = false;
        }
        /// <summary>
        /// hide appbar button click function
        /// </summary>
        /// <param name="sender">button</param>
        /// <param name="e">EventArgs</param>
        private void hideBtn_Click(object sender, EventArgs e)
        {
            // Always asks for a hide, which only slides the bar when autoHideEnabled is true and
            // no About dialog is open. The form is hidden and minimised either way.
            HideBar(true);
            this.Hide();
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// OnlineSupport menu item click function
        /// </summary>
        /// <param name="sender">MenuItem</param>
        /// <param name="e">EventArgs</param>
        private void onlineSupportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each menu handler forwards its item identity through OnMenuItemClicked; with no
            // subscriber the click does nothing.
            if (OnMenuItemClicked != null)
                OnMenuItemClicked(sender, ContextMenuItemEnum.OnlineSupport);
        }

        /// <summary>
        /// About menu item click function
        /// </summary>
        /// <param name="sender">MenuItem</param>
        /// <param name="e">EventArgs</param>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (OnMenuItemClicked != null)
                OnMenuItemClicked(sender, ContextMenuItemEnum.About);
        }

        /// <summary>
        /// Help menu item click function
        /// </summary>
        /// <param name="sender">MenuItem</param>
        /// <param name="e">EventArgs</param>
        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (OnMenuItemClicked != null)
                OnMenuItemClicked(sender, ContextMenuItemEnum.Help);
        }

        /// <summary>
        /// Exit menu item click function
        /// </summary>
        /// <param name="sender">MenuItem</param>
        /// <param name="e">EventArgs</param>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Exit only raises the event; this handler does not close the form.
            if (OnMenuItemClicked != null)
                OnMenuItemClicked(sender, ContextMenuItemEnum.Exit);
        }

        /// <summary>
        /// Appbar handler function - raises OnPortalHandleCreated while appbar is created
        /// </summary>
        /// <param name="sender">AppBar</param>
        /// <param name="e">EventArgs</param>
        private void AppBar_HandleCreated(object sender, EventArgs e)
        {
            // base.OnHandleCreated in the override below raises this event, so subscribers run
            // before the session-notification registration that follows it.
            if (OnPortalHandleCreated != null)
                OnPortalHandleCreated(sender, e);
        }

        /// <summary>
        /// Load event - register appbar and activating taskbar opposite functionality
        /// </summary>
        /// <param name="sender">AppBar</param>
        /// <param name="e">EventArgs</param>
        private void AppBar_Load(object sender, EventArgs e)
        {
            // Registering places the bar by its background image's height
            ApplyUIResources();
            // barRegistered starts false, so this takes the register branch: it creates the
            // callback message and, once ABM_NEW succeeds, places the bar through QuerySetPos.
            RegisterAppBar();

            if (AutoOppositeToTaskBar == true)
            {
                // Reads the taskbar rectangle directly, without the state check that
                // GetTaskBarEdge makes, and refreshes taskBarWidth.
                TaskBarDockedEdge taskBarEdge = GetNonAutoHideTaskBarEdge();

                // A top taskbar pushes the bar to the bottom and a bottom taskbar pushes it to the
                // top. Left and right taskbars leave the edge as it is.
                if (taskBarEdge == TaskBarDockedEdge.Top)
                {
                    if (DockEgde == ABEdge.ABE_TOP)
                    {
                        DockEgde = ABEdge.ABE_BOTTOM;
                        DockChanges();
                    }
                }
                else if (taskBarEdge == TaskBarDockedEdge.Bottom)
                {
                    if (DockEgde == ABEdge.ABE_BOTTOM)
                    {
                        DockEgde = ABEdge.ABE_TOP;
                        DockChanges();
                    }
                }
            }

            // Runs again whether or not the edge changed, so the hide-button images below always
            // match the final edge.
            ApplyUIResources();

            this.hideBtn.NormalImage = hideBtnNormalImage;
            this.hideBtn.HoverImage = hideBtnHoverImage;
            this.hideBtn.PressedImage = hideBtnPressedImage;
            this.hideBtn.DisabledImage = hideBtnDisabledImage;

            this.hideBtn.Width = hideBtn.Width;
            this.hideBtn.Height = hideBtn.Height;

            // The form starts hidden and fully transparent. AppBar_Shown decides where it goes and
            // restores Opacity to 1 on its normal branch.
            this.Hide();
            this.Opacity = 0;
            this.BackColor = Color.Black;
            // The black back colour and the extended frame are set here regardless of the
            // composition state found in the constructor.
            ExtendFrame(this);
        }

        /// <summary>
        /// Extend frame (glass effect)
        /// </summary>
        /// <param name="form">Form</param>
        public void ExtendFrame(Form form)
        {
            // Right margin -1 and the others 0 are handed to the DWM wrapper. The same call is
            // applied to the tab form when composition turns on.
            LibDWMWrapper.NativeMethods.Margins margins = new LibDWMWrapper.NativeMethods.Margins();
            margins.Left = 0;
            margins.Right = -1;
            margins.Top = 0;
            margins.Bottom = 0;

            LibDWMWrapper.ExtendFrame(form, ref margins);
        }
        /// <summary>
        /// mouse enter event - when mouse enters appbar
        /// </summary>
        /// <param name="sender">AppBar</param>
        /// <param name="e">EventArgs</param>
        private void AppBar_MouseEnter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// mouse leave event
        /// </summary>
        /// <param name="sender">AppBar</param>
        /// <param name="e">EventArgs</param>
        private void AppBar_MouseLeave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// AppBar_MouseUp event - capturing right-clicking event and show context menu of the appbar
        /// </summary>
        /// <param name="sender">AppBar</param>
        /// <param name="e">MouseEventArgs</param>
        private void AppBar_MouseUp(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Right:
                    // e is relative to the control clicked: the bar or its logo
                    this.contextMenuStrip.Show((Control)sender, new Point(e.X, e.Y));

                    // Opening the context menu closes any open slide menu and stops the hover
                    // timer, so the two menus do not show together.
                    if (currentDisplayedSlideMenu != null)
                    {
                        timer.Enabled = false;
                        RestoreAppButtonState();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// AppBar_FormClosing event - dispose appbar
        /// </summary>
        /// <param name="sender">AppBar</param>
        /// <param name="e">EventArgs</param>
        private void AppBar_FormClosing(object sender, FormClosingEventArgs e)
        {
            // RegisterAppBar toggles on barRegistered: for a registered bar this sends ABM_REMOVE.
            // The timer is then stopped and disposed.
            RegisterAppBar();
            timer.Enabled = false;
            timer.Dispose();
        }

        /// <summary>
        /// Shown event - do necessary initialize tasks
        /// </summary>
        /// <param name="sender">AppBar</param>
        /// <param name="e">EventArgs</param>
        private void AppBar_Shown(object sender, System.EventArgs e)
        {
            // User painting with all painting done in WM_PAINT and double buffering lets OnPaint
            // redraw the background slices without visible erasing.
            this.SetStyle(ControlStyles.UserPaint |
                   ControlStyles.AllPaintingInWmPaint |
                   ControlStyles.DoubleBuffer, true);

            switch (DockEgde)
            {
                case ABEdge.ABE_TOP:
                    // After a taskbar-forced edge change the shell query is skipped and only the
                    // stored Y is reset; otherwise the bar is placed through QuerySetPos and laid
                    // out. Either way it is then parked just off screen.
                    if (isTaskbarForceDockChange == true)
                    {
                        AB_TopY = 0;
                    }
                    else
                    {
                        //Requesting position from OS, for notify OS that we have switched to alternative positions.
                        QuerySetPos();
                        CalculatePosition();
                    }

                    //Move Appbar hide position to off screen position
                    this.Location = new Point(this.Location.X, -AB_HEIGHT);
                    break;

                case ABEdge.ABE_BOTTOM:
                    if (isTaskbarForceDockChange == true)
                    {
                        // Bottom dock at rest sits at screen height minus bar height, for example
                        // 1080 - 80 = 1000.
                        AB_BottomY = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height - AB_HEIGHT;
                    }
                    else
                    {
                        //Requesting position from OS, for notify OS that we have switched to alternative positions.
                        QuerySetPos();
                        CalculatePosition();
                    }

                    //Move Appbar hide position to off screen position
                    this.Location = new Point(this.Location.X, System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height);
                    break;
            }

            // On a COMMERCIAL first launch the bar stays hidden with only the tab shown, and
            // slidedIn = false records that state.
            if ((isFirstTimeLaunchInDT == true) && (alririoMachineType == ComputerType.COMMERCIAL))
            {
                this.firstTimeLaunch = false;

                // The tab is created before CalculateAppBarPosition so the bar can be centred on
                // it.
                showTab = new ShowTab.ShowTab(this);
                showTab.Show();
                isFirstTimeHideBar = false;
                CalculateAppBarPosition();
                slidedIn = false;
            }
            else
            {
                // Otherwise, on COMMERCIAL machines that have no tab yet, one is created at its
                // docked Y. The bar is then made visible at full opacity and slid in.
                if (alririoMachineType == ComputerType.COMMERCIAL)
                {
                    if (isFirstTimeHideBar == true)
                    {
                        if (DockEgde == ABEdge.ABE_TOP)
                        {
                            showTab = new ShowTab.ShowTab(this);

                            showTab.currentY = 0;
                            showTab.UpdateDockedPostion();
                        }
                        else
                        {
                            showTab = new ShowTab.ShowTab(this);

                            showTab.currentY = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height - showTab.Size.Height;
                            showTab.UpdateDockedPostion();
                        }
                        isFirstTimeHideBar = false;
                    }
                }
                CalculateAppBarPosition();

                this.Show();
                this.Opacity = 1;
                // firstTimeLaunch is still true during this call, so on COMMERCIAL machines
                // HideBar takes its first-launch branch: start off screen, hide the tab, slide in.
                HideBar(false);
                firstTimeLaunch = false;
            }
        }
        #endregion


        #region Private Var
        /// <summary>
        /// True until a tab has been created by a hide, the Shown handler or a composition change;
        /// each of those clears it after creating the tab.
        /// </summary>
        private bool isFirstTimeHideBar = true;
        /// <summary>
        /// Set by the ABN_POSCHANGED handler before a taskbar-driven edge flip. The Shown and hide
        /// branches then skip shell queries and snap to the off-screen position, and HideBar clears
        /// the flag.
        /// </summary>
        private bool isTaskbarForceDockChange = false;
        /// <summary>
        /// True until AppBar_Shown finishes. HideBar uses it to take the first-launch slide and to
        /// ignore the tab's hidden flag.
        /// </summary>
        private bool firstTimeLaunch = true;
        #endregion
        #region AppBar Functions
        /// <summary>
        /// Registering or unregistering the appbar
        /// </summary>
        private void RegisterAppBar()
        {
            if (barRegistered == false)
            {
                // A fresh GUID string gives a message name no other window uses, so
                // RegisterWindowMessage returns a number private to this bar's shell callbacks.
                string callback_uid = Guid.NewGuid().ToString();
                callbackMsgID = Win32Lib.RegisterWindowMessage(callback_uid);

                // RegisterWindowMessage returns 0 on failure. The exception then leaves this
                // method before ABM_NEW is sent.
                if (callbackMsgID == 0)
                {
                    throw new Exception("Unable to register a window message");
                }

                // ABM_NEW returns non-zero on success, and only then is the bar placed. On failure
                // barRegistered stays false.
                if (SHAppBarMessage(ABMsg.ABM_NEW) != 0)
                {
                    barRegistered = true;
                    QuerySetPos();
                }
            }
            else
            {
                // The second call removes the bar, so two calls in a row leave it unregistered.
                SHAppBarMessage(ABMsg.ABM_REMOVE);
                barRegistered = false;
            }
        }


        public void QuerySetShowTabPos()
        {
            RECT accessBarRectTab;

            // The tab's X comes from the registry; a negative value means nothing is stored. The
            // fallback is the tab's current X if it was moved, else screen centre, for example
            // 1920 / 2 - 100 / 2 = 910.
            int tabXPos = ETFRegistryConfig.HKCU.eTabPosX;
            if (tabXPos < 0)
            {
                tabXPos = (showTab.isTabChangedPos == true)? showTab.currentX : (System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Width / 2 - showTab.Width / 2);
            }

            // A tab moved during this session overrides the stored value in every case.
            if (showTab.isTabChangedPos == true)
            {
                tabXPos = showTab.currentX;
            }

            // Clamped so the tab stays fully on screen; with screen 1920 and tab 100, X is limited
            // to 0..1820.
            if (tabXPos > System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Width - showTab.Width)
            {
                tabXPos = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Width - showTab.Width;
            }
            else if (tabXPos < 0)
            {
                tabXPos = 0;
            }

            showTab.showTabXPos = tabXPos;

            // The first query uses a full-height column at the tab's X, which the shell adjusts so
            // it does not overlap other appbars such as the taskbar.
            accessBarRectTab = new RECT(tabXPos, 0, tabXPos + showTab.Width, System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height);
            SHAppBarMessage(Library.Enum.ABMsg.ABM_QUERYPOS, ref accessBarRectTab);

            // The column is then cut to the tab's height at the docked edge and queried again, so
            // the final rectangle is tab-sized and clear of other bars.
            switch (DockEgde)
            {
                case ABEdge.ABE_TOP:
                    accessBarRectTab.bottom = accessBarRectTab.top + showTab.Size.Height;
                    break;
                case ABEdge.ABE_BOTTOM:
                    accessBarRectTab.top = accessBarRectTab.bottom - showTab.Size.Height;
                    break;
            }

            SHAppBarMessage(Library.Enum.ABMsg.ABM_QUERYPOS, ref accessBarRectTab);

            switch (DockEgde)
            {
                case ABEdge.ABE_TOP:
                    showTab.currentY = accessBarRectTab.top;
                    break;
                case ABEdge.ABE_BOTTOM:
                    showTab.currentY = accessBarRectTab.top;
                    break;
            }


            // Only queries are sent here; the tab is moved with MoveWindow to the adjusted
            // rectangle.
            showTab.showTabXPos = accessBarRectTab.left;
            Framework.Library.Win32Lib.MoveWindow(showTab.Handle, accessBarRectTab.left, accessBarRectTab.top, (accessBarRectTab.right - accessBarRectTab.left), (accessBarRectTab.bottom - accessBarRectTab.top), true);
            // On COMMERCIAL machines the bar is then centred again on the new tab position.
            if (alririoMachineType == ComputerType.COMMERCIAL)
            {//reset showTab, also appbar, then warp everything into the appbar as a whole
                
                CalculateAppBarPosition();
            }
        }
        /// <summary>
        /// Set the appbar position
        /// </summary>
        public void QuerySetPos()
        {
            RECT rectEyeQ;
            RECT accessBarRectTab = new RECT();

            // Width is twice the margin plus the buttons and the gaps between them. At 96 DPI with
            // composition and three buttons: 170 × 2 + 48 × 3 + 30 × 2 = 544. The single-button
            // width is 170 × 2 + 48 = 388.
            int appButtonSumWidth = AppButtonLeftStart * 2 + appButtonSize.Width;
            int btnSumWidth = AppButtonLeftStart * 2 + appButtonSize.Width*AppBtnCollection.Count + appButtonDistance * (AppBtnCollection.Count - 1);

            // The single-button width is also used for zero buttons, where btnSumWidth would
            // subtract one gap too many.
            appBarWidth = (AppBtnCollection.Count > 1) ? btnSumWidth : appButtonSumWidth;

            // The first query starts from a full-height column centred on the primary screen.
            rectEyeQ = new RECT(System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Width / 2 - appBarWidth / 2, 0,
                System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Width / 2 + appBarWidth / 2, System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height);

            // The tab's X is resolved and clamped exactly as in QuerySetShowTabPos before its
            // first query.
            if (showTab != null)
            {
                int tabXPos = ETFRegistryConfig.HKCU.eTabPosX;
                if (tabXPos < 0)
                {
                    tabXPos = (showTab.isTabChangedPos == true)? showTab.currentX : (System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Width / 2 - showTab.Width / 2);
                }

                if (showTab.isTabChangedPos == true)
                {
                    tabXPos = showTab.currentX;
                }

                if (tabXPos > System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Width - showTab.Width)
                {
                    tabXPos = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Width - showTab.Width;
                }
                else if (tabXPos < 0)
                {
                    tabXPos = 0;
                }

                showTab.showTabXPos = tabXPos;

                accessBarRectTab = new RECT(tabXPos, 0, tabXPos + showTab.Width, System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height);
                SHAppBarMessage(Library.Enum.ABMsg.ABM_QUERYPOS, ref accessBarRectTab);
            }
            
            // The shell adjusts the column; it is then cut to the bar's height at the docked edge
            // and queried a second time.
            SHAppBarMessage(Library.Enum.ABMsg.ABM_QUERYPOS, ref rectEyeQ);

            switch (DockEgde)
            {
                case ABEdge.ABE_TOP:
                    // Reads bgImage_L, so ApplyUIResources must have run; its height equals
                    // AB_HEIGHT.
                    rectEyeQ.bottom = rectEyeQ.top + bgImage_L.Height;
                    if (showTab != null)
                    {
                        accessBarRectTab.bottom = accessBarRectTab.top + showTab.Size.Height;
                    }
                    // The adjusted top is stored as the on-screen Y that the slide-in branches
                    // target.
                    AB_TopY = rectEyeQ.top;
                    break;
                case ABEdge.ABE_BOTTOM:
                    rectEyeQ.top = rectEyeQ.bottom - bgImage_L.Height;
                    if (showTab != null)
                    {
                        accessBarRectTab.top = accessBarRectTab.bottom - showTab.Size.Height;
                    }
                    AB_BottomY = rectEyeQ.top;
                    break;
            }

            SHAppBarMessage(Library.Enum.ABMsg.ABM_QUERYPOS, ref rectEyeQ);

            if (showTab != null)
            {
                SHAppBarMessage(Library.Enum.ABMsg.ABM_QUERYPOS, ref accessBarRectTab);
            }

            // Only ABM_QUERYPOS is sent. The bar is moved with MoveWindow, and the resulting
            // WM_WINDOWPOSCHANGED is passed to the shell by WndProc.
            Framework.Library.Win32Lib.MoveWindow(this.Handle, rectEyeQ.left, rectEyeQ.top, (rectEyeQ.right - rectEyeQ.left), (rectEyeQ.bottom - rectEyeQ.top), true);


            if (showTab != null)
            {

                switch (DockEgde)
                {
                    case ABEdge.ABE_TOP:
                        showTab.currentY = accessBarRectTab.top;
                        break;
                    case ABEdge.ABE_BOTTOM:
                        showTab.currentY = accessBarRectTab.top;
                        break;
                }


                showTab.showTabXPos = accessBarRectTab.left;
                Framework.Library.Win32Lib.MoveWindow(showTab.Handle, accessBarRectTab.left, accessBarRectTab.top, (accessBarRectTab.right - accessBarRectTab.left), (accessBarRectTab.bottom - accessBarRectTab.top), true);
            }


            if (alririoMachineType == ComputerType.COMMERCIAL)
            {//reset showTab, also appbar, then warp everything into the appbar as a whole
                TaskBarDockedEdge taskBarEdge = GetTaskBarEdge();

                if (showTab != null)
                {

                    // If the tab's right edge reaches into a right-side taskbar, the tab is
                    // recreated flush against it and that X is saved to the registry. Example:
                    // screen 1920, taskbar 60, tab 100 triggers when tab X + 101 > 1860, and the
                    // new X is 1760.
                    if ((taskBarEdge == TaskBarDockedEdge.Right) && (System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Width - taskBarWidth < showTab.Location.X + showTab.Width + 1))
                    {
                        // disposeeTabOnly is set around Dispose and cleared again before the
                        // replacement is built. The new tab is shown only while the bar is slid
                        // away.
                        this.showTab.disposeeTabOnly = true;
                        this.showTab.Dispose();
                        this.showTab.disposeeTabOnly = false;
                        this.showTab = new ShowTab.ShowTab(this);
                        this.showTab.showTabXPos = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Width - this.showTab.Width - taskBarWidth;
                        ETFRegistryConfig.HKCU.eTabPosX = this.showTab.showTabXPos;

                        this.showTab.Location = new Point(System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Width - this.showTab.Width - taskBarWidth, showTab.Location.Y);
                        if (slidedIn == false)
                        {
                            this.showTab.Show();
                        }
                    }
                    else if ((taskBarEdge == TaskBarDockedEdge.Left) && (taskBarWidth  > showTab.Location.X - 1))
                    {
                        // Left-side taskbar: a tab whose X is not beyond the taskbar width is
                        // recreated at X = taskBarWidth, and that X is saved.
                        this.showTab.disposeeTabOnly = true;
                        this.showTab.Dispose();
                        this.showTab.disposeeTabOnly = false;
                        this.showTab = new ShowTab.ShowTab(this);
                        this.showTab.showTabXPos = taskBarWidth;
                        ETFRegistryConfig.HKCU.eTabPosX = this.showTab.showTabXPos;
                        this.showTab.Location = new Point(taskBarWidth, showTab.Location.Y);
                        if (slidedIn == false)
                        {
                            this.showTab.Show();
                        }
                    }
                }

                // The bar is centred on the tab as it ends up after these checks.
                CalculateAppBarPosition();
            }
        }
        /// <summary>
        /// Get the current Taskbar Edge
        /// </summary>
        /// <returns>TaskBarDockedEdge</returns>
        public TaskBarDockedEdge GetNonAutoHideTaskBarEdge()
        {
            // Finds the taskbar window by its Shell_TrayWnd class and classifies its rectangle;
            // taskBarWidth is set as a side effect.
            IntPtr taskbar = Win32Lib.FindWindow("Shell_TrayWnd", "");
            TaskBarDockedEdge edge;
            RECT rc;

            Win32Lib.GetWindowRect(taskbar, out rc);

            edge = GetEdge(rc);
            taskBarWidth = rc.right - rc.left;

            return edge;
        }

        public AppBar.TaskBarDockedEdge GetTaskBarEdge()
        {
            TaskBarDockedEdge edge = TaskBarDockedEdge.None;

            APPBARDATA data = new APPBARDATA();
            // The rectangle is read only when the ABM_GETSTATE result differs from taskBarState.
            // Otherwise the edge is None and taskBarWidth keeps its previous value.
            uint results = Framework.Library.Win32Lib.SHAppBarMessage((uint)Framework.Library.Enum.ABMsg.ABM_GETSTATE, ref data);
            if (results != taskBarState)
            {
                IntPtr taskbar = Framework.Library.Win32Lib.FindWindow("Shell_TrayWnd", "");
                RECT rc;
                Win32Lib.GetWindowRect(taskbar, out rc);

                edge = GetEdge(rc);
                taskBarWidth = rc.right - rc.left;
            }


            return edge;
        }

        /// <summary>
        /// Calculate RECT and get the TaskBarDockedEdge info
        /// </summary>
        /// <param name="rct">RECT</param>
        /// <returns>TaskBarDockedEdge</returns>
        private TaskBarDockedEdge GetEdge(RECT rct)
        {
            // Rules tested in order against the primary screen. On 1920 × 1080: top 1040 gives
            // Bottom; top 0 and left 1860 give Right; top 0, left 0, bottom 40 give Top; top 0,
            // left 0, bottom 1080 give Left.
            TaskBarDockedEdge edge = TaskBarDockedEdge.Bottom;

            if (rct.top > 0)
            {
                edge = TaskBarDockedEdge.Bottom;
            }
            else if ((rct.top == 0) && (rct.left > 0))
            {
                edge = TaskBarDockedEdge.Right;
            }
            else if ((rct.top <= 0) && (rct.bottom < System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height))
            {
                edge = TaskBarDockedEdge.Top;
            }
            else
            {
                edge = TaskBarDockedEdge.Left;
            }

            return edge;
        }

        /// <summary>
        /// Appbar hide function
        /// </summary>
        /// <param name="hide">Hide flag</param>
        public void HideBar(bool hide)
        {
            int height;

            // While the About dialog runs the call is ignored entirely, and slidedIn does not
            // change.
            if (AboutDialog.isAboutDialogRunning == true)
            {//do nothing when about dialog is showing
                return;
            }
            // Stops the hover timer and closes any slide menu before the bar moves.
            timer.Enabled = false;
            RestoreAppButtonState();

            if (alririoMachineType == ComputerType.COMMERCIAL)
            {
                // The tab is created on the first hide and placed at its docked Y.
                if (isFirstTimeHideBar == true)
                {
                    if (DockEgde == ABEdge.ABE_TOP)
                    {
                        showTab = new ShowTab.ShowTab(this);

                        showTab.currentY = 0;
                        showTab.UpdateDockedPostion();
                    }
                    else
                    {
                        showTab = new ShowTab.ShowTab(this);

                        showTab.currentY = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height - showTab.Size.Height;
                        showTab.UpdateDockedPostion();
                    }
                    isFirstTimeHideBar = false;
                }

                if (showTab != null)
                {
                    // Tab colours follow composition: black with no key when it is on, the common
                    // colour with the (255, 0, 255) key when it is off.
                    if (isVisualEffectEnabled == true)
                    {
                        this.showTab.BackColor = Color.Black;
                        this.showTab.TransparencyKey = Color.Empty;
                    }
                    else
                    {
                        this.showTab.BackColor = Framework.UIComponent.Common.commonBackColor;
                        this.showTab.TransparencyKey = Color.FromArgb(255, 0, 255);
                    }
                }

                // The bar goes off screen when a hide was asked for with auto-hide on, or when the
                // tab reports the bar hidden after first launch. Otherwise it goes to its stored
                // on-screen Y.
                if (((autoHideEnabled == true) && (hide == true)) || ((showTab.isAppBarHide == true) && (firstTimeLaunch == false)))
                {
                    // Off screen means -AB_HEIGHT above the top, or exactly the screen height
                    // below the bottom.
                    height = (DockEgde == ABEdge.ABE_TOP) ? -AB_HEIGHT : System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height;

                    slidedIn = false;
                }
                else
                {
                    height = (DockEgde == ABEdge.ABE_TOP) ? AB_TopY : AB_BottomY;
                    slidedIn = true;
                }

                // Three slide branches. A full show or first launch starts from off screen with
                // the tab hidden. A tab reporting the bar hidden slides from the current spot and
                // shows the tab. Otherwise the bar starts off screen and slides to a point derived
                // from the tab's Y.
                if ((showTab.isAppBarFullyShow == true) || (firstTimeLaunch == true))
                {
                    Location = (DockEgde == ABEdge.ABE_TOP) ? new Point(Location.X, -AB_HEIGHT) : new Point(Location.X, System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height);
                    this.showTab.Hide();
                    
                    // Helper.Slide is given the direction flag, the X to keep and the target Y.
                    // The bar is made top-most and the tab's full-show flag is cleared.
                    Helper.Slide(this.Handle, slidedIn, this.Location.X, height);

                    showTab.isAppBarFullyShow = false;
                    this.TopMost = true;
                }
                else
                {
                    if (showTab.isAppBarHide == true)
                    {
                        Helper.Slide(this.Handle, slidedIn, this.Location.X, height);

                        this.showTab.TopMost = false;
                        if (isTaskbarForceDockChange == false)
                        {
                            // The tab is queried against the shell again, unless an edge change
                            // forced by the taskbar is in progress.
                            QuerySetShowTabPos();
                        }
                        this.showTab.Show();
                    }
                    else
                    {
                        Location = (DockEgde == ABEdge.ABE_TOP) ? new Point(Location.X, -AB_HEIGHT) : new Point(Location.X, System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height);

                        if (DockEgde == ABEdge.ABE_BOTTOM)
                        {
                            showTab.TopMost = true;
                            // A pending forced edge change is used up here and the flag cleared,
                            // after parking the bar below the screen.
                            if (isTaskbarForceDockChange == true)
                            {
                                Location = new Point(Location.X, System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height);
                                isTaskbarForceDockChange = false;
                            }

                            if (isVisualEffectEnabled == true)
                            {
                                if (Location.Y != System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height)
                                {
                                    Location = new Point(Location.X, System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height);
                                }

                                // The bottom target ties the bar to the tab. Example: tab Y 1050,
                                // height 30, 96 DPI, composition on gives 1050 + 15 - 1 - 10 =
                                // 1054.
                                Helper.Slide(this.Handle, slidedIn, this.Location.X, showTab.currentY + showTab.Height / 2 - 1 - (int)(10 * DPIScaleRate));
                            }
                            else
                            {
                                if (Location.Y != System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height)
                                {
                                    Location = new Point(Location.X, System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height);
                                }

                                Helper.Slide(this.Handle, slidedIn, this.Location.X, showTab.currentY + showTab.Height / 2 - (int)(1 * DPIScaleRate));
                            }
                        }
                        else
                        {
                            showTab.TopMost = true;
                            if (isTaskbarForceDockChange == true)
                            {
                                Location = new Point(Location.X, -AB_HEIGHT);
                                isTaskbarForceDockChange = false;
                            }
                            if (isVisualEffectEnabled == true)
                            {
                                if (Location.Y != -AB_HEIGHT)
                                {
                                    Location = new Point(Location.X, -AB_HEIGHT);
                                }

                                // The top target subtracts the bar height so the bar's lower part
                                // meets the tab. Example: bar 80, tab Y 0, tab height 30, 96 DPI
                                // gives -80 + 0 + 15 + 1 + 7 = -57.
                                Helper.Slide(this.Handle, slidedIn, this.Location.X, -this.Height + showTab.currentY + showTab.Height / 2 + 1 + (int)(7 * DPIScaleRate));
                            }
                            else
                            {
                                if (Location.Y != -AB_HEIGHT)
                                {
                                    Location = new Point(Location.X, -AB_HEIGHT);
                                }

                                Helper.Slide(this.Handle, slidedIn, this.Location.X, -this.Height + showTab.currentY + showTab.Height / 2 - (int)(2 * DPIScaleRate));
                            }
                        }
                    }
                }
            }
            else
            {
                // Non-COMMERCIAL: no tab is involved, and the bottom off-screen target is 2 pixels
                // short of the screen height.
                if ((autoHideEnabled == true) && (hide == true))
                {
                    height = (DockEgde == ABEdge.ABE_TOP) ? -AB_HEIGHT : System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height - 2;

                    slidedIn = false;
                }
                else
                {
                    height = (DockEgde == ABEdge.ABE_TOP) ? AB_TopY : AB_BottomY;
                    slidedIn = true;
                }
                Helper.Slide(this.Handle, slidedIn, this.Location.X, height);
                // Top-most is set after every slide on this branch, whichever direction it went.
                this.TopMost = true;
            }
        }

        /// <summary>
        /// Records whether the current press already hid the button's slide menu; reset on each
        /// left press.
        /// </summary>
        private bool hidedMenu = false;
        /// <summary>
        /// Hide AppBar Function (launched by other application) - start
        /// </summary>
        /// <param name="hide">Hide flag</param>
        public void HideBarByLauncher(bool hide)
        {
            int height;

            // Same About-dialog guard as HideBar: nothing changes while the dialog is open.
            if (Framework.AppBar.Dialog.AboutDialog.isAboutDialogRunning == true)
            {//do nothing when about dialog is showing
                return;
            }
            timer.Enabled = false;
            RestoreAppButtonState();

            if (alririoMachineType == ComputerType.COMMERCIAL)
            {
                if (isFirstTimeHideBar == true)
                {
                    if (DockEgde == ABEdge.ABE_TOP)
                    {
                        showTab = new ShowTab.ShowTab(this);

                        showTab.currentY = 0;
                        showTab.UpdateDockedPostion();
                    }
                    else
                    {
                        showTab = new ShowTab.ShowTab(this);

                        showTab.currentY = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height - showTab.Size.Height;
                        showTab.UpdateDockedPostion();
                    }
                    isFirstTimeHideBar = false;
                }
                if (showTab != null)
                {
                    if (isVisualEffectEnabled == true)
                    {
                        this.showTab.BackColor = Color.Black;
                        this.showTab.TransparencyKey = Color.Empty;
                    }
                    else
                    {
                        this.showTab.BackColor = Framework.UIComponent.Common.commonBackColor;
                        this.showTab.TransparencyKey = Color.FromArgb(255, 0, 255);
                    }
                }

                // Unlike HideBar, this ignores the tab's hidden flag and firstTimeLaunch, so the
                // request alone decides between hide and show.
                if ((autoHideEnabled == true) && (hide == true))
                {
                    height = (DockEgde == ABEdge.ABE_TOP) ? -AB_HEIGHT : System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height;

                    slidedIn = false;

                    Helper.Slide(this.Handle, slidedIn, this.Location.X, height);

                    if (showTab != null)
                    {
                        if (isTaskbarForceDockChange == false)
                        {
                            QuerySetShowTabPos();
                        }
                        this.showTab.Show();
                    }
                }
                else
                {
                    // Showing restores full opacity (AppBar_Load set it to 0), hides the tab and
                    // slides the bar in from off screen.
                    this.Opacity = 1;

                    Location = (DockEgde == ABEdge.ABE_TOP) ? new Point(Location.X, -AB_HEIGHT) : new Point(Location.X, System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height);
                    height = (DockEgde == ABEdge.ABE_TOP) ? AB_TopY : AB_BottomY;
                    slidedIn = true;

                    if (showTab != null)
                    {
                        this.showTab.Hide();
                    }
                    Helper.Slide(this.Handle, slidedIn, this.Location.X, height);
                    this.TopMost = true;
                }
            }
            else
            {
                // Non-COMMERCIAL: the same choice of target as HideBar, but the bottom off-screen
                // target is the full screen height.
                if ((autoHideEnabled == true) && (hide == true))
                {
                    height = (DockEgde == ABEdge.ABE_TOP) ? -AB_HEIGHT : System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height;

                    slidedIn = false;
                }
                else
                {
                    height = (DockEgde == ABEdge.ABE_TOP) ? AB_TopY : AB_BottomY;
                    slidedIn = true;
                }

                Helper.Slide(this.Handle, slidedIn, this.Location.X, height);
                this.TopMost = true;
            }
        }

        /// <summary>
        /// Send message to appbar
        /// </summary>
        /// <param name="message">ABMsg</param>
        /// <returns>message errcode</returns>
        private uint SHAppBarMessage(Framework.Library.Enum.ABMsg message)
        {
            // Each message sent through this wrapper carries this window, the callback number and
            // the current DockEgde. cbSize is the struct's marshalled size.
            APPBARDATA appBarMessageData = new APPBARDATA();

            appBarMessageData.cbSize = Marshal.SizeOf(appBarMessageData);
            appBarMessageData.hWnd = this.Handle;
            appBarMessageData.uCallbackMessage = callbackMsgID;
            appBarMessageData.uEdge = (uint)DockEgde;

            return Framework.Library.Win32Lib.SHAppBarMessage((uint)message, ref appBarMessageData);
        }
        /// <summary>
        /// Send message with RECT value to appbar
        /// </summary>
        /// <param name="message">ABMsg</param>
        /// <param name="rect">RECT</param>
        /// <returns>message errcode</returns>
        private uint SHAppBarMessage(Framework.Library.Enum.ABMsg message, ref RECT rect)
        {
            // Overload for messages that carry a rectangle; only ABM_QUERYPOS copies the
            // shell-adjusted rectangle back to the caller.
            APPBARDATA appBarMessageData = new APPBARDATA();

            appBarMessageData.cbSize = Marshal.SizeOf(appBarMessageData);
            appBarMessageData.hWnd = this.Handle;
            appBarMessageData.uCallbackMessage = callbackMsgID;
            appBarMessageData.uEdge = (uint)DockEgde;
            appBarMessageData.rc = rect;

            uint ret = Framework.Library.Win32Lib.SHAppBarMessage((uint)message, ref appBarMessageData);
            if (message == ABMsg.ABM_QUERYPOS)
            {
                rect = appBarMessageData.rc;
            }

            return ret;
        }
        #endregion

        #region Override Functions

        /// <summary>
        /// Remove the window border style
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                createParams.Style &= ~0x00800000; // WS_BORDER
                return createParams;
            }
        }

        #region WndProc
        // Session lock/unlock notifications
        protected bool ReceivingLockNotifications
        {
            // Lets derived classes see whether session notifications were registered.
            get { return registeried; }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // The version test admits Windows NT 5.1 and later. On anything else registeried stays
            // false and Dispose skips unregistering.
            if ((Environment.OSVersion.Platform == PlatformID.Win32NT) &&
              ((Environment.OSVersion.Version.Major > 5) ||
              ((Environment.OSVersion.Version.Major == 5) && (Environment.OSVersion.Version.Minor >= 1))))
            {
                registeried = Framework.Library.Win32Lib.WTSRegisterSessionNotification(this.Handle, NotifyForThisSession);
            }
        }


        /// <summary>
        /// Override WndProc event
        /// </summary>
        /// <param name="m">Window message</param>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // Activation and position changes are forwarded to the shell; base.WndProc still
                // handles both messages afterwards.
                case (int)Win32Lib.WindowsMessages.WM_ACTIVATE:
                    SHAppBarMessage(ABMsg.ABM_ACTIVATE);
                    break;

                case (int)Win32Lib.WindowsMessages.WM_WINDOWPOSCHANGED:
                    SHAppBarMessage(ABMsg.ABM_WINDOWPOSCHANGED);
                    this.Invalidate();
                    break;

                // On a display change the rectangle is queried again and the layout redone for the
                // new primary-screen size.
                case (int)Win32Lib.WindowsMessages.WM_DISPLAYCHANGE:
                    TopMost = true;
                    QuerySetPos();
                    CalculateAppBarPosition();
                    CalculatePosition();
                    break;

                // A session change re-reads the composition state. If the bar is away, the tab is
                // hidden and shown again.
                case (int)Win32Lib.WindowsMessages.WM_WTSSESSION_CHANGE:
                    isVisualEffectEnabled = Win32Lib.DwmIsCompositionEnabled() ? true : false;
                    if (slidedIn == false)
                    {
                        if (showTab != null)
                        {
                            this.showTab.Hide();
                            this.showTab.Show();
                        }
                    }
                    break;

                // Turning composition on or off swaps margin, back colour, images and shadow
                // inset, then queries the position and lays out again. COMMERCIAL machines get a
                // tab here if none exists yet.
                case (int)Win32Lib.WindowsMessages.WM_DWMCOMPOSITIONCHANGED:
                    TopMost = true;
                    if ( Win32Lib.DwmIsCompositionEnabled())
                    {
                        AppButtonLeftStart = (int)(170 * DPIScaleRate); 
                        iniVisualEffectState = true;
                        this.BackColor = Color.Black;
                        if (alririoMachineType == ComputerType.COMMERCIAL)
                        {
                            if ((isFirstTimeHideBar == true) || (showTab == null))
                            {
                                showTab = new ShowTab.ShowTab(this);
                                isFirstTimeHideBar = false;
                            }
                        }

                        ExtendFrame(this);

                        if (showTab != null)
                        {
                            this.showTab.BackColor = Color.Black;
                            ExtendFrame(showTab);
                        }
                        isVisualEffectEnabled = true;
                        // The flag is set before ApplyUIResources so the matching images and
                        // transparency key are chosen, and Height takes the new AB_HEIGHT before
                        // QuerySetPos.
                        ApplyUIResources();
                        this.Height = AB_HEIGHT;
                        shawdowWidth = (int)(9 * DPIScaleRate);
                        QuerySetPos();
                        CalculatePosition();
                        this.Invalidate();
                    }
                    else
                    { 
                        AppButtonLeftStart = (int)(160 * DPIScaleRate);
                        this.BackColor = Framework.UIComponent.Common.commonBackColor;
                        if (alririoMachineType == ComputerType.COMMERCIAL)
                        {
                            if ((isFirstTimeHideBar == true) || (showTab == null))
                            {
                                showTab = new ShowTab.ShowTab(this);
                                isFirstTimeHideBar = false;
                            }
                        }
                        isVisualEffectEnabled = false;
                        ApplyUIResources();
                        this.Height = AB_HEIGHT;
                        shawdowWidth = 0;
                        QuerySetPos();
                        CalculatePosition();
                        this.Invalidate();
                    }
                    break;

                // Toggle: HideBarByLauncher gets the current slidedIn, then the form is shown or
                // hidden to match the new state, unless the About dialog is open.
                case (int)Win32Lib.WindowsMessages.WM_EASYPORTAL_HIDE_APPBAR_CALLED_BY_LAUNCHER:
                    //Hide or show easy portal
                    HideBarByLauncher(this.slidedIn);

                    if (AboutDialog.isAboutDialogRunning == false)
                    {
                        if (slidedIn == true)
                        {
                            this.WindowState = FormWindowState.Normal;
                            this.Show();

                        }
                        else
                        {
                            this.Hide();
                            this.WindowState = FormWindowState.Minimized;
                        }
                    }

                    
                    break;

                // Same toggle, but only when HideBarByClickingeAPs is set.
                case (int)Win32Lib.WindowsMessages.WM_EASYPORTAL_HIDE_APPBAR_CLICKED_BY_APPBUTTONS:
                    if (HideBarByClickingeAPs == true)
                    {
                        HideBarByLauncher(this.slidedIn);

                        if (AboutDialog.isAboutDialogRunning == false)
                        {
                            if (slidedIn == true)
                            {
                                this.WindowState = FormWindowState.Normal;
                                this.Show();

                            }
                            else
                            {
                                this.Hide();
                                this.WindowState = FormWindowState.Minimized;
                            }
                        }
                    }
                    break;

                default:
                    // The callback number is registered at run time, so it cannot be a case label
                    // and is matched here instead.
                    if (m.Msg == callbackMsgID)
                    {
                        AppBarCallBack(ref m);
                    }

                    break;
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Appbar callback function
        /// </summary>
        /// <param name="m">Window message</param>
        private void AppBarCallBack(ref Message m)
        {
            TaskBarState taskbarState;
            TaskBarDockedEdge taskBarEdge;

            // The shell's notification code arrives in WParam.
            switch (m.WParam.ToInt32())
            {
                case (int)ABNotify.ABN_STATECHANGE:
                    // The taskbar state is read back through ABM_GETSTATE. AlwaysOnTop sends this
                    // bar behind other windows; any other state brings it to the front.
                    taskbarState = (TaskBarState)SHAppBarMessage(ABMsg.ABM_GETSTATE);

                    if (taskbarState == TaskBarState.AlwaysOnTop)
                    {
                        this.SendToBack();
                    }
                    else
                    {
                        this.BringToFront();
                    }
                    break;

                case (int)ABNotify.ABN_POSCHANGED:
                    // A bar that is away is hidden and minimised first, and HideBar(true) settles
                    // its slide state.
                    if (slidedIn == false)
                    {
                        this.Hide();
                        this.WindowState = FormWindowState.Minimized;
                        HideBar(true);
                    }
                    // The opposite-edge rule from AppBar_Load is applied again. COMMERCIAL
                    // machines set isTaskbarForceDockChange and hide first, so the later show
                    // branches snap to the new edge.
                    taskBarEdge = GetNonAutoHideTaskBarEdge();
                    if (AutoOppositeToTaskBar == true)
                    {
                        if (taskBarEdge == TaskBarDockedEdge.Top)
                        {
                            if (DockEgde == ABEdge.ABE_TOP)
                            {
                                if (alririoMachineType == ComputerType.COMMERCIAL)
                                {
                                    isTaskbarForceDockChange = true;
                                    HideBar(true);
                                    this.Hide();
                                    this.WindowState = FormWindowState.Minimized;
                                }
                                DockEgde = ABEdge.ABE_BOTTOM;
                                DockChanges();
                            }
                        }
                        else if (taskBarEdge == TaskBarDockedEdge.Bottom)
                        {
                            if (DockEgde == ABEdge.ABE_BOTTOM)
                            {
                                if (alririoMachineType == ComputerType.COMMERCIAL)
                                {
                                    isTaskbarForceDockChange = true;
                                    HideBar(true);
                                    this.Hide();
                                    this.WindowState = FormWindowState.Minimized;
                                }
                                DockEgde = ABEdge.ABE_TOP;
                                DockChanges();
                            }
                        }
                    }
                    // After any taskbar move the rectangle is queried again and the layout redone.
                    QuerySetPos();
                    CalculatePosition();
                    if (taskBarEdge == TaskBarDockedEdge.Right)
                    {
                        APPBARDATA data = new APPBARDATA();
                        uint results = Framework.Library.Win32Lib.SHAppBarMessage((uint)Framework.Library.Enum.ABMsg.ABM_GETSTATE, ref data);
                        if (results != taskBarState)
                        {
                            // With a visible right-side taskbar the bar is pushed left so its
                            // right edge stays 1 pixel clear. Example: screen 1920 and taskbar 60
                            // give a limit of 1860, so a 600-wide bar moves to X 1259.
                            int posXTmp = Framework.Library.Win32Lib.GetSystemMetrics(SMIndex.SM_CXSCREEN) - taskBarWidth;
                            //move the appbar only when the taskbar is visible
                            if (this.Location.X + this.Width > posXTmp)
                            {
                                this.Location = new Point(posXTmp - this.Width - 1, this.Location.Y);

                                if (alririoMachineType == ComputerType.COMMERCIAL)
                                {
                                    if (showTab != null)
                                    {
                                        // The tab is centred on the moved bar at the bar's Y, then
                                        // the bar is centred on the tab again.
                                        showTab.Location = new Point(Location.X + this.Width / 2 - showTab.Width / 2, this.Location.Y);

                                        CalculateAppBarPosition();
                                    }
                                }
                            }
                        }
                    }
                    break;

                case (int)ABNotify.ABN_FULLSCREENAPP:
                    // LParam 1 means a full-screen app opened: bar and tab leave the top-most band
                    // without moving. On close the bar is made top-most again.
                    if (m.LParam.ToInt32() == 1)
                    {//opened
                        System.Console.WriteLine("====== A full screen app is opening ======");
                        Win32Lib.SetWindowPos(this.Handle, HWND_NOTOPMOST, 0, 0, 0, 0, SWP_NOSIZE_NOMOVE_NOACTIVATE);
                        if (showTab != null)
                        {
                            Win32Lib.SetWindowPos(showTab.Handle, HWND_NOTOPMOST, 0, 0, 0, 0, SWP_NOSIZE_NOMOVE_NOACTIVATE);
                        }
                    }
                    else
                    {//closed
                        if (hWndPrev != IntPtr.Zero)
                        {
                            Win32Lib.SetWindowPos(this.Handle, HWND_TOP, 0, 0, 0, 0, SWP_NOSIZE_NOMOVE_NOACTIVATE);
                        }
                        this.TopMost = true;
                    }
                    break;

                case (int)ABNotify.ABN_WINDOWARRANGE:
                    // A non-zero LParam hides the bar during the arrange, and zero shows it again.
                    if ((int)m.LParam != 0)
                    {
                        this.Visible = false;
                    }
                    else
                    {
                        this.Visible = true;
                    }

                    break;
            }
        }

        #endregion

        #region Graphic Paniting functions

        /// <summary>
        /// Paint the appbar background
        /// </summary>
        /// <param name="pe">EventArgs</param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            Graphics g = pe.Graphics;

            // The left slice is drawn at its own size at X 0, the middle is tiled across the gap,
            // and the right slice sits at the right edge. Width 600 with 40-pixel end slices tiles
            // the middle over 520 pixels starting at X 40.
            int briadgeWidth_L = bgImage_L.Width;
            int briadgeHeight_L = bgImage_L.Height;

            int briadgeWidth_R = bgImage_R.Width;
            int briadgeHeight_R = bgImage_R.Height;

            int briadgeHeight_M = bgImage_M.Height;

            g.DrawImage(bgImage_L, 0, 0, briadgeWidth_L, briadgeHeight_L);

            Rectangle rect = new Rectangle(briadgeWidth_L, 0, this.Width - briadgeWidth_R - briadgeWidth_L, briadgeHeight_M);
            TextureBrush tb = new TextureBrush(bgImage_M, System.Drawing.Drawing2D.WrapMode.Tile);
            // Moving the brush origin to the rectangle's start aligns the tile pattern with the
            // edge of the left slice.
            tb.TranslateTransform(rect.X, rect.Y);

            //Fill the rectangle.

            g.FillRectangle(tb, rect);
            g.DrawImage(bgImage_R, this.Width - briadgeWidth_R, 0, briadgeWidth_R, briadgeHeight_R);

            tb.Dispose();
        }

        #endregion

        /// <summary>
        /// Timer tick event - hide menu while mouse is out of appbutton and menu
        /// </summary>
        /// <param name="sender">timer</param>
        /// <param name="e">EventArgs</param>
        void timer_Tick(object sender, EventArgs e)
        {
            // Disabled first. It is enabled again only while the cursor stays over the focused
            // button or its open menu, which gives another 3-second check.
            timer.Enabled = false;

            Win32Lib.GetCursorPos(out cursorPos);

            // Button bounds are in this form's client coordinates, so the screen cursor is
            // converted first; the menu bounds are compared with the screen point directly.
            Rectangle rect = currentFocusedAppButton.Bounds;

            if (rect.Contains(PointToClient((Point)cursorPos)) == true)
            {
                timer.Enabled = true;
                return;
            }

            if (currentDisplayedSlideMenu != null)
            {
                rect = currentDisplayedSlideMenu.Menu.Bounds;

                if (rect.Contains((Point)cursorPos) == true)
                {
                    timer.Enabled = true;
                    return;
                }
            }

            // The cursor has left both the button and the menu, so the menu closes and the focus
            // is dropped.
            RestoreAppButtonState();
        }

        private void RestoreAppButtonState()
        {
            // Repaints without the hover state, hides the open slide menu and clears both tracking
            // fields; with nothing open it only invalidates.
            this.Invalidate();
            if (currentDisplayedSlideMenu != null)
            {
                currentDisplayedSlideMenu.HideMenu();
                currentDisplayedSlideMenu = null;
            }
            currentFocusedAppButton = null;
        }

        public void OnPaintHoveredAppBtn(object sender, EventArgs e)
        {
            AppButton button = sender as AppButton;

            if (button != null)
            {
                // Hovering a different button first stops the timer and closes the previous
                // button's menu.
                if (button != currentFocusedAppButton)
                {
                    if (currentFocusedAppButton != null)
                    {//restore
                        timer.Enabled = false;
                        RestoreAppButtonState();
                    }
                    currentFocusedAppButton = button;
                }

                this.Invalidate();
                if (button.HasMenu == true)
                {
                    ISlideMenu menu = button.Tag as ISlideMenu;

                    // The menu is shown only when the Tag holds an ISlideMenu that reports Ready.
                    if ((menu != null) && (menu.Ready == true))
                    {
                        // The menu is centred on the button in screen coordinates. Bar X 660,
                        // button X 248, width 48 and menu width 200 give 660 + 248 + 24 - 100 =
                        // 832.
                        int menuLocateX = this.Location.X + button.Location.X + button.Width / 2 - menu.Menu.Width / 2;

                        Point menuPoint;
                        // With composition the menu overlaps the bar by 10 pixels; without it, the
                        // menu touches the bar's edge. A top dock opens it below the bar, a bottom
                        // dock above.
                        if (isVisualEffectEnabled == true)
                        {
                            menuPoint = (DockEgde == ABEdge.ABE_TOP) ?
                            new Point(menuLocateX, this.Bottom - 10) : new Point(menuLocateX, this.Top + 10 - menu.Menu.Height);
                        }
                        else
                        {
                            menuPoint = (DockEgde == ABEdge.ABE_TOP) ?
                           new Point(menuLocateX, this.Bottom) : new Point(menuLocateX, this.Top - menu.Menu.Height);
                        }

                        menu.ShowMenu((uint)DockEgde, menuPoint);
                    }

                    // Recorded whether or not it was shown, so timer_Tick and
                    // RestoreAppButtonState act on it.
                    currentDisplayedSlideMenu = menu;
                }
                else
                {
                    currentDisplayedSlideMenu = null;
                }

                // Starts the 3-second check for this button, whether or not it has a menu.
                timer.Enabled = true;
            }
        }
        #region Others
        /// <summary>
        /// Dispose function
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Session notifications are unregistered only if registration succeeded, and the flag
            // is cleared so this does not repeat.
            if (registeried)
            {
                Framework.Library.Win32Lib.WTSUnRegisterSessionNotification(this.Handle);
                registeried = false;
            }
            base.Dispose(disposing);
        }

        #endregion
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Init function
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppBar));
            this.eLogo = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip = new Framework.AppBar.ContextMenu.ContextMenu(this.components);
            this.onlineSupportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separatorLine3 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hideBtn = new Framework.UIComponent.ImageButton();
            ((System.ComponentModel.ISupportInitialize)(this.eLogo)).BeginInit();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // eLogo
            // 
            this.eLogo.BackColor = System.Drawing.Color.Transparent;
            this.eLogo.Location = new System.Drawing.Point(15, 20);
            this.eLogo.Name = "eLogo";
            this.eLogo.Size = new System.Drawing.Size(116, 41);
            this.eLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.eLogo.TabIndex = 7;
            this.eLogo.TabStop = false;
            this.eLogo.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AppBar_MouseUp);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.onlineSupportToolStripMenuItem,
            this.aboutToolStripMenuItem,
            this.helpToolStripMenuItem,
            this.separatorLine3,
            this.exitToolStripMenuItem});
            this.contextMenuStrip.MinimumSize = new System.Drawing.Size(158, 0);
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(158, 98);
            // 
            // onlineSupportToolStripMenuItem
            // 
            this.onlineSupportToolStripMenuItem.Name = "onlineSupportToolStripMenuItem";
            this.onlineSupportToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.onlineSupportToolStripMenuItem.Text = Resources.AppBarStrings.OnlineSupport;
            this.onlineSupportToolStripMenuItem.Click += new System.EventHandler(this.onlineSupportToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.aboutToolStripMenuItem.Text = Resources.AppBarStrings.About;
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.helpToolStripMenuItem.Text = Resources.AppBarStrings.Help;
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // separatorLine3
            // 
            this.separatorLine3.Name = "separatorLine3";
            this.separatorLine3.Size = new System.Drawing.Size(154, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.exitToolStripMenuItem.Text = Resources.AppBarStrings.Exit;
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // hideBtn
            // 
            this.hideBtn.AppImage = null;
            this.hideBtn.AppNameImage = null;
            this.hideBtn.AutoResizeWithText = true;
            this.hideBtn.BackColor = System.Drawing.Color.Transparent;
            this.hideBtn.ButtonIcon = null;
            this.hideBtn.DisabledImage = null;
            this.hideBtn.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.hideBtn.DocksOnTranslucentParent = false;
            this.hideBtn.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.hideBtn.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.hideBtn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.hideBtn.HoverImage = null;
            this.hideBtn.Location = new System.Drawing.Point(510, 42);
            this.hideBtn.Name = "hideBtn";
            this.hideBtn.NormalImage = null;
            this.hideBtn.PressedImage = null;
            this.hideBtn.SetTransparency = false;
            this.hideBtn.Size = new System.Drawing.Size(0, 0);
            this.hideBtn.TabIndex = 5;
            this.hideBtn.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.hideBtn.TextVisible = false;
            this.hideBtn.UseVisualStyleBackColor = true;
            this.hideBtn.Click += new System.EventHandler(this.hideBtn_Click);
            // 
            // AppBar
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(637, 146);
            this.Controls.Add(this.hideBtn);
            this.Controls.Add(this.eLogo);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AppBar";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Empowering Technology";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.AppBar_Load);
            this.HandleCreated += new System.EventHandler(this.AppBar_HandleCreated);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AppBar_MouseUp);
            this.Shown += new System.EventHandler(this.AppBar_Shown);
            this.MouseEnter += new System.EventHandler(this.AppBar_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.AppBar_MouseLeave);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AppBar_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.eLogo)).EndInit();
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Controls built in InitializeComponent. hideBtn and eLogo are positioned by
        /// CalculatePosition, eLogo gets its image in ApplyUIResources, and hideBtn gets its images
        /// in DockChanges and AppBar_Load.
        /// </summary>
        private ImageButton hideBtn;
        private System.Windows.Forms.PictureBox eLogo;
        /// <summary>
        /// Context menu holding the four items and a separator. AppBar_MouseUp shows it on a
        /// right-click on either the form or the logo.
        /// </summary>
        private Framework.AppBar.ContextMenu.ContextMenu contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem onlineSupportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator separatorLine3;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        #endregion
    }
}
