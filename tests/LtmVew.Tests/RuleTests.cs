/*
 * Tests the rules under the jobs directly, mostly without the menu: Hebrew calendar conversion,
 * numerals, holidays and the omer count, halachic times, ini validation, colour parsing, the
 * colour dialog, the scrolling tile and trial codes. Only the colour dialog and tile tests show
 * forms.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LtmVew;
using Xunit;

/// <summary>The rules the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void DatConvertsKnownDaysBothWays()
    {
        // Each tuple pairs a civil date with its Hebrew year, month and day, months counted from
        // the month of Yom Kippur, and both directions must agree.
        foreach (var (y, m, d, shna, hodsh, yom) in new[] { (2026L, 9, 12, 5787L, 1, 1), (2026L, 4, 2, 5786L, 7, 15), (2026L, 12, 5, 5787L, 3, 25) })
        {
            // The last argument says whether the three numbers are Hebrew (true) or civil (false).
            var g = new Dat(y, m, d, false);
            Assert.Equal((shna, hodsh, yom), (g.Shna, g.Hodsh, g.Yom));
            var h = new Dat(shna, hodsh, yom, true);
            Assert.Equal((y, m, d), (h.Yer, h.Mon, h.Dey));
        }
        // A Saturday gives a WYom of 7.
        Assert.Equal(7, new Dat(2026, 9, 12, false).WYom);
        Assert.Equal("יום שבת - כה - כסלו - ה'תשפז", new Dat(2026, 12, 5, false).DatHeb());
    }

    [Fact]
    public void GematriaWritesFifteenAndSixteenApart()
    {
        // 15 and 16 are written 9+6 and 9+7, not 10+5 and 10+6, also inside larger numbers such as
        // 116; a year writes its thousands as a letter and an apostrophe.
        Assert.Equal("טו", Dat.GetTrgom(15));
        Assert.Equal("טז", Dat.GetTrgom(16));
        Assert.Equal("קטז", Dat.GetTrgom(116));
        Assert.Equal("כא", Dat.GetTrgom(21));
        Assert.Equal("ה'תשפז", Dat.GetTrgom(5787));
    }

    [Fact]
    public void DayEventsParashaAndOmer()
    {
        Assert.Contains("א' דחנוכה", new Dat(5787, 3, 25, true).GetEvnts());
        Assert.Contains("יום הכיפורים", new Dat(5787, 1, 10, true).GetEvnts());
        // Rosh Hashana 5785 fell on a Thursday, so the fast of Gedalia moved from Shabbat to Sunday.
        Assert.DoesNotContain(new Dat(5785, 1, 3, true).GetEvnts(), e => e.StartsWith("צום גדליה"));
        Assert.Contains("צום גדליה (נדחה)", new Dat(5785, 1, 4, true).GetEvnts());
        Assert.Contains("פרשת השבוע:  וישב", new Dat(2026, 12, 5, false).GetEvnts());
        var dat = new Dat();
        // The count starts on day 16 of month 7, so day 15 gives an empty string; month 7 has 30
        // days, so day 18 of month 8 is 15 + 18 = day 33.
        Assert.Equal("א יום לעומר", dat.Omer(5786, 7, 16));
        Assert.Equal("לג יום לעומר", dat.Omer(5786, 8, 18));
        Assert.Equal("", dat.Omer(5786, 7, 15));
    }

    [Fact]
    public void HalachicTimesComeInOrderAsHoursAndMinutes()
    {
        var dat = new Dat(2026, 6, 21, false);
        dat.GetAryTim();
        // Row 1 of TimDey holds twelve times as HH:mm, and row 0 holds their names.
        var times = Enumerable.Range(0, 12).Select(k => dat.TimDey[1, k]).ToArray();
        Assert.All(times, t => Assert.Matches(@"^\d\d:\d\d$", t));
        var ordered = times.Take(10).Append(times[11]).ToArray();   // row 10 is the seasonal hour
        // Zero-padded HH:mm sorts by ordinal comparison in time order, so the eleven times must
        // already be sorted.
        Assert.Equal(ordered.OrderBy(t => t, StringComparer.Ordinal), ordered);
        Assert.Equal("טלית ותפילין", dat.TimDey[0, 1]);
    }

    [Fact]
    public void IniValidationRefusesWhatLoadCannotTrust()
    {
        var cfg = new DisplayConfig();
        // Saved defaults read back as lines must pass validation; each variant below adds, changes
        // or drops one line and must fail.
        cfg.SetDefaults();
        cfg.Save();
        var saved = File.ReadAllLines(Path.Combine(Prog.Dir, "LtmVew.ini"));
        Assert.True(DisplayConfig.ValidateLtmVewIni(saved, 11));
        string[] With(string line) => saved.Append(line).ToArray();
        string[] Without(string start) => saved.Where(l => !l.StartsWith(start)).ToArray();
        Assert.False(DisplayConfig.ValidateLtmVewIni(With("PlaceTim=3"), 11));
        // An Image key with an empty value is refused, as are a padding list with a space and a
        // font with only two of its three parts.
        Assert.False(DisplayConfig.ValidateLtmVewIni(With("Area1.Image.T0.R0="), 11));
        Assert.False(DisplayConfig.ValidateLtmVewIni(Without("Area0.PAD.T0.R0=").Append("Area0.PAD.T0.R0=16, 25,18,8").ToArray(), 11));
        Assert.False(DisplayConfig.ValidateLtmVewIni(Without("Area0.TitleFont.T0.R0=").Append("Area0.TitleFont.T0.R0=David|36").ToArray(), 11));
        Assert.False(DisplayConfig.ValidateLtmVewIni(Without("PlaceTim="), 11));
        Assert.False(DisplayConfig.ValidateLtmVewIni(Without("Area4="), 11));
    }

    [Fact]
    public void ColoursAndTimeLines()
    {
        // Six hex digits with # read as opaque, eight put alpha first, and five fall back to
        // black.
        Assert.Equal(Color.FromArgb(255, 0xA5, 0x2A, 0x2A), ClsGlobals.GetColorStr("#A52A2A"));
        Assert.Equal(Color.FromArgb(0x80, 0xA5, 0x2A, 0x2A), ClsGlobals.GetColorStr("80A52A2A"));
        Assert.Equal(Color.Black, ClsGlobals.GetColorStr("A52A2"));
        // The marker goes before the first time on a line and CRLF becomes LF; a line with no time
        // stays as it is.
        Assert.Equal("שחרית \\><06:45 או 07:30\nמנחה", ClsGlobals.FormatLinesWithTime("שחרית 06:45 או 07:30\r\nמנחה", "\\><"));
    }

    static Color Pick(Action<Form> act)
    {
        // Opens the dialog at red, lets act change it, then presses OK and returns the result.
        using var dlg = new ColorArgbDialog(Color.Red);
        Prog.Answer(f => { act(f); Prog.Press(f, DialogResult.OK); });
        dlg.ShowDialog();
        return dlg.ResultColor;
    }

    static TextBox Hex(Form f) => Prog.All(f).OfType<TextBox>().First(t => t.Text.StartsWith("#"));

    [Fact]
    public void ColorDialogTakesHexAndItsAlphaOption()
    {
        Assert.Equal(Color.FromArgb(0x80, 0x10, 0x20, 0x30), Pick(f => Hex(f).Text = "#80102030"));
        Assert.Equal(Color.FromArgb(255, 0x10, 0x20, 0x30), Pick(f =>
        {
            Hex(f).Text = "#102030";
            Prog.Raise(Hex(f), "OnKeyDown", new KeyEventArgs(Keys.Return));
        }));
        Assert.Equal(Color.FromArgb(255, 255, 0, 0), Pick(f =>
        {
            // An invalid hex entry leaves the starting red.
            Hex(f).Text = "#GG2030";
            Prog.Raise(Hex(f), "OnKeyDown", new KeyEventArgs(Keys.Return));
        }));
        Assert.Equal(Color.FromArgb(255, 0x10, 0x20, 0x30), Pick(f =>
        {
            Hex(f).Text = "#80102030";
            // Clearing the alpha check box turns the entered 0x80 alpha into an opaque colour.
            Prog.All(f).OfType<CheckBox>().Single().Checked = false;
        }));

        // A pick on the hue strip shows in the hex box, and a drag to the black row and back keeps
        // the hue.
        string hex = "";
        var cyan = Pick(f =>
        {
            var hue = (Control)Prog.Field(f, "panelHue");
            var sv = (Control)Prog.Field(f, "panelSV");
            // Halfway down the hue strip gives a colour with no red, which the hex box shows as
            // #AARRGGBB; dragging to the square's bottom-right corner and back to its top-right
            // must not lose the hue.
            Prog.Mouse(hue, "OnMouseDown", new Point(5, hue.Height / 2));
            hex = Hex(f).Text;
            Prog.Mouse(sv, "OnMouseDown", new Point(sv.Width - 1, sv.Height - 1));
            Prog.Mouse(sv, "OnMouseDown", new Point(sv.Width - 1, 0));
        });
        Assert.Equal(0, cyan.R);
        Assert.Equal($"#{cyan.A:X2}{cyan.R:X2}{cyan.G:X2}{cyan.B:X2}", hex);
    }

    [Fact]
    public void AreaWrapsLongLinesAndScrollsOnlyWhenFull()
    {
        using var host = new Form { ClientSize = new Size(400, 300) };
        var area = new ClsAreaControl { Bounds = new Rectangle(0, 0, 200, 120), ScrollSpeed = 1, Font = new Font(FontFamily.GenericSansSerif, 12) };
        host.Controls.Add(area);
        host.Show();
        // scrollTimer runs only while the wrapped text overflows the tile.
        var timer = (Timer)Prog.Field(area, "scrollTimer");

        area.Text = "כותרת\nשורה אחת\nשורה שתיים";
        area.Refresh();
        Assert.False(timer.Enabled);

        string text = "כותרת\n" + string.Join(" ", Enumerable.Repeat("מילה", 30));
        area.Text = text;
        area.Refresh();
        var lines = (List<string>)Prog.Field(area, "contentLines");
        int narrow = lines.Count;
        Assert.True(narrow > 2);
        // Each wrapped line must measure no wider than the 200-pixel tile.
        using (var g = area.CreateGraphics())
            Assert.All(lines, l => Assert.True(g.MeasureString(l, area.Font).Width <= 200, l));
        Assert.True(timer.Enabled);

        // The text keeps no breaks of the wrap, so a wider area wraps it afresh into fewer lines.
        Assert.Equal(text, area.Text);
        area.Width = 400;
        area.Refresh();
        Assert.True(lines.Count < narrow);
    }

    [Fact]
    public void TrialCodesThatDoNotAddUpAreRefused()
    {
        // Each code, the empty one included, must decode to -1.
        foreach (var code in new[] { "", "UPTO60FZ", "UPTO6#0FZ", "UPTOXX#ZZ", "UPTO60#AA", "XPTO60#AA" })
            Assert.Equal(-1, ClsLicense.DecodeTrialCode(code));
    }
}
