#nullable enable
using System.Drawing;
using System.Windows.Forms;

namespace LtmVew
{
    public partial class FrmMain
    {
        /// <summary>
        /// Rebuilds the board from DisplayConfigManager.Current: screen mode, layout, tiles,
        /// images and the context menu, then a full Redat.
        /// </summary>
        public void Rfrsh()
        {
            config = DisplayConfigManager.Current;
            SetScreenMode();
            SetRctArea();
            InitDisplayControls();
            SetImgs();
            int theme = config.Themes;
            int rot = config.Rotate ? 1 : 0;
            ContextMenuStrip?.Close();
            ContextMenuStrip = ClsMnu.Build(this);
            ContextMenuStrip.Opened += (s, e) => _menuOpen = true;
            ContextMenuStrip.Closed += (s, e) => _menuOpen = false;
            for (int i = 0; i < ClsGlobals.AREA_COUNT; i++)
            {
                Scrl[i].Bounds = rcts[rot, i];
                Scrl[i].Tag = i;
                Scrl[i].Padding = ParsePad(config.Areas[i].PAD[theme, rot]);
                Scrl[i].ShowPad = config.ShowPad;
                Scrl[i].ShowRct = config.ShowRct;
                Scrl[i].Rotate = config.Rotate ? 270 : 0;
                Scrl[i].ScrollSpeed = 1;
                Scrl[i].MouseClick += ScrlMouseClick;
                Scrl[i].MouseUp += ScrlMouseUp;
                Scrl[i].MouseLeave += ScrlMouseLeave;
                Scrl[i].MouseDown += ScrlMouseDown;
                Scrl[i].MouseMove += ScrlMouseMove;
                Scrl[i].DoubleClick += ToggleShowPad;
                // After ScrlMouseDown, so a press on a padding handle drags the padding, not the window.
                SetDrg(Scrl[i]);
                Scrl[i].ContextMenuStrip = ContextMenuStrip;
            }
            Scrl[2].SendToBack();
            Redat(true);
            Invalidate();
            Focus();
        }

        /// <summary>The given percent of a tile's rectangle in the current layout.</summary>
        Rectangle Prc(int area, int percent)
        {
            Rectangle r = rcts[config.Rotate ? 1 : 0, area];
            return new Rectangle(r.X, r.Y, r.Width * percent / 100, r.Height * percent / 100);
        }

        /// <summary>Paints each tile's background colour, then its image stretched over it.</summary>
        void PaintAreas(object? sender, PaintEventArgs e)
        {
            int rot = config.Rotate ? 1 : 0;
            for (int i = 0; i < ClsGlobals.AREA_COUNT; i++)
            {
                using (var brush = new SolidBrush(GetColArea(i, "B")))
                    e.Graphics.FillRectangle(brush, rcts[rot, i]);
                if (images[i] != null)
                    e.Graphics.DrawImage(images[i], rcts[rot, i]);
            }
        }
    }
}
