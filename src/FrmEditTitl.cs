/*
 * Edits the title of one display area. The Load handler sizes the window, adds a close menu and
 * drag handlers, and builds a text box, a label and a close button. RfrshStt is the only commit
 * path: it writes the text into the area's title, saves, republishes the configuration as
 * DisplayConfigManager.Current and refreshes the main form. It runs on Enter, on double-click and
 * on FormClosing, so every way of closing, Escape included, commits the current text.
 */
using System;
using System.Drawing;

using System.Windows.Forms;

namespace LtmVew
{
    [System.ComponentModel.DesignerCategory("Code")]
    public class FrmEditTitl : Form
    {
        private readonly int indx;
        /// <summary>
        /// Last screen cursor position seen while the left button is held; the drag lambdas in
        /// SetDrg move the form by the change from it.
        /// </summary>
        private Point mouseOffset;

        private DisplayConfig config = new DisplayConfig();
        private readonly TextBox textBoxTitle = new TextBox();
        private readonly Label lblName = new Label();

        /// <summary>
        /// Spacing unit for SetControls: the title box sits at twice this, 72 pixels from the top.
        /// </summary>
        readonly int sizTtl = 36;


        /// <summary>
        /// areaIdx is an index into config.Areas and Defaults.Titles, and must be valid for
        /// both.
        /// </summary>
        public FrmEditTitl(int areaIdx)
        {
            indx = areaIdx;
            //-------------
            config.Load();
            // From here on config is the object held by DisplayConfigManager.Current, and the
            // title edits are made on it.
            config = DisplayConfigManager.Current;

            // Text must hold the area title before FrmLoad runs, because FrmLoad builds the
            // caption passed to SetTitl from it.
            Text = config.Areas[indx].Title;

            // Esc key; KeyPreview lets it reach the form while the text box or button has focus.
            KeyPreview = true;
            KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Escape)
                    Close();
            };

            Load += FrmLoad;
            StartPosition = FormStartPosition.CenterParent;
        }

        void FrmLoad(object sender, EventArgs e)
        {
            BackColor = Color.Lavender;
            KeyDown += (s, me) =>
            {
                if (me.KeyCode == Keys.Escape)
                    Close();
            };
            FormClosing += (s, be) =>
            {
                RfrshStt();
            };

            int sz = 26;
            // The window is 650 by 208 pixels, and SetTitl receives (int)(26 * .8) = 20.
            Width = sz * 25;
            Height = sz * 8;
            ClsGlobals.SetTitl(this, "עריכת אזור  " + indx.ToString() + "  " + Text, Color.Brown, Color.Green, (int)(sz * .8));
            // InitMenu and SetDrg run before SetControls adds the text box, label and button, so
            // neither of them reaches those three controls.
            InitMenu();
            SetDrg();
            SetControls();
        }

        void RfrshStt()
        {
            config.Areas[indx].Title = textBoxTitle.Text;
            config.Save();
            DisplayConfigManager.Current = config;
            FrmMain.Instance.Rfrsh();
        }

        /// <summary>
        /// אתחול התפריט עבור כל הרכיבים
        /// </summary>
        void InitMenu()
        {
            //**********************
            ContextMenuStrip ctm = new ContextMenuStrip();
            ToolStripMenuItem tstCloseMe = new ToolStripMenuItem("סגור");
            tstCloseMe.Click += (s, me) =>
            {
                Close();
            };
            ctm.Items.Add(tstCloseMe);
            this.ContextMenuStrip = ctm;
            foreach (Control c in this.Controls)
            {
                c.ContextMenuStrip = ctm;
            }
        }


        void SetDrg()
        {
            void ApplyDrag(Control ctl)
            {
                // MouseMove tests e.Button itself rather than a stored flag, so the form follows
                // the cursor exactly while the left button is held.
                ctl.MouseDown += (s, e) =>
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        mouseOffset = Cursor.Position;
                    }
                };
                ctl.MouseMove += (s, e) =>
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        // Example: a cursor move from (400, 200) to (405, 210) shifts the form by
                        // (5, 10), and the next move is then measured from (405, 210).
                        Location = new Point(Location.X + Cursor.Position.X - mouseOffset.X,
                                             Location.Y + Cursor.Position.Y - mouseOffset.Y);
                        mouseOffset = Cursor.Position;
                    }
                };

                foreach (Control child in ctl.Controls)
                {
                    ApplyDrag(child);
                }
            }
            ApplyDrag(this);
        }

        void SetControls()
        {
            Font f = new Font("David", 12F, FontStyle.Bold);
            textBoxTitle.Top = sizTtl * 2;
            textBoxTitle.Text = config.Areas[indx].Title;
            textBoxTitle.Width = (int)(Width * 0.6);
            // lblName.Width is read before lblName is set up below, so this uses the label's
            // default width; with 100 and a 390-wide box, Left is (650 - 490) / 2 = 80.
            textBoxTitle.Left = (Width - (textBoxTitle.Width + lblName.Width)) / 2;
            textBoxTitle.TextAlign = HorizontalAlignment.Center;
            textBoxTitle.Font = f;
            Controls.Add(textBoxTitle);

            textBoxTitle.DoubleClick += (s, be) =>
            {
                // For area 3 a double-click toggles between the default title and a fixed
                // alternative; for any other area it resets the title to Defaults.Titles[indx]. In
                // both cases the result is committed at once.
                if (textBoxTitle.Text == Defaults.Titles[indx] && indx == 3)
                {
                    textBoxTitle.Text = "קהילת הדוגמה";
                }
                else
                {
                    textBoxTitle.Text = Defaults.Titles[indx];
                }
                RfrshStt();
            };
            textBoxTitle.KeyDown += (s, k) =>
            {
                if (k.KeyCode == Keys.Return)
                {
                    // Suppressing the key press stops the single-line box from beeping; Enter
                    // commits the title without closing the form.
                    k.SuppressKeyPress = true;
                    k.Handled = true; // מונע Ding

                    RfrshStt();
                }
            };


            lblName.Text = "כותרת:";
            lblName.RightToLeft = RightToLeft.Yes;
            lblName.AutoSize = true;
            lblName.Width = Width / 4;
            lblName.Top = textBoxTitle.Top + 3;
            lblName.Left = textBoxTitle.Right;
            lblName.Font = f;
            Controls.Add(lblName);

            Button btnClose = new Button()
            {
                Size = new Size(Width / 4, Height / 7),
                Location = new Point((Width - Width / 4) / 2, Height - Height / 7 * 3),
                Text = "סגור"
            };
            Controls.Add(btnClose);
            btnClose.Click += (s, me) =>
            {
                Close();
            };
        }







    }
}
