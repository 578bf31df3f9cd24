/*
 * A modal ARGB color picker built on WinForms. The user picks a color from a saturation/value
 * square, a vertical hue strip, preset swatch buttons, four channel sliders with number boxes, or
 * a hex text box. The OK button stores the result in ResultColor. The fields _h, _s, _v and _a
 * hold the working color: each input writes them, directly or through FromColor, and CurrentColor
 * rebuilds the ARGB value from them for the preview, the hex text and the result. After a change,
 * RedrawAll rewrites the hex box and invalidates the custom-painted panels, and _suppressHex keeps
 * the dialog's own writes to the hex box from being read back as user input.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace LtmVew
{
    /// <summary>
    /// Opens the class in the code editor rather than the forms designer, since all controls are
    /// created in code by InitializeUi.
    /// </summary>
    [DesignerCategory("Code")]
    public class ColorArgbDialog : Form
    {
        /// <summary>
        /// While true, TxtHex_TextChanged ignores edits, so text written by UpdateHexFromState or
        /// the paste handler is not parsed and committed a second time.
        /// </summary>
        private bool _suppressHex;

        /// <summary>
        /// Set only by the OK button's click handler; it keeps its default value if the dialog is
        /// cancelled or closed otherwise, so callers should read it only after DialogResult.OK.
        /// </summary>
        public Color ResultColor { get; private set; }

        // UI
        private SmoothPanel panelSV, panelHue;
        private PictureBox pbPreview;
        private TextBox txtHex;
        private TrackBar tbA, tbR, tbG, tbB;
        private NumericUpDown numA, numR, numG, numB;
        private FlowLayoutPanel pnlSwatchesLeft;
        private CheckBox chkReturnAlpha;
        private Button btnOk, btnCancel;

        // State
        private readonly Color _initial;
        /// <summary>
        /// The working color lives here rather than in RGB, so a hue survives while saturation or
        /// value is zero; CurrentColor derives the displayed ARGB from these plus _a.
        /// </summary>
        private float _h, _s, _v; // 0..360, 0..1, 0..1
        private int _a;           // 0..255
        /// <summary>
        /// True between MouseDown and MouseUp on the matching panel, so MouseMove tracks the
        /// pointer only while the button is held.
        /// </summary>
        private bool _dragSV, _dragHue;

        // Buffers
        private Bitmap _bmpSV, _bmpHue;

        /// <summary>
        /// Side of the square SV panel and height of the hue strip, in pixels; drawing and mouse
        /// mapping use the panels' actual sizes, which ApplyNeatLayout keeps at this value.
        /// </summary>
        private const int SV_SIZE = 220;
        private const int HUE_W = 18;
        private const int LEFT_SWATCH_W = 120;
        /// <summary>
        /// Margin for the first layout pass, also used as the diameter of the SV marker circle in
        /// DrawSV.
        /// </summary>
        private const int M = 12;
        private const int ROW_H = 28;
        /// <summary>
        /// Swatch buttons are this many pixels square, each with a 3-pixel margin inside the flow
        /// panel.
        /// </summary>
        private const int SWATCH_CELL = 26;
        private const int SWATCH_GAP = 6;
        private const int SWATCH_COLS = 4;
        private const int SLIDER_TARGET_W = 58;


        /// <summary>
        /// Falls back to opaque (114, 114, 137) when no initial color is given. InitializeUi
        /// already loads the initial color, and the FromColor call after it sets the state again
        /// from the same value. The caption is applied after InitializeUi, replacing the title set
        /// there.
        /// </summary>
        public ColorArgbDialog(Color? initial = null, string caption = "בחר צבע")
        {
            _initial = initial ?? Color.FromArgb(255, 114, 114, 137);
            InitializeUi();
            Text = caption;
            FromColor(_initial);
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Loads a color from the caller while the dialog is open; the flag keeps the hex box quiet
        /// during FromColor, and RedrawAll then writes the new #AARRGGBB text and repaints.
        /// </summary>
        public void SetColor(Color c)
        {
            _suppressHex = true;
            FromColor(c);
            _suppressHex = false;
            RedrawAll();
        }
        // ===================== UI =====================

        private void InitializeUi()
        {
            Text = "בחר צבע";
            // With both RightToLeft and RightToLeftLayout set, the form mirrors child positions
            // horizontally, so the x coordinates assigned below are measured from the right edge
            // on screen.
            RightToLeft = RightToLeft.Yes;
            RightToLeftLayout = true;

            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;

            // Left swatches
            pnlSwatchesLeft = new FlowLayoutPanel
            {
                Left = M,
                Top = M,
                Width = LEFT_SWATCH_W,
                Height = 290,
                WrapContents = true,
                AutoScroll = true,
                FlowDirection = FlowDirection.LeftToRight,
                Padding = new Padding(4)
            };
            // Fills the flow panel with the swatch buttons before the panel is placed on the form.
            BuildLeftSwatches();

            // SV panel (center)
            panelSV = new SmoothPanel
            {
                Width = SV_SIZE,
                Height = SV_SIZE,
                Left = pnlSwatchesLeft.Right + M,
                Top = M,
                Cursor = Cursors.Cross
            };
            // The SV square is repainted from _h, _s and _v on every Paint; pressing starts a drag
            // and updates at once, so a single click also picks a point.
            panelSV.Paint += (s, e) => DrawSV(e.Graphics);
            panelSV.MouseDown += (s, e) => { _dragSV = true; UpdateSVFromMouse(e.X, e.Y); };
            panelSV.MouseMove += (s, e) => { if (_dragSV) UpdateSVFromMouse(e.X, e.Y); };
            panelSV.MouseUp += (s, e) => { _dragSV = false; };

            // Hue panel (right of SV)
            panelHue = new SmoothPanel
            {
                Left = panelSV.Right + 6,
                Top = panelSV.Top,
                Width = HUE_W,
                Height = SV_SIZE
            };
            // Same pattern for the hue strip, where only the vertical position matters.
            panelHue.Paint += (s, e) => DrawHue(e.Graphics);
            panelHue.MouseDown += (s, e) => { _dragHue = true; UpdateHueFromMouse(e.Y); };
            panelHue.MouseMove += (s, e) => { if (_dragHue) UpdateHueFromMouse(e.Y); };
            panelHue.MouseUp += (s, e) => { _dragHue = false; };

            // Preview and hex
            pbPreview = new PictureBox
            {
                Left = panelSV.Left,
                Top = panelSV.Bottom + 10,
                Width = 150,
                Height = 36
            };
            // The PictureBox holds no image; its Paint handler draws the checkerboard and the
            // current color each time it is invalidated.
            pbPreview.Paint += (s, e) => DrawPreview(e.Graphics, pbPreview.ClientRectangle);
            pbPreview.BorderStyle = BorderStyle.FixedSingle;            

            // MaxLength 9 fits #AARRGGBB, and upper casing shows typed letters as A–F. The box
            // keeps left-to-right direction so the code is not reordered by the form's
            // right-to-left setting.
            txtHex = new TextBox
            {
                Left = pbPreview.Right + 8,
                Top = pbPreview.Top + 4,
                Width = 90,
                TextAlign = HorizontalAlignment.Center,
                ReadOnly = false,
                CharacterCasing = CharacterCasing.Upper,
                MaxLength = 9,
                RightToLeft = RightToLeft.No
            };

            // לסנן תווים בזמן הקלדה
            txtHex.KeyPress += (s, e) =>
            {
                // Control characters such as Backspace pass through untouched so editing keys keep
                // working.
                char c = e.KeyChar;
                if (char.IsControl(c)) return;

                string t = txtHex.Text ?? "";
                int selStart = txtHex.SelectionStart;
                int selLen = txtHex.SelectionLength;

                // A '#' is accepted only at the start: the caret must be at 0 and either no '#'
                // exists yet or a selection starting at 0 covers it. Example: text "#12" with the
                // caret at 0 and nothing selected rejects the key.
                if (c == '#')
                {
                    bool tStartsHash = t.StartsWith("#");
                    bool caretAtZero = selStart == 0;
                    bool replacingHash = tStartsHash && selStart == 0 && selLen > 0;

                    // מותר להקליד # רק אם אין כרגע #, או אם אתה מחליף אותו עם בחירה
                    bool allowed = caretAtZero && (!tStartsHash || replacingHash);
                    if (!allowed) { e.Handled = true; return; }
                }
                else
                {
                    // Any other character must be a hex digit; lower-case letters are accepted
                    // here and shown upper case by CharacterCasing.
                    bool isHex =
                        (c >= '0' && c <= '9') ||
                        (c >= 'A' && c <= 'F') ||
                        (c >= 'a' && c <= 'f');
                    if (!isHex) { e.Handled = true; return; }

                    // מגבלת אורך 9 (#RRGGBBAA כולל #)
                    int proposed = (t.Length - selLen) + 1;
                    // Example: a full 9-character text with 2 characters selected gives 9 - 2 + 1
                    // = 8, so typing over a selection is still allowed.
                    if (proposed > 9) { e.Handled = true; return; }
                }
            };

            // Enter/Paste
            txtHex.KeyDown += (s, e) =>
            {
                // Enter commits a complete #RRGGBB or #AARRGGBB text, which TextChanged alone does
                // not do for 7 characters; the key is always consumed, and invalid text only beeps
                // and stays as typed.
                if (e.KeyCode == Keys.Return)
                {
                    var ok = CommitHexIfValid();
                    e.Handled = true;
                    e.SuppressKeyPress = true; // למנוע צליל/ירידת שורה בטקסטבוקס
                    if (!ok)
                    {
                        System.Media.SystemSounds.Beep.Play();
                        return;
                    }

                }
                else if ((e.Control && e.KeyCode == Keys.V) || (e.Shift && e.KeyCode == Keys.Insert))
                {
                    // Pastes are taken over here. The trimmed clipboard text must be a complete 7-
                    // or 9-character hex code, otherwise nothing is inserted and a beep sounds, so
                    // partial codes cannot be pasted into the existing text.
                    string clip = System.Windows.Forms.Clipboard.GetText()?.Trim() ?? "";
                    if (!IsValidFullHex(clip))
                    {
                        System.Media.SystemSounds.Beep.Play();
                        e.SuppressKeyPress = true;
                        e.Handled = true;
                        return;
                    }
                    // אם הייתה תקין—נטפל ישירות
                    e.SuppressKeyPress = true;
                    e.Handled = true;

                    // The text is replaced under the flag so TextChanged does not commit it;
                    // CommitHexIfValid below commits it once and accepts the 7-character form too,
                    // so "#123456" becomes opaque and is rewritten as "#FF123456" unless it
                    // already equals the current color.
                    _suppressHex = true;

                    txtHex.Text = clip.ToUpperInvariant();

                    _suppressHex = false;

                    // נמזג ל-UI
                    CommitHexIfValid();
                }
                // כל שאר המקשים—לא חוסמים; הפילטרים למעלה כבר מטפלים
            };


            // Sliders/Numeric
            int compLeft = panelSV.Left;
            int controlsW = panelHue.Right - compLeft + LEFT_SWATCH_W; // רוחב הבקרה  
            // Each row is a label, a 0..255 TrackBar and a 0..255 number box; these positions are
            // provisional, and ApplyNeatLayout sets the final ones.
            var labelA = MakeLbl("A", compLeft, pbPreview.Bottom + 14);
            tbA = MakeTrack(labelA.Right + 6, labelA.Top - 6, controlsW, 0, 255);
            numA = MakeNum(tbA.Right + 6, labelA.Top - 2);
            // Writing numA first makes its ValueChanged find the slider already equal, so that
            // handler does nothing; the alpha goes straight into _a without touching the HSV
            // values.
            tbA.Scroll += (s, e) =>
            {
                numA.Value = tbA.Value;
                _a = tbA.Value;                 //  עדכון ישיר של האלפא
                SyncFromChannels(skipNumeric: true);
                RedrawAll();                    //  ודא שההצגה מתעדכנת מיד
            };
            // Reacts only when the user edited the box: programmatic updates set the slider first,
            // so the two values match here.
            numA.ValueChanged += (s, e) =>
            {
                if (tbA.Value != (int)numA.Value)
                {
                    tbA.Value = (int)numA.Value;
                    _a = tbA.Value;             //  גם כאן
                    SyncFromChannels(skipNumeric: true);
                    RedrawAll();
                }
            };
            var labelR = MakeLbl("R", compLeft, labelA.Top + ROW_H);
            tbR = MakeTrack(labelR.Right + 6, labelR.Top - 6, controlsW, 0, 255) ;
            numR = MakeNum(tbR.Right + 6, labelR.Top - 2);
            // Each RGB channel goes through SetFromRgbNumeric, which rebuilds H, S and V from the
            // three number boxes; the box is written first, so its own handler finds the slider
            // equal and stays idle.
            tbR.Scroll += (s, e) => { numR.Value = tbR.Value; SetFromRgbNumeric(); };
            // A value typed into the box is pushed to the slider and then applied as a color.
            numR.ValueChanged += (s, e) => { if (tbR.Value != (int)numR.Value) { tbR.Value = (int)numR.Value; SetFromRgbNumeric(); } };

            var labelG = MakeLbl("G", compLeft, labelR.Top + ROW_H);
            tbG = MakeTrack(labelG.Right + 6, labelG.Top - 6, controlsW, 0, 255);
            numG = MakeNum(tbG.Right + 6, labelG.Top - 2);
            tbG.Scroll += (s, e) => { numG.Value = tbG.Value; SetFromRgbNumeric(); };
            numG.ValueChanged += (s, e) => { if (tbG.Value != (int)numG.Value) { tbG.Value = (int)numG.Value; SetFromRgbNumeric(); } };

            var labelB = MakeLbl("B", compLeft, labelG.Top + ROW_H);
            tbB = MakeTrack(labelB.Right + 6, labelB.Top - 6, controlsW, 0, 255);
            numB = MakeNum(tbB.Right + 6, labelB.Top - 2);
            tbB.Scroll += (s, e) => { numB.Value = tbB.Value; SetFromRgbNumeric(); };
            numB.ValueChanged += (s, e) => { if (tbB.Value != (int)numB.Value) { tbB.Value = (int)numB.Value; SetFromRgbNumeric(); } };

            // Option + buttons
            chkReturnAlpha = new CheckBox
            {
                Text = "החזר צבע עם השקיפות שנבחרה",
                AutoSize = true,
                Checked = true,
                Left = compLeft,
                Top = tbB.Bottom + 10
            };

            // DialogResult.OK closes the dialog after the Click handler below has stored
            // ResultColor; the Cancel button is also bound to Escape through CancelButton.
            btnOk = new Button { Text = "אישור", DialogResult = DialogResult.OK, Width = 88 };
            btnCancel = new Button { Text = "ביטול", DialogResult = DialogResult.Cancel, Width = 88 };
            CancelButton = btnCancel;

            // The swatch buttons are children of pnlSwatchesLeft and are not listed here.
            Controls.AddRange(new Control[]
            {
                pnlSwatchesLeft, panelSV, panelHue, pbPreview, txtHex,
                labelA, tbA, numA, labelR, tbR, numR, labelG, tbG, numG, labelB, tbB, numB,
                chkReturnAlpha, btnOk, btnCancel
            });

            // Layout
            int rightMost = Math.Max(tbB.Right, txtHex.Right) + M;
            // Provisional form size and centred button positions; ApplyNeatLayout recomputes both.
            int btnsY = chkReturnAlpha.Bottom + 16;
            ClientSize = new Size(rightMost + M, btnsY + 48);

            // ישר בלייאאוט (במרכאות: בגלל RTL, ה-Cancel יגיע שמאלית)
            int btnsSpanW = btnOk.Width + 10 + btnCancel.Width;  // שני כפתורים + רווח
            int btnsStartX = (ClientSize.Width - btnsSpanW) / 2; // מיישר למרכז הצ'יילד
            btnOk.Left = btnsStartX;
            btnCancel.Left = btnOk.Right + 10;
            btnOk.Top = btnCancel.Top = btnsY;

            // Rebuilds the color from the HSV fields rather than from the controls; an unchecked
            // box forces alpha to 255, so #80FF0000 is returned as opaque red.
            btnOk.Click += (s, e) =>
            {
                var raw = CurrentColor();
                ResultColor = chkReturnAlpha.Checked ? raw : Color.FromArgb(255, raw.R, raw.G, raw.B);
            };


            // Sets the final positions, widths and ClientSize for every control placed above.
            ApplyNeatLayout(labelA, labelR, labelG, labelB);

            // The initial color is written into the hex box before TextChanged is subscribed on
            // the next statement, so loading it cannot trigger a commit.
            _suppressHex = true;
            FromColor(_initial);
            UpdateHexFromState();
            _suppressHex = false;

            txtHex.TextChanged += TxtHex_TextChanged;
            

            // Queues a first paint of the three custom-drawn areas with the loaded color.
            panelSV.Invalidate(); panelHue.Invalidate(); pbPreview.Invalidate();

            // בחירת טקסט בכניסה
            txtHex.Enter += (s, e) => txtHex.BeginInvoke(() => txtHex.SelectAll());


            // Click-to-select: a left click that ends with no selection selects the whole code,
            // while a drag that selects part of it keeps that selection. The Enter handler above
            // uses BeginInvoke so SelectAll runs after the focus change has been processed.
            bool hexSelectArm = false;

            txtHex.MouseDown += (s, e) => { if (e.Button == MouseButtons.Left) hexSelectArm = true; };
            txtHex.MouseUp += (s, e) =>
            {
                if (e.Button == MouseButtons.Left && hexSelectArm && txtHex.SelectionLength == 0)
                    txtHex.SelectAll();
                hexSelectArm = false;
            };





        }

        /// <summary>
        /// Accepts only '#' followed by exactly 6 or 8 hex digits in either case: "#1a2B3c" passes,
        /// while "1A2B3C" and "#12345" fail.
        /// </summary>
        private static bool IsValidFullHex(string t)
        {
            if (string.IsNullOrWhiteSpace(t)) return false;
            if (t.Length != 7 && t.Length != 9) return false;             // RGB או ARGB
            if (t[0] != '#') return false;                                // חייב להיות רק בהתחלה

            // נוודא שהכל אחרי ה-# הוא הקסה
            for (int i = 1; i < t.Length; i++)
            {
                char c = t[i];
                bool hex =
                    (c >= '0' && c <= '9') ||
                    (c >= 'A' && c <= 'F') ||
                    (c >= 'a' && c <= 'f');
                if (!hex) return false;
            }
            return true;
        }


        /// <summary>
        /// Used while typing: commits only a full #AARRGGBB, so a 7-character code waits for Enter
        /// and partial input never changes the color.
        /// </summary>
        private bool CommitIfFull9()
        {
            string t = (txtHex.Text ?? "").Trim();
            if (t.Length != 9 || t[0] != '#') return false;
            if (!IsValidFullHex(t)) return false;
            return CommitParsedHex(t);

        }

        /// <summary>
        /// Used by Enter and paste; accepts both the 7- and the 9-character form.
        /// </summary>
        private bool CommitHexIfValid()
        {
            string t = (txtHex.Text ?? "").Trim();
            if (!IsValidFullHex(t)) return false;
            return CommitParsedHex(t);
        }

        /// <summary>
        /// Expects text already checked by IsValidFullHex. Six digits are read as RRGGBB with alpha
        /// 255, eight as AARRGGBB; for example "#80FF4000" gives A=128, R=255, G=64, B=0.
        /// </summary>
        private bool CommitParsedHex(string t)
        {
            string hex = t.Substring(1);
            Color parsed;

            try
            {
                if (hex.Length == 6)
                {
                    int r = Convert.ToInt32(hex.Substring(0, 2), 16);
                    int g = Convert.ToInt32(hex.Substring(2, 2), 16);
                    int b = Convert.ToInt32(hex.Substring(4, 2), 16);
                    parsed = Color.FromArgb(255, r, g, b);
                }
                else
                {
                    int a = Convert.ToInt32(hex.Substring(0, 2), 16);
                    int r = Convert.ToInt32(hex.Substring(2, 2), 16);
                    int g = Convert.ToInt32(hex.Substring(4, 2), 16);
                    int b = Convert.ToInt32(hex.Substring(6, 2), 16);
                    parsed = Color.FromArgb(a, r, g, b);
                }
            }
            catch
            {
                return false;
            }

            // When the text names the color already shown, the HSV state is left alone; converting
            // back would lose the hue of grays, since RgbToHsv sets hue 0 when R=G=B, and could
            // shift H, S and V by rounding.
            if (parsed.ToArgb() == CurrentColor().ToArgb())
            {
                return true;
            }

            // FromColor refreshes the sliders and boxes, and UpdateHexFromState then normalises
            // the text to the 9-character form.
            _suppressHex = true;
            FromColor(parsed);
            UpdateHexFromState();
            _suppressHex = false;

            panelSV.Invalidate();
            panelHue.Invalidate();
            pbPreview.Invalidate();

            return true;
        }



        /// <summary>
        /// Writes the 9-character #AARRGGBB form from CurrentColor; the flag it sets is cleared on
        /// return, whatever value it held before the call.
        /// </summary>
        private void UpdateHexFromState()
        {
            _suppressHex = true;                        //  מניעת רקורסיה
            var c = CurrentColor();
            txtHex.Text = $"#{c.A:X2}{c.R:X2}{c.G:X2}{c.B:X2}";  //  בלי כפייה לאורך
            _suppressHex = false;
        }




        /// <summary>
        /// Fires for typing and for Text assignments; writes made by the dialog itself are skipped
        /// through _suppressHex.
        /// </summary>
        private void TxtHex_TextChanged(object sender, EventArgs e)
        {
            if (_suppressHex) return;

            CommitIfFull9();
        }


        /// <summary>
        /// Small factories for one channel row; ApplyNeatLayout later overrides their positions and
        /// widths.
        /// </summary>
        private Label MakeLbl(string text, int left, int top) =>
            new Label { Text = text, AutoSize = true, Left = left, Top = top };

        /// <summary>
        /// AutoSize off lets the TrackBar keep the 24-pixel height instead of its default height.
        /// </summary>
        private TrackBar MakeTrack(int left, int top, int width, int min, int max) =>
            new TrackBar
            {
                Left = left,
                Top = top,
                Width = width,
                Minimum = min,
                Maximum = max,
                TickFrequency = 32,
                AutoSize = false,
                Height = 24
            };

        /// <summary>
        /// The 0..255 range matches one 8-bit channel, so assigning a channel value to Value stays
        /// in range.
        /// </summary>
        private NumericUpDown MakeNum(int left, int top) =>
            new NumericUpDown
            {
                Left = left,
                Top = top,
                Width = 60,
                Minimum = 0,
                Maximum = 255,
                ThousandsSeparator = false
            };

        // ===================== Drawing =====================

        private void DrawHue(Graphics g)
        {
            // גרדיאנט אנכי ברוחב 1px (עליון=360° לתחתון=0°)
            if (_bmpHue == null || _bmpHue.Height != panelHue.Height)
            {
                // The strip is cached as a 1-pixel-wide bitmap and rebuilt only when the panel
                // height changes.
                _bmpHue?.Dispose();
                _bmpHue = new Bitmap(1, panelHue.Height, PixelFormat.Format24bppRgb);
                // מ-360° עד 0°
                for (int y = 0; y < _bmpHue.Height; y++)
                {
                    // Row 0 maps to 360° and the last row to 0°. With height 220, y=0 gives
                    // 360*219/219 = 360, which HsvToColor wraps back to red, and y=219 gives 0.
                    float hue = 360f * (_bmpHue.Height - 1 - y) / (_bmpHue.Height - 1);
                    Color col = HsvToColor(hue, 1f, 1f);
                    _bmpHue.SetPixel(0, y, col);
                }
            }

            // Nearest-neighbour scaling stretches the single column across the panel width without
            // blending neighbouring rows.
            g.InterpolationMode = InterpolationMode.NearestNeighbor;
            g.DrawImage(_bmpHue, new Rectangle(0, 0, panelHue.Width, panelHue.Height));

            // The marker row is the inverse of UpdateHueFromMouse: h=90 on a 220-pixel strip gives
            // round(219*0.75) = 164.
            int y0 = (int)Math.Round((panelHue.Height - 1) * (1 - (_h / 360f)));
            using var pen = new Pen(Color.Black);
            g.DrawRectangle(pen, 0, y0 - 1, panelHue.Width - 1, 2);
        }

        private void DrawSV(Graphics g)
        {
            // The bitmap is reused while the panel size is unchanged, but every pixel is
            // recomputed on each paint because its colors depend on the current hue.
            if (_bmpSV == null || _bmpSV.Width != panelSV.Width || _bmpSV.Height != panelSV.Height)
            {
                _bmpSV?.Dispose();
                _bmpSV = new Bitmap(panelSV.Width, panelSV.Height, PixelFormat.Format24bppRgb);
            }

            for (int y = 0; y < _bmpSV.Height; y++)
            {
                // Value falls from 1 at the top row to 0 at the bottom, and saturation rises from
                // 0 at the left column to 1 at the right.
                float val = 1f - (float)y / (_bmpSV.Height - 1);
                for (int x = 0; x < _bmpSV.Width; x++)
                {
                    float sat = (float)x / (_bmpSV.Width - 1);
                    _bmpSV.SetPixel(x, y, HsvToColor(_h, sat, val));
                }
            }

            g.DrawImageUnscaled(_bmpSV, Point.Empty);

            // The marker centre uses the same mapping as UpdateSVFromMouse; a white 2-pixel ring
            // under a black 1-pixel ring stays visible on both light and dark areas.
            int x0 = (int)Math.Round(_s * (panelSV.Width - 1));
            int y0 = (int)Math.Round((1 - _v) * (panelSV.Height - 1));
            using var pen = new Pen(Color.White, 2);
            using var pen2 = new Pen(Color.Black, 1);
            g.DrawEllipse(pen, x0 - 6, y0 - 6, M, M);
            g.DrawEllipse(pen2, x0 - 6, y0 - 6, M, M);
        }

        private void DrawPreview(Graphics g, Rectangle r)
        {
            // The checkerboard is drawn first so a semi-transparent color lets it show through,
            // making alpha visible.
            DrawChecker(g, r, 8);
            using var b = new SolidBrush(CurrentColor());
            g.FillRectangle(b, r);
            g.DrawRectangle(Pens.DimGray, Rectangle.Inflate(r, -1, -1));
        }

        /// <summary>
        /// Fills white, then paints silver cells where the cell row plus column index is even,
        /// counted from the rectangle's top-left corner.
        /// </summary>
        private static void DrawChecker(Graphics g, Rectangle r, int cell)
        {
            using var b1 = new SolidBrush(Color.White);
            using var b2 = new SolidBrush(Color.Silver);
            g.FillRectangle(b1, r);
            for (int y = 0; y < r.Height; y += cell)
                for (int x = 0; x < r.Width; x += cell)
                    if (((x / cell) + (y / cell)) % 2 == 0)
                        g.FillRectangle(b2, x + r.Left, y + r.Top, cell, cell);
        }

        // ===================== Interactions =====================

        private void UpdateSVFromMouse(int x, int y)
        {
            // Clamping pins a drag beyond the panel to its edge; with width 220, x=110 gives s =
            // 110/219 ≈ 0.502. Only S and V change here, and hue and alpha are kept.
            x = Math.Max(0, Math.Min(x, panelSV.Width - 1));
            y = Math.Max(0, Math.Min(y, panelSV.Height - 1));
            _s = (float)x / (panelSV.Width - 1);
            _v = 1f - (float)y / (panelSV.Height - 1);
            SyncFromChannels(skipNumeric: true);
            RedrawAll();
        }

        private void UpdateHueFromMouse(int y)
        {
            // Clamped like the SV mapping; y=0 gives 360 and the bottom row gives 0, and both draw
            // as red.
            y = Math.Max(0, Math.Min(y, panelHue.Height - 1));
            _h = 360f * (panelHue.Height - 1 - y) / (panelHue.Height - 1);
            SyncFromChannels(skipNumeric: true);
            RedrawAll();
        }

        private void SetFromRgbNumeric()
        {
            // Keeps the current alpha and reads R, G and B from the number boxes, which the
            // calling handlers have already updated; the HSV fields are rebuilt, so a gray entered
            // here resets the hue to 0.
            var c = Color.FromArgb(_a, (int)numR.Value, (int)numG.Value, (int)numB.Value);
            FromColor(c);
            RedrawAll();
        }

        /// <summary>
        /// Sets _a and H, S, V from an ARGB color, then writes every slider and box through the
        /// non-comparing branch of SyncFromChannels. It does not touch the hex text, so callers
        /// follow it with RedrawAll or UpdateHexFromState.
        /// </summary>
        private void FromColor(Color c)
        {
            _a = c.A;
            RgbToHsv(c.R, c.G, c.B, out _h, out _s, out _v);
            SyncFromChannels(skipNumeric: false);
        }

        /// <summary>
        /// With skipNumeric false, all eight controls are written unconditionally and the method
        /// returns. Both branches take R, G and B from CurrentColor, so the controls show the
        /// rounded result of the HSV state.
        /// </summary>
        private void SyncFromChannels(bool skipNumeric)
        {
            var c = CurrentColor();

            if (!skipNumeric)
            {
                numA.Value = _a;
                numR.Value = c.R; numG.Value = c.G; numB.Value = c.B;
                tbA.Value = _a; tbR.Value = c.R; tbG.Value = c.G; tbB.Value = c.B;
                return;
            }

            // Each control is compared before it is set, so a value that has not changed raises no
            // ValueChanged or Scroll-side updates. The sliders are set before the number boxes, so
            // each box's ValueChanged finds its slider equal and keeps the hue and saturation.
            if (tbA.Value != _a)
                tbA.Value = _a;
            if (numA.Value != _a)
                numA.Value = _a;

            if (tbR.Value != c.R)
                tbR.Value = c.R;
            if (tbG.Value != c.G)
                tbG.Value = c.G;
            if (tbB.Value != c.B)
                tbB.Value = c.B;
            if (numR.Value != c.R)
                numR.Value = c.R;
            if (numG.Value != c.G)
                numG.Value = c.G;
            if (numB.Value != c.B)
                numB.Value = c.B;
        }

        /// <summary>
        /// Example: _h=200, _s=0.5, _v=0.8 and _a=128 give ARGB (128, 102, 170, 204).
        /// </summary>
        private Color CurrentColor()
        {
            var rgb = HsvToColor(_h, _s, _v);
            return Color.FromArgb(_a, rgb);
        }

        /// <summary>
        /// Rewrites the hex text and invalidates the three painted areas; the sliders and number
        /// boxes are updated separately by SyncFromChannels.
        /// </summary>
        private void RedrawAll()
        {
            UpdateHexFromState();
            panelSV.Invalidate();
            panelHue.Invalidate();
            pbPreview.Invalidate();
        }

        // ===================== HSV converters =====================

        private static Color HsvToColor(float h, float s, float v)
        {
            // With no saturation the result is a gray of brightness v and the hue is ignored;
            // v=0.5 gives 128, because 127.5 rounds to even.
            if (s <= 0f)
            {
                int v255 = (int)Math.Round(v * 255f);
                return Color.FromArgb(v255, v255, v255);
            }

            // Wraps any hue into [0, 360): 360 becomes 0 and -30 becomes 330.
            h = (h % 360f + 360f) % 360f;
            // Chroma c, second-largest component x and offset m of the hexagonal HSV model; the
            // 60° sector of h decides which of R, G and B receive c, x and 0.
            float c = v * s;
            float x = c * (1 - Math.Abs(((h / 60f) % 2) - 1));
            float m = v - c;

            float r1, g1, b1;
            if (h < 60) { r1 = c; g1 = x; b1 = 0; }
            else if (h < 120) { r1 = x; g1 = c; b1 = 0; }
            else if (h < 180) { r1 = 0; g1 = c; b1 = x; }
            else if (h < 240) { r1 = 0; g1 = x; b1 = c; }
            else if (h < 300) { r1 = x; g1 = 0; b1 = c; }
            else { r1 = c; g1 = 0; b1 = x; }

            // m is added back and each component is scaled to 0..255; for example h=200, s=0.5,
            // v=0.8 gives c=0.4, x≈0.267, m=0.4 and RGB (102, 170, 204).
            int R = Clamp01To255(r1 + m);
            int G = Clamp01To255(g1 + m);
            int B = Clamp01To255(b1 + m);
            return Color.FromArgb(R, G, B);
        }

        /// <summary>
        /// Rounds with Math.Round's default to-even rule and clamps to 0..255, so float drift
        /// slightly outside 0..1 cannot reach Color.FromArgb.
        /// </summary>
        private static int Clamp01To255(float f)
        {
            int v = (int)Math.Round(f * 255f);
            if (v < 0) v = 0;
            if (v > 255) v = 255;
            return v;
        }

        /// <summary>
        /// Inverse of HsvToColor for 0..255 inputs; the hue comes from whichever channel is
        /// largest. For grays (d under 1e-6) the hue is set to 0, and saturation is 0 because d is
        /// 0.
        /// </summary>
        private static void RgbToHsv(int r, int g, int b, out float h, out float s, out float v)
        {
            float rf = r / 255f, gf = g / 255f, bf = b / 255f;
            float max = Math.Max(rf, Math.Max(gf, bf));
            float min = Math.Min(rf, Math.Min(gf, bf));
            float d = max - min;

            if (d < 1e-6f) h = 0;
            else if (max == rf) h = 60 * (((gf - bf) / d) % 6);
            else if (max == gf) h = 60 * (((bf - rf) / d) + 2);
            else h = 60 * (((rf - gf) / d) + 4);

            // The red sector can give a negative hue: (255, 0, 128) yields 60*(-0.502) ≈ -30.1,
            // which is moved to ≈ 329.9.
            if (h < 0) h += 360;

            // Black has max 0, so saturation is set to 0 instead of dividing by zero.
            s = max <= 0f ? 0f : d / max;
            v = max;
        }


        /// <summary>
        /// Final layout pass; with the mirrored layout, x is counted from the right edge. At
        /// default sizes the hue strip spans 16..34, the SV square 44..264 and the swatch panel
        /// 288..424, and the hex box and preview row run from 44 to rangeRight 272.
        /// </summary>
        private void ApplyNeatLayout(Label lblA, Label lblR, Label lblG, Label lblB)
        {
            const int MARGIN = 16;
            const int GAP = 10;

            // 1) HUE/SV/Swatches
            panelHue.Width = HUE_W;
            panelHue.Height = SV_SIZE;
            panelHue.Left = MARGIN;
            panelHue.Top = MARGIN;

            panelSV.Width = SV_SIZE;
            panelSV.Height = SV_SIZE;
            panelSV.Left = panelHue.Right + GAP;
            panelSV.Top = panelHue.Top;

            const int SWATCH_W = 136;              // רוחב פאלטת הצבעים השמאלית
            pnlSwatchesLeft.Left = panelSV.Right + 24; // מרווח נעים בין SV לפאלטה
            pnlSwatchesLeft.Top = panelSV.Top;
            pnlSwatchesLeft.Width = SWATCH_W;

            // 2) שורת HEX + Preview
            int rangeRight = pnlSwatchesLeft.Left - 16;  // גבול ימני לשורה
            int startX = panelSV.Left;                 // יישור עם SV

            txtHex.Left = startX;
            txtHex.Top = panelSV.Bottom + 10;
            txtHex.Width = 100;

            pbPreview.Left = txtHex.Right + 8;
            pbPreview.Top = txtHex.Top - 4;
            pbPreview.Width = rangeRight - pbPreview.Left;
            pbPreview.Height = 32;

            // 3) סליידרים/נומריק – שורות מרופדות
            int rowLeft = panelSV.Left;
            int rowTop = pbPreview.Bottom + 16;           // 🔻 בלי חפיפה
            // The slider width fills what is left before rangeRight: 272 - (44+20+10+60) - 12 =
            // 126, so a row spans label 44..64, slider 74..200 and box 210..270.
            int labelW = 20;
            int numW = 60;

            // רוחב הסליידר מותאם למרחב הזמין עד rangeRight
            int sliderW = rangeRight - (rowLeft + labelW + GAP + numW) - M;


            // Places one label, slider and box row at rowTop and then advances rowTop by ROW_H
            // (28), so the four rows stack in A, R, G, B order.
            void PlaceRow(Label lbl, TrackBar tb, NumericUpDown num, string txt)
            {
                lbl.Text = txt;
                lbl.Width = labelW;
                lbl.TextAlign = ContentAlignment.MiddleRight;

                lbl.Left = rowLeft;
                lbl.Top = rowTop;

                tb.AutoSize = false;
                tb.Left = lbl.Right + GAP;
                tb.Top = rowTop - 6;
                tb.Width = sliderW;
                tb.Height = 24;

                num.Left = tb.Right + GAP;
                num.Top = rowTop - 2;
                num.Width = numW;

                rowTop += ROW_H;
            }


            PlaceRow(lblA, tbA, numA, "A");
            PlaceRow(lblR, tbR, numR, "R");
            PlaceRow(lblG, tbG, numG, "G");
            PlaceRow(lblB, tbB, numB, "B");

            // 4) "החזר עם השקיפות" + כפתורים ממורכזים
            chkReturnAlpha.Left = rowLeft;
            chkReturnAlpha.Top = rowTop + 8;

            int btnsY = chkReturnAlpha.Bottom + 16;

            int btnsGap = 10;
            int btnsSpan = btnOk.Width + btnsGap + btnCancel.Width;
            // The form width covers the rightmost control plus the margin, 424+16 = 440 at default
            // sizes; the 186-pixel button pair then starts at (440-186)/2 = 127.
            int formW = Math.Max(pnlSwatchesLeft.Right, Math.Max(pbPreview.Right, numB.Right)) + MARGIN;
            int btnsStartX = (formW - btnsSpan) / 2;   // 🔁 התאמה למרכז החלון, ב-RTL זה מיושר ימינה אבל לא צמוד

            btnOk.Top = btnCancel.Top = btnsY;
            btnOk.Left = btnsStartX;
            btnCancel.Left = btnOk.Right + btnsGap;

            // The swatch panel is stretched after the form is sized, so it reaches down to 16
            // pixels above the buttons and scrolls if the swatches do not fit.
            ClientSize = new Size(formW, btnOk.Bottom + MARGIN);

            // שומרים על גובה/נראות של פאלטת הצבעים (לגלילה) אבל בלי אילוץ של גובה SV
            pnlSwatchesLeft.Height = btnOk.Top - 16 - pnlSwatchesLeft.Top;
        }






        /// <summary>
        /// Rebuilds the palette from scratch; each entry becomes a flat button whose BackColor
        /// holds the color.
        /// </summary>
        private void BuildLeftSwatches()
        {
            pnlSwatchesLeft.Controls.Clear();
            pnlSwatchesLeft.WrapContents = true;
            pnlSwatchesLeft.AutoScroll = true;
            pnlSwatchesLeft.FlowDirection = FlowDirection.LeftToRight;
            pnlSwatchesLeft.Padding = new Padding(4);

            Color[] cols = new[]
            {
        Color.FromArgb(255,255,128,128), Color.FromArgb(255,255,192,128), Color.FromArgb(255,255,255,128),
        Color.FromArgb(255,192,255,128), Color.FromArgb(255,128,255,128), Color.FromArgb(255,128,255,192),
        Color.FromArgb(255,128,255,255), Color.FromArgb(255,128,192,255), Color.FromArgb(255,128,128,255),
        Color.FromArgb(255,192,128,255), Color.FromArgb(255,255,128,255), Color.FromArgb(255,255,128,192),

        Color.FromArgb(255,255,0,0), Color.FromArgb(255,255,128,0), Color.FromArgb(255,255,255,0),
        Color.FromArgb(255,128,255,0), Color.FromArgb(255,0,255,0), Color.FromArgb(255,0,255,128),
        Color.FromArgb(255,0,255,255), Color.FromArgb(255,0,128,255), Color.FromArgb(255,0,0,255),
        Color.FromArgb(255,128,0,255), Color.FromArgb(255,255,0,255), Color.FromArgb(255,255,0,128),

        Color.FromArgb(255,192,0,0), Color.FromArgb(255,192,96,0), Color.FromArgb(255,192,192,0),
        Color.FromArgb(255,96,192,0), Color.FromArgb(255,0,192,0), Color.FromArgb(255,0,192,96),
        Color.FromArgb(255,0,192,192), Color.FromArgb(255,0,96,192), Color.FromArgb(255,0,0,192),
        Color.FromArgb(255,96,0,192), Color.FromArgb(255,192,0,192), Color.FromArgb(255,192,0,96),

        Color.FromArgb(255,160,82,45), Color.FromArgb(255,205,133,63), Color.FromArgb(255,210,180,140),
        Color.FromArgb(255,189,183,107), Color.FromArgb(255,128,128,128), Color.FromArgb(255,169,169,169),
        Color.FromArgb(255,211,211,211), Color.White, Color.Black, Color.FromArgb(255,64,64,64),
        Color.FromArgb(255,96,96,96), Color.FromArgb(255,160,160,160)
    };

            foreach (var c in cols)
            {
                var b = new Button
                {
                    Width = SWATCH_CELL,
                    Height = SWATCH_CELL,
                    Margin = new Padding(3),
                    BackColor = c,
                    FlatStyle = FlatStyle.Flat
                };
                b.FlatAppearance.BorderColor = Color.DimGray;
                // A swatch sets only R, G and B; the current alpha is kept by combining the button
                // color with _a.
                b.Click += (s, e) =>
                {
                    var pick = ((Button)s).BackColor;
                    FromColor(Color.FromArgb(_a, pick));
                    RedrawAll();
                };
                pnlSwatchesLeft.Controls.Add(b);
            }

        }
        /// <summary>
        /// Frees the two cached bitmaps with the form; DrawHue and DrawSV create them again if they
        /// are null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _bmpSV?.Dispose(); _bmpSV = null;
                _bmpHue?.Dispose(); _bmpHue = null;
            }
            base.Dispose(disposing);
        }




        /// <summary>פאנל עם ציור חלק ללא הבהובים</summary>
        private class SmoothPanel : Panel
        {
            /// <summary>
            /// Enables user painting and double buffering so the per-pixel redraw of the SV square
            /// does not flicker during drags.
            /// </summary>
            public SmoothPanel()
            {
                SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
                UpdateStyles();
            }
            /// <summary>
            /// Adds the composited extended style to the window, which has Windows paint the panel
            /// and its children bottom-to-top with double buffering.
            /// </summary>
            protected override CreateParams CreateParams
            {
                get
                {
                    CreateParams cp = base.CreateParams;
                    cp.ExStyle |= 0x02000000; // WS_EX_COMPOSITED
                    return cp;
                }
            }

        }

    }
}
