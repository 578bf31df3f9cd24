using System;
using System.IO;
using System.Windows.Forms;


namespace LtmVew
{
    /// <summary>
    /// Minimal text file editing form.
    /// </summary>
    [System.ComponentModel.DesignerCategory("Code")]
    public class FrmEditFilTxt : Form
    {
        private readonly string filePath;
        private readonly TextBox textBoxContent = new TextBox();
        private readonly Button BtnSave = new Button();


        /// <summary>
        /// Loads the file at path into the editor. If the file is missing, the box starts empty and
        /// the file is created only on save. If it cannot be read, saving is turned off, so the
        /// empty box cannot overwrite it. The title follows a fixed caption prefix.
        /// </summary>
        public FrmEditFilTxt(string path, string title)
        {
            SuspendLayout();
            // 
            // textBoxContent
            // 
            textBoxContent.Dock = DockStyle.Fill;
            textBoxContent.Location = new System.Drawing.Point(0, 0);
            textBoxContent.Multiline = true;
            textBoxContent.Name = "textBoxContent";
            textBoxContent.ScrollBars = ScrollBars.Both;
            textBoxContent.Size = new System.Drawing.Size(800, 450);
            textBoxContent.TabIndex = 0;
            // 
            // BtnSave
            // 
            BtnSave.Location = new System.Drawing.Point(352, 426);
            BtnSave.Name = "BtnSave";
            BtnSave.Size = new System.Drawing.Size(75, 23);
            BtnSave.TabIndex = 1;
            BtnSave.Text = "שמור וסגור";
            BtnSave.UseVisualStyleBackColor = true;
            BtnSave.Click += BtnSave_Click;
            // 
            // this
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(800, 450);
            // BtnSave is added before textBoxContent, so it sits in front of the fill-docked text box
            // instead of under it.
            Controls.Add(BtnSave);
            Controls.Add(textBoxContent);
            FormBorderStyle = FormBorderStyle.Fixed3D;
            Name = "FrmEditContent";
            RightToLeft = RightToLeft.Yes;
            RightToLeftLayout = true;
            StartPosition = FormStartPosition.CenterParent;
            Text = "EditContent";
            TopMost = true;
            KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Escape)
                    Close();
            };
            ResumeLayout(false);
            PerformLayout();


            filePath = path;
            Text = "עריכת תוכן: " + title;
            try
            {
                if (File.Exists(path))
                {
                    // Reading and saving both use UTF-8, so Hebrew text round-trips. WriteAllText
                    // with Encoding.UTF8 also writes a byte-order mark.
                    textBoxContent.Text = File.ReadAllText(path, System.Text.Encoding.UTF8);
                }
                else
                {
                    textBoxContent.Text = "";
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("לא הצלחתי לקרוא את הקובץ:\n" + ex.Message, "שגיאה",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                BtnSave.Enabled = false;
            }
            // KeyPreview lets the Escape handler see keys pressed while the text box has focus.
            KeyPreview = true;
            textBoxContent.Multiline = true;
            // Keeps Enter inserting a new line in the content.
            textBoxContent.AcceptsReturn = true;
            // Replaces the Both setting above. WordWrap stays at its default, so lines wrap and a
            // horizontal bar would not be used.
            textBoxContent.ScrollBars = ScrollBars.Vertical;
        }


        /// <summary>
        /// Replaces the whole file with the box text. On success it returns OK and closes. On
        /// failure the form stays open with the edits kept.
        /// </summary>
        void BtnSave_Click(object sender, EventArgs e)
        {
            try
            {
                File.WriteAllText(filePath, textBoxContent.Text, System.Text.Encoding.UTF8);
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("לא הצלחתי לשמור:\n" + ex.Message, "שגיאה",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
