/*
 * Checks licensing at start: a licence file from elsewhere is left untouched while the copy stays
 * unregistered, and an expired trial refuses a gated menu action.
 */
using System.IO;
using System.Windows.Forms;
using LtmVew;
using Xunit;

public class LicenseTests
{
    static readonly string Lic = Path.Combine(Prog.Dir, "license.dat");

    [Fact]
    public void AForeignLicenceFileSurvivesAStartUnregistered()
    {
        using var frm = Prog.Start(() => File.WriteAllText(Lic, "NOT-THIS-MACHINE"));
        Assert.Equal("NOT-THIS-MACHINE", File.ReadAllText(Lic));
        Assert.False(ClsLicense.IsLicensed());
    }

    [Fact]
    public void AnExpiredTrialRefusesAGatedAction()
    {
        // The install record is written before the form is built; the refused design reset must
        // leave the ini unchanged and write no backup.
        using var frm = Prog.Start(() => File.WriteAllText(Path.Combine(Prog.Dir, "install.dat"), "2020-01-01|30"));
        string ini = Prog.Ini;
        string? refused = null;
        Prog.Answer(f => { refused = f.Text; Prog.Press(f, DialogResult.OK); });
        Prog.Item(frm, "איפוס/שחזור 🔄", "איפוס העיצוב").PerformClick();
        Assert.Equal("רישוי", refused);
        Assert.Equal(ini, Prog.Ini);
        Assert.Empty(Directory.GetFiles(Prog.Dir, "*.bak.ini"));
        ClsLicense.Reset();
    }
}
