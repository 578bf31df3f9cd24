using System.IO;
using System.Windows.Forms;
using LtmVew;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the program as Program.Main does, from a clean program folder and a fresh trial.</summary>
static class Prog
{
    public static FrmMain Start()
    {
        string dir = Application.StartupPath;
        foreach (var f in Directory.GetFiles(dir, "*.txt")) File.Delete(f);
        foreach (var f in Directory.GetFiles(dir, "*.ini")) File.Delete(f);
        foreach (var d in new[] { "BK", "Images" })
            if (Directory.Exists(Path.Combine(dir, d))) Directory.Delete(Path.Combine(dir, d), true);
        ClsLicense.Reset();
        DisplayConfigManager.Current = DisplayConfigManager.Load();
        var frm = new FrmMain();
        frm.Show();
        Application.DoEvents();
        return frm;
    }
}
