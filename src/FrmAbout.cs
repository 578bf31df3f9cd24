/*
 * Shows an about box whose size follows its long Hebrew description. The constructor builds the
 * two labels and wires Escape, a hidden logo gesture and two Load handlers. FormAbout_Load then
 * attaches a close-only context menu and hooks the drag handlers. It also fills and measures the
 * description, then stacks the logo and a registration-status label under it. Dragging uses three
 * handlers that share isMouseDown and mouseOffset, and moves the form by how far the screen cursor
 * travelled since the previous event.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using System.Windows.Forms;

namespace LtmVew
{
    [System.ComponentModel.DesignerCategory("Code")]
    public class FrmAbout : Form
    {
        /// <summary>
        /// Despite its name this holds the last screen cursor position seen during a drag, not an
        /// offset inside the title bar; Drag_MouseDown sets it and Drag_MouseMove advances it after
        /// every step.
        /// </summary>
        Point mouseOffset;  // offset of click inside title bar
        /// <summary>
        /// True from a left-button press until a left-button release; while set, any mouse move
        /// over a hooked control moves the form.
        /// </summary>
        private bool isMouseDown;
        /// <summary>
        /// EnableDrag compares exact runtime types, so subclasses of these controls are not
        /// excluded; labels and the form itself are not listed and therefore receive drag handlers.
        /// </summary>
        readonly List<Type> excludedTypes = new List<Type>
        {
            typeof(TextBox),
            typeof(ComboBox),
            typeof(Button),
            typeof(DataGridView)
        };
        private readonly Label lblLogo = new Label();
        private readonly Label AboutTxt = new Label();


        public FrmAbout()
        {
            // The positions given to AboutTxt and lblLogo here are only starting values;
            // FormAbout_Load recomputes both once the description text is known.
            SuspendLayout();
            // 
            // lblLogo
            // 
            lblLogo.AutoSize = true;
            lblLogo.Font = new Font("Segoe UI", 14F, FontStyle.Bold);
            lblLogo.ForeColor = Color.DarkBlue;
            lblLogo.Location = new Point(45, 203);
            lblLogo.Name = "lblLogo";
            lblLogo.Size = new Size(178, 25);
            lblLogo.TabIndex = 0;
            lblLogo.Text = "™ MyApp Ltm Vew";
            // 
            // AboutTxt
            // 
            AboutTxt.BorderStyle = BorderStyle.Fixed3D;
            AboutTxt.Location = new Point(127, 43);
            AboutTxt.Name = "AboutTxt";
            AboutTxt.Size = new Size(100, 23);
            AboutTxt.TabIndex = 1;
            AboutTxt.Text = "label1";
            // 
            // FormAbout
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(410, 266);
            Controls.Add(AboutTxt);
            Controls.Add(lblLogo);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormAbout";
            StartPosition = FormStartPosition.CenterParent;
            Text = "אודות";
            TopMost = true;
            // Load handlers run in subscription order, so FormAbout_Load sizes and lays out the
            // form before the SetTitl lambda added below runs.
            Load += FormAbout_Load;
            ResumeLayout(false);
            PerformLayout();
            KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Escape)
                    Close();
            };
            lblLogo.MouseDown += LblLogo_MouseDown;
            Load += (s, e) => ClsGlobals.SetTitl(this, "אודות", Color.Brown, Color.Green, 36);
        }


        private void LblLogo_MouseDown(object sender, MouseEventArgs e)
        {
            // HasFlag only checks that Shift and Alt are among the held modifiers, so the gesture
            // still fires if Ctrl is held as well.
            if (e.Button == MouseButtons.Right && ModifierKeys.HasFlag(Keys.Shift) && ModifierKeys.HasFlag(Keys.Alt))
            {
                ClsGlobals.ShowSecretMenu(this);
            }
        }


        private void FormAbout_Load(object sender, EventArgs e)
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
            // Walks only the controls present at this moment; lblStatus is created later in this
            // method and is not reached by this loop.
            foreach (Control c in this.Controls)
            {
                c.ContextMenuStrip = ctm;
            }
            //************************
            MouseDown += Drag_MouseDown;
            MouseMove += Drag_MouseMove;
            MouseUp += Drag_MouseUp;
            EnableDrag(this); //  <-- applied to the form itself

            KeyDown += (s, me) =>
            {
                if (me.KeyCode == Keys.Escape)
                    Close();
            };
            AboutTxt.Font = new Font("David", 14F, FontStyle.Bold);
            AboutTxt.RightToLeft = RightToLeft.Yes;
            // AutoSize is switched on before Text is assigned so the label grows to fit the text,
            // and the sizing below reads that grown size.
            AboutTxt.AutoSize = true;
            AboutTxt.Text = GetAbout();

            // The form is made 30% larger than the text in each direction. For a 300 by 400 label
            // the form becomes 390 by 520, and AboutTxt lands at Left (390-300)/2 = 45 and Top
            // (520-400)/3 = 40, with a third of the spare height above it.
            this.Width = (int)(AboutTxt.Width * 1.3);
            this.Height = (int)(AboutTxt.Height * 1.3);
            AboutTxt.Left = (this.Width - AboutTxt.Width) / 2;
            AboutTxt.Top = (this.Height - AboutTxt.Height) / 3;
            lblLogo.Left = (this.Width - lblLogo.Width) / 2;
            // The logo is centred horizontally and placed 10 pixels under the description; the
            // status label is then placed 10 pixels under the logo.
            lblLogo.Top = AboutTxt.Bottom + 10;

            // Colour and text each call ClsLicense.IsLicensed separately: green with a check mark
            // when it returns true, red with a cross otherwise.
            Label lblStatus = new Label()
            {
                AutoSize = true,
                Font = new Font("David", 10F, FontStyle.Bold),
                ForeColor = ClsLicense.IsLicensed() ? Color.Green : Color.Red,
                Text = ClsLicense.IsLicensed() ? "✔\uFE0F רשום" : "❌ לא רשום",
                TextAlign = ContentAlignment.MiddleCenter,
            };
            lblStatus.Left = (this.Width - lblStatus.Width) / 2;
            lblStatus.Top = lblLogo.Bottom + 10;
            // Added after the context-menu loop and EnableDrag have run, so this label carries
            // neither the close menu nor drag handlers.
            this.Controls.Add(lblStatus);
        }


        private void EnableDrag(Control ctrl)
        {
            // Only apply to non-excluded types
            if (!excludedTypes.Contains(ctrl.GetType()))
            {
                ctrl.MouseDown += Drag_MouseDown;
                ctrl.MouseMove += Drag_MouseMove;
                ctrl.MouseUp += Drag_MouseUp;
            }

            // Always recurse into children, so nested panels/buttons can be reached.
            foreach (Control child in ctrl.Controls)
            {
                EnableDrag(child);
            }



        }
        //----------------------------



        private void Drag_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button starts a drag. The screen cursor position is stored rather than
            // e.Location, so the reference point stays the same whichever control raised the
            // event.
            if (e.Button == MouseButtons.Left)
            {
                isMouseDown = true;
                mouseOffset = Cursor.Position;
            }
        }


        private void Drag_MouseMove(object sender, MouseEventArgs e)
        {
            if (isMouseDown)
            {
                Point newCursor = Cursor.Position;
                // Example: a cursor move from (500, 300) to (510, 296) gives a delta of (10, -4),
                // so the form moves 10 pixels right and 4 pixels up.
                int deltaX = newCursor.X - mouseOffset.X;
                int deltaY = newCursor.Y - mouseOffset.Y;

                this.Location = new Point(this.Location.X + deltaX, this.Location.Y + deltaY);
                // Advancing the reference after each move measures every step from the previous
                // event, not from the press point, so the movement does not add up twice.
                mouseOffset = newCursor;
            }
        }


        private void Drag_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing any other button leaves the drag running.
            if (e.Button == MouseButtons.Left)
                isMouseDown = false;
        }


        /// <summary>
        /// Returns the fixed Hebrew description shown in AboutTxt. Its line breaks and leading
        /// spaces belong to the verbatim string, so they also shape the label's measured size and
        /// with it the form's size.
        /// </summary>
        private string GetAbout()
        {
            return @"צג תמיד: מיועד ל...?
            לשדר מידע בצורה קריאה ונוחה — במקומות כינוס של קהל עובדים או מבקרים,
            בבתי כנסת, מוסדות ציבוריים או פרטיים, עסקים ואירועים.

            איך זה נראה
            • המסך מחולק לאזורים ברורים
            • למעלה כותרת קבועה
            • למטה התוכן זז לאט כלפי מעלה כך שהעין מספיקה לקרוא בנחת
            • לדוגמא: זמני הרצאות שיעורים תפילות טקסים וכו'

            תמיכה בעברית
            • יישור לימין וסימני פיסוק במקום הנכון
            • מתאים למסך רגיל/שוכב או מסובב/עומד
            .מסך שוכב: התצוגה רגילה ורחבה — כמו רוב מסכי המחשב
            .עומד: המסך מסובב ימינה, צר וגבוה. וצידו השמאלי כעת למעלה 

            עריכה ותוכן
            • התוכן נשמר בקובצי טקסט פשוטים
            • עורכים קובץ ושומרים — השינוי מופיע בתצוגה בלי צורך בקימפול

            אמינות ובטיחות
            • גיבוי ושחזור של קבצי התוכן
            • בדיקות קלט ומניעת קריסות
            • במקום חלונות קופצים — הודעת סטטוס שקטה בתחתית המסך

            התאמה אישית
            • צבע שונה לכותרת ולתוכן
            • אפשרות לצל קל לכותרת כדי להדגיש אותה
            • שליטה על ריווחים כדי שהטקסט יהיה נעים לעין
            • מקש ימני על המסך, מאפשר תפריט עשיר! בין השאר הגדרות תצוגה כללי
            • מאותו התפריט ניתן לערוך אזור שיבחר בזמן הקשת המקש הימני! תפריט שמקושר לאיזור
            • לדוגמא: עריכת איזור 'זמני היום'
            ";
        }
    }
}
