/*
 * Starts a board through Prog for each test and checks it as a user sees it: tile bounds and texts
 * at start, the date catching up on a new hour, padding handles dragged with the mouse in both
 * layouts, and idle time hiding the cursor and closing the menu.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using LtmVew;
using Xunit;

public class BoardTests
{
    [Fact]
    public void StartShowsTheBoard()
    {
        using var frm = Prog.Start();
        // With the default settings file the board fills the primary screen, and each of the 11
        // tiles sits on its unrotated rectangle, row 0 of rcts.
        Assert.Equal(Screen.PrimaryScreen.Bounds, frm.Bounds);
        Assert.Equal(11, frm.Scrl.Length);
        for (int i = 0; i < 11; i++)
            Assert.Equal(frm.rcts[0, i], frm.Scrl[i].Bounds);
        Assert.Contains(new Dat().DatHeb(), frm.Scrl[2].Text);
        Assert.Matches(new Regex(@"\n\d\d:\d\d:\d\d$"), frm.Scrl[2].Text);
        Assert.Contains("זמני היום", frm.Scrl[6].Text);
        Assert.Contains("הנץ", frm.Scrl[6].Text);
        // Tile 2 overlaps tiles 0 and 8 at its empty edges; they draw over it.
        Assert.True(frm.Controls.IndexOf(frm.Scrl[2]) > Math.Max(frm.Controls.IndexOf(frm.Scrl[0]), frm.Controls.IndexOf(frm.Scrl[8])));
        // Starting the board writes every content file and the settings file into the program
        // folder.
        foreach (var f in new[] { "shab.txt", "neshama.txt", "torah.txt", "shiur.txt", "hol.txt", "mazaltov.txt", "LtmVew.ini" })
            Assert.True(File.Exists(Path.Combine(Prog.Dir, f)), f);
    }

    [Fact]
    public void NewHourBringsTheDateToToday()
    {
        using var frm = Prog.Start();
        frm.MYDAT = new Dat(2020, 1, 1, false);
        // A lastHour of -1 matches no hour, so Redat treats the call as a new hour and the date
        // tile shows today again instead of the old date.
        Prog.Field(frm, "lastHour", -1);
        frm.Redat();
        Assert.Contains(new Dat().DatHeb(), frm.Scrl[2].Text);
    }

    [Fact]
    public void DraggingAPaddingHandleMovesThePadding()
    {
        using var frm = Prog.Start();
        // A double-click on any tile turns padding display on for every tile and saves it at once.
        Prog.Raise(frm.Scrl[0], "OnDoubleClick", EventArgs.Empty);
        Assert.Contains("ShowPad=True", Prog.Ini);
        Assert.All(frm.Scrl, s => Assert.True(s.ShowPad));
        Drag(frm, 0, 4, new Size(-10, -20));                  // ↘ pulled in: right and bottom grow from 16,25,18,8
        // Handle 4 is the bottom-right one: the mouse moved 10 left and 20 up grows right from 18
        // to 28 and bottom from 8 to 28.
        Assert.Equal(new Padding(16, 25, 28, 28), frm.Scrl[0].Padding);
        Assert.Contains("Area0.PAD.T0.R0=16,25,28,28", Prog.Ini);
        Drag(frm, 0, 0, new Size(-100, -100));                // ↖ stops at 0
        Assert.Contains("Area0.PAD.T0.R0=0,0,28,28", Prog.Ini);

        Prog.Item(frm, "מסך 💻", "מסך: רגיל/מסובב").PerformClick();
        Assert.Equal(270, frm.Scrl[0].Rotate);
        Drag(frm, 0, 3, new Size(0, -10));                    // → of the turned tile: 10,14,11,11
        // On the turned tile the mouse moves 10 up, which Drag's mapping makes 10 further right in
        // the tile's own frame, so the right padding falls from 11 to 1.
        Assert.Contains("Area0.PAD.T0.R1=10,14,1,11", Prog.Ini);

        Prog.Item(frm, "מסך 💻", "שוליים: הצג/הסתר").PerformClick();
        Drag(frm, 0, 3, new Size(0, -10));                    // margins hidden: no drag
        Assert.Contains("Area0.PAD.T0.R1=10,14,1,11", Prog.Ini);
    }

    /// <summary>Drags handle h of tile i by the mouse movement d, in the tile's own points.</summary>
    static void Drag(FrmMain frm, int i, int h, Size d)
    {
        var tile = frm.Scrl[i];
        // Painting fills rectPad, so the handle rectangles are current before the press.
        tile.Refresh();
        var r = tile.rectPad[h];
        var c = new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
        // A rotated tile draws its frame point (u, v) at (v, Height - u).
        var p = tile.Rotate == 270 ? new Point(c.Y, tile.Height - c.X) : c;
        Prog.Mouse(tile, "OnMouseDown", p);
        Prog.Mouse(tile, "OnMouseMove", p + d);
        Prog.Mouse(tile, "OnMouseUp", p + d);
    }

    [Fact]
    public void IdleHidesTheCursorAndClosesTheMenu()
    {
        using var frm = Prog.Start();
        frm.ContextMenuStrip.Show(frm, new Point(10, 10));
        Assert.True(frm.ContextMenuStrip.Visible);
        // Backdating the last mouse move by five seconds makes the board idle, and pumping
        // messages for 1300 ms lets the idle handling run.
        Prog.Field(frm, "_lastMouseMoveUtc", DateTime.UtcNow.AddSeconds(-5));
        Prog.Pump(1300);
        Assert.False(frm.ContextMenuStrip.Visible);
        Assert.True((bool)Prog.Field(frm, "_cursorHidden"));
    }
}
