/*
 * A borderless form that stays off the taskbar and sits at the top or bottom screen edge, on the
 * side given by the app bar's dock edge. Its size comes from a bitmap. Hovering over it shows the
 * app bar, and leaving hides the bar again unless the tab was clicked in between. A left-button
 * drag moves it only horizontally, clamped to the screen and the taskbar. The X position is held
 * in showTabXPos, and every location change snaps back to that value. On close it saves its X
 * position and the dock edge to the registry configuration, then closes the app bar.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Framework.UIComponent;
using Framework.Library;
using Framework.Library.Enum;

namespace Framework.AppBar.ShowTab
{
	public class ShowTab : Form
	{
		public const int WM_SYSCOMMAND = 0x0112;

		private AppBar appBar;

		/// <summary>
		/// These hold the form location and cursor position at press time; a drag sets the new X to
		/// downLocation.X plus how far the cursor has moved since then.
		/// </summary>
		private System.Drawing.Point downLocation = new System.Drawing.Point();
		private System.Drawing.Point downMousePosition = new System.Drawing.Point();
		private System.Drawing.Point prevCursorPos = System.Drawing.Point.Empty;
		private bool doDrag = false;
		private System.Drawing.Size formSize = System.Drawing.Size.Empty;
		private bool isMouseHovered = false;
		private bool isMouseClicked = false;
		private bool isDockedOnTop = true;
		/// <summary>
		/// Set by a drag so that the click ending the drag does not open the bar; that click clears
		/// it again.
		/// </summary>
		private bool isMoveTab = false;

		public bool isAppBarFullyShow = false;
		public bool isAppBarHide = true;
		public bool isTabChangedPos = false;
		public int currentY		= 0;
		public int currentX		= 0;
		public Image normalImage	= null;
		public Image hoveredImage	= null;
		public Image pressedImage	= null;
	    /// <summary>
	    /// The X position the tab is held at; ShowTab_LocationChanged forces Location.X back to it,
	    /// so any code that moves the tab must set this field first.
	    /// </summary>
	    public int	 showTabXPos=0;
		/// <summary>
		/// When true, OnClosed neither saves settings nor closes the app bar.
		/// </summary>
		public bool disposeeTabOnly = false;


		private System.ComponentModel.IContainer components = null;

		public ShowTab(AppBar aBar)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			appBar = aBar;
			this.BackColor = Color.Black;

			appBar.ExtendFrame(this);
			// A DPI of 96 uses the base normal bitmap's size, and any other DPI uses the 120
			// variant's size.
			formSize =  (appBar.DPI == 96)? new Size(ShowTabRes.E_Button_N.Width, ShowTabRes.E_Button_N.Height): new Size(ShowTabRes.E_Button_N_120.Width, ShowTabRes.E_Button_N_120.Height);
			this.Width = formSize.Width;
			this.Height = formSize.Height;
			this.isDockedOnTop = ((AppBar.DockEgde == ABEdge.ABE_TOP) ? true : false);

			showTabXPos=ETFRegistryConfig.HKCU.eTabPosX;
			// A negative stored X means centered; for example, a 1920-wide screen and a 40-wide
			// tab give 960 - 20 = 940.
			if (showTabXPos <0)
			{
				showTabXPos = SystemInformation.PrimaryMonitorSize.Width/2 - formSize.Width/2;
				
			}
			currentY = (isDockedOnTop)? 0: SystemInformation.PrimaryMonitorSize.Height - formSize.Height;
			this.Location =new Point(showTabXPos, currentY);

			this.MouseDown += new MouseEventHandler(ShowTab_MouseDown);
			this.MouseMove += new MouseEventHandler(ShowTab_MouseMove);
			this.MouseUp += new MouseEventHandler(ShowTab_MouseUp);
			this.MouseLeave += new System.EventHandler(ShowTab_MouseLeave);
			this.MouseEnter += new System.EventHandler(ShowTab_MouseEnter);
			// These handlers are attached after Location is set, so the initial placement neither
			// snaps nor recalculates the app bar.
			this.LocationChanged += new System.EventHandler(this.ShowTab_LocationChanged);
			this.MouseClick+= new MouseEventHandler(ShowTab_MouseClick);

			currentX = this.Location.X;
			UpdateImage();
			
		}

		/// <summary>
		/// Picks the normal, hovered and pressed images by DPI (96 or other), desktop composition
		/// and skin, and shows the normal one. Without composition it uses the no-transparency
		/// bitmaps with a magenta transparency key, so magenta pixels are drawn see-through.
		/// </summary>
		public void UpdateImage()
		{
			if(this.appBar.DPI == 96)
			{
				if(Win32Lib.DwmIsCompositionEnabled())
				{
					if(Common.SkinStyle == Common.SkinEnum.Commercial)
					{
						this.normalImage = ShowTabRes.E_Button_N;
						this.hoveredImage = ShowTabRes.E_Button_H;
						this.pressedImage = ShowTabRes.E_Button_P;
						this.BackgroundImage = ShowTabRes.E_Button_N;
					}
					else
					{
						this.normalImage = ShowTabRes.E_Button_N1;
						this.hoveredImage = ShowTabRes.E_Button_H1;
						this.pressedImage = ShowTabRes.E_Button_P1;
						this.BackgroundImage = ShowTabRes.E_Button_N1;
					}
					this.TransparencyKey = Color.Empty;
				}
				else
				{
					if(Common.SkinStyle == Common.SkinEnum.Commercial)
					{
						this.normalImage = ShowTabRes.E_Button_NoTransparency_N;
						this.hoveredImage = ShowTabRes.E_Button_NoTransparency_H;
						this.pressedImage = ShowTabRes.E_Button_NoTransparency_P;
						this.BackgroundImage = ShowTabRes.E_Button_NoTransparency_N;
					}
					else
					{
						this.normalImage = ShowTabRes.E_Button_NoTransparency_N1;
						this.hoveredImage = ShowTabRes.E_Button_NoTransparency_H1;
						this.pressedImage = ShowTabRes.E_Button_NoTransparency_P1;
						this.BackgroundImage = ShowTabRes.E_Button_NoTransparency_N1;
					}
					this.TransparencyKey = Color.FromArgb(0xFF, 0x00, 0xFF);
				}
			}
			else
			{
				if(Win32Lib.DwmIsCompositionEnabled())
				{
					if(Common.SkinStyle == Common.SkinEnum.Commercial)
					{
						this.normalImage = ShowTabRes.E_Button_N_120;
						this.hoveredImage = ShowTabRes.E_Button_H_120;
						this.pressedImage = ShowTabRes.E_Button_P_120;
						this.BackgroundImage = ShowTabRes.E_Button_N_120;
					}
					else
					{
						this.normalImage = ShowTabRes.E_Button_N_1201;
						this.hoveredImage = ShowTabRes.E_Button_H_1201;
						this.pressedImage = ShowTabRes.E_Button_P_1201;
						this.BackgroundImage = ShowTabRes.E_Button_N_1201;
					}
					this.TransparencyKey = Color.Empty;
				}
				else
				{
					if(Common.SkinStyle == Common.SkinEnum.Commercial)
					{
						this.normalImage = ShowTabRes.E_Button_NoTransparency_N_120;
						this.hoveredImage = ShowTabRes.E_Button_NoTransparency_H_120;
						this.pressedImage = ShowTabRes.E_Button_NoTransparency_P_120;
						this.BackgroundImage = ShowTabRes.E_Button_NoTransparency_N_120;
					}
					else
					{
						this.normalImage = ShowTabRes.E_Button_NoTransparency_N_1201;
						this.hoveredImage = ShowTabRes.E_Button_NoTransparency_H_1201;
						this.pressedImage = ShowTabRes.E_Button_NoTransparency_P_1201;
						this.BackgroundImage = ShowTabRes.E_Button_NoTransparency_N_1201;
					}
					this.TransparencyKey = Color.FromArgb(0xFF, 0x00, 0xFF);
				}
			}
		}

		public void UpdateDockedPostion()
		{
			// Takes the current X as the held position, so the move back onto currentY is not
			// snapped away.
			showTabXPos=this.Location.X;
			this.Location =new Point(this.Location.X, currentY);
		}

		protected override void OnClosed(EventArgs e)
		{
			if(!disposeeTabOnly)
			{
				if(appBar.AlririoMachineType== ComputerType.COMMERCIAL)
				{
					// A centered tab is saved as -1 so the constructor recenters it on the next
					// start; any other X is saved only after a drag, and only for COMMERCIAL
					// machines.
					if(Location.X == (SystemInformation.PrimaryMonitorSize.Width-Size.Width)/2)
					{
						ETFRegistryConfig.HKCU.eTabPosX = -1;
					}
					else if(this.isTabChangedPos)
					{
						ETFRegistryConfig.HKCU.eTabPosX = Location.X; 
					}
				}
				// The dock edge is saved whatever the machine type.
				ETFRegistryConfig.HKCU.Dock = AppBar.DockEgde;

				if (appBar!= null)
				{
					appBar.Close();				
				}
		
			}
		}

		void ShowTab_MouseClick(object sender, MouseEventArgs e)
		{
			// A click that ends a drag only clears isMoveTab. Otherwise it opens the bar fully,
			// and isMouseClicked stops the next mouse leave from hiding it.
			if(!this.isMoveTab)
			{
				appBar.WindowState = System.Windows.Forms.FormWindowState.Normal;
				appBar.Show();
				appBar.Opacity = 1;
				this.TopMost = false;
				isAppBarFullyShow = true;
				appBar.HideBar(false);
				isMouseClicked = true ;
			}
			else
			{
				isMoveTab=false;
			}
		}

		private void ShowTab_LocationChanged(object sender, EventArgs e)
		{
			if(showTabXPos != this.Location.X)
			{
				// Undoes any horizontal move that did not first update showTabXPos.
				Location = new Point(showTabXPos, Location.Y);
			}
			if(appBar.AlririoMachineType == ComputerType.COMMERCIAL)
			{
				appBar.CalculateAppBarPosition();
			}
		}

		private void ShowTab_MouseEnter(object sender, System.EventArgs e)
		{
			this.isMouseHovered=true;
			this.BackgroundImage = this.hoveredImage;
			this.TopMost=true;
			// Hovering shows the bar and resets isMouseClicked, so leaving hides it again unless a
			// click comes first.
			appBar.WindowState = System.Windows.Forms.FormWindowState.Normal;
			appBar.Show();
			appBar.Opacity = 1;	
			this.isAppBarHide= false;
			appBar.HideBar(false);
			this.isMouseClicked=false;
		}
		private void ShowTab_MouseLeave(object sender, System.EventArgs e)
		{
			this.isMouseHovered=false;
			this.BackgroundImage = this.normalImage;
			this.isAppBarHide = true;
            if (!this.isMouseClicked)
	          appBar.HideBar(true);
		}

		/// <summary>
		/// Restores the image to match the hover state; doDrag is not cleared here but by the next
		/// move without the left button.
		/// </summary>
		private void ShowTab_MouseUp(object sender, MouseEventArgs e)
		{
			if(!isMouseHovered)
			{
				this.BackgroundImage = this.normalImage;
			}
			else
			{
				this.BackgroundImage = this.hoveredImage;
			}
		}

		private void ShowTab_MouseDown(object sender, MouseEventArgs e)
		{
			this.downLocation = this.Location;
			this.downMousePosition = Control.MousePosition;
			this.BackgroundImage = this.pressedImage;
			if (e.Button == MouseButtons.Left)
			{
				doDrag = true;
			}
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
		{
			base.OnPaint(pe);
		}

		/// <summary>
		/// Moves the tab horizontally while the left button is held. For example, with a 1920-wide
		/// screen, a 60-wide taskbar on the right and a 40-wide tab, X is capped at 1920 - 60 - 40
		/// = 1820. With the taskbar on the left, X cannot go below the taskbar width.
		/// </summary>
		private void ShowTab_MouseMove(object sender, MouseEventArgs e)
		{
			lock(this)
			{

				if(e.Button == MouseButtons.Left)
				{
					if(doDrag)
					{
						Framework.AppBar.AppBar.TaskBarDockedEdge eEdge = this.appBar.GetTaskBarEdge();
						this.isMoveTab =true;
						System.Drawing.Point curMousePos=Control.MousePosition;
						System.Drawing.Point newLocation = downLocation;
						newLocation.X += (curMousePos.X - downMousePosition.X);

						if(eEdge == Framework.AppBar.AppBar.TaskBarDockedEdge.Right)
						{
							if(newLocation.X+this.Width > SystemInformation.PrimaryMonitorSize.Width - appBar.taskBarWidth)
							{
								newLocation.X =  SystemInformation.PrimaryMonitorSize.Width - appBar.taskBarWidth -this.Width;
							}
							else if(newLocation.X<0)
							{
								newLocation.X=0;
							}
						}
						else if(eEdge == Framework.AppBar.AppBar.TaskBarDockedEdge.Left)
						{
							if(newLocation.X+this.Width > SystemInformation. PrimaryMonitorSize.Width)
							{
								newLocation.X =  SystemInformation.PrimaryMonitorSize.Width -this.Width;
							}
							else if(newLocation.X < appBar.taskBarWidth)
							{
								newLocation.X=appBar.taskBarWidth;
							}
						}
						else
						{
							if(newLocation.X+this.Width > SystemInformation.PrimaryMonitorSize.Width)
							{
								newLocation.X =  SystemInformation.PrimaryMonitorSize.Width -this.Width;
							}
							else if(newLocation.X<0)
							{
								newLocation.X=0;
							}
						}

						newLocation.Y=this.currentY;
						// showTabXPos must be set before Location, or ShowTab_LocationChanged
						// would snap the tab back.
						this.showTabXPos=newLocation.X;
						Location = newLocation;
						isTabChangedPos = true;
						this.currentX = Location.X;
					}
					else
					{
						// A left-button move without a preceding press arms the drag from the
						// current location, so the tab does not jump.
						this.downLocation = this.Location;
						this.downMousePosition = Control.MousePosition;
						this.doDrag = true;
					}
				}
				else
				{
					this.doDrag = false;
				}
				// For COMMERCIAL machines the app bar position is recalculated after every mouse
				// move, whether or not the tab was dragged.
				if(appBar.AlririoMachineType== Framework.Library.Enum.ComputerType.COMMERCIAL)
				{
					appBar.CalculateAppBarPosition();
				}
			}
		}	

		private void ShowTab_Shown(object sender, System.EventArgs e)
		{
			// Without desktop composition the tab paints itself with double buffering.
			if(!Win32Lib.DwmIsCompositionEnabled())
				this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		}

		protected override void WndProc(ref Message m)
		{
			switch(m.Msg)
			{ 
				// When composition is toggled, the images are reloaded for the new mode and the
				// paint styles are switched to match.
				case Win32Lib.WM_DWMCOMPOSITIONCHANGED:
				{
					this.UpdateImage();

					if(Win32Lib.DwmIsCompositionEnabled())
					{	
						this.SetStyle(ControlStyles.AllPaintingInWmPaint, false);
					}
					else
					{
						this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
					}

					break;
				}

				default:
				{
					break;
				}
			}
				
			// Every message, including the handled one, still reaches the base procedure.
			base.WndProc(ref m);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShowTab));
			this.SuspendLayout();
			// 
			// ShowTab
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoSize = true;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.ClientSize = new System.Drawing.Size(284, 264);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ShowTab";
			this.ShowInTaskbar = false;
			this.Text = "Empowering Technology Tab";
			this.Shown += new System.EventHandler(this.ShowTab_Shown);
			this.ResumeLayout(false);

		}
	}
}
