/*
 * Builds the main form's right-click context menu and the handlers behind each entry. Most
 * handlers follow the same path: they check the license, change a value in parent.config, save it,
 * and call parent.Rfrsh so the form redraws from the saved settings. Per-area colours, fonts,
 * paddings and images are stored in arrays indexed by [theme, rotate]. They are always addressed
 * with the current config.Themes and 0/1 for config.Rotate, so each edit touches only the slot for
 * the current look. The area-editing entries get their target area from the int held in
 * parent.MnuEditAra.Tag.
 */
using System;
using System.Drawing;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace LtmVew
{
    public static class ClsMnu
    {
        /// <summary>
        /// One font dialog is shared by every call. EditAre seeds it with the area's current font
        /// before each showing, so a leftover font from an earlier area is never shown.
        /// </summary>
        static readonly FontDialog FD = new FontDialog();
        /// <summary>
        /// Each builder runs once per call, and a separator goes before every group, including the
        /// first. The title item and the area-edit item are kept on parent as well, so other code
        /// can reach them after the strip is built.
        /// </summary>
        public static ContextMenuStrip Build(FrmMain parent)
        {
            var strip = new ContextMenuStrip
            {
                Items =
            {
                new ToolStripSeparator(),
                InitMenuTitl(parent),
                new ToolStripSeparator(),
                InitMenuScr(parent),
                new ToolStripSeparator(),
                InitMenuEditAre(parent),
                new ToolStripSeparator(),
                InitMenuTimLuh(parent),
                new ToolStripSeparator(),
                InitMenuRest(parent),
                new ToolStripSeparator(),
                InitMenuAbout(),
                new ToolStripSeparator(),
                InitMenuClose(parent)
            }
            };
            return strip;
        }
        public static ToolStripMenuItem InitMenuTitl(FrmMain parent)
        {
            // The item is disabled, so it shows a caption but cannot be clicked. Its text is not
            // set here. The instance is stored in parent.Titl so its text can be changed later.
            parent.Titl = new ToolStripMenuItem
            {
                Enabled = false,
                Font = new Font("David", 12, FontStyle.Regular),
                BackColor = Color.LightSkyBlue
            };
            return parent.Titl;
        }
        static ToolStripMenuItem InitMenuScr(FrmMain parent)
        {
            var MnuScr = new ToolStripMenuItem("מסך 💻");
            var MnuFulScr = new ToolStripMenuItem("מסך: מלא/חלקי");
            MnuScr.DropDownItems.Add(MnuFulScr);
            // The steps run in this order, flip then save then refresh, so the redraw reads the
            // new value and the setting survives a restart. The other toggles below follow the
            // same pattern.
            MnuFulScr.Click += (s, e) => { parent.config.FulScr = !parent.config.FulScr; parent.config.Save(); parent.Rfrsh(); };

            var MnuRotate = new ToolStripMenuItem("מסך: רגיל/מסובב");
            MnuScr.DropDownItems.Add(MnuRotate);
            MnuRotate.Click += (s, e) => { parent.config.Rotate = !parent.config.Rotate; parent.config.Save(); parent.Rfrsh(); };

            var MnuShowPad = new ToolStripMenuItem("שוליים: הצג/הסתר");
            MnuScr.DropDownItems.Add(MnuShowPad);
            MnuShowPad.Click += (s, e) => { parent.config.ShowPad = !parent.config.ShowPad; parent.config.Save(); parent.Rfrsh(); };

            // The area-border toggle is created hidden. It sits in the menu with a working handler
            // but is not shown.
            var MnuShowRct = new ToolStripMenuItem("גבולות אזור: הצג/הסתר")
            {
                Visible = false
            };
            MnuScr.DropDownItems.Add(MnuShowRct);
            MnuShowRct.Click += (s, e) => { parent.config.ShowRct = !parent.config.ShowRct; parent.config.Save(); parent.Rfrsh(); };

            // The theme picker is a hosted combo box rather than a plain menu item.
            var MnuSelectRek = ThemesMnu(parent);
            MnuScr.DropDownItems.Add(MnuSelectRek);

            return MnuScr;
        }
        public static ToolStripMenuItem InitMenuEditAre(FrmMain parent)
        {
            // The Tag of this item carries the target area index. Both the DropDownOpened handler
            // below and EditAre read it.
            parent.MnuEditAra = new ToolStripMenuItem("עריכת אזור ✏️📐");

            // There are nine actions, and each item's Tag is set to its index 0 to 8, which
            // EditAre switches on.
            var mainItem = new ToolStripMenuItem[9];
            string[] substxt = { "תמונת רקע", "כותרת", "תוכן", "צבע רקע", "צבע כותרת", "צבע תוכן", "גופן כותרת", "גופן תוכן", "אפס איזור" };
            for (int i = 0; i < 9; i++)
            {
                mainItem[i] = new ToolStripMenuItem(substxt[i]);
                parent.MnuEditAra.DropDownItems.Add(mainItem[i]);
                mainItem[i].Tag = i;
                mainItem[i].Click += (s, e) => { EditAre(parent, s); };
                // Separators after items 2, 5 and 7 split the list into four groups: image, title
                // and content; then the three colours; then the two fonts; then reset.
                switch (i)
                {
                    case 2:
                    case 5:
                    case 7:
                        parent.MnuEditAra.DropDownItems.Add(new ToolStripSeparator()); break;
                    default: break;
                }
            }
            // Visibility and one caption are recomputed on every opening, so the same nine items
            // serve every area. For example, with Tag 3 the content item and the content-font item
            // are hidden, and item 5 is relabelled for the shadow colour.
            parent.MnuEditAra.DropDownOpened += (s, e) =>
            {
                // Area index -1 means no area was chosen, and hides every item. Area 2 has no title
                // items, areas 2, 3, 4 and 6 have no text editing, and area 3 reuses the content
                // colour as a shadow colour and has no content font.
                int are = parent.MnuEditAra.Tag is int t ? t : -1;
                mainItem[0].Visible = (are != -1);   // תמונת רקע
                mainItem[1].Visible = (are != -1) && (are != 2);   // כותרת
                mainItem[2].Visible = ((are != -1) && (are != 2) && (are != 3) && (are != 4) && (are != 6));   // תוכן
                mainItem[3].Visible = (are != -1);   // צבע רקע
                mainItem[4].Visible = (are != -1) && (are != 2);   // צבע כותרת
                mainItem[5].Visible = (are != -1);   // צבע תוכן
                mainItem[5].Text = ((are == 3) ? "צבע צל" : "צבע תוכן");
                mainItem[6].Visible = (are != -1) && (are != 2);   // גופן כותרת
                mainItem[7].Visible = (are != -1) && (are != 3);   // גופן תוכן
                mainItem[8].Visible = (are != -1);   // אפס איזור
            };
            return parent.MnuEditAra;
        }
        public static ToolStripMenuItem InitMenuTimLuh(FrmMain parent)
        {
            var MnuTimZmn = new ToolStripMenuItem("זמני הלכה 🕒");
            ComboBox ListPlaces;
            int i;
            // מקם
            ListPlaces = new ComboBox
            {
                DropDownStyle = ComboBoxStyle.DropDownList
            };
            ListPlaces.Items.Clear();
            // Names are added for indices 0 through Tim[120].Len inclusive. For example, a Len of
            // 5 gives six entries.
            for (i = 0; i <= parent.MYDAT.Tim[120].Len; i++)
                ListPlaces.Items.Add(parent.MYDAT.Tim[i].Nem);
            // PlaceTim holds the index as text. It must parse as an integer within the list's
            // range, or this assignment throws while the menu is being built.
            ListPlaces.SelectedIndex = int.Parse(parent.config.PlaceTim);
            var ToolStripList = new ToolStripControlHost(ListPlaces);
            MnuTimZmn.DropDownItems.Add(ToolStripList);
            // The starting index is set before this handler is attached, so building the menu does
            // not trigger a license check, save or refresh.
            ListPlaces.SelectedIndexChanged += (s, e) =>
            {
                if (!ClsLicense.LicenseCheck("פג תוקף תקופת הניסיון. יש לרכוש רישיון להפעלת אפשרות זו.", "רישוי")) return;
                // The index is stored only when an item is selected, but save and refresh run
                // either way.
                if (ListPlaces.SelectedIndex >= 0)
                    parent.config.PlaceTim = ListPlaces.SelectedIndex.ToString();
                parent.config.Save();
                parent.Rfrsh();
            };
            // Four choices: index 0 for winter, and indices 1 to 3 for a summer offset of one to
            // three hours. The chosen index is stored as text in DifTim.
            var ListDifTim = new ComboBox
            {
                DropDownStyle = ComboBoxStyle.DropDownList
            };
            ListDifTim.Items.AddRange(new string[] { "חורף", "קיץ: שעה 1", "קיץ: 2 שעות", "קיץ: 3 שעות" });
            // The same rule as the place list applies: DifTim must parse to 0 through 3, or
            // building the menu throws.
            ListDifTim.SelectedIndex = int.Parse(parent.config.DifTim);
            var ToolStrDif = new ToolStripControlHost(ListDifTim);
            MnuTimZmn.DropDownItems.Add(ToolStrDif);
            ListDifTim.SelectedIndexChanged += (s, e) =>
            {
                if (!ClsLicense.LicenseCheck("פג תוקף תקופת הניסיון. יש לרכוש רישיון להפעלת אפשרות זו.", "רישוי")) return;
                if (ListDifTim.SelectedIndex >= 0)
                    parent.config.DifTim = ListDifTim.SelectedIndex.ToString();
                parent.config.Save();
                parent.Rfrsh();
            };
            return MnuTimZmn;
        }
        public static ToolStripMenuItem InitMenuRest(FrmMain parent)
        {
            var MnuReset = new ToolStripMenuItem("איפוס/שחזור 🔄");
            var MnuRstDsp = new ToolStripMenuItem("איפוס העיצוב");
            MnuReset.DropDownItems.Add(MnuRstDsp);
            MnuRstDsp.Click += (s, e) =>
            {
                if (!ClsLicense.LicenseCheck("פג תוקף תקופת הניסיון. יש לרכוש רישיון להפעלת אפשרות זו.", "רישוי")) return;
                // The reset itself is done by DisplayConfigManager. This handler only redraws
                // afterwards.
                DisplayConfigManager.ResetToDefaults();
                parent.Rfrsh();
            };
            var MnuRstFul = new ToolStripMenuItem("איפוס קבצי תוכן");
            MnuReset.DropDownItems.Add(MnuRstFul);
            // The sequence is license check, confirmation, backup of existing files, then
            // overwriting each area file with its default content.
            MnuRstFul.Click += (s, e) =>
            {
                if (!ClsLicense.LicenseCheck("פג תוקף תקופת הניסיון. יש לרכוש רישיון להפעלת אפשרות זו.", "רישוי")) return;
                // The second button is the default, so pressing Enter answers No. The right-align
                // and RTL reading options lay out the Hebrew text.
                var confirm = MessageBox.Show(
                    "האם לאפס את קבצי התוכן (זמני שבת, לעילוי נשמת, דבר תורה, שיעורים, זמני חול, מזל טוב)?\nהקבצים יגובו ויוחזרו לברירת מחדל.",
                    "אישור איפוס קבצים",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button2,
                    MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                if (confirm != DialogResult.Yes) return;
                string baseDir = AppDomain.CurrentDomain.BaseDirectory;
                string bkRoot = Path.Combine(baseDir, "BK");
                // The fields run from year down to second, so folder names sort by time. The
                // restore menu relies on this to list the newest first. Two resets within the same
                // second share one folder, and the later copies overwrite the earlier ones.
                string timestamp = DateTime.Now.ToString("yyyyMMdd_HHmmss");
                string backupFolder = Path.Combine(bkRoot, $"backup_{timestamp}");
                Directory.CreateDirectory(backupFolder);
                // The map goes from file name to default text. ToDictionary throws
                // ArgumentException if two areas share a FileName.
                var resetFiles = parent.AreaFileInfo
                    .Values
                    .ToDictionary(info => info.FileName, info => info.DefaultContent);

                int resetCount = 0;

                foreach (var kv in resetFiles)
                {
                    string fileName = kv.Key;
                    string filePath = Path.Combine(baseDir, fileName);
                    // A file that does not exist has nothing to back up, but it is still created
                    // below with its default content.
                    if (File.Exists(filePath))
                    {
                        string backupPath = Path.Combine(backupFolder, fileName);
                        File.Copy(filePath, backupPath, overwrite: true);
                    }
                    File.WriteAllText(filePath, kv.Value, Encoding.UTF8);
                    // Every entry written is counted, including files that were newly created. So
                    // the count is zero only when AreaFileInfo has no entries.
                    resetCount++;
                }

                MessageBox.Show(
                    resetCount == 0 ?
                        "לא נמצאו קבצים לאיפוס." :
                        $"נמחקו ואופסו {resetCount} קבצים בהצלחה.\n\nתיקיית הגיבוי:\n{backupFolder}",
                    "איפוס קבצי תוכן",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information,
                    MessageBoxDefaultButton.Button1,
                    MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                parent.Rfrsh();
            };
            var MnuRest = new ToolStripMenuItem("שחזור מגיבוי קודם");
            MnuReset.DropDownItems.Add(MnuRest);
            MnuRest.Click += (s, e) =>
            {
                if (!ClsLicense.LicenseCheck("פג תוקף תקופת הניסיון. יש לרכוש רישיון להפעלת אפשרות זו.", "רישוי")) return;
                string baseDir = AppDomain.CurrentDomain.BaseDirectory;
                string bkRoot = Path.Combine(baseDir, "BK");
                if (!Directory.Exists(bkRoot))
                {
                    MessageBox.Show("לא קיימים גיבויים.", "שחזור גיבוי", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Only folders matching backup_* are offered. They share one root, so a descending
                // sort of the full paths puts the newest timestamp first, and the list is numbered
                // from 1.
                var backupFolders = Directory.GetDirectories(bkRoot, "backup_*")
                    .OrderByDescending(d => d)
                    .ToList();

                if (backupFolders.Count == 0)
                {
                    MessageBox.Show("לא נמצאו תיקיות גיבוי.", "שחזור גיבוי", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                string choices = string.Join("\n",
                    backupFolders.Select((d, i) => $"{i + 1}. {Path.GetFileName(d)}"));

                using (var getInput = new FrmInput("בחר מספר מתוך רשימת תיקיות הגיבוי:\n\n\n\n" + choices, "שחזור מגיבוי"))
                {
                    if (getInput.ShowDialog() == DialogResult.OK)
                    {
                        // The answer must be an integer from 1 to the number of folders, and it
                        // maps to index num - 1. For example, "2" picks the second newest backup.
                        if (int.TryParse(getInput.UserInput, out int num) && num > 0 && num <= backupFolders.Count)
                        {
                            string backupFolder = backupFolders[num - 1];
                            // Every top-level file in the chosen folder is copied back into the
                            // base directory, overwriting the current version.
                            foreach (var file in Directory.GetFiles(backupFolder))
                            {
                                string destFile = Path.Combine(baseDir, Path.GetFileName(file));
                                File.Copy(file, destFile, true);
                            }
                            MessageBox.Show("שחזור הושלם בהצלחה.", "שחזור גיבוי", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            parent.Rfrsh();
                        }
                        else
                        {
                            MessageBox.Show("בחירה לא תקפה.", "שחזור גיבוי", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            };


            return MnuReset;
        }
        public static ToolStripMenuItem InitMenuAbout()
        {
            // Help
            var MnuHlp = new ToolStripMenuItem("אודות/רישום... ℹ️📝");

            // MnuReg
            var MnuReg = new ToolStripMenuItem("רישום")
            {
                Visible = !ClsLicense.IsLicensed()
            };
            // MnuAbout
            var MnuAbt = new ToolStripMenuItem("אודות");
            MnuAbt.Click += (s, e) => { new FrmAbout().ShowDialog(); MnuReg.Visible = !ClsLicense.IsLicensed(); };
            MnuHlp.DropDownItems.Add(MnuAbt);
            // The click handler is attached only when the program is unlicensed at build time.
            // After a successful registration the item hides itself.
            if (!ClsLicense.IsLicensed()) MnuReg.Click += (s, e) =>
            {
                new FrmLicense().ShowDialog();
                if (ClsLicense.IsLicensed())
                    MessageBox.Show("✔️ נרשמת בהצלחה!", "רישוי", MessageBoxButtons.OK, MessageBoxIcon.Information);
                MnuReg.Visible = !ClsLicense.IsLicensed();
            };
            MnuHlp.DropDownItems.Add(MnuReg);
            var MnuTimeZone = new ToolStripMenuItem("אזור זמן");
            MnuTimeZone.Click += (s, e) => { new FrmTimeZone().ShowDialog(); };
            MnuHlp.DropDownItems.Add(MnuTimeZone);
            MnuReg.Visible = !ClsLicense.IsLicensed();
            return MnuHlp;
        }
        public static ToolStripMenuItem InitMenuClose(FrmMain parent)
        {
            var MnuCls = new ToolStripMenuItem("סגור ❌");
            // Closing the parent form ends the menu's life along with it.
            MnuCls.Click += (s, e) => { parent.Close(); };
            return MnuCls;
        }
        /// <summary>
        /// Three theme names go into a right-to-left combo box, with a bold label beside it. Both
        /// sit in a flow panel that is hosted in the menu.
        /// </summary>
        public static ToolStripControlHost ThemesMnu(FrmMain parent)
        {
            var rekimList = new ComboBox
            {
                DropDownStyle = ComboBoxStyle.DropDownList,
                RightToLeft = RightToLeft.Yes
            };
            var rekim = new[] { "רגיל", "נחמד", "משעשע" };
            rekimList.Items.AddRange(rekim);
            ClsGlobals.AutoSizeCmbBx(rekimList);
            // config.Themes must be 0 to 2, or this assignment throws. It is set before the
            // handler is attached, so building the menu does not save or refresh.
            rekimList.SelectedIndex = parent.config.Themes;
            rekimList.SelectedIndexChanged += (s, e) =>
            {
                if (!ClsLicense.LicenseCheck("פג תוקף תקופת הניסיון. יש לרכוש רישיון להפעלת אפשרות זו.", "רישוי")) return;
                SetTheme(parent, rekimList.SelectedIndex);
            };
            var lbl = new Label
            {
                AutoSize = true,
                Text = "ערכת נושא ",
                Font = new Font("David", 11, FontStyle.Bold),
                Margin = new Padding(0, 6, 0, 0)
            };
            var hostPanel = new FlowLayoutPanel
            {
                FlowDirection = FlowDirection.RightToLeft,
                WrapContents = false,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Padding = new Padding(3, 2, 3, 2),
                RightToLeft = RightToLeft.Yes,
                BackColor = Color.Transparent
            };

            // שים קודם את רשימת ה-COMBO
            hostPanel.Controls.Add(rekimList);
            // ואז את התווית — בעברית מתחילת המשפט, לכן כשנוספים ב-RTL מארגנים חכם
            hostPanel.Controls.Add(lbl);

            // גובה/רוחב נאותים
            var host = new ToolStripControlHost(hostPanel)
            {
                Margin = Padding.Empty,
                AutoSize = false,
                Size = hostPanel.PreferredSize
            };
            return host;
        }
        /// <summary>
        /// The sender's Tag picks the action, and MnuEditAra.Tag gives the area. The area Tag is
        /// cast directly, so it must hold an int here. Whatever the action, the config is then
        /// saved, published as DisplayConfigManager.Current, the form is refreshed, and that area's
        /// Scrl control is invalidated so it repaints.
        /// </summary>
        public static void EditAre(FrmMain parent, object sender)
        {
            if (!ClsLicense.LicenseCheck("פג תוקף תקופת הניסיון. יש לרכוש רישיון להפעלת אפשרות זו.", "רישוי")) return;
            int i = (int)((ToolStripItem)sender).Tag;
            int areaIdx = (int)parent.MnuEditAra.Tag;
            Font f;
            switch (i)
            {
                // 0: תמונת רקע
                case 0:
                    SlctImg(parent);
                    break;

                case 1: // כותרת
                    new FrmEditTitl(areaIdx).ShowDialog(parent);
                    break;

                case 2: // תוכן
                    // The area title becomes the caption of the text editor. The "unknown.txt"
                    // value from GetFileNameFromTopic means the area has no file, and in that case
                    // no editor opens.
                    string title = parent.config.Areas[areaIdx].Title;
                    string txtFile = GetFileNameFromTopic(parent, areaIdx);
                    if (txtFile != "unknown.txt")
                        new FrmEditFilTxt(txtFile, title).ShowDialog();
                    break;

                case 3: // צבע רקע:
                    using (var colorDlg = new ColorArgbDialog(parent.GetColArea(areaIdx, "B"), $"צבע רקע - {Defaults.Titles[areaIdx]}"))
                    {
                        if (colorDlg.ShowDialog() == DialogResult.OK)
                        {
                            Color col = colorDlg.ResultColor;
                            // The colour is stored as eight uppercase hex digits in AARRGGBB
                            // order. For example, opaque red becomes "FFFF0000".
                            string hex = $"{col.A:X2}{col.R:X2}{col.G:X2}{col.B:X2}";
                            SetAreaColorNow(parent, areaIdx, "B", hex);
                        }
                    }
                    break;

                case 4: // צבע כותרת
                    using (var colorDlg = new ColorArgbDialog(parent.GetColArea(areaIdx, "T"), $"צבע כותרת - {Defaults.Titles[areaIdx]}"))
                    {
                        if (colorDlg.ShowDialog() == DialogResult.OK)
                        {
                            Color col = colorDlg.ResultColor;
                            string hex = $"{col.A:X2}{col.R:X2}{col.G:X2}{col.B:X2}";
                            SetAreaColorNow(parent, areaIdx, "T", hex);
                        }
                    }
                    break;

                case 5: // צבע תוכן
                    using (var colorDlg = new ColorArgbDialog(parent.GetColArea(areaIdx, "F"), $"צבע תוכן - {Defaults.Titles[areaIdx]}"))
                    {
                        if (colorDlg.ShowDialog() == DialogResult.OK)
                        {
                            Color col = colorDlg.ResultColor;
                            string hex = $"{col.A:X2}{col.R:X2}{col.G:X2}{col.B:X2}";
                            SetAreaColorNow(parent, areaIdx, "F", hex);
                        }
                    }
                    break;

                case 6: // גופן כותרת
                    FD.Font = parent.GetFontArea(areaIdx, "T");
                    FD.ShowDialog();
                    f = FD.Font;
                    // The font is stored as name|size|style. The size uses the invariant culture,
                    // so the decimal separator is always a dot, giving for example
                    // "Arial|12.5|Bold". A combined style prints as "Bold, Italic".
                    SetAreaFontNow(parent, areaIdx, "T", $"{f.Name}|{f.SizeInPoints.ToString(CultureInfo.InvariantCulture)}|{f.Style}");
                    break;

                case 7: // גופן תוכן
                    FD.Font = parent.GetFontArea(areaIdx, "F");
                    FD.ShowDialog();
                    f = FD.Font;
                    SetAreaFontNow(parent, areaIdx, "F", $"{f.Name}|{f.SizeInPoints.ToString(CultureInfo.InvariantCulture)}|{f.Style}");
                    break;

                case 8: // אפס איזור
                    RestAre(parent);
                    break;

            }
            parent.config.Save();
            DisplayConfigManager.Current = parent.config;
            parent.Rfrsh();
            parent.Scrl[areaIdx].Invalidate();
        }
        /// <summary>
        /// Only the current [theme, rotate] slot of each styled value is reset, and the other slots
        /// keep their edits. The title is not indexed by theme or rotation, so it resets for every
        /// look.
        /// </summary>
        static void RestAre(FrmMain parent)
        {
            // When the Tag holds no int, the area under the mouse pointer is used instead. A
            // result outside 0 to AREA_COUNT - 1, including the -1 from a miss, leaves everything
            // unchanged.
            int areaIdx = parent.MnuEditAra.Tag is int t ? t : GetAreaNumXY(parent, parent.PointToClient(Control.MousePosition));
            if (areaIdx < 0 || areaIdx >= ClsGlobals.AREA_COUNT) return;

            int themeIdx = parent.config.Themes;
            int rotateIdx = parent.config.Rotate ? 1 : 0;

            // 1) צבעים
            parent.config.Areas[areaIdx].RekaColorTR[themeIdx, rotateIdx] = Defaults.RekaColorTR[themeIdx, rotateIdx, areaIdx];

            // 2) כותרת
            parent.config.Areas[areaIdx].Title = Defaults.Titles[areaIdx];

            // 3) גופנים ופאדינגים
            parent.config.Areas[areaIdx].TitleFontTR[themeIdx, rotateIdx] = Defaults.TitleFontTR[themeIdx, rotateIdx, areaIdx];
            parent.config.Areas[areaIdx].TitleColorTR[themeIdx, rotateIdx] = Defaults.TitleColorTR[themeIdx, rotateIdx, areaIdx];
            parent.config.Areas[areaIdx].ContentFontTR[themeIdx, rotateIdx] = Defaults.ContentFontTR[themeIdx, rotateIdx, areaIdx];
            parent.config.Areas[areaIdx].ContentColorTR[themeIdx, rotateIdx] = Defaults.ContentColorTR[themeIdx, rotateIdx, areaIdx];
            parent.config.Areas[areaIdx].PAD[themeIdx, rotateIdx] = Defaults.PADS[themeIdx, rotateIdx, areaIdx];

            // 4) קבצי תוכן
            if (parent.AreaFileInfo.TryGetValue(areaIdx, out var info))
            {
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, info.FileName);
                // A null default content is written as an empty file. parent.Redat is then called
                // so the form reloads the rewritten text.
                File.WriteAllText(path, info.DefaultContent ?? string.Empty, Encoding.UTF8);
                parent.Redat(true, -1);
            }

            // 5) תמונת רקע
            var area = parent.config.Areas[areaIdx];
            // The image array is created as RKAIM by 2 if it is missing, so the slot can be
            // cleared. A null slot means the area has no custom image for this look.
            if (area.ImageTR == null)
                area.ImageTR = new string[ClsGlobals.RKAIM, 2];

            // מנקה ID נוכחי
            area.ImageTR[themeIdx, rotateIdx] = null;

            parent.config.Save();
            parent.Rfrsh();
        }
        /// <summary>
        /// The picked image is copied into the Images folder under a name built from area, theme
        /// and rotation. Its relative path is then stored in the current [theme, rotate] slot.
        /// </summary>
        static void SlctImg(FrmMain parent)
        {
            int areaIdx = parent.MnuEditAra.Tag is int t ? t : GetAreaNumXY(parent, parent.PointToClient(Control.MousePosition));
            using (var ofd = new OpenFileDialog
            {
                Title = "בחר תמונה (מומלץ PNG)",
                Filter = "תמונות|*.png;*.jpg;*.jpeg;*.bmp;*.gif|כל הקבצים|*.*",
                Multiselect = false,
                RestoreDirectory = true
            })
            {
                if (ofd.ShowDialog(parent) != DialogResult.OK) return;

                string src = ofd.FileName;
                string baseDir = AppDomain.CurrentDomain.BaseDirectory;
                string imgDir = Path.Combine(baseDir, "Images");
                Directory.CreateDirectory(imgDir);

                int themeIdx = parent.config.Themes;
                // The theme index is clamped: below 0 becomes 0, and RKAIM or above becomes 2.
                if (themeIdx < 0) themeIdx = 0; if (themeIdx >= ClsGlobals.RKAIM) themeIdx = 2;
                int rotateIdx = parent.config.Rotate ? 1 : 0;
                string ext = Path.GetExtension(src);
                if (string.IsNullOrEmpty(ext)) ext = ".png";
                // For example, area 4, theme 1, normal orientation and a .jpg file give
                // "04-T1-R0.jpg". Choosing again for the same slot and extension overwrites the
                // file, while a different extension leaves the old file in place.
                string name = $"{areaIdx:D2}-T{themeIdx}-R{rotateIdx}{ext}";
                string dstPhys = Path.Combine(imgDir, name);
                // העתקה לקובץ ביעד (רק אם שונה מהמקור)
                string srcFull = Path.GetFullPath(src);
                string dstFull = Path.GetFullPath(dstPhys);
                // The copy is skipped when the chosen file already is the destination, compared
                // case-insensitively. This avoids copying a file onto itself.
                if (!string.Equals(srcFull, dstFull, StringComparison.OrdinalIgnoreCase))
                {
                    try
                    {
                        File.Copy(src, dstPhys, true);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("שגיאה בהעתקת התמונה: " + ex.Message, "שגיאה", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                // The path is stored relative to the base directory, so the config does not depend
                // on where the program is installed.
                string savedID = Path.Combine("Images", name);
                // עדכון הקונפיג פר מצב וערכת נושא
                parent.config.Areas[areaIdx].ImageTR[themeIdx, rotateIdx] = savedID;
                // שמירה מיידית
                parent.config.Save();

                parent.Rfrsh();
            }
        }
        /// <summary>
        /// Looks up the file mapped to the area, or returns the sentinel "unknown.txt", which
        /// EditAre tests for.
        /// </summary>
        static string GetFileNameFromTopic(FrmMain parent, int are)
        {
            // חפש את הרשומה באיזור האיזור
            if (parent.AreaFileInfo.TryGetValue(are, out var info))
            {
                return info.FileName; // מחזירים את שם הקובץ המתאים
            }
            return "unknown.txt"; // ברירת מחדל במקרה שהנושא לא נמצא
        }
        /// <summary>
        /// Tests the point against the area rectangles for the current orientation. The first
        /// rectangle that contains it wins, and -1 means the point is in no area.
        /// </summary>
        public static int GetAreaNumXY(FrmMain parent, Point p)
        {
            int rotateIdx = parent.config.Rotate ? 1 : 0;  // 0=רגיל, 1=סובב
            for (int i = 0; i < ClsGlobals.AREA_COUNT; i++)
                if (parent.rcts[rotateIdx, i].Contains(p))
                    return i;
            return -1;
        }
        /// <summary>
        /// סט צבע של ארגומנט כללי והצגה מיידית לאזור
        /// </summary>
        public static void SetAreaColorNow(FrmMain parent, int area, string type, string hex)
        {
            // "T" sets the title colour, "F" the content colour, and any other value the
            // background colour. Only the current slot changes. Nothing is saved or redrawn here,
            // because EditAre does both afterwards.
            int themeIdx = parent.config.Themes; // 0..2
            int rotateIdx = parent.config.Rotate ? 1 : 0; // 0..1 (רגיל/מסובב)

            // הקונפיג מוגדר כ-TR[theme][mode] —
            // ניגשים בדיוק כך:
            var areaConfig = parent.config.Areas[area];
            if (type == "T")
                areaConfig.TitleColorTR[themeIdx, rotateIdx] = hex;
            else if (type == "F")
                areaConfig.ContentColorTR[themeIdx, rotateIdx] = hex;
            else
                areaConfig.RekaColorTR[themeIdx, rotateIdx] = hex;
        }
        /// <summary>
        /// Unlike the colour setter, a type other than "T" or "F" changes nothing. Saving and
        /// redrawing are again left to the caller.
        /// </summary>
        public static void SetAreaFontNow(FrmMain parent, int area, string type, string fontStr)
        {
            int themeIdx = parent.config.Themes; // 0..2
            int rotateIdx = parent.config.Rotate ? 1 : 0; // 0..1 (רגיל/מסובב)

            var areaConfig = parent.config.Areas[area];
            if (type == "T")
                areaConfig.TitleFontTR[themeIdx, rotateIdx] = fontStr;
            if (type == "F")
                areaConfig.ContentFontTR[themeIdx, rotateIdx] = fontStr;
        }
        public static void SetTheme(FrmMain parent, int themeIndex)
        {
            // An out-of-range index is ignored. A valid one is stored, saved, and shown at once
            // through Rfrsh.
            if (themeIndex < 0 || themeIndex >= ClsGlobals.RKAIM) return;
            parent.config.Themes = themeIndex;
            // שומרים קונפיג + רענון
            parent.config.Save();
            parent.Rfrsh();
        }
    }
}
