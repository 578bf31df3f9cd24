/*
 * Works each job of the board end to end as a user would, through the context menu and the dialogs
 * it opens, then checks the settings file, the content files and the tiles. Prog.Answer queues
 * replies to the modal forms a click will open, in the order they open, before the click itself.
 * Edit and CodeBox wrap two common paths, and StaysUp checks that a separate copy of the program
 * keeps running.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using IWshRuntimeLibrary;
using LtmVew;
using LtmVew.Properties;
using Xunit;
using File = System.IO.File;

/// <summary>One test a job of shared/JOBS.md, each through the menu and dialogs as a user works them.</summary>
public class JobTests
{
    /// <summary>
    /// Captions of the top-level menu items for screen, tile editing, reset and restore, and about
    /// and registration; Prog.Item matches the exact text, emoji included.
    /// </summary>
    const string Scr = "מסך 💻", EditAra = "עריכת אזור ✏️📐", Rest = "איפוס/שחזור 🔄", Hlp = "אודות/רישום... ℹ️📝";
    static string InDir(string name) => Path.Combine(Prog.Dir, name);

    [Fact]
    public void FirstStartInstallsAndRestoresContent()
    {
        string installDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "LtmVew");
        string[] links =
        {
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "LtmVew.lnk"),
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu), "Programs", "LtmVew", "LtmVew.lnk")
        };
        // Before the form is built, the install folder and both shortcuts are removed and shab.txt
        // is emptied, so this start has to install afresh and restore the empty content file.
        using var frm = Prog.Start(() =>
        {
            if (Directory.Exists(installDir)) Directory.Delete(installDir, true);
            foreach (var l in links) File.Delete(l);
            File.WriteAllText(InDir("shab.txt"), "");
        });
        string exe = Path.Combine(installDir, "LtmVew.exe");
        Assert.True(File.Exists(exe));
        foreach (var l in links)
            Assert.Equal(exe, ((IWshShortcut)new WshShell().CreateShortcut(l)).TargetPath);
        Assert.Equal(Resources.shab, File.ReadAllText(InDir("shab.txt")));
        Assert.True(File.Exists(InDir("install.dat")));

        // The installed copy starts alone from its folder, as its shortcuts start it.
        StaysUp(exe);
    }

    /// <summary>Starts this copy of the program in its own folder and finds it still running after 5 s.</summary>
    static void StaysUp(string exe)
    {
        // Runs this test process's own executable with the program path as its argument, from the
        // program's folder; a process still running after 5000 ms counts as up, and the finally
        // kills it so no copy outlives the test.
        var run = Process.Start(new ProcessStartInfo(Process.GetCurrentProcess().MainModule.FileName, $"\"{exe}\"") { WorkingDirectory = Path.GetDirectoryName(exe), UseShellExecute = false });
        try { Assert.False(run.WaitForExit(5000)); }
        finally { if (!run.HasExited) run.Kill(); }
    }

    [Fact]
    public void SettingsAreReadBackAndABrokenFileIsReplaced()
    {
        Prog.Start().Dispose();
        var c = new DisplayConfig();
        c.Load();
        c.Areas[3].Title = "קהילת הדוגמה";
        c.Themes = 2;
        c.Save();
        // Values saved by one DisplayConfig must come back in a second one that loads the same
        // file.
        var d = new DisplayConfig();
        d.Load();
        Assert.Equal("קהילת הדוגמה", d.Areas[3].Title);
        Assert.Equal(2, d.Themes);

        // A flag in lower case, which the validator takes, reads as written.
        File.WriteAllText(InDir("LtmVew.ini"), Prog.Ini.Replace("FulScr=True", "FulScr=false"));
        d.Load();
        Assert.False(d.FulScr);

        // A broken file, a theme past the three among them, is kept as a backup and replaced.
        string good = Prog.Ini;
        // Three breaks: a colour written with a leading # where the file stores bare hex digits, a
        // Themes value of 3, and an extra padding line for theme T3.
        var bad = new[] { good.Replace("Area3.TitleColor.T0.R0=FFA52A2A", "Area3.TitleColor.T0.R0=#A52A2A"), good.Replace("Themes=2", "Themes=3"), good + "Area0.PAD.T3.R0=1,1,1,1\n" };
        foreach (var broken in bad)
        {
            // Old backups are cleared each round, so Single finds just the one this load writes.
            foreach (var b in Directory.GetFiles(Prog.Dir, "*.bak.ini")) File.Delete(b);
            File.WriteAllText(InDir("LtmVew.ini"), broken);
            var e = new DisplayConfig();
            e.Load();
            // The broken file is kept unchanged as the only *.invalid.bak.ini backup, and a
            // default file takes its place, with the default title, theme 0 and the colour as bare
            // hex.
            Assert.Equal(Defaults.Titles[3], e.Areas[3].Title);
            Assert.Equal(0, e.Themes);
            Assert.Contains("Area3.TitleColor.T0.R0=FFA52A2A", Prog.Ini);
            Assert.Equal(broken, File.ReadAllText(Directory.GetFiles(Prog.Dir, "*.invalid.bak.ini").Single()));
        }

        // The program started on a broken file stays up and keeps that file as its backup.
        string dir = Path.Combine(Path.GetTempPath(), "LtmVewBroken");
        if (Directory.Exists(dir)) Directory.Delete(dir, true);
        Directory.CreateDirectory(dir);
        // A copy of the executable in a fresh temp folder, next to the first broken file, is
        // started as a separate process.
        File.Copy(InDir("LtmVew.exe"), Path.Combine(dir, "LtmVew.exe"));
        File.WriteAllText(Path.Combine(dir, "LtmVew.ini"), bad[0]);
        StaysUp(Path.Combine(dir, "LtmVew.exe"));
        Assert.Contains(bad[0], Directory.GetFiles(dir, "*.invalid.bak.ini").Select(File.ReadAllText));
    }

    [Fact]
    public void ScreenMenuSavesAndRedraws()
    {
        using var frm = Prog.Start();
        // The screen menu's hosted control holds a single combo box; index 1 picks the second
        // theme, which saves Themes=1 and recolours tile 0 at once.
        Prog.All(Prog.Item(frm, Scr).DropDownItems.OfType<ToolStripControlHost>().Single().Control).OfType<ComboBox>().Single().SelectedIndex = 1;
        Assert.Contains("Themes=1", Prog.Ini);
        Assert.Equal(Color.FromArgb(unchecked((int)0xFF4D97E2)), frm.GetColArea(0, "B"));
        Assert.Equal(Color.FromArgb(unchecked((int)0xFF80FF00)), frm.Scrl[0].ForeColor);

        Prog.Item(frm, Scr, "מסך: רגיל/מסובב").PerformClick();
        Assert.Contains("Rotate=True", Prog.Ini);
        for (int i = 0; i < 11; i++)
        {
            Assert.Equal(frm.rcts[1, i], frm.Scrl[i].Bounds);
            Assert.Equal(270, frm.Scrl[i].Rotate);
        }

        Prog.Item(frm, Scr, "מסך: מלא/חלקי").PerformClick();
        Assert.Contains("FulScr=False", Prog.Ini);
        // Partial screen makes the window 0.8 of the primary screen's width, truncated to int: a
        // 1920-pixel screen gives 1536.
        Assert.Equal((int)(Screen.PrimaryScreen.Bounds.Width * 0.8), frm.Width);

        Prog.Item(frm, Scr, "שוליים: הצג/הסתר").PerformClick();
        Assert.Contains("ShowPad=True", Prog.Ini);
        Assert.True(frm.Scrl[5].ShowPad);
    }

    /// <summary>Right-clicks tile i, then clicks the edit menu's item.</summary>
    static void Edit(FrmMain frm, int i, string item)
    {
        // A right-click at 5,5 inside the tile makes it the tile that the edit menu acts on.
        Prog.Raise(frm.Scrl[i], "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
        Prog.Item(frm, EditAra, item).PerformClick();
    }

    [Fact]
    public void EditingATileReachesTheIniAndTheTile()
    {
        using var frm = Prog.Start();
        // With no tile chosen, the edit menu offers no item, as each needs a tile.
        var edit = Prog.Item(frm, EditAra);
        frm.ContextMenuStrip.Show(frm, Point.Empty);
        edit.ShowDropDown();
        Assert.DoesNotContain(edit.DropDownItems.OfType<ToolStripMenuItem>(), x => x.Available);
        frm.ContextMenuStrip.Close();

        // The title dialog is answered by typing into its only text box and pressing Enter with no
        // button, and Enter alone must save, as the ini and tile 0's first line show.
        Prog.Answer(f =>
        {
            var box = Prog.All(f).OfType<TextBox>().Single();
            box.Text = "זמני השבת";
            Prog.Raise(box, "OnKeyDown", new KeyEventArgs(Keys.Return));
            f.Close();
        });
        Edit(frm, 0, "כותרת");
        Assert.Contains("Area0=זמני השבת", Prog.Ini);
        Assert.StartsWith("זמני השבת", frm.Scrl[0].Text);

        // Tile 7's content is shiur.txt; the editor's save button writes it and the tile shows the
        // new time.
        Prog.Answer(f => { Prog.All(f).OfType<TextBox>().Single().Text = "שיעור חדש 21:15"; Prog.Click(f, "שמור וסגור"); });
        Edit(frm, 7, "תוכן");
        Assert.Equal("שיעור חדש 21:15", File.ReadAllText(InDir("shiur.txt")));
        Assert.Contains("21:15", frm.Scrl[7].Text);

        // A file the editor could not read, though free again by the time of saving, keeps its text.
        // The board's clock, which reads the files too, waits meanwhile.
        var clock = (Timer)Prog.Field(frm, "timer");
        clock.Stop();
        // An exclusive handle makes the editor's read fail; the first answer dismisses the
        // resulting message, the second releases the file and saves, and the file must still hold
        // its earlier text.
        var hold = File.Open(InDir("shiur.txt"), FileMode.Open, FileAccess.Read, FileShare.None);
        Prog.Answer(f => Prog.Press(f, DialogResult.OK), f => { hold.Dispose(); Prog.Click(f, "שמור וסגור"); f.Close(); });
        Edit(frm, 7, "תוכן");
        clock.Start();
        Assert.Equal("שיעור חדש 21:15", File.ReadAllText(InDir("shiur.txt")));

        // The hex box takes #AARRGGBB; the ini stores the eight digits without # under RekaColor
        // for theme 0, rotation 0, and the tile paints with alpha 0x80.
        Prog.Answer(f => { Prog.All(f).OfType<TextBox>().First(t => t.Text.StartsWith("#")).Text = "#80102030"; Prog.Press(f, DialogResult.OK); });
        Edit(frm, 1, "צבע רקע");
        Assert.Contains("Area1.RekaColor.T0.R0=80102030", Prog.Ini);
        Assert.Equal(Color.FromArgb(0x80, 0x10, 0x20, 0x30), frm.GetColArea(1, "B"));

        // Picking 20 in the size list stores the font as name|20|Bold; the pattern leaves the name
        // open.
        Prog.Answer(f => { Prog.All(f).OfType<ListBox>().First().SelectedItem = "20"; Prog.Click(f, "OK"); });
        Edit(frm, 1, "גופן כותרת");
        Assert.Matches(@"Area1\.TitleFont\.T0\.R0=[^|\n]+\|20\|Bold", Prog.Ini);
        Assert.Equal(20, frm.GetFontArea(1, "T").SizeInPoints);

        string src = Path.Combine(Path.GetTempPath(), "tile.png");
        using (var bmp = new Bitmap(4, 3)) bmp.Save(src, ImageFormat.Png);
        Prog.Answer(f =>
        {
            // A 4 by 3 PNG in the temp folder is picked by typing its path into the file dialog's
            // editable name box.
            Prog.All(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = src;
            Prog.Click(f, "Open");
        });
        Edit(frm, 1, "תמונת רקע");
        // The image is copied into Images under a name built from the tile number in two digits,
        // the theme and the rotation, and the loaded image keeps its 4 by 3 size.
        Assert.True(File.Exists(InDir("Images/01-T0-R0.png")));
        Assert.Contains("Area1.Image.T0.R0=Images/01-T0-R0.png", Prog.Ini);
        var images = (Image[])typeof(FrmMain).GetField("images", BindingFlags.NonPublic | BindingFlags.Static)!.GetValue(null);
        Assert.Equal(new Size(4, 3), images[1].Size);

        // Theme 2's background is changed in memory only, so the check below shows that resetting
        // the tile leaves other themes alone.
        frm.config.Areas[1].RekaColorTR[2, 0] = "FF000000";
        Edit(frm, 1, "אפס איזור");
        var area = DisplayConfigManager.Current.Areas[1];
        // Defaults arrays are indexed by theme, rotation and tile; the theme 0 values return and
        // the image slot is emptied.
        Assert.Equal(Defaults.RekaColorTR[0, 0, 1], area.RekaColorTR[0, 0]);
        Assert.Equal(Defaults.TitleFontTR[0, 0, 1], area.TitleFontTR[0, 0]);
        Assert.Null(area.ImageTR[0, 0]);
        Assert.Equal("FF000000", area.RekaColorTR[2, 0]);
        Assert.Contains("Area1.RekaColor.T0.R0=" + Defaults.RekaColorTR[0, 0, 1], Prog.Ini);
    }

    /// <summary>
    /// Each HH:MM in the text as minutes from midnight: 06:45 gives 6*60+45 = 405.
    /// </summary>
    static int[] Minutes(string text) =>
        Regex.Matches(text, @"(\d\d):(\d\d)").Cast<Match>().Select(m => int.Parse(m.Groups[1].Value) * 60 + int.Parse(m.Groups[2].Value)).ToArray();

    [Fact]
    public void HalachicTimesFollowThePlaceAndTheSummerOffset()
    {
        using var frm = Prog.Start();
        // Combo(k) is the k-th hosted combo box of the halachic times menu: 0 chooses the place
        // and 1 the offset.
        ComboBox Combo(int k) => (ComboBox)Prog.Item(frm, "זמני הלכה 🕒").DropDownItems.OfType<ToolStripControlHost>().ElementAt(k).Control;
        var before = Minutes(frm.Scrl[6].Text);
        Combo(0).SelectedIndex = 5;
        Assert.Contains("PlaceTim=5", Prog.Ini);
        var place = Minutes(frm.Scrl[6].Text);
        Assert.NotEqual(before, place);
        // A choice from a list closes the menu it was made in.
        var menu = frm.ContextMenuStrip;
        menu.Show(frm, new Point(10, 10));
        Combo(1).SelectedIndex = 1;
        Assert.False(menu.Visible);
        Assert.Contains("DifTim=1", Prog.Ini);
        var summer = Minutes(frm.Scrl[6].Text);
        // Row 10 is the seasonal hour, a length that the offset leaves alone.
        Assert.Equal(place.Select((m, k) => k == 10 ? m : m + 60), summer);
    }

    [Fact]
    public void ResetAndRestore()
    {
        using var frm = Prog.Start();
        // Content resets back up into BK/backup_* folders; the reset is confirmed with Yes and its
        // notice closed with OK.
        File.WriteAllText(InDir("shab.txt"), "הדלקת נרות 16:20");
        Prog.Answer(f => Prog.Press(f, DialogResult.Yes), f => Prog.Press(f, DialogResult.OK));
        Prog.Item(frm, Rest, "איפוס קבצי תוכן").PerformClick();
        string backup = Directory.GetDirectories(InDir("BK"), "backup_*").Single();
        Assert.Equal("הדלקת נרות 16:20", File.ReadAllText(Path.Combine(backup, "shab.txt")));
        Assert.Equal(Resources.shab, File.ReadAllText(InDir("shab.txt")));

        void Restore(string answer)
        {
            // Restore asks for a number in a text box, confirmed with its button, then shows a
            // notice closed with OK.
            Prog.Answer(f => { Prog.All(f).OfType<TextBox>().Single().Text = answer; Prog.Click(f, "אישור"); }, f => Prog.Press(f, DialogResult.OK));
            Prog.Item(frm, Rest, "שחזור מגיבוי קודם").PerformClick();
        }
        // Answer 2 leaves shab.txt at the resource text, while 1 brings back the text written
        // before the reset, and tile 0 shows it.
        Restore("2");
        Assert.Equal(Resources.shab, File.ReadAllText(InDir("shab.txt")));
        Restore("1");
        Assert.Equal("הדלקת נרות 16:20", File.ReadAllText(InDir("shab.txt")));
        Assert.Contains("16:20", frm.Scrl[0].Text);

        // The changed title is saved first, so the design reset has it to back up into
        // *.reset.bak.ini.
        frm.config.Areas[0].Title = "שבת שלום";
        frm.config.Save();
        Prog.Item(frm, Rest, "איפוס העיצוב").PerformClick();
        Assert.Contains("Area0=שבת שלום", File.ReadAllText(Directory.GetFiles(Prog.Dir, "*.reset.bak.ini").Single()));
        Assert.Contains("Area0=" + Defaults.Titles[0], Prog.Ini);
        Assert.StartsWith(Defaults.Titles[0], frm.Scrl[0].Text);
    }

    [Fact]
    public void AboutRegistrationAndTimeZone()
    {
        using var frm = Prog.Start();
        string status = "";
        Prog.Answer(f => { status = string.Join("|", Prog.All(f).Select(c => c.Text)); f.Close(); });
        Prog.Item(frm, Hlp, "אודות").PerformClick();
        Assert.Contains("❌ לא רשום", status);

        var refused = new System.Collections.Generic.List<string>();
        Prog.Answer(f =>
        {
            // The code box is the first editable text box; a sixteen-letter code and then an empty
            // one each bring an error message box, whose titles the two later answers record.
            var code = Prog.All(f).OfType<TextBox>().First(t => !t.ReadOnly);
            code.Text = "ABCDEFGHIJKLMNOP";
            Prog.Click(f, "אשר רישום");
            code.Text = "";
            Prog.Click(f, "אשר רישום");
            f.Close();
        }, f => { refused.Add(f.Text); Prog.Press(f, DialogResult.OK); }, f => { refused.Add(f.Text); Prog.Press(f, DialogResult.OK); });
        Prog.Item(frm, Hlp, "רישום").PerformClick();
        Assert.Equal(new[] { "שגיאה", "שגיאה" }, refused);
        Assert.False(ClsLicense.IsLicensed());

        string zone = "";
        Prog.Answer(f => { zone = string.Join("|", Prog.All(f).Select(c => c.Text)); f.Close(); });
        Prog.Item(frm, Hlp, "אזור זמן").PerformClick();
        Assert.Contains(TimeZoneInfo.Local.DisplayName, zone);
    }

    /// <summary>Opens the code box as the logo's Shift+Alt+right-click does, and enters a code.</summary>
    static string CodeBox(FrmMain frm, string code, params Action<Form>[] more)
    {
        string said = "";
        // The about form opens the code box by the same call the logo uses and closes, the code is
        // entered and confirmed, and the resulting message's title is kept; more answers any forms
        // that follow.
        Prog.Answer(new Action<Form>[]
        {
            f => { ClsGlobals.ShowSecretMenu(f); f.Close(); },
            f => { Prog.All(f).OfType<TextBox>().Single().Text = code; Prog.Click(f, "אישור"); },
            f => { said = f.Text; Prog.Press(f, DialogResult.OK); }
        }.Concat(more).ToArray());
        Prog.Item(frm, Hlp, "אודות").PerformClick();
        return said;
    }

    [Fact]
    public void CodeBoxExportsTheDefaultsAndRefusesAWrongCode()
    {
        using var frm = Prog.Start();
        // SavIni# exports the default tables as C# source text, and each of the seven arrays must
        // be declared string[,,].
        Assert.Equal("Export", CodeBox(frm, "SavIni#"));
        string code = File.ReadAllText(InDir("Defaults.TR.generated.cs.txt"));
        foreach (var name in new[] { "PADS", "TitleColorTR", "ContentColorTR", "RekaColorTR", "TitleFontTR", "ContentFontTR", "ImagesTR" })
            Assert.Contains("public static readonly string[,,] " + name + " =", code);

        // A wrong code is refused, and one more form opens after the refusal, closed by the extra
        // answer.
        Assert.Equal("גישה נדחתה", CodeBox(frm, "123#", f => f.Close()));
        Assert.False(ClsLicense.IsLicensed());
    }

    [Fact]
    public void WindowDragsInPartialScreenAndCloses()
    {
        // Not in a using, since the test checks that Escape and the close item dispose the form
        // themselves.
        var frm = Prog.Start();
        Prog.Item(frm, Scr, "מסך: מלא/חלקי").PerformClick();
        Assert.True(frm.ContainsFocus);
        var at = frm.Location;
        Prog.Mouse(frm.Scrl[4], "OnMouseDown", new Point(5, 5));
        // The cursor itself is moved 30 by 20 along with the raised move, and the window must end
        // offset by exactly that amount.
        Cursor.Position += new Size(30, 20);
        Prog.Mouse(frm.Scrl[4], "OnMouseMove", new Point(35, 25));
        Prog.Mouse(frm.Scrl[4], "OnMouseUp", new Point(35, 25));
        Assert.Equal(at + new Size(30, 20), frm.Location);

        Prog.Raise(frm, "OnKeyDown", new KeyEventArgs(Keys.Escape));
        Assert.True(frm.IsDisposed);
        frm = Prog.Start();
        Prog.Item(frm, "סגור ❌").PerformClick();
        Assert.True(frm.IsDisposed);
    }
}
