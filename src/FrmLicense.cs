/*
 * Builds a registration dialog entirely in its constructor. It holds a logo docked at the bottom,
 * a code box with a submit button, the read-only machine identifier with a copy button, and a
 * status label. Controls are stacked vertically, each 10 pixels below the previous one's Bottom.
 * Horizontal centring waits for Load, when ClientSize reflects the final window. Submitting tries
 * the input first as a full licence code, then as a trial-extension code, and closes with
 * DialogResult.OK only when one of them is applied.
 */
using System;

using System.Windows.Forms;

namespace LtmVew
{
    
    [System.ComponentModel.DesignerCategory("Code")]
    public class FrmLicense : Form
    {
        private readonly Label lblLogo;


        public FrmLicense()
        {
            {
                lblLogo = new Label();
                SuspendLayout();
                // 
                // lblLogo
                // 
                lblLogo.Dock = DockStyle.Bottom;
                lblLogo.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold);
                lblLogo.ForeColor = System.Drawing.Color.DarkBlue;
                // DockStyle.Bottom overrides this Location and stretches the label across the
                // bottom edge, keeping its 53-pixel height.
                lblLogo.Location = new System.Drawing.Point(0, 481);
                lblLogo.Name = "lblLogo";
                lblLogo.Size = new System.Drawing.Size(668, 53);
                lblLogo.TabIndex = 1;
                lblLogo.Text = "™ MyApp Ltm Vew";
                lblLogo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                // 
                // FormLicense
                // 
                AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                AutoScaleMode = AutoScaleMode.Font;
                ClientSize = new System.Drawing.Size(668, 534);
                Controls.Add(lblLogo);
                Name = "FrmLicense";
                StartPosition = FormStartPosition.CenterParent;
                Text = "FormLicense";
                TopMost = true;
                ResumeLayout(false);

                lblLogo.MouseDown += LblLogo_MouseDown;


                // KeyPreview lets the form see Escape even while the code box or a button has
                // focus.
                KeyPreview = true;
                KeyDown += (s, e) =>
                {
                    if (e.KeyCode == Keys.Escape)
                        Close();
                };

                StartPosition = FormStartPosition.CenterParent;
                Text = "רישום מוצר";
                // These outer dimensions replace the ClientSize set above and are the basis for
                // the widths and vertical positions that follow.
                Width = 420;
                Height = 380;

                // Height / 6 gives a Top of 63 in the 380-pixel form, and every control below is
                // placed from the Bottom of the one before it.
                Label lblCode = new Label()
                {
                    AutoSize = true,
                    Text = "הזן את קוד הרישוי שקיבלת:",
                    TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                    Top = Height / 6,
                    RightToLeft = RightToLeft.Yes
                };

                // Both text boxes are 90% of the outer width, (int)(420 * .9) = 378 pixels.
                TextBox txtCode = new TextBox()
                {
                    Width = (int)(Width * .9),
                    TextAlign = HorizontalAlignment.Center,
                    Top = lblCode.Bottom + 10,
                    RightToLeft = RightToLeft.Yes
                };

                Button btnSubmit = new Button() { AutoSize = true, Text = "אשר רישום", Top = txtCode.Bottom + 10 };



                Label lblHwid = new Label()
                {
                    AutoSize = true,
                    Text = "מזהה מחשב (שלח למפתח לקבלת רישיון):",
                    TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                    Top = btnSubmit.Bottom + 10
                };

                TextBox txtHwid = new TextBox()
                {
                    Width = (int)(Width * .9),
                    Text = ClsLicense.GetHWID(),
                    ReadOnly = true,
                    TextAlign = HorizontalAlignment.Center,
                    Top = lblHwid.Bottom + 10
                };
                Button btnCopy = new Button()
                {
                    AutoSize = true,
                    Text = "📋 העתק מזהה מחשב",
                    TextAlign = System.Drawing.ContentAlignment.TopCenter,
                    Top = txtHwid.Bottom + 10
                };

                // This label is not AutoSize, so it keeps the default label width and centres its
                // text inside it; colour and text each call IsLicensed.
                Label statusLabel = new Label()
                {
                    Font = new System.Drawing.Font("David", 10F, System.Drawing.FontStyle.Bold),
                    ForeColor = ClsLicense.IsLicensed() ? System.Drawing.Color.Green : System.Drawing.Color.Red,
                    Text = ClsLicense.IsLicensed() ? "✔\uFE0F רשום" : "❌ לא רשום",
                    TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                    Top = btnCopy.Bottom + 10
                };
                // Recomputed in Load against ClientSize; this first value is based on the outer
                // width.
                statusLabel.Left = (Width - statusLabel.Width) / 2;

                btnSubmit.Click += (s, e) =>
                {
                    // 1️⃣ קודם נבדוק אם זה רישיון מלא
                    string inputCode = txtCode.Text.Trim();
                    // Surrounding spaces are trimmed away first, so they cannot spoil a match; an
                    // exact match with the licence code activates the product and closes the
                    // dialog.
                    if (inputCode == ClsLicense.GetLicenseCode())
                    {
                        ClsLicense.Activate();
                        MessageBox.Show("✔\uFE0F הרישום בוצע בהצלחה!", "רישוי", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        DialogResult = DialogResult.OK;
                        Close();
                        return;
                    }

                    // 2️⃣ אחרת, נבדוק אם זה קוד הטבה
                    int extra = ClsLicense.DecodeTrialCode(inputCode);
                    // Only decoded values from 30 to 90 inclusive count as trial codes; any other
                    // result falls through to the error message.
                    if (extra >= 30 && extra <= 90)
                    {
                        int current = ClsLicense.GetTrialLimit();
                        // A trial code can only raise the limit. With a current limit of 30, a
                        // code worth 60 sets the limit to 60 and closes the dialog. With a current
                        // limit of 60, a code worth 45, or 60 itself, is refused and the dialog
                        // stays open for another try.
                        if (extra > current)
                        {
                            ClsLicense.SetTrialLimit(extra);
                            MessageBox.Show($"הטבת ניסיון הופעלה ל-{extra} יום!", "הטבה",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                            DialogResult = DialogResult.OK;
                            Close();
                            return;
                        }
                        else
                        {
                            MessageBox.Show("ההטבה נמוכה מהמגבלה הנוכחית.", "הטבה",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }

                    // 3️⃣ אם שניהם לא עבדו
                    MessageBox.Show("❌ קוד הרישוי/הטבה שגוי.", "שגיאה", MessageBoxButtons.OK, MessageBoxIcon.Error);
                };


                // copy functionality
                btnCopy.Click += (s, e) =>
                {
                    Clipboard.SetText(txtHwid.Text);
                    MessageBox.Show("🔑 מזהה המחשב הועתק לזיכרון.", "הועתק", MessageBoxButtons.OK, MessageBoxIcon.Information);
                };

                this.Controls.Add(lblCode);
                this.Controls.Add(txtCode);
                this.Controls.Add(btnSubmit);
                this.Controls.Add(lblHwid);
                this.Controls.Add(txtHwid);
                this.Controls.Add(btnCopy);
                this.Controls.Add(statusLabel);
                // Centring uses ClientSize, which is settled once the form loads. For example, a
                // 200-pixel button in a 404-pixel client area gets Left (404 - 200) / 2 = 102.
                Load += (s, e) =>
                {
                    ClsGlobals.SetTitl(this, "רישום", System.Drawing.Color.Brown, System.Drawing.Color.Green, 36);

                    lblCode.Left = (ClientSize.Width - lblCode.Width) / 2;
                    txtCode.Left = (ClientSize.Width - txtCode.Width) / 2;
                    btnSubmit.Left = (ClientSize.Width - btnSubmit.Width) / 2;
                    lblHwid.Left = (ClientSize.Width - lblHwid.Width) / 2;
                    txtHwid.Left = (ClientSize.Width - txtHwid.Width) / 2;
                    btnCopy.Left = (ClientSize.Width - btnCopy.Width) / 2;
                    statusLabel.Left = (ClientSize.Width - statusLabel.Width) / 2;

                };
                // Pressing Enter anywhere on the form runs the submit handler.
                this.AcceptButton = btnSubmit;//Submit on ENTER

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
                    // The code box is skipped so it keeps the standard text-box edit menu, which
                    // lets a received code be pasted with the mouse.
                    if (c != txtCode)
                    {
                        c.ContextMenuStrip = ctm;
                    }
                }
            }
        }


       

        private void LblLogo_MouseDown(object sender, MouseEventArgs e)
        {
            // Same hidden gesture as on the about form: right button with Shift and Alt held, with
            // Ctrl also allowed.
            if (e.Button == MouseButtons.Right && ModifierKeys.HasFlag(Keys.Shift) && ModifierKeys.HasFlag(Keys.Alt))
            {
                ClsGlobals.ShowSecretMenu(this);
            }
        }
    }
}
