using System;
using System.IO;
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
        Assert.Equal(11, frm.Scrl.Length);
        for (int i = 0; i < 11; i++)
            Assert.Equal(frm.rcts[0, i], frm.Scrl[i].Bounds);
        Assert.Contains(new Dat().DatHeb(), frm.Scrl[2].Text);
        Assert.Matches(new Regex(@"\n\d\d:\d\d:\d\d$"), frm.Scrl[2].Text);
        Assert.Contains("זמני היום", frm.Scrl[6].Text);
        Assert.Contains("הנץ", frm.Scrl[6].Text);
        foreach (var f in new[] { "shab.txt", "neshama.txt", "torah.txt", "shiur.txt", "hol.txt", "mazaltov.txt", "LtmVew.ini" })
            Assert.True(File.Exists(Path.Combine(Application.StartupPath, f)), f);
    }
}
