/*
 * Shared WinForms helpers: parsing hex colour strings, inserting a prefix before the first clock
 * time on each line, turning on double buffering across a control tree, painting a centred
 * shadowed title on a form, and widening a combo box drop-down. ShowSecretMenu reads a code
 * through the FrmInput dialog declared below and, when the code matches, runs one licensing or
 * export action. Only SetTitl keeps state: its font, brushes and measured size live on in the
 * Paint handler it attaches to the form.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Text.Json;
using System.Windows.Forms;

namespace LtmVew
{
    public static class ClsGlobals
    {

        public const int AREA_COUNT = 11; 
        public const int RKAIM = 3;
        /// <summary>
        /// Accepts RRGGBB or AARRGGBB, with or without a leading '#'; "#FF8000" gives A=255, R=255,
        /// G=128, B=0, and "80FF0000" gives a half-transparent red with A=128. Empty input and
        /// other lengths, such as a three-digit shorthand, return Black. Non-hex characters in a
        /// string of valid length make Convert.ToInt32 throw a FormatException.
        /// </summary>
        public static System.Drawing.Color GetColorStr(string hex)
        {
            if (string.IsNullOrWhiteSpace(hex))
                return System.Drawing.Color.Black;

            // הסרת ‎#‎ אם קיים
            hex = hex.Trim().TrimStart('#');

            // Alpha defaults to fully opaque, so the six-digit form never sets it.
            int a = 255, r, g, b;

            if (hex.Length == 6)
            {
                r = Convert.ToInt32(hex.Substring(0, 2), 16);
                g = Convert.ToInt32(hex.Substring(2, 2), 16);
                b = Convert.ToInt32(hex.Substring(4, 2), 16);
            }
            else if (hex.Length == 8) // פורמט AARRGGBB
            {
                a = Convert.ToInt32(hex.Substring(0, 2), 16);
                r = Convert.ToInt32(hex.Substring(2, 2), 16);
                g = Convert.ToInt32(hex.Substring(4, 2), 16);
                b = Convert.ToInt32(hex.Substring(6, 2), 16);
            }
            else
            {
                return System.Drawing.Color.Black;
            }

            return System.Drawing.Color.FromArgb(a, r, g, b);
        }
        /// <summary>
        /// Splits on any of the three line-ending styles, trims each line, and places prefixText
        /// directly before the first H:MM or HH:MM time found. With prefix "at ", "Meeting 9:30
        /// room" becomes "Meeting at 9:30 room". Lines without a time are kept, trimmed.
        /// </summary>
        public static string FormatLinesWithTime(string inputText, string prefixText)
        {
            // מפצל לפי שורות
            string[] lines = inputText.Split(new[] { "\r\n", "\n", "\r" }, System.StringSplitOptions.None);
            var resultLines = new System.Collections.Generic.List<string>();

            var timeRegex = new System.Text.RegularExpressions.Regex(@"\b(\d{1,2}:\d{2})\b");

            foreach (string rawLine in lines)
            {
                string line = rawLine.Trim();

                if (timeRegex.IsMatch(line))
                {
                    // Only the first match is changed; a second time on the same line is left
                    // alone.
                    var m = timeRegex.Match(line);
                    int startIndex = m.Index;
                    string formattedLine = line.Substring(0, startIndex)
                                         + prefixText + m.Value
                                         + line.Substring(startIndex + m.Length);
                    resultLines.Add(formattedLine);
                }
                else
                {
                    resultLines.Add(line);
                }
            }

            // Output always uses "\n" endings, whatever endings the input had.
            return string.Join("\n", resultLines);

        }



        /// <summary>
        /// Walks every descendant of parent, but not parent itself, and sets the protected
        /// DoubleBuffered property by reflection on scrollable controls, grids, panels and picture
        /// boxes.
        /// </summary>
        public static void EnableDoubleBufferingSmart(Control parent)
        {
            foreach (Control ctrl in parent.Controls)
            {
                try
                {
                    // Looks the property up on the runtime type, so a derived control that hides
                    // it is still covered.
                    bool hasProp = ctrl.GetType()
                        .GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic) != null;

                    bool mightFlicker = ctrl is ScrollableControl
                                     || ctrl is DataGridView
                                     || ctrl is PictureBox
                                     || ctrl is Panel;

                    // InvokeMember goes through typeof(Control), so the setter declared on Control
                    // is the one that runs.
                    if (hasProp && mightFlicker)
                        typeof(Control).InvokeMember(
                            "DoubleBuffered",
                            BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.SetProperty,
                            null, ctrl, new object[] { true });
                }
                catch { /* מתעלם אם אין נגישות */ }

                // עוברים לילדים רק אם יש ילדים, כדי לא לזכרון מיותר
                if (ctrl.HasChildren)
                    EnableDoubleBufferingSmart(ctrl);
            }
        }



        /// <summary>
        /// Adds a Paint handler that draws ttl centred near the top of the client area, with a
        /// shadow 2 pixels right and 2 pixels down. Each call adds another handler, so calling it
        /// twice on one form draws two titles.
        /// </summary>
        public static void SetTitl(Form frm, String ttl, Color Fcol, Color Scol, int Fntsiz)
        {
            // === הגדרות ===
            Font titleFont = new Font("David", Fntsiz, FontStyle.Bold);
            // The font and both brushes are created once and captured by the handler, so they stay
            // alive as long as the form keeps the handler.
            Brush titleBrush = new SolidBrush(Fcol);
            Brush shadowBrush = new SolidBrush(Scol);       // צל

            int titleHeight = 0;
            int titleWidth = 0;

            // === ציור ===
            frm.Paint += (s, e) =>
            {
                var g = e.Graphics;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

                // מדידת גובה כותרת — בתוך Paint
                SizeF textSize = g.MeasureString(ttl, titleFont);
                // The text is measured again on every paint, so the centring follows a resized
                // form; for example, a 100-pixel title on a 500-pixel client area starts at x =
                // 200.
                titleHeight = (int)Math.Ceiling(textSize.Height);
                titleWidth = (int)Math.Ceiling(textSize.Width);

                // מיקום מרכזי
                var shadowRect = new RectangleF(
                    (frm.ClientSize.Width - titleWidth) / 2 + 2,
                    12,
                    titleWidth,
                    titleHeight);

                // The shadow is drawn first so the main text lands on top of it.
                g.DrawString(ttl, titleFont, shadowBrush, shadowRect);

                var textRect = new RectangleF(
                    (frm.ClientSize.Width - titleWidth) / 2,
                    10,
                    titleWidth,
                    titleHeight);

                g.DrawString(ttl, titleFont, titleBrush, textRect);
            };

            // Forces a repaint, so the title appears without waiting for the next paint.
            frm.Invalidate();
        }




        // === פונקציית עזר ===
        // מתאימה את רוחב הקומבו לפי הפריט הרחב ביותר
        public static void AutoSizeCmbBx(ComboBox comboBox)
        {
            // An empty list leaves DropDownWidth unchanged.
            if (comboBox.Items.Count == 0)
                return;

            int maxWidth = 0;
            using (Graphics g = comboBox.CreateGraphics())
            {  // שים לב לשימוש ב comboBox.CreateGraphics
                foreach (var item in comboBox.Items)
                {
                    string txt = comboBox.GetItemText(item);
                    int textWidth = (int)g.MeasureString(txt, comboBox.Font).Width;
                    if (textWidth > maxWidth)
                        maxWidth = textWidth;
                }
            }
            // Only the width of the drop-down list changes; the box itself keeps its width.
            // Measured widths are truncated to whole pixels.
            comboBox.DropDownWidth = maxWidth;
        }

        /// <summary>
        /// The trimmed input must equal a command string exactly, case included. Each recognised
        /// command runs one ClsLicense or ClsDevExport action and returns at once. Cancelling the
        /// first dialog does nothing.
        /// </summary>
        public static void ShowSecretMenu(Form frm)
        {
            using (var dlg = new FrmInput("⚠️ דרוש קוד גישה ###-###-###-###", "#"))
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;

                string input = dlg.UserInput.Trim();

                if (input == "5511623#")
                {

                    ClsLicense.Activate();
                    MessageBox.Show("✔️ המוצר נרשם בהצלחה למחשב זה!", "רישוי בוצע", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                else if (input == "052748209#")
                {
                    // A second dialog asks for the client machine ID; the code generated for it is
                    // copied to the clipboard and shown.
                    using (var hwidDlg = new FrmInput("📥 הזן את מזהה המחשב של הלקוח (HWID)", "סודי"))
                    {
                        if (hwidDlg.ShowDialog() == DialogResult.OK)
                        {
                            string clientHWID = hwidDlg.UserInput.Trim();
                            string licenseCode = ClsLicense.GenerateLicenseForHWID(clientHWID);
                            Clipboard.SetText(licenseCode);
                            MessageBox.Show($"🔑 קוד הרישוי ללקוח:\n\n{licenseCode}\n\n(הועתק לזיכרון)", "קוד נוצר", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        // Returns whether or not the machine-ID dialog was confirmed.
                        return;
                    }
                }
                else if (input == "reset#")
                {   // פקודת reset
                    ClsLicense.Reset();
                    MessageBox.Show("✅ בוצע איפוס מלא של קבצי הרישוי והתאריך.", "רישוי אופס", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                else if (input == "30#")
                {
                    // פקודת בדיקה לפקיעת תוקף
                    ClsLicense.SimulateExpiredTrial();
                    MessageBox.Show("🧪 תקופת הניסיון הוגדרה כאילו עברה – 30 ימים בדיוק!", "בדיקת תוקף", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                else if (input == "SavIni#")
                {
                    // פקודת לייצא - ייצוא (SavIni)
                            ClsDevExport.DumpTRDefaultsToFile();
                    return;
                }

                else if (input == "list#")
                {
                    MessageBox.Show("5511623\n052748209\nreset\n30\nUPTO60#FZ\nSavIni\nlist",
                                    "רשימת קודים", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                else
                {
                    MessageBox.Show("❌ קוד שגוי או לא מוכר.", "גישה נדחתה", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            // Only an unrecognised code falls through to here, after its warning message.
            Rfrsh(frm);
        }

        /// <summary>
        /// Hides frm, shows a fresh instance of the same form type modally, then closes the
        /// original once the new one is closed. Activator.CreateInstance needs a public
        /// parameterless constructor on that type.
        /// </summary>
        private static void Rfrsh(Form frm) {   // רענון
            frm.Hide(); Form f = (Form)Activator.CreateInstance(frm.GetType()); f.ShowDialog(); frm.Close(); 
        }


    }



    /// <summary>
    /// A small fixed-size modal prompt with a question label, a text box and OK and Cancel buttons.
    /// The controls are laid out twice: first at fixed positions, then stacked below the question
    /// once its wrapped height is known.
    /// </summary>
    [System.ComponentModel.DesignerCategory("Code")]
    public class FrmInput : Form
    {
        /// <summary>
        /// Stays null until OK is clicked; callers should read it only after ShowDialog returns OK.
        /// </summary>
        public string UserInput { get; private set; }

        private readonly Label lblQuestion = new Label();
        private readonly TextBox txtInput = new TextBox();
        private readonly Button btnOK = new Button();
        private readonly Button btnCancel = new Button();

        public FrmInput(string question, string title = "קלט משתמש")
        {
            SuspendLayout();
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            Controls.Add(txtInput);
            Controls.Add(lblQuestion);
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(292, 115);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Input";
            StartPosition = FormStartPosition.CenterParent;
            TopMost = true;
            ResumeLayout(false);
            PerformLayout();
            KeyPreview = true;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            // KeyPreview lets the form see Escape first; closing without OK leaves the caller with
            // a non-OK result.
            this.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Escape)
                    Close(); // סגירה בלי OK
            };

            Text = title;

            lblQuestion.AutoSize = true;
            lblQuestion.Location = new System.Drawing.Point(12, 15);
            lblQuestion.Name = "lblQuestion";
            lblQuestion.Size = new System.Drawing.Size(61, 13);
            lblQuestion.TabIndex = 0;
            lblQuestion.Text = "שאלה כאן";

            txtInput.Location = new System.Drawing.Point(15, 40);
            txtInput.Name = "txtInput";
            txtInput.Size = new System.Drawing.Size(260, 20);
            txtInput.TabIndex = 1;

            btnOK.Location = new System.Drawing.Point(119, 75);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(75, 23);
            btnOK.TabIndex = 2;
            btnOK.Text = "אישור";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += BtnOK_Click;

            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(200, 75);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "ביטול";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += BtnCancel_Click;
            // ====== עיצוב כללי ======
            lblQuestion.Text = question;
            lblQuestion.AutoSize = true;
            // The maximum width makes a long question wrap, so its height, and every position
            // below it, depends on the question text.
            lblQuestion.MaximumSize = new System.Drawing.Size(this.Width - 40, 0); // רוחב מקסימלי עם שוליים
            lblQuestion.Left = 20;
            lblQuestion.Top = 20;

            // מיקום והרחבת תיבת טקסט
            txtInput.Width = ClientSize.Width - 40;
            txtInput.Left = 20;
            txtInput.Top = lblQuestion.Bottom + 20;  // מספיק מקום מתחת ללייבל

            // כפתור OK
            btnOK.Top = txtInput.Bottom + 20;
            btnCancel.Top = btnOK.Top;
            // With the 292-pixel client width, Cancel starts at 197 and OK at 112, both aligned to
            // a 20-pixel right margin.
            btnCancel.Left = ClientSize.Width - btnCancel.Width - 20;
            btnOK.Left = btnCancel.Left - btnOK.Width - 10;

            // התאמת גובה הטופס
            int neededHeight = btnOK.Bottom + 30; // עוד קצת ריווח מתחת לכפתור
            // The client height is set last because it depends on the wrapped label and the
            // controls stacked under it.
            ClientSize = new System.Drawing.Size(ClientSize.Width, neededHeight);
        }

        /// <summary>
        /// UserInput and an OK result are set before the text is checked. A blank entry shows a
        /// warning and resets the result to None, so the dialog stays open and keeps focus in the
        /// text box.
        /// </summary>
        private void BtnOK_Click(object sender, EventArgs e)
        {

                    UserInput = txtInput.Text;
            DialogResult = DialogResult.OK;


            // בדיקה אם תיבת הטקסט ריקה או מכילה רק רווחים
            if (string.IsNullOrWhiteSpace(txtInput.Text))
            {
                MessageBox.Show("אנא הזן ערך", "שגיאת קלט", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Without this reset, the OK result set above would close the modal dialog even
                // though the entry was blank.
                DialogResult = DialogResult.None;
                txtInput.Focus();
                return;
            }
            Close();
        }

        /// <summary>
        /// The button already carries DialogResult.Cancel, so this handler only repeats the result
        /// and closes the dialog.
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }

}
