/*
 * A horizontal photo-browsing toolbar. Init scans a folder with the given file patterns and picks
 * the starting file. It then builds a strip of seven thumbnail labels centred on the active index,
 * and a one-shot timer fills them through loadThumbnail, which caches each thumbnail by file
 * index. Toolbar clicks do not change the shown photo themselves; they raise events for the host,
 * which moves the strip back through MoveNext, MovePrevious, ShowPhoto and the other public
 * methods. The zoom buttons and track bar share one mapping from track bar position to percentage,
 * and the desktop button sets the wallpaper directly.
 */
namespace element.Contol
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.IO;
	using System.Windows.Forms;
	using System.Runtime.InteropServices;
	using element.controls;
	using element.controls.MemoryDataBase;

	public class SlidePanelCtrl : UserControl
	{
		#region event declear

		private System.Windows.Forms.Label lblBack;
		private System.Windows.Forms.Label lblSaveAs;
		private System.Windows.Forms.Label lblTurnLeft;
		private System.Windows.Forms.Label lblTurnRight;
		private System.Windows.Forms.Label lblPrevious;
		private System.Windows.Forms.Label lblNext;
		private System.Windows.Forms.Label lblZoomOut;
		private System.Windows.Forms.Label lblZoomIn;
		/// <summary>
		/// Its range is 10..200. The zoom handlers map positions up to 100 to the same percentage
		/// and positions above 100 to 100+(v-100)*5, so 200 means 600%.
		/// </summary>
		private EConTech.Windows.MACUI.MACTrackBar trackBar;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Label lblActiveShape;
		private System.Windows.Forms.Label lblZoom100;
		private System.Windows.Forms.Label lblZoomFit;
		private System.Windows.Forms.Label lblSlideShow;
		private Panel panel1;
		private Panel panel2;
		private Label lblFullScreen;
		/// <summary>
		/// Runs once after Init and disables itself on its first tick, so the thumbnails load after
		/// Init has returned.
		/// </summary>
		private System.Windows.Forms.Timer timer1;
		private Label lblDesktop;

		public event EditButtonEventHandler EditActive;
		public event ChangePhotoEventHandler ChangePhoto;
		public event ChangeTrckBarValueEventHandler TrackBarValueChanged;
		public event RotateLeftEventHandler RotateLeft;
		public event RotateRightEventHandler RotateRight;
		public event SaveFileEventHandler SaveFile;
		public event ToFitImageEventHandler ToFitImage;
        public event ToFitImageEventHandler PlaySlideShow;
        public event ToFitImageEventHandler FullScreen;

		/// <summary>
		/// 该视图框的放大比例
		/// </summary>
		public int ViewRatio
		{
			get { return viewratio;}
			set 
			{
				// viewTrigger is cleared around the assignment; the zoom handlers raise
				// TrackBarValueChanged only while it is true.
				if(value!=viewratio)
				{
					viewTrigger = false;
					viewratio = value;
					viewTrigger = true;
				}
			}
		}

		protected void OnEditActive(EventArgs e)
		{
			if (EditActive != null)
			{ 
				EditActive(this, e); // Invokes the delegates.
			} 
		}

		protected void OnChangePhoto (ImageLib.util.PhotoChangeEventArgs e)
		{
			if (ChangePhoto != null)
			{ 
				ChangePhoto(this, e); // Invokes the delegates.
			} 
		}

		
		protected void OnRotateLeft (EventArgs e)
		{
			if (RotateLeft != null)
			{ 
				RotateLeft(this, e); // Invokes the delegates.
			} 
		}

		protected void OnRotateRight (EventArgs e)
		{
			if (RotateRight != null)
			{ 
				RotateRight(this, e); // Invokes the delegates.
			} 
		}

		protected void OnSaveFile(EventArgs e)
		{
			if (SaveFile != null)
			{ 
				SaveFile(this, e); // Invokes the delegates.
			} 
		}
		
		protected void OnTrackBarValueChanged(decimal value)
		{
			if (TrackBarValueChanged != null)
			{ 
				TrackBarValueChanged(this, value); // Invokes the delegates.
			} 
		} 
		#endregion

		#region 属性声明
		public string ImagePath
		{
			set {imagePath=value;}
			get { return imagePath;}
		}

		/// <summary>
		/// 完整的文件路径
		/// </summary>
		public string ImageFileName
		{
			// Derived from ActiveIndex on every read, not from the file name passed to Init.
			get { return getfile(ActiveIndex);}
		}
		private string getfile(int index)
		{
			string path = (string)filelist[index];
			// With no backslash, LastIndexOf returns -1 and the whole stored string is returned.
			return path.Substring(path.LastIndexOf("\\")+1);
		}

		private string getfilepath(int index)
		{
			return (string)filelist[index];
		}

		public void SetFilePattern(string[] value)
		{
			p_FilePattern = value;
		}

		public Form ParentForm2
		{
			get { return parentForm2;}
			set { parentForm2 = value;}
		}

		System.ComponentModel.IContainer components = null;
		ArrayList filelist = new ArrayList();
		#endregion

		#region 项目成员变量声明
		private bool viewTrigger;
		private int viewratio;

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int SystemParametersInfo(
			int uAction,int uParam,string lpvParam,int fuWinIni);
		
		/// <summary>
		/// Thumbnail slots created by Init. Slot 3 is the centre one and shows the active file;
		/// slots 0..6 show indices ActiveIndex-3..ActiveIndex+3.
		/// </summary>
		Label[] labels = new Label[7];
		
		#endregion

		#region 构造函数和释放函数声明
		public SlidePanelCtrl()
		{
			InitializeComponent();
			viewTrigger = true;
		}
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer layout. The track bar range 10..200 set here is what the zoom handlers'
		/// percentage mapping relies on.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lblBack = new System.Windows.Forms.Label();
			this.lblSaveAs = new System.Windows.Forms.Label();
			this.lblTurnLeft = new System.Windows.Forms.Label();
			this.lblTurnRight = new System.Windows.Forms.Label();
			this.lblPrevious = new System.Windows.Forms.Label();
			this.lblNext = new System.Windows.Forms.Label();
			this.lblZoomOut = new System.Windows.Forms.Label();
			this.lblZoomIn = new System.Windows.Forms.Label();
			this.trackBar = new EConTech.Windows.MACUI.MACTrackBar();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.lblZoom100 = new System.Windows.Forms.Label();
			this.lblZoomFit = new System.Windows.Forms.Label();
			this.lblSlideShow = new System.Windows.Forms.Label();
            this.lblFullScreen = new System.Windows.Forms.Label();
            this.lblDesktop = new System.Windows.Forms.Label();
            this.lblActiveShape = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// lblBack
			// 
			this.lblBack.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.lblBack.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblBack.Location = new System.Drawing.Point(971, 4);
			this.lblBack.Name = "lblBack";
			this.lblBack.Size = new System.Drawing.Size(48, 29);
			this.lblBack.TabIndex = 10;
			this.toolTip1.SetToolTip(this.lblBack, "编辑");
			this.lblBack.Visible = false;
			this.lblBack.Click += new System.EventHandler(this.lblBack_Click);
			// 
			// lblSaveAs
			// 
			this.lblSaveAs.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblSaveAs.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblSaveAs.Location = new System.Drawing.Point(1019, 4);
			this.lblSaveAs.Name = "lblSaveAs";
			this.lblSaveAs.Size = new System.Drawing.Size(48, 29);
			this.lblSaveAs.TabIndex = 12;
			this.toolTip1.SetToolTip(this.lblSaveAs, "另存为");
			this.lblSaveAs.Visible = false;
			this.lblSaveAs.Click += new System.EventHandler(this.lblSaveAs_Click);
			// 
			// lblTurnLeft
			// 
			this.lblTurnLeft.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.lblTurnLeft.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblTurnLeft.Location = new System.Drawing.Point(49, 6);
			this.lblTurnLeft.Name = "lblTurnLeft";
			this.lblTurnLeft.Size = new System.Drawing.Size(25, 25);
			this.lblTurnLeft.TabIndex = 13;
			this.toolTip1.SetToolTip(this.lblTurnLeft, "向左旋转");
			this.lblTurnLeft.Click += new System.EventHandler(this.lblTurnLeft_Click);
			// 
			// lblTurnRight
			// 
			this.lblTurnRight.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.lblTurnRight.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblTurnRight.Location = new System.Drawing.Point(80, 6);
			this.lblTurnRight.Name = "lblTurnRight";
			this.lblTurnRight.Size = new System.Drawing.Size(25, 25);
			this.lblTurnRight.TabIndex = 14;
			this.toolTip1.SetToolTip(this.lblTurnRight, "向右旋转");
			this.lblTurnRight.Click += new System.EventHandler(this.lblTurnRight_Click);
			// 
			// lblPrevious
			// 
			this.lblPrevious.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblPrevious.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblPrevious.Location = new System.Drawing.Point(136, 6);
			this.lblPrevious.Name = "lblPrevious";
			this.lblPrevious.Size = new System.Drawing.Size(29, 25);
			this.lblPrevious.TabIndex = 15;
			this.toolTip1.SetToolTip(this.lblPrevious, "上一张");
			this.lblPrevious.Click += new System.EventHandler(this.lblPrevious_Click);
			// 
			// lblNext
			// 
			this.lblNext.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblNext.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblNext.Location = new System.Drawing.Point(171, 6);
			this.lblNext.Name = "lblNext";
			this.lblNext.Size = new System.Drawing.Size(29, 25);
			this.lblNext.TabIndex = 16;
			this.toolTip1.SetToolTip(this.lblNext, "下一张");
			this.lblNext.Click += new System.EventHandler(this.lblNext_Click);
			// 
			// lblZoomOut
			// 
			this.lblZoomOut.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblZoomOut.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblZoomOut.Location = new System.Drawing.Point(525, 6);
			this.lblZoomOut.Name = "lblZoomOut";
			this.lblZoomOut.Size = new System.Drawing.Size(29, 25);
			this.lblZoomOut.TabIndex = 17;
			this.toolTip1.SetToolTip(this.lblZoomOut, "缩小");
			this.lblZoomOut.Click += new System.EventHandler(this.lblZoomOut_Click);
			// 
			// lblZoomIn
			// 
			this.lblZoomIn.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblZoomIn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblZoomIn.Location = new System.Drawing.Point(695, 6);
			this.lblZoomIn.Name = "lblZoomIn";
			this.lblZoomIn.Size = new System.Drawing.Size(29, 25);
			this.lblZoomIn.TabIndex = 18;
			this.toolTip1.SetToolTip(this.lblZoomIn, "放大");
			this.lblZoomIn.Click += new System.EventHandler(this.lblZoomIn_Click);
			// 
			// trackBar
			// 
			this.trackBar.BackColor = System.Drawing.Color.Transparent;
			this.trackBar.BorderColor = System.Drawing.SystemColors.ActiveBorder;
			this.trackBar.Cursor = System.Windows.Forms.Cursors.Hand;
			this.trackBar.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.trackBar.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(123)), ((System.Byte)(125)), ((System.Byte)(123)));
			this.trackBar.IndentHeight = 6;
			this.trackBar.Location = new System.Drawing.Point(560, 4);
			this.trackBar.Maximum = 200;
			this.trackBar.Minimum = 10;
			this.trackBar.Name = "trackBar";
			this.trackBar.Size = new System.Drawing.Size(129, 30);
			this.trackBar.TabIndex = 19;
			this.trackBar.TextTickStyle = System.Windows.Forms.TickStyle.None;
			this.trackBar.TickColor = System.Drawing.Color.FromArgb(((System.Byte)(148)), ((System.Byte)(146)), ((System.Byte)(148)));
			this.trackBar.TickFrequency = 5;
			this.trackBar.TickHeight = 4;
			this.trackBar.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trackBar.TrackerColor = System.Drawing.Color.FromArgb(((System.Byte)(24)), ((System.Byte)(130)), ((System.Byte)(198)));
			this.trackBar.TrackerSize = new System.Drawing.Size(8, 18);
			this.trackBar.TrackLineColor = System.Drawing.Color.Goldenrod;
			this.trackBar.TrackLineHeight = 6;
			this.trackBar.Value = 10;
			this.trackBar.ValueChanged += new EConTech.Windows.MACUI.ValueChangedHandler(this.trackBar_ValueChanged);
			this.trackBar.Scroll += new System.EventHandler(this.trackBar_Scroll);
			this.trackBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trackBar_MouseUp);
			// 
			// lblZoom100
			// 
			this.lblZoom100.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblZoom100.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblZoom100.Location = new System.Drawing.Point(763, 6);
			this.lblZoom100.Name = "lblZoom100";
			this.lblZoom100.Size = new System.Drawing.Size(27, 25);
			this.lblZoom100.TabIndex = 21;
			this.toolTip1.SetToolTip(this.lblZoom100, "实际大小");
			this.lblZoom100.Click += new System.EventHandler(this.lblZoom100_Click);
			// 
			// lblZoomFit
			// 
			this.lblZoomFit.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblZoomFit.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblZoomFit.Location = new System.Drawing.Point(730, 6);
			this.lblZoomFit.Name = "lblZoomFit";
			this.lblZoomFit.Size = new System.Drawing.Size(27, 25);
			this.lblZoomFit.TabIndex = 22;
			this.toolTip1.SetToolTip(this.lblZoomFit, "适合窗口");
			this.lblZoomFit.Click += new System.EventHandler(this.lblZoomFit_Click);
			// 
			// lblSlideShow
			// 
			this.lblSlideShow.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblSlideShow.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblSlideShow.Location = new System.Drawing.Point(796, 6);
			this.lblSlideShow.Name = "lblSlideShow";
			this.lblSlideShow.Size = new System.Drawing.Size(27, 25);
			this.lblSlideShow.TabIndex = 23;
			this.toolTip1.SetToolTip(this.lblSlideShow, " 播放幻灯片");
			this.lblSlideShow.Click += new System.EventHandler(this.lblSlideShow_Click);
			// 
			// lblFullScreen
			// 
			this.lblFullScreen.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblFullScreen.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblFullScreen.Location = new System.Drawing.Point(829, 6);
			this.lblFullScreen.Name = "lblFullScreen";
			this.lblFullScreen.Size = new System.Drawing.Size(27, 25);
			this.lblFullScreen.TabIndex = 26;
			this.toolTip1.SetToolTip(this.lblFullScreen, "全屏显示");
			this.lblFullScreen.Click += new System.EventHandler(this.lblFullScreen_Click);
			// 
			// lblDesktop
			// 
			this.lblDesktop.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.lblDesktop.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblDesktop.Location = new System.Drawing.Point(8, 6);
			this.lblDesktop.Name = "lblDesktop";
			this.lblDesktop.Size = new System.Drawing.Size(27, 25);
			this.lblDesktop.TabIndex = 27;
			this.toolTip1.SetToolTip(this.lblDesktop, "设为桌面");
			this.lblDesktop.Click += new System.EventHandler(this.lblDesktop_Click);
			// 
			// lblActiveShape
			// 
			this.lblActiveShape.BackColor = System.Drawing.Color.Salmon;
			this.lblActiveShape.Location = new System.Drawing.Point(236, 7);
			this.lblActiveShape.Name = "lblActiveShape";
			this.lblActiveShape.Size = new System.Drawing.Size(30, 22);
			this.lblActiveShape.TabIndex = 20;
			this.lblActiveShape.Visible = false;
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel1.Location = new System.Drawing.Point(1031, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1, 38);
			this.panel1.TabIndex = 24;
			// 
			// panel2
			// 
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(1, 38);
			this.panel2.TabIndex = 25;
			// 
			// timer1
			// 
			this.timer1.Interval = 10;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// SlidePanelCtrl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Controls.Add(this.lblDesktop);
            this.Controls.Add(this.lblFullScreen);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.lblSlideShow);
			this.Controls.Add(this.lblZoomFit);
			this.Controls.Add(this.lblZoom100);
			this.Controls.Add(this.trackBar);
			this.Controls.Add(this.lblZoomIn);
			this.Controls.Add(this.lblZoomOut);
			this.Controls.Add(this.lblNext);
			this.Controls.Add(this.lblPrevious);
			this.Controls.Add(this.lblTurnRight);
			this.Controls.Add(this.lblTurnLeft);
			this.Controls.Add(this.lblSaveAs);
			this.Controls.Add(this.lblBack);
			this.Controls.Add(this.lblActiveShape);
			this.Name = "SlidePanelCtrl";
			this.Size = new System.Drawing.Size(1032, 38);
			this.Load += new System.EventHandler(this.SlidePanelCtrl_Load);
			this.ResumeLayout(false);

		}

		#endregion

		private void SlidePanelCtrl_Load(object sender, EventArgs e)
		{
			string sp = Application.StartupPath;

			// Icons are loaded from the image\slidectrl folder under the startup path; a missing
			// file makes Image.FromFile throw during Load.
			lblDesktop.Image = Image.FromFile(sp+@"\image\slidectrl\wallpaper.png");
			lblBack.Image = Image.FromFile(sp+@"\image\slidectrl\edit.bmp");
			lblSaveAs.Image = Image.FromFile(sp+@"\image\slidectrl\save2.bmp");
			this.BackgroundImage = Image.FromFile(sp+@"\image\slidectrl\bg.gif");
			lblTurnLeft.Image = Image.FromFile(sp+@"\image\slidectrl\turnleft.gif");
			lblTurnRight.Image = Image.FromFile(sp+@"\image\slidectrl\turnright.gif");
			lblPrevious.Image = Image.FromFile(sp+@"\image\slidectrl\previous.gif");
			lblNext.Image = Image.FromFile(sp+@"\image\slidectrl\next.gif");
			lblZoomOut.Image = Image.FromFile(sp+@"\image\slidectrl\zoomout.gif");
			lblZoomIn.Image = Image.FromFile(sp+@"\image\slidectrl\zoomin.gif");
			lblZoom100.Image = Image.FromFile(sp+@"\image\slidectrl\zoom100.gif");
			lblZoomFit.Image = Image.FromFile(sp+@"\image\slidectrl\fitscreen.gif");
			lblSlideShow.Image = Image.FromFile(sp+@"\image\slidectrl\huandeng.gif");
			lblFullScreen.Image = Image.FromFile(sp+@"\image\slidectrl\quanpin.gif");
		}

		string imagePath;
		string imageFileName;
		string[] p_FilePattern;
		Form parentForm2;
		int ActiveIndex;
		Image[] thumbImage;
		/// <summary>
		/// Returns false and shows a warning when the folder yields no files matching the patterns;
		/// otherwise it builds the strip and returns true.
		/// </summary>
		public bool Init(string filename, string filepath, string[] filepattern,Form form)
		{
			p_FilePattern = filepattern;
			imageFileName = filename;
			imagePath = filepath;
			parentForm2 = form;

            // Stays 0 if no listed file matches the requested name.
            ActiveIndex = 0;
			filelist = GetImageFiles(imagePath);
			int i;
			if(filelist.Count >0)
			{
				thumbImage = new Image[filelist.Count];
				if(imageFileName.Length >0)
				{
					for(i=0;i<=filelist.Count-1;i++)
					{
						// The match ignores case; only the listed name is trimmed, not the
						// requested one.
						if(Path.GetFileName((string)filelist[i]).Trim().ToLower() == imageFileName.ToLower())
						{
							ActiveIndex = i;
							break;
						}
					}
				}else
				{
					//第一张显示设定的图片
					string path = (string)filelist[0];
					// With no requested name, the first listed file becomes the current name and
					// ActiveIndex stays 0.
					imageFileName = path.Substring(path.LastIndexOf("\\")+1);
				}
			}else
			{
				MessageBox.Show("没有找到系统能识别的图片文件.","警告");
				return false;
			}
			for (i=0;i<7;i++)
			{
				labels[i] = new Label();
				labels[i].Visible = false;
				this.Controls.Add(labels[i]);
				labels[i].Name = "N0"+i;
				// Each slot is 40 wide with a 2 pixel gap, starting 4 pixels after lblPrevious.
				// With lblPrevious at 136 and width 29, slots sit at 169, 211, … 421, and the last
				// one ends at 461.
				labels[i].Left = lblPrevious.Left + lblPrevious.Width + 2*i+ 40*i+4;
				labels[i].Top = 4;
				labels[i].Width = 40;
				labels[i].Height = 30;
				labels[i].AutoSize = false;
				if(i==3)
				{
					labels[i].BorderStyle = BorderStyle.None;
				}else
				{
					labels[i].BorderStyle = BorderStyle.FixedSingle;
				}
				labels[i].Visible = true;
				labels[i].Click+=new EventHandler(lbls_Click);
			}
			// lblNext follows the last slot, for example at 465 with the default layout.
			lblNext.Left = labels[6].Left + labels[6].Width+4;

			lblActiveShape.Width = labels[0].Width + 2;
			lblActiveShape.Height = labels[0].Height + 2;
			// The highlight is one pixel larger on every side than the centre slot. Bringing that
			// slot to front leaves only the highlight's edge visible, as a frame.
			lblActiveShape.Left = labels[3].Left-1;
			lblActiveShape.Top = labels[3].Top - 1;
			lblActiveShape.Visible = true;
			labels[3].BringToFront();
			// Thumbnail loading is deferred to the first timer tick rather than done inline.
			timer1.Start();
			return true;
		}

		ArrayList GetImageFiles(string imagePath)
		{
			ArrayList allfiles = new ArrayList();
			string [] files = null;

			foreach (string pattern in p_FilePattern) 
			{
				// Files are grouped by pattern in the order the patterns are given. A file
				// matching two patterns is listed twice, and a null pattern array throws here.
				files = Directory.GetFiles(imagePath,pattern);
				foreach (string file in files) 
				{
					allfiles.Add(file);
				}
			}
			return allfiles;
		}

		/// <summary>
		/// Needs Init first, since both the label slots and the cache are created there. Example:
		/// with ActiveIndex 1 and 5 files, the window is -2..4. Slots 0 and 1 stay blank with Tag
		/// "-1", and slots 2..6 show files 0..4, so the active file is in the centre slot.
		/// </summary>
		public void loadThumbnail()
		{
			int startindex = ActiveIndex-3;
			int endindex = ActiveIndex+3;
			int loc =0;
			int i;
			for(i=startindex;i<=endindex;i++)
			{
				labels[loc].Image = null;
				// "-1" marks an empty slot so that lbls_Click ignores clicks on it.
				labels[loc].Tag  = "-1";
				toolTip1.SetToolTip(labels[loc],"");
				if(i>=0 && i<filelist.Count)
				{
					if(thumbImage[i] != null)
					{
						labels[loc].Image = thumbImage[i];
					}else
					{
						try
						{
							// The ".png" test is case-sensitive. Other files first try the
							// CMDataBase cache and fall back to a 96x96 reduced image, using the
							// Corel path for names ending in "psd". Every result is shrunk to 40.
							if(((string)filelist[i]).IndexOf(".png")>0)
							{
							labels[loc].Image = ImageLib.util.PhotoHelper.GetThumbnail2((string)filelist[i],40);
							}else
							{
								CMDataBase __successDB = CMDataBase.CreateMDateBaseTest();
								Image __thumbImage;
								__successDB.GetThumbFromCatch((string)filelist[i],out __thumbImage);
								if(__thumbImage == null)
								{
									if(((string)filelist[i]).ToLower().Trim().Substring(((string)filelist[i]).Length-3,3) == "psd")
									{
										labels[loc].Image = ImageLib.util.PhotoHelper.GetThumbnail(new Bitmap(CThumbByMatic.GFLThumbImage(element.controls.CReViewFile.ImageClass.Corel,(string)filelist[i],96,96)),40);
									}else
									{
									labels[loc].Image = ImageLib.util.PhotoHelper.GetThumbnail(new Bitmap(CReduImg.GetReduimage(new Size(96,96),(string)filelist[i])),40);
									}
								}else
								{
									labels[loc].Image = ImageLib.util.PhotoHelper.GetThumbnail(__thumbImage,40);
								}
							}
						}
						catch
						{
						}
						// A failure swallowed above leaves null here, so that file is retried on
						// the next load instead of being cached.
						thumbImage[i] = labels[loc].Image;
					}
					// Lets the UI repaint between thumbnails, since each may take a while to
					// build.
					Application.DoEvents();
					// The slot's Tag holds the file index that lbls_Click sends with ChangePhoto.
					labels[loc].Tag  = i.ToString();
					toolTip1.SetToolTip(labels[loc],getfilepath(i));
				}
				loc++;
			}
		}

		/// <summary>
		/// Wraps from the last file to the first; MovePrevious wraps the other way.
		/// </summary>
		public void MoveNext()
		{
			if(ActiveIndex < filelist.Count - 1)
			{
				ActiveIndex++;
				loadThumbnail();
			}else
			{
				if(ActiveIndex == filelist.Count - 1)
				{
					ActiveIndex = 0;
					loadThumbnail();
				}
			}
		}

		public void MovePrevious()
		{
			if(ActiveIndex > 0)
			{
				ActiveIndex--;
				loadThumbnail();
			}else
			{
				if(ActiveIndex == 0)
				{
					ActiveIndex = filelist.Count-1;
					loadThumbnail();
				}
			}
		}


		#region 事件函数声明
		private void lblBack_Click(object sender, EventArgs e)
		{
			//Call the OnEditActive method to raise the event.
			OnEditActive(e);
		}

		private void trackBar_ValueChanged(object sender, decimal value)
		{
		}

		private void lblPrevious_Click(object sender, EventArgs e)
		{
			//Call the OnChangePhoto method to raise the event.
			OnChangePhoto(new ImageLib.util.PhotoChangeEventArgs(-1,0));
		}

		private void lblNext_Click(object sender, EventArgs e)
		{
			//Call the OnChangePhoto method to raise the event.
			OnChangePhoto(new ImageLib.util.PhotoChangeEventArgs(1,0));
		}

		private void lbls_Click(object sender, EventArgs e)
		{
			// A slot with a real file raises ChangePhoto with step 0 and that slot's file index.
			if(((Label)sender).Tag.ToString()!="-1")
				OnChangePhoto(new ImageLib.util.PhotoChangeEventArgs(0,int.Parse(((Label)sender).Tag.ToString())));
		}

		public void ShowPhoto(int _index)
		{
			// No range check: an index outside the list just leaves the centre slot blank.
			ActiveIndex = _index;
			loadThumbnail();
		}

		
		private void trackBar_Scroll(object sender, System.EventArgs e)
		{

		}

		private void lblZoomOut_Click(object sender, EventArgs e)
		{
			decimal val = 0;
			if(trackBar.Value>10)
			{
				// Steps down by 10 without going below 10. For example, 15 becomes 10, and 110
				// becomes 100, reported as 100%.
				if((trackBar.Value-10)<10)
				{
					trackBar.Value = 10;
				}else
				{
					trackBar.Value = trackBar.Value - 10;
				}
				if(trackBar.Value <= 100)
				{
					toolTip1.SetToolTip(trackBar,string.Format("{0}%",trackBar.Value));
					val = trackBar.Value;
				}else
				{
					toolTip1.SetToolTip(trackBar,string.Format("{0}%",100+(trackBar.Value-100)*5));
					// Above 100 each step counts five times: 130 is reported as 250%.
					val = 100+(trackBar.Value-100)*5;
				}
			
				if(viewTrigger)
				{
					OnTrackBarValueChanged(val);
				}
			}
		}

		private void lblZoomIn_Click(object sender, EventArgs e)
		{
			decimal val = 0;
			if(trackBar.Value < 200)
			{
				// Below 100 a step stops at 100 (95 becomes 100, reported as 100%). From 100
				// upward it steps to at most 200, so 100 becomes 110, reported as 150%.
				if(trackBar.Value < 100)
				{
					if(trackBar.Value + 10>100)
					{
						trackBar.Value = 100;
					}else
					{
						trackBar.Value = trackBar.Value + 10;
					}
					toolTip1.SetToolTip(trackBar,string.Format("{0}%",trackBar.Value));
					val = trackBar.Value;
				}else
				{
					if(trackBar.Value + 10>200)
					{
						trackBar.Value = 200;
					}else
					{
						trackBar.Value = trackBar.Value + 10;
					}
					toolTip1.SetToolTip(trackBar,string.Format("{0}%",100+(trackBar.Value-100)*5));
					val = 100+(trackBar.Value-100)*5;
				}
				if(viewTrigger)
				{
					OnTrackBarValueChanged(val);
				}
			}
		}

		/// <summary>
		/// Takes a raw track bar position within 10..200; the tooltip shows that number followed by
		/// a percent sign.
		/// </summary>
		public void setTrackBarValue(int val)
		{
			trackBar.Value = val;
			toolTip1.SetToolTip(trackBar,string.Format("{0}%",trackBar.Value));
		}
		
		private void lblZoom100_Click(object sender, EventArgs e)
		{
			// Skipped entirely while viewTrigger is false, including the track bar reset.
			if(viewTrigger)
			{
				trackBar.Value = 100;
				toolTip1.SetToolTip(trackBar,string.Format("{0}%",100));
				OnTrackBarValueChanged(100);
			}
		}

		private void lblTurnLeft_Click(object sender, EventArgs e)
		{
			// Handlers receive null rather than an EventArgs instance; the same holds for
			// RotateRight and SaveFile.
			OnRotateLeft(null);
		}

		private void lblTurnRight_Click(object sender, EventArgs e)
		{
			OnRotateRight(null);
		}

		private void lblSave_Click(object sender, EventArgs e)
		{
		}

		private void lblSaveAs_Click(object sender, EventArgs e)
		{
			OnSaveFile(null);
		}

		/// <summary>
		/// Reports the percentage after a drag using the same mapping as the zoom buttons, for
		/// example position 160 reported as 400%.
		/// </summary>
		private void trackBar_MouseUp(object sender, MouseEventArgs e)
		{
			decimal val = 0;
			if(trackBar.Value <= 100)
			{
				toolTip1.SetToolTip(trackBar,string.Format("{0}%",trackBar.Value));
				val = trackBar.Value;
			}else
			{
				toolTip1.SetToolTip(trackBar,string.Format("{0}%",100+(trackBar.Value-100)*5));
				val = 100+(trackBar.Value-100)*5;
			}
			if(viewTrigger)
			{
				OnTrackBarValueChanged(val);
			}
		}

		/// <summary>
		/// 适合窗口
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lblZoomFit_Click(object sender, EventArgs e)
		{
			if(ToFitImage!=null)
			{
				ToFitImage(sender,e);
			}
		}

        private void lblSlideShow_Click(object sender, EventArgs e)
        {
            if (this.PlaySlideShow != null) this.PlaySlideShow(sender, e);
        }


		#endregion


		#region 功能函数声明
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
		}
		#endregion

		public ArrayList GetFileList()
		{
			// Returns the live list, so changes the host makes to it are seen by this control.
			return filelist;
		}

		private void lblFullScreen_Click(object sender, EventArgs e)
		{
			if(FullScreen!=null)
			{
				FullScreen(sender,e);
			}
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			timer1.Enabled = false;
			loadThumbnail();
		}

		/// <summary>
		/// Drops only the cached thumbnail at _index and leaves the file list alone. The cache
		/// stays aligned only if the caller removes the same entry from the list returned by
		/// GetFileList.
		/// </summary>
		public void RemoveCurrent(int _index)
		{

			ArrayList alist = new ArrayList(thumbImage);
			alist.RemoveAt(_index);
			thumbImage = (Image[])alist.ToArray(typeof(Image));
			ActiveIndex = _index;
			loadThumbnail();
		}

		public int GetActiveIndex()
		{
			return ActiveIndex;
		}

        /// <summary>
        /// 增加新产生的图片
        /// </summary>
        /// <param name="__file"></param>
        public void AddNewImage(string __file)
        {
            // The new file goes right after the active one and becomes active. The whole cache is
            // rebuilt because every later index shifts.
            filelist.Insert(ActiveIndex+1,__file);
            ActiveIndex++;
            this.thumbImage = new Image[filelist.Count];
            this.loadThumbnail();
        }

        public void ReloadThumbnail()
        {
            this.thumbImage = new Image[filelist.Count];
            this.loadThumbnail();
        }

        /// <summary>
        /// 设为桌面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblDesktop_Click(object sender, EventArgs e)
        {
            Bitmap tmpBmp = null;
            try
            {
                Microsoft.Win32.RegistryKey hRegKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Control Panel\desktop", true);
                // Both values are written as "0" before the bitmap is loaded.
                hRegKey.SetValue("TileWallpaper", "0");
                hRegKey.SetValue("WallpaperStyle", "0");
                hRegKey.Close();

                string tmpFile = (string)filelist[ActiveIndex];
                tmpBmp = new Bitmap(tmpFile);

                int sWidth = Screen.PrimaryScreen.Bounds.Width;
                int sHeight = Screen.PrimaryScreen.Bounds.Height;
                int bmpWidth = tmpBmp.Width;
                int bmpHeight = tmpBmp.Height;

                /*如果图片宽大于屏幕宽或高大于屏幕高，则需要缩小*/
                if ((bmpWidth > sWidth) || (bmpHeight > sHeight))
                {
                    // Scales down while keeping the aspect ratio. For example, a 3000x1000 image
                    // on a 1920x1080 screen: 3000*1080 > 1000*1920, so it becomes 1920x640.
                    if (bmpWidth * sHeight > bmpHeight * sWidth)
                    {
                        bmpHeight = bmpHeight * sWidth / bmpWidth;
                        bmpWidth = sWidth;
                    }
                    else
                    {
                        bmpWidth = bmpWidth * sHeight / bmpHeight;
                        bmpHeight = sHeight;
                    }
                    Bitmap fitBmp = new Bitmap(tmpBmp, bmpWidth, bmpHeight);
                    // The original is disposed here; the finally block disposes whichever bitmap
                    // tmpBmp ends up holding.
                    tmpBmp.Dispose();
                    tmpBmp = fitBmp;
                }
                // Always overwrites the same bitmap file in the system directory.
                string wallpaperFile = Environment.SystemDirectory + @"\5DFly_Wallpaper.bmp";
                tmpBmp.Save(wallpaperFile, System.Drawing.Imaging.ImageFormat.Bmp); //把图片保存为Bmp格式，替换原来桌面的配置文件……

                int result = SystemParametersInfo(20, 1, wallpaperFile, 3);     //调用Api更新桌面设置
                // Only a zero result is treated as failure.
                if (result == 0) MessageBox.Show("设置桌面时发生错误，请重试！");
                else MessageBox.Show("设置桌面成功！");


            }
            catch (ArgumentException)
            {
                // Reached when the Bitmap constructor rejects the file format.
                MessageBox.Show("该图片类型无法设置为桌面，请选择后缀名为Bmp,Gif,Jpg,Jpeg或Png的图片文件！");
            }
            catch
            {
                MessageBox.Show("设置桌面时发生错误，请重试！");
            }
            finally
            {
                if (tmpBmp != null) tmpBmp.Dispose();
            }
        }

		/// <summary>
		/// True shows the rotate buttons and false hides them.
		/// </summary>
		public void DisableRotate(bool bl)
		{
			lblTurnLeft.Visible = bl;
			lblTurnRight.Visible = bl;
		}

		#region events delegate
		public delegate void ChangePhotoEventHandler(object sender,ImageLib.util.PhotoChangeEventArgs e);
		public delegate void ChangeTrckBarValueEventHandler(object sender,decimal value);
		public delegate void EditButtonEventHandler(object sender,EventArgs e);
		public delegate void RotateLeftEventHandler(object sender,EventArgs e);
		public delegate void RotateRightEventHandler(object sender,EventArgs e);
		public delegate void SaveFileEventHandler(object sender, EventArgs e);
		public delegate void ToFitImageEventHandler(object sender, EventArgs e);
		public delegate void FullScreenEventHandler(object sender, EventArgs e);
        public delegate void PlaySlideShowEventHandler(object sender, EventArgs e);
		#endregion
	}
}
