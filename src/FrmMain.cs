/*
 * Runs the main window of a full-screen or windowed display built from tiles indexed 0 to 10, each
 * a ClsAreaControl whose content comes from text files, the Dat date object in MYDAT, and
 * DisplayConfig settings read per theme and rotation. The constructor puts a copy of the program
 * and its shortcuts in place, restores missing content files, loads the configuration and starts a
 * one-second timer. Each tick calls Redat, which rewrites the clock tile every time and rebuilds
 * the other tiles only on an hour change or when asked. Mouse handling has two modes sharing the
 * _winDragActive, _areaDragging and _dragging flags: SetDrg moves the whole window, while the
 * Scrl* handlers drag a tile's padding handles, store the result as PAD in the config and save it
 * on mouse-up.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using IWshRuntimeLibrary;
using LtmVew.Properties;
using File = System.IO.File;
using ContentAlignment = System.Drawing.ContentAlignment;

namespace LtmVew
{
    [System.ComponentModel.DesignerCategory("Code")]
    public partial class FrmMain : Form
    {
        /// <summary>
        /// Screen position of the cursor at the last window-drag step, used as the origin for the
        /// next move delta.
        /// </summary>
        private Point mouseOffset;
        /// <summary>
        /// Set while a tile padding handle is being dragged, so a MouseDown reaching SetDrg's
        /// handler does not also start moving the window.
        /// </summary>
        private bool _areaDragging;
        private bool _dragging;
        /// <summary>
        /// Index into the tile's rectPad of the handle grabbed on mouse-down, or -1 when none was
        /// hit.
        /// </summary>
        private int _dragHandle;
        private Point _dragStart;
        /// <summary>
        /// Tile padding when the handle drag began; each move applies the total delta to this
        /// value, not to the current padding.
        /// </summary>
        private Padding _padStart;
        public static FrmMain Instance { get; private set; }
        /// <summary>
        /// Tile bounds in pixels, indexed [layout, area]; layout 0 is used when config.Rotate is
        /// false and 1 when it is true.
        /// </summary>
        public readonly Rectangle[,] rcts = new Rectangle[2, ClsGlobals.AREA_COUNT];
        public DisplayConfig config = new DisplayConfig();
        public ClsAreaControl[] Scrl = new ClsAreaControl[ClsGlobals.AREA_COUNT];
        /// <summary>
        /// Image per tile for the current theme and layout, filled by SetImgs; null where neither a
        /// resource nor a user file supplied one.
        /// </summary>
        private static readonly Image?[] images = new Image?[ClsGlobals.AREA_COUNT];
        /// <summary>
        /// Resource images cached per [layout, theme], each keyed "img0", "img1" and so on, built
        /// once by BuildResRkas.
        /// </summary>
        private readonly Dictionary<string, Image>[,] resRkas = new Dictionary<string, Image>[2, ClsGlobals.RKAIM];
        private bool _winDragActive;
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Starts at -1 so the first Redat call always counts as an hour change and does a full
        /// rebuild.
        /// </summary>
        private int lastHour = -1;
        private int _tipArea = -1;
        private System.Windows.Forms.Timer? _tipTimer;
        private bool _tipShown;
        private System.Drawing.Point _tipAnchor;
        private bool _cursorHidden;
        
        /// <summary>
        /// Last cursor position seen by CheckCursorIdle; a difference on a tick counts as mouse
        /// activity.
        /// </summary>
        private Point _lastMousePos = Cursor.Position;
        private DateTime _lastMouseMoveUtc = DateTime.UtcNow;
        /// <summary>
        /// After this many milliseconds without cursor movement the cursor is hidden.
        /// </summary>
        private const int CursorIdleMs = 4000;
        internal Dat MYDAT = new Dat();

        private bool _menuOpen;
        /// <summary>
        /// An open context menu is closed after this many milliseconds without cursor movement,
        /// checked on the one-second tick.
        /// </summary>
        private const int MenuIdleMs = 3500;

        public ToolStripMenuItem MnuEditAra = new ToolStripMenuItem();
        public ToolStripMenuItem Titl = new ToolStripMenuItem("");
        /// <summary>
        /// Maps the tiles that have a text file to that file's name and the embedded default
        /// written when the file is missing or empty; tiles 2, 3, 4, 6 and 10 have no entry and get
        /// their text from other sources.
        /// </summary>
        public readonly Dictionary<int, (string FileName, string DefaultContent)> AreaFileInfo
        = new Dictionary<int, (string, string)>
        {
            [0] = ("shab.txt", Resources.shab),
            [1] = ("neshama.txt", Resources.neshama),
            [5] = ("torah.txt", Resources.torah),
            [7] = ("shiur.txt", Resources.shiur),
            [8] = ("hol.txt", Resources.hol),
            [9] = ("mazaltov.txt", Resources.mazaltov),
        };
        /// <summary>
        /// Resource name stems per [layout, tile]; BuildResRkas appends a theme number to each, so
        /// each row needs one entry per tile.
        /// </summary>
        private readonly string[,] Bases = new string[,]
        {
    { "LRU","LRB","CU","CC","C8","C8","C8","C8","LRU","LRB","BB" },
    { "C8","C8","L0","L1","C8","C8","C8","C8","C8","C8","R" }
        };
        /// <summary>
        /// Tooltip used for the live padding read-out during a handle drag; it is shown by explicit
        /// Show calls and owner-drawn with a larger font.
        /// </summary>
        readonly ToolTip _tip = new ToolTip { InitialDelay = 0, ReshowDelay = 0, AutoPopDelay = 1, ShowAlways = true };
        public FrmMain()
        {
            // Runs before anything else, so the installed copy and shortcuts are checked on every
            // start, even when later steps fail.
            EnsureAppInstalled();
            EnsureAllContentFiles();
            Paint += PaintAreas;
            Instance = this;
            // After Load, the field is switched to the shared DisplayConfigManager.Current object,
            // so every later config read and save goes through that instance.
            config.Load();
            // Escape also works while a child control has focus, because SetScreenMode sets
            // KeyPreview.
            config = DisplayConfigManager.Current; KeyDown += (s, e) => { if (e.KeyCode == Keys.Escape) Close(); };
            timer.Interval = 1000;
            // Once a second: refresh tile content, run the cursor and menu idle checks, and keep
            // TestBox above the tiles.
            timer.Tick += (s, e) =>
            {
                Redat();
                CheckCursorIdle();
                TestBox.BringToFront();
            };
            Rfrsh();
            timer.Start();
            ClsLicense.IsTrialExpired();
            // Only controls already in Controls are hooked, so TestBox (added below) and tiles
            // created later get no window-drag handlers from this call.
            SetDrg(this);
            MouseUp += FrmMain_MouseUp;

            _tip.OwnerDraw = true;
            // Paints the yellow background over the whole bounds, then the text 6 pixels in from
            // the top-left corner; the Popup handler below sizes the tip to leave room for this.
            _tip.Draw += (s, e) =>
            {
                using Font font = new("David", 14, FontStyle.Bold);
                Color fg = Color.Navy;
                Color bg = Color.LightYellow;

                using (var bgBrush = new SolidBrush(bg))
                    e.Graphics.FillRectangle(bgBrush, e.Bounds);
                using var textBrush = new SolidBrush(fg);
                var pt = new System.Drawing.PointF(6, 6);
                e.Graphics.DrawString(e.ToolTipText, font, textBrush, pt);
            };

            // Measures the text with the same font used in Draw and adds 18 by 12 pixels, giving
            // the 6-pixel inset plus a margin on the far sides.
            _tip.Popup += (s, e) =>
            {
                using Font font = new("David", 14, FontStyle.Bold);
                var size = TextRenderer.MeasureText(_tip.GetToolTip(e.AssociatedControl), font);
                e.ToolTipSize = new Size(size.Width + 18, size.Height + 12);
            };
            Controls.Add(TestBox);
            // Sized and centred from the form's size at this point: a seventh of the width and a
            // tenth of the height; the Anchor then stretches it horizontally when the form
            // resizes.
            TestBox.Width = Width / 7;
            TestBox.Height = Height / 10;
            TestBox.Left = (Width - TestBox.Width) / 2;
            TestBox.Top = (Height - TestBox.Height) / 2;
            TestBox.Text = "מידע בדיקות";
            TestBox.Multiline = true;
            TestBox.WordWrap = true;
            TestBox.ScrollBars = ScrollBars.Vertical;
            TestBox.TextAlign = HorizontalAlignment.Left;
            TestBox.ReadOnly = true;
            TestBox.BackColor = Color.LightCyan;
            TestBox.ForeColor = Color.DarkBlue;
            TestBox.Font = new("David", 13, FontStyle.Bold);
            TestBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            TestBox.RightToLeft = RightToLeft.Yes;
            // Hidden by default; showing it is left to other code.
            TestBox.Visible = false;
        }

        /// <summary>
        /// Any mouse-up on the form itself ends both a window drag and a tile handle drag.
        /// </summary>
        private void FrmMain_MouseUp(object? sender, MouseEventArgs e)
        {
            _areaDragging = false;
            _dragging = false;
            _winDragActive = false;
        }

        private readonly System.Windows.Forms.TextBox TestBox = new();
        /// <summary>
        /// Ensures every default support file exists in the executable folder.
        /// Called from the Ctor after the app is installed.
        /// </summary>
        private int EnsureAllContentFiles()
        {
            var defaults = AreaFileInfo.Values.ToDictionary(
                info => info.FileName,
                info => info.DefaultContent!);
            int restored = 0;
            foreach (var kvp in defaults)
                if (EnsureFileOrRestore(kvp.Key, kvp.Value))
                    restored++;
            return restored;
        }

        /// <summary>
        /// Hooks window-drag handlers onto a control and, recursively, onto every child it has at
        /// the time of the call.
        /// </summary>
        void SetDrg(Control ctl)
        {
            ctl.MouseDown += (s, e) =>
            {
                if (e.Button != MouseButtons.Left) return;
                // A tile handle drag started first in this MouseDown, so the window must not move
                // along with it.
                if (_areaDragging) { _winDragActive = false; return; }  // tile drag in progress
                _winDragActive = true;
                mouseOffset = Cursor.Position;
            };

            ctl.MouseMove += (s, e) =>
            {
                if (_dragging) return;
                if (e.Button != MouseButtons.Left) return;
                if (!_winDragActive) return;   // started on a tile → not a window drag
                // Moves the window by the cursor's movement since the last event, then resets the
                // origin; for example, a cursor going from (100,100) to (105,98) shifts the window
                // by (5,-2).
                Location = new Point(
                    Location.X + Cursor.Position.X - mouseOffset.X,
                    Location.Y + Cursor.Position.Y - mouseOffset.Y);
                mouseOffset = Cursor.Position;
            };

            ctl.MouseUp += (s, e) => { _areaDragging = false; _dragging = false; _winDragActive = false; };
            foreach (Control child in ctl.Controls)
                SetDrg(child);
        }

        /// <summary>Apply "fullscreen / windowed" settings from <see cref="config"/>.</summary>
        private void SetScreenMode()
        {
            FormBorderStyle = FormBorderStyle.None;
            RightToLeft = RightToLeft.Yes;
            RightToLeftLayout = false;
            KeyPreview = true;
            BackColor = Color.Gray;
            BackgroundImage = Resources.rka;
            BackgroundImageLayout = ImageLayout.Stretch;
            if (!config.FulScr)
            {
                TopMost = false;
                // Example: on a 1920x1080 primary screen this gives 1536x864, and the lines below
                // place it at (192,108).
                Size = new Size((int)(Screen.PrimaryScreen.Bounds.Width * 0.8), (int)(Screen.PrimaryScreen.Bounds.Height * 0.8));
                int x = (Screen.PrimaryScreen.Bounds.Width - Width) / 2;
                int y = (Screen.PrimaryScreen.Bounds.Height - Height) / 2;
                Location = new Point(x, y);
                FormBorderStyle = FormBorderStyle.None;
                WindowState = FormWindowState.Normal;
                StartPosition = FormStartPosition.CenterScreen;

            }
            else
            {
                FormBorderStyle = FormBorderStyle.None;
                WindowState = FormWindowState.Normal;
                StartPosition = FormStartPosition.Manual;   // so the first Show keeps these bounds
                Bounds = Screen.PrimaryScreen.Bounds;
                Activate();
            }
        }

        /// <summary>Actual picture for each tile in the TR.</summary>
        private void SetImgs()
        {
            int Themes = config.Themes;
            // Themes below 0 become 0 and any value at or above RKAIM becomes 2; the clamped value
            // is also used as the ImageTR row index.
            if (Themes < 0) Themes = 0; if (Themes >= ClsGlobals.RKAIM) Themes = 2;
            int rot = config.Rotate ? 1 : 0;
            // Checking only [0,0] is enough because BuildResRkas fills every [layout, theme] slot
            // in one call.
            if (resRkas[0, 0] == null) BuildResRkas();
            var resMap = resRkas[rot, Themes];
            for (int i = 0; i < ClsGlobals.AREA_COUNT; i++)
            {
                string resKey = "img" + i;
                images[i] = null;
                if (resMap != null && resMap.TryGetValue(resKey, out var img)) images[i] = img;
                string? userPath = config.Areas[i].ImageTR?[Themes, rot];
                if (!string.IsNullOrWhiteSpace(userPath) && TryLoadImage(userPath, out var bmp))
                    images[i] = bmp;
            }
        }

        /// <summary>Computes the rectangles of all display tiles.</summary>
        private void SetRctArea()
        {
            rcts[0, 0] = GetRct(0, 0, 25, 64);//1
            rcts[0, 1] = GetRct(0, 64, 25, 34);//2
            rcts[0, 2] = GetRct(20, 0, 60, 22);//3
            rcts[0, 3] = GetRct(25, 22, 50, 8);//4
            rcts[0, 4] = GetRct(25, 30, 25, 34);//5
            rcts[0, 5] = GetRct(25, 64, 25, 34);//6
            rcts[0, 6] = GetRct(50, 30, 25, 34);//7
            rcts[0, 7] = GetRct(50, 64, 25, 34);//8
            rcts[0, 8] = GetRct(75, 0, 25, 64);//9
            rcts[0, 9] = GetRct(75, 64, 25, 34);//10
            rcts[0, 10] = GetRct(0, 98, 100, 2);//11

            //ROTATE
            rcts[1, 2] = GetRct(0, 0, 10, 100);
            rcts[1, 3] = GetRct(10, 0, 3, 100);
            rcts[1, 0] = GetRct(13, 50, 21, 50);
            rcts[1, 1] = GetRct(34, 50, 21, 50);
            rcts[1, 4] = GetRct(76, 50, 21, 50);
            rcts[1, 5] = GetRct(55, 50, 21, 50);
            rcts[1, 8] = GetRct(13, 0, 21, 50);
            rcts[1, 9] = GetRct(34, 0, 21, 50);
            rcts[1, 6] = GetRct(76, 0, 21, 50);
            rcts[1, 7] = GetRct(55, 0, 21, 50);
            rcts[1, 10] = GetRct(97, 0, 3, 100);
        }

        /// <summary>
        /// Removes any old tiles and dynamically creates 11 new ones.
        /// </summary>
        private void InitDisplayControls()
        {
            for (int i = 0; i < ClsGlobals.AREA_COUNT; i++)
            {
                //remove existing
                if (Scrl[i] != null)
                {
                    this.Controls.Remove(Scrl[i]);      // remove from form
                    // Dispose releases the control's window handle; removing it from Controls
                    // alone does not.
                    Scrl[i].Dispose();                         // dispose so GC can reclaim
                }
                // create a new instance
                Scrl[i] = new ClsAreaControl();
                this.Controls.Add(Scrl[i]);
                Scrl[i].Name = $"Scrl-{i:D2}";
            }
        }

        /// <summary>Returns the <b>action title</b> of a given tile.</summary>
        /// <param name="Area">0‑10 – tile index (0=RU, 1=RB, …, 10=BB)</param>
        public string GetTtlArea(int Area) => config.Areas[Area].Title;

        /// <summary>
        /// Gets a portion of the screen in percentages: <c>X</c> horizontal start, <c>Y</c> vertical start,
        /// <c>w</c> relative width, <c>h</c> relative height.
        /// </summary>
        private Rectangle GetRct(int x, int y, int w, int h)
        {
            // Example: on a 1000x800 form, GetRct(25, 22, 50, 8) returns x 250, y 176, width 500,
            // height 64; each value is truncated toward zero.
            return new Rectangle((int)(Width / 100F * x), (int)(Height / 100F * y), (int)(Width / 100F * w), (int)(Height / 100F * h));
        }
        /// <summary>
        /// Fills tile text and styling: with onlyArea at -1 it walks tiles 0 to 10, otherwise only
        /// the given tile. Tile 2 (date and time) is rewritten on every call; the others change
        /// only on a full pass, when a tile is named, or when the hour has changed.
        /// </summary>
        public void Redat(bool full = false, int onlyArea = -1)
        {
            // A new hour forces a full rebuild and a new Dat, so day-dependent values are computed
            // again.
            if (lastHour != DateTime.Now.Hour) { lastHour = DateTime.Now.Hour; full = true; MYDAT = new Dat(); }
            List<string> ls;
            string txtString;
            string path;
            DateTime now = DateTime.Now;
            string time = now.ToString("HH:mm:ss");
            // int.Parse throws FormatException if either config string is not a whole number,
            // which stops this refresh before any tile is updated.
            MYDAT.Place = int.Parse(config.PlaceTim);
            MYDAT.DifTim = int.Parse(config.DifTim);
            int start = onlyArea == -1 ? 0 : onlyArea;
            // Example: onlyArea 3 gives start 3 and end 3, so just tile 3 is refreshed.
            int end = onlyArea == -1 ? 10 : onlyArea;
            for (int i = start; i <= end; i++)
            {
                string fileName = AreaFileInfo.TryGetValue(i, out var info) ? info.FileName : "";
                path = !string.IsNullOrEmpty(fileName) ? Path.Combine(Application.StartupPath, fileName) : "";
                // Tiles without a file get an empty path, File.Exists returns false for it, and
                // the text becomes empty.
                txtString = string.Join("\n", File.Exists(path) ? File.ReadAllLines(path) : Array.Empty<string>());
                switch (i)
                {
                    case 0:
                    case 8:
                        if (full || onlyArea != -1)
                        {

                            Scrl[i].Font = GetFontArea(i, "F");
                            Scrl[i].TitleFont = GetFontArea(i, "T");
                            Scrl[i].TextAlign = ContentAlignment.BottomCenter;
                            Scrl[i].ForeColor = GetColArea(i, "F");
                            Scrl[i].TitleColor = GetColArea(i, "T");
                            // These two tiles and tile 7 turn on SwapSplitParts and pass lines
                            // through FormatLinesWithTime with the \>< marker, the same marker
                            // used in the time table below.
                            Scrl[i].SwapSplitParts = true;
                            // The title/content split height comes from the Prc result for this
                            // tile, which is a different second argument (3) than tiles 1, 5, 7
                            // and 9 use (8).
                            Scrl[i].SpsTtlCntnt = Prc(i, 3).Height;

                            Scrl[i].Text = GetTtlArea(i) + "\n\n" + ClsGlobals.FormatLinesWithTime(txtString, "\\><");
                        }
                        break;
                    case 1:
                    case 5:
                    case 7:
                    case 9:

                        if (full || onlyArea != -1)
                        {
                            Scrl[i].Font = GetFontArea(i, "F");
                            Scrl[i].TitleFont = GetFontArea(i, "T");
                            Scrl[i].ForeColor = GetColArea(i, "F");
                            Scrl[i].TitleColor = GetColArea(i, "T");
                            Scrl[i].SwapSplitParts = i == 7;
                            Scrl[i].SpsTtlCntnt = Prc(i, 8).Height;
                            Scrl[i].ScrollInterval = 20;
                            // Tile 7 is the only one of this group whose file text is formatted
                            // with FormatLinesWithTime; the others show the raw file text.
                            Scrl[i].Text = GetTtlArea(i) + "\n\n" + (i != 7 ? txtString : ClsGlobals.FormatLinesWithTime(txtString, "\\><"));
                        }
                        break;
                    case 2:
                        Scrl[i].TextAlign = ContentAlignment.BottomCenter;
                        Scrl[i].TitleColor = GetColArea(i, "T");
                        Scrl[i].ForeColor = GetColArea(i, "F");
                        Scrl[i].Font = GetFontArea(i, "F");
                        Scrl[i].TitleFont = GetFontArea(i, "T");
                        Scrl[i].HasTitleLine = false;
                        Scrl[i].ScrollSpeed = 0;
                        Scrl[i].ScrollInterval = 20;

                        // capture full date + time string
                        Scrl[i].Text = "\n" + MYDAT.DatHeb() + "\n" + MYDAT.DatLaz() + "\n" + time;
                        // Not guarded by the full flag, so the HH:mm:ss clock advances on every
                        // one-second tick.
                        break;
                    case 3:
                        if (full || onlyArea != -1)
                        {
                            Scrl[i].TitleFont = GetFontArea(i, "T");
                            Scrl[i].TextAlign = ContentAlignment.BottomCenter;
                            Scrl[i].TitleColor = GetColArea(i, "T");
                            Scrl[i].ScrollSpeed = 0;
                            Scrl[i].ScrollInterval = 20;
                            Scrl[i].TitleShadow = true;
                            // A new brush is created on each full rebuild of this tile.
                            Scrl[i].TitleShadowBrush = new SolidBrush(GetColArea(i, "F"));
                            Scrl[i].TitleShadowOffset = new Point(2, 2);
                            Scrl[i].Text = GetTtlArea(i);
                        }
                        break;
                    case 4:
                    case 6:
                        if (full || onlyArea != -1)
                        {
                            ls = MYDAT.GetEvnts();
                            MYDAT.GetAryTim();
                            string tkst = "";
                            // TimDey has two rows, so Length / 2 is the number of columns; each
                            // column becomes one line holding row 1, the \>< marker, then row 0.
                            for (int k = 0; k < (MYDAT.TimDey.Length / 2); k++)
                                tkst += MYDAT.TimDey[1, k] + "\\><" + MYDAT.TimDey[0, k] + "\n";
                            Scrl[i].ScrollSpeed = 0;
                            Scrl[i].Font = GetFontArea(i, "F");
                            Scrl[i].TitleFont = GetFontArea(i, "T");
                            Scrl[i].TextAlign = i == 4 ? ContentAlignment.TopRight : ContentAlignment.TopCenter;
                            Scrl[i].ForeColor = GetColArea(i, "F");
                            Scrl[i].TitleColor = GetColArea(i, "T");
                            // Tile 4 lists the events from GetEvnts; tile 6 shows the time table
                            // built above.
                            Scrl[i].Text = i == 4 ? GetTtlArea(i) + "\n\n" + string.Join("\n", ls) : GetTtlArea(i) + "\n\n" + tkst;
                        }
                        break;
                    case 10:
                        if (full || onlyArea != -1)
                        {
                            // Uses the content font spec when rotated and the title font spec
                            // otherwise.
                            Scrl[i].TitleFont = config.Rotate ? GetFontArea(i, "F") : GetFontArea(i, "T");
                            Scrl[i].TextAlign = ContentAlignment.MiddleCenter;
                            Scrl[i].TitleColor = GetColArea(i, "T");
                            // The footer tile joins fixed strings with the version returned by
                            // ClsVer.GetVersion.
                            Scrl[i].Text = "צג תמיד" + "  " + ClsVer.GetVersion() + " " + "Ver" + "    " + "Example Software" + ": " + "000-0000000" + " " + "Email" + ":" + "info@maker.example";
                        }
                        break;
                }
                // Every visited tile is repainted, even ones that were not changed on this pass.
                Scrl[i].Invalidate();
            }
        }
        /// <summary>
        /// Same content rules as Redat, but it always walks every tile, rebuilds non-clock tiles
        /// only on a full pass or hour change, and keeps the current MYDAT instead of creating a
        /// new Dat on the new hour.
        /// </summary>
        public void Redat0(bool full = false)
        {
            if (lastHour != DateTime.Now.Hour) { lastHour = DateTime.Now.Hour; full = true; }
            List<string> ls;
            string txtString;
            string path;
            DateTime now = DateTime.Now;
            string time = now.ToString("HH:mm:ss");
            MYDAT.Place = int.Parse(config.PlaceTim);
            MYDAT.DifTim = int.Parse(config.DifTim);
            for (int i = 0; i < ClsGlobals.AREA_COUNT; i++)
            {
                string fileName = AreaFileInfo.TryGetValue(i, out var info) ? info.FileName : "";
                path = !string.IsNullOrEmpty(fileName) ? Path.Combine(Application.StartupPath, fileName) : "";
                txtString = string.Join("\n", File.Exists(path) ? File.ReadAllLines(path) : Array.Empty<string>());
                switch (i)
                {
                    case 0:
                    case 8:
                        if (full)
                        {

                            Scrl[i].Font = GetFontArea(i, "F");
                            Scrl[i].TitleFont = GetFontArea(i, "T");
                            Scrl[i].TextAlign = ContentAlignment.BottomCenter;
                            Scrl[i].ForeColor = GetColArea(i, "F");
                            Scrl[i].TitleColor = GetColArea(i, "T");
                            Scrl[i].SwapSplitParts = true;
                            Scrl[i].SpsTtlCntnt = Prc(i, 3).Height;

                            Scrl[i].Text = GetTtlArea(i) + "\n\n" + ClsGlobals.FormatLinesWithTime(txtString, "\\><");
                        }
                        break;
                    case 1:
                    case 5:
                    case 7:
                    case 9:

                        if (full)
                        {
                            Scrl[i].Font = GetFontArea(i, "F");
                            Scrl[i].TitleFont = GetFontArea(i, "T");
                            Scrl[i].ForeColor = GetColArea(i, "F");
                            Scrl[i].TitleColor = GetColArea(i, "T");
                            Scrl[i].SwapSplitParts = i == 7;
                            Scrl[i].SpsTtlCntnt = Prc(i, 8).Height;
                            Scrl[i].ScrollInterval = 20;
                            Scrl[i].Text = GetTtlArea(i) + "\n\n" + (i != 7 ? txtString : ClsGlobals.FormatLinesWithTime(txtString, "\\><"));
                        }
                        break;
                    case 2:
                        Scrl[i].TextAlign = ContentAlignment.BottomCenter;
                        Scrl[i].TitleColor = GetColArea(i, "T");
                        Scrl[i].ForeColor = GetColArea(i, "F");
                        Scrl[i].Font = GetFontArea(i, "F");
                        Scrl[i].TitleFont = GetFontArea(i, "T");
                        Scrl[i].HasTitleLine = false;
                        Scrl[i].ScrollSpeed = 0;
                        Scrl[i].ScrollInterval = 20;

                        // capture full date + time string
                        Scrl[i].Text = "\n" + MYDAT.DatHeb() + "\n" + MYDAT.DatLaz() + "\n" + time;
                        break;
                    case 3:
                        if (full) {
                            Scrl[i].TitleFont = GetFontArea(i, "T");
                            Scrl[i].TextAlign = ContentAlignment.BottomCenter;
                            Scrl[i].TitleColor = GetColArea(i, "T");
                            Scrl[i].ScrollSpeed = 0;
                            Scrl[i].ScrollInterval = 20;
                            Scrl[i].TitleShadow = true;
                            Scrl[i].TitleShadowBrush = new SolidBrush(GetColArea(i, "F"));
                            Scrl[i].TitleShadowOffset = new Point(2, 2);
                            Scrl[i].Text = GetTtlArea(i); 
                        }
                        break;
                    case 4:
                    case 6:
                        if (full)
                        {
                            ls = MYDAT.GetEvnts();
                            MYDAT.GetAryTim();
                            string tkst = "";
                            for (int k = 0; k < (MYDAT.TimDey.Length / 2); k++)
                                tkst += MYDAT.TimDey[1, k] + "\\><" + MYDAT.TimDey[0, k] + "\n";
                            Scrl[i].ScrollSpeed = 0;
                            Scrl[i].Font = GetFontArea(i, "F");
                            Scrl[i].TitleFont = GetFontArea(i, "T");
                            Scrl[i].TextAlign = i == 4 ? ContentAlignment.TopRight : ContentAlignment.TopCenter;
                            Scrl[i].ForeColor = GetColArea(i, "F");
                            Scrl[i].TitleColor = GetColArea(i, "T");
                            Scrl[i].Text = i == 4 ? GetTtlArea(i) + "\n\n" + string.Join("\n", ls) : GetTtlArea(i) + "\n\n" + tkst;
                        }
                        break;
                    case 10:
                        if (full)
                        {
                            Scrl[i].TitleFont = config.Rotate ? GetFontArea(i, "F") : GetFontArea(i, "T");
                            Scrl[i].TextAlign = ContentAlignment.MiddleCenter;
                            Scrl[i].TitleColor = GetColArea(i, "T");
                            Scrl[i].Text = "צג תמיד" + "  " + ClsVer.GetVersion() + " " + "Ver" + "    " + "Example Software" + ": " + "000-0000000" + " " + "Email" + ":" + "info@maker.example";
                        }
                        break;
                }
                Scrl[i].Invalidate();
            }
        }

        /// <summary>
        /// Runs from the one-second timer: hides the cursor after CursorIdleMs without movement and
        /// closes an open context menu after MenuIdleMs without movement.
        /// </summary>
        private void CheckCursorIdle()
        {
            // Any change of position counts as activity; the idle branch runs only when the cursor
            // has stayed still since the last tick.
            if (Cursor.Position != _lastMousePos) { _lastMousePos = Cursor.Position; NoteMouseActivity(); }
            else if (!_cursorHidden && (DateTime.UtcNow - _lastMouseMoveUtc).TotalMilliseconds >= CursorIdleMs)
            { try { Cursor.Hide(); } catch { } _cursorHidden = true; }
            if (_menuOpen
            && (DateTime.UtcNow - _lastMouseMoveUtc).TotalMilliseconds >= MenuIdleMs
            && (ContextMenuStrip?.Visible ?? false))
            {
                ContextMenuStrip!.Close(ToolStripDropDownCloseReason.AppClicked);           // auto-close
                _menuOpen = false;
                // Resets the idle clock, so the menu timeout does not fire again right away and
                // the cursor hide waits a full period again.
                _lastMouseMoveUtc = DateTime.UtcNow;   // restart the timer
            }
        }

        /// <summary>
        /// Records movement and brings a hidden cursor back; the mouse-up on a tile calls it too.
        /// </summary>
        private void NoteMouseActivity()
        {
            _lastMouseMoveUtc = DateTime.UtcNow;
            if (_cursorHidden) { try { Cursor.Show(); } catch { } _cursorHidden = false; }
        }

        /// <summary>
        /// Reads the colour string stored for the tile at [theme, layout] for type "T" (title), "F"
        /// (content) or "B", and converts it through GetColorStr; any other type passes null.
        /// </summary>
        public Color GetColArea(int Area, string type)                 // -> Color
        {
            int Themes = config.Themes;
            int rot = config.Rotate ? 1 : 0;

            var area = config.Areas[Area];
            string? val = type switch
            {
                "T" => area.TitleColorTR?[Themes, rot],
                "F" => area.ContentColorTR?[Themes, rot],
                "B" => area.RekaColorTR?[Themes, rot],
                _ => null
            };
            return ClsGlobals.GetColorStr(val);
        }

        /// <summary>
        /// Resolves a tile font in three steps: the area's own spec at [theme, layout], then the
        /// Defaults table for that theme, layout and tile, and finally a 12pt sans-serif font when
        /// the spec does not parse.
        /// </summary>
        public Font GetFontArea(int area, string which)           // returns Font            
        {
            int Themes = config.Themes;
            int rot = config.Rotate ? 1 : 0;

            // pick the string at [theme, rot]
            string? fntStr =
            which == "T"
            ? config.Areas[area]?.TitleFontTR?[Themes, rot]
            : config.Areas[area]?.ContentFontTR?[Themes, rot];

            // fallback: theme matrix → default constants
            if (string.IsNullOrWhiteSpace(fntStr))
            {
                fntStr = which == "T"
                ? Defaults.TitleFontTR[Themes, rot, area]
                : Defaults.ContentFontTR[Themes, rot, area];
            }

            if (TryParseFontSpec(fntStr, out var family, out var size, out var style))
                return SafeCreateFont(family, size, style);

            // final absolute fallback
            return new Font(FontFamily.GenericSansSerif, 12, FontStyle.Regular, GraphicsUnit.Point);
        }

        /// <summary>
        /// Turns "left,top,right,bottom" into a Padding, the format ScrlMouseMove writes; fewer
        /// than four parts throws IndexOutOfRangeException and a non-number throws FormatException.
        /// </summary>
        private static Padding ParsePad(string s)
        {
            var p = s.Split(',');
            return new Padding(int.Parse(p[0]), int.Parse(p[1]), int.Parse(p[2]), int.Parse(p[3]));
        }
        /// <summary>
        /// Fills resRkas for both layouts and every theme with resources named from Bases plus the
        /// theme number; slots already built are left alone.
        /// </summary>
        private void BuildResRkas()
        {
            Image? GetRes(string baseName, int suffix)
            {
                return Resources.ResourceManager.GetObject(baseName + suffix) as Image;
            }

            // two layouts × three themes
            for (int r = 0; r < 2; r++)
            {
                for (int t = 0; t < ClsGlobals.RKAIM; t++)
                {
                    if (resRkas[r, t] == null)
                    {
                        var dict = new Dictionary<string, Image>();
                        for (int i = 0; i < ClsGlobals.AREA_COUNT; i++)
                        {
                            string key = "img" + i;
                            // Example: layout 0, tile 2, theme 2 looks up "CU2" and, if that is
                            // absent, "CU1"; a tile with neither is left out of the dictionary.
                            var img = GetRes(Bases[r, i], t) ?? GetRes(Bases[r, i], 1);
                            if (img != null) dict[key] = img;
                        }
                        resRkas[r, t] = dict;
                    }
                }
            }
        }
        /// <summary>
        /// Relative paths are resolved against the application base folder; a missing file or any
        /// load error returns false with bmp null.
        /// </summary>
        private static bool TryLoadImage(string relOrAbs, out Bitmap? bmp)
        {
            bmp = null;
            try
            {
                string baseDir = AppDomain.CurrentDomain.BaseDirectory;
                string pathCombined = Path.IsPathRooted(relOrAbs) ? relOrAbs : Path.Combine(baseDir, relOrAbs);
                if (!File.Exists(pathCombined)) return false;

                using var tmp = Image.FromFile(pathCombined);
                // The copy is made so the using block can dispose the loaded image, which keeps
                // the source file from staying locked.
                bmp = new Bitmap(tmp);   // detached copy (original disposed)
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// Makes sure <paramref name="fileName"/> exists in the app folder.
        /// If missing – or empty – the file is created/overwritten
        /// with <paramref name="fallbackContentUtf8"/>.
        /// </summary>
        private static bool EnsureFileOrRestore(string fileName, string fallbackContentUtf8)
        {
            string appDir = AppDomain.CurrentDomain.BaseDirectory;
            string filePath = Path.Combine(appDir, fileName);

            try
            {
                bool exists = File.Exists(filePath);
                // A missing file also counts as empty, so both cases lead to a write.
                bool empty = !exists || new FileInfo(filePath).Length == 0;

                if (!exists || empty)
                {
                    Directory.CreateDirectory(appDir);          // make sure dir exists

                    // write the content; File.WriteAllText overwrites or creates
                    File.WriteAllText(filePath,
                                     fallbackContentUtf8 ?? string.Empty,
                                     Encoding.UTF8);
                    return true;                                // restored / created
                }
                return false;                                   // nothing to restore
            }
            catch
            {           // access rights, etc. quiet failure
                return false;
            }
        }
        // --- helpers ---------------------------------------------------------------
        private static bool TryParseFontSpec(string spec, out string family, out float size, out FontStyle style)
        {
            // default returns
            family = null!;
            size = 10f;
            style = FontStyle.Regular;

            if (string.IsNullOrWhiteSpace(spec)) return false;

            // format: "Family|size|Style1,Style2,..."
            var parts = spec.Split('|');
            if (parts.Length < 1) return false;

            family = parts[0].Trim();
            if (string.IsNullOrEmpty(family)) return false;

            if (parts.Length > 1)
                float.TryParse(parts[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out size);

            if (parts.Length > 2)
            {
                // styles separated by commas; ignore unknown
                if (Enum.TryParse(parts[2].Trim(), ignoreCase: true, out FontStyle fs)) style = fs;
            }

            // guard against silly values
            if (float.IsNaN(size) || size < 4) size = 10f;
            if (size > 300) size = 72f;

            return true;
        }

        /// <summary>
        /// Uses the family only when it is installed, matched by name without regard to case;
        /// otherwise it uses a generic sans-serif font at the requested size and style, and any
        /// exception gives a 10pt regular sans-serif font.
        /// </summary>
        private static Font SafeCreateFont(string family, float size, FontStyle style)
        {
            try
            {
                using var col = new System.Drawing.Text.InstalledFontCollection();
                var match = col.Families.FirstOrDefault(f => string.Equals(f.Name, family, StringComparison.OrdinalIgnoreCase));
                if (match == null)
                    return new Font(FontFamily.GenericSansSerif, size, style, GraphicsUnit.Point);

                // Ensure style is supported by this family; pick the closest valid one otherwise
                var chosenStyle = match.IsStyleAvailable(style) ? style
                : match.IsStyleAvailable(FontStyle.Regular) ? FontStyle.Regular
                : match.IsStyleAvailable(FontStyle.Bold) ? FontStyle.Bold
                : match.IsStyleAvailable(FontStyle.Italic) ? FontStyle.Italic
                : FontStyle.Regular;

                return new Font(match, size, chosenStyle, GraphicsUnit.Point);
            }
            catch
            {
                // complete fallback
                return new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular, GraphicsUnit.Point);
            }
        }
        /// <summary>
        /// Places a copy of the running executable in a LtmVew folder under the common application
        /// data folder and points desktop and Start menu shortcuts at that copy; exceptions from
        /// the directory, copy and shortcut steps are not caught here and reach the constructor.
        /// </summary>
        private static void EnsureAppInstalled()
        {
            string appName = "LtmVew";

            // File names
            string exeName = Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string launchedExe = System.Reflection.Assembly.GetExecutingAssembly().Location;

            // Install target - Common AppData\LtmVew
            string installDir = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                appName);

            string installExe = Path.Combine(installDir, exeName);

            // Shortcut paths
            string desktopShortcut = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory),
                appName + ".lnk");

            string startMenu = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.StartMenu),
                "Programs");

            string appMenuFolder = Path.Combine(startMenu, appName);
            string startMenuShortcut = Path.Combine(appMenuFolder, appName + ".lnk");

            // 1) One central copy in AppData
            if (!Directory.Exists(installDir))
            {
                Directory.CreateDirectory(installDir);
            }

            // The copy is refreshed whenever size or last-write time differ from the running file.
            if (!File.Exists(installExe) || !FilesAreEqual(launchedExe, installExe))
            {
                File.Copy(launchedExe, installExe, overwrite: true);
            }

            // 2) Desktop shortcut once
            if (!File.Exists(desktopShortcut) || !ShortcutPointsTo(desktopShortcut, installExe))
            {
                CreateShortcut(desktopShortcut, installExe, installDir, installExe);
            }

            // 3) Start‑Menu folder + shortcut once
            if (!Directory.Exists(appMenuFolder))
                Directory.CreateDirectory(appMenuFolder);
            if (!File.Exists(startMenuShortcut) || !ShortcutPointsTo(startMenuShortcut, installExe))
            {
                CreateShortcut(startMenuShortcut, installExe, installDir, installExe);
            }
        }

        /// <summary>
        /// Builds a .lnk file through the Windows Script Host COM object; Save overwrites any
        /// existing shortcut at that path.
        /// </summary>
        private static void CreateShortcut(string shortcutPath, string targetPath, string workingDirectory, string iconLocation)
        {
            WshShell wsh = new WshShell();
            IWshShortcut sc = (IWshShortcut)wsh.CreateShortcut(shortcutPath);
            sc.TargetPath = targetPath;
            sc.WorkingDirectory = workingDirectory;
            sc.IconLocation = iconLocation;
            sc.Save();
        }

        /// <summary>
        /// Compares only length and UTC last-write time, not file contents; a missing file makes
        /// FileInfo.Length throw.
        /// </summary>
        private static bool FilesAreEqual(string file1, string file2)
        {
            var fi1 = new FileInfo(file1);
            var fi2 = new FileInfo(file2);
            return fi1.Length == fi2.Length && fi1.LastWriteTimeUtc == fi2.LastWriteTimeUtc;
        }

        /// <summary>
        /// The target is compared without regard to case; any COM or file error returns false, so
        /// the caller rewrites the shortcut.
        /// </summary>
        private static bool ShortcutPointsTo(string shortcutPath, string exePath)
        {
            try
            {
                WshShell sh = new WshShell();
                IWshShortcut sc = (IWshShortcut)sh.CreateShortcut(shortcutPath);
                return sc.TargetPath.Equals(exePath, StringComparison.OrdinalIgnoreCase);
            }
            catch { return false; }
        }


        /// <summary>
        /// Right-click on a tile prepares the edit menu: MnuEditAra.Tag receives the tile index and
        /// Titl shows its title, theme label and rotation; the footer tile 10 is skipped. Tag must
        /// hold a boxed int, or the cast throws.
        /// </summary>
        private void ScrlMouseClick(object? sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;
            int Area = (int)((Control)sender!).Tag;
            if (Area == 10) return;
            // Theme 0 and 1 have their own labels and every other value uses the third; the angle
            // shown is 270 when rotated and 0 otherwise.
            Titl.Text = "↓ מסגרת: " + GetTtlArea(Area) + " ← בסגנון: " + $"\"{(config.Themes == 0 ? "רגיל" : config.Themes == 1 ? "נחמד" : "משעשע")}\"" + " \u2190  °" + (config.Rotate ? "270" : "0") + " " + "\u2193";
            MnuEditAra.Tag = Area;
        }

        /// <summary>
        /// Starts a padding handle drag only while ShowPad is on and the left button is used; a
        /// press that misses every handle leaves both drag flags clear.
        /// </summary>
        private void ScrlMouseDown(object? sender, MouseEventArgs e)
        {
            var ctl = (ClsAreaControl)sender!;
            if (!config.ShowPad || e.Button != MouseButtons.Left) return;
            Point p = PadFrame(ctl, e.Location);
            // rectPad holds the 8 handles of the green outline, clockwise from top-left.
            _dragHandle = Array.FindIndex(ctl.rectPad, r => r.Contains(p));
            if (_dragHandle < 0) return;
            _dragging = true; _areaDragging = true;
            _dragStart = p;
            _padStart = ctl.Padding;
        }

        /// <summary>
        /// Adds the cursor's total movement since mouse-down to the padding saved at mouse-down,
        /// writes it into the tile and the config, and shows the values near the cursor.
        /// </summary>
        private void ScrlMouseMove(object? sender, MouseEventArgs e)
        {
            if (!_dragging) return;
            var ctl = (ClsAreaControl)sender!;
            int Area = (int)ctl.Tag;
            Point p = PadFrame(ctl, e.Location);
            int dx = p.X - _dragStart.X, dy = p.Y - _dragStart.Y;
            int l = _padStart.Left, t = _padStart.Top, r = _padStart.Right, b = _padStart.Bottom;
            // A corner moves two sides, the middle of an edge one.
            if (_dragHandle == 0 || _dragHandle == 6 || _dragHandle == 7) l += dx;
            // The right and bottom paddings shrink as the cursor moves right or down, so those
            // edges follow the cursor.
            if (_dragHandle == 2 || _dragHandle == 3 || _dragHandle == 4) r -= dx;
            if (_dragHandle == 0 || _dragHandle == 1 || _dragHandle == 2) t += dy;
            if (_dragHandle == 4 || _dragHandle == 5 || _dragHandle == 6) b -= dy;
            // The ini's PAD takes at most three digits.
            int Lim(int v) => Math.Max(0, Math.Min(999, v));
            ctl.Padding = new Padding(Lim(l), Lim(t), Lim(r), Lim(b));
            string pad = $"{ctl.Padding.Left},{ctl.Padding.Top},{ctl.Padding.Right},{ctl.Padding.Bottom}";
            // Only the current theme and layout entry changes; it reaches the ini file when
            // ScrlMouseUp calls Save.
            config.Areas[Area].PAD[config.Themes, config.Rotate ? 1 : 0] = pad;
            _tipArea = Area; _tipShown = true;
            _tipAnchor = PointToClient(Cursor.Position);
            ShowTip(pad, _tipAnchor.X + 16, _tipAnchor.Y + 16);
        }

        /// <summary>
        /// A rotated tile draws turned by 270°, so its point (X, Y) stands at (Height − Y, X) in
        /// the frame its handles are drawn in.
        /// </summary>
        private static Point PadFrame(ClsAreaControl ctl, Point p) => ctl.Rotate == 270 ? new Point(ctl.Height - p.Y, p.X) : p;

        /// <summary>
        /// Every mouse-up on a tile saves the config and rebuilds that one tile through Redat, so a
        /// new padding takes effect at once.
        /// </summary>
        private void ScrlMouseUp(object? sender, MouseEventArgs e)
        {
            int Area = (int)((Control)sender!).Tag;
            _tip.Hide(this); _tipShown = false; NoteMouseActivity();
            _dragging = false; _areaDragging = false;
            ((Control)sender).Capture = false;
            config.Save();
            Redat(true, Area);
        }

        /// <summary>
        /// Leaving a tile hides the read-out and clears the tracked tile.
        /// </summary>
        private void ScrlMouseLeave(object? sender, EventArgs e)
        {
            _tip.Hide(this); _tipShown = false;
            _tipArea = -1;
        }
        /// <summary>
        /// Each call replaces any pending timer, so only the latest read-out is shown; it is hidden
        /// after durationMs, 700 by default.
        /// </summary>
        void ShowTip(string text, int x, int y, int durationMs = 700)
        {
            _tip.Hide(this);
            _tip.Show(text, this, x, y);
            _tipTimer?.Stop(); _tipTimer?.Dispose();
            _tipTimer = new System.Windows.Forms.Timer { Interval = durationMs };
            _tipTimer.Tick += (s, e) =>
            {
                _tip.Hide(this);
                // The one-shot timer stops and disposes itself and clears the field, so the next
                // ShowTip starts with no timer.
                _tipTimer.Stop(); _tipTimer.Dispose(); _tipTimer = null;
            };
            _tipTimer.Start();
        }

        /// <summary>
        /// Flips the handle display, always turns ShowRct off, saves, then calls Rfrsh so the tiles
        /// pick up the change.
        /// </summary>
        private void ToggleShowPad(object s, EventArgs eg)
        {
            config.ShowPad = !config.ShowPad;
            config.ShowRct = false;
            config.Save();
            Rfrsh();
        }

    }
}
