using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LtmVew;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the program as Program.Main does, and works it as a user would.</summary>
static class Prog
{
    public static string Dir => Application.StartupPath;

    /// <summary>
    /// A clean program folder and a fresh trial; <paramref name="before"/> runs just before the
    /// form is built.
    /// </summary>
    public static FrmMain Start(Action? before = null)
    {
        foreach (var f in Directory.GetFiles(Dir, "*.txt").Concat(Directory.GetFiles(Dir, "*.ini"))) File.Delete(f);
        foreach (var d in new[] { "BK", "Images" })
            if (Directory.Exists(Path.Combine(Dir, d))) Directory.Delete(Path.Combine(Dir, d), true);
        ClsLicense.Reset();
        DisplayConfigManager.Current = DisplayConfigManager.Load();
        Environment.CurrentDirectory = Dir;
        before?.Invoke();
        var frm = new FrmMain();
        // The board's clock outlives the board, which the program never needs to stop.
        frm.Disposed += (s, e) => ((Timer)Field(frm, "timer")).Stop();
        frm.Show();
        Pump(100);
        return frm;
    }

    public static void Pump(int ms)
    {
        var end = DateTime.Now.AddMilliseconds(ms);
        while (DateTime.Now < end) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
    }

    public static string Ini => File.ReadAllText(Path.Combine(Dir, "LtmVew.ini"));

    /// <summary>The context menu's item at this path of texts.</summary>
    public static ToolStripMenuItem Item(FrmMain frm, params string[] path)
    {
        ToolStripMenuItem? it = null;
        var items = frm.ContextMenuStrip.Items;
        foreach (var t in path)
        {
            it = items.OfType<ToolStripMenuItem>().First(x => x.Text == t);
            items = it.DropDownItems;
        }
        return it!;
    }

    /// <summary>Raises a control's event through its protected On… method, as Windows would.</summary>
    public static void Raise(Control c, string on, EventArgs e) =>
        typeof(Control).GetMethod(on, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)!.Invoke(c, new object[] { e });

    public static void Mouse(Control c, string on, Point p) => Raise(c, on, new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));

    public static object Field(object o, string name) => o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic)!.GetValue(o);
    public static void Field(object o, string name, object v) => o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(o, v);

    /// <summary>
    /// Answers the modal forms that open next, one action each, from a timer on this thread, so
    /// the code that opened them runs on to its end. Each form gets a timer of its own, since
    /// Mono ticks no timer whose tick has not returned.
    /// </summary>
    public static void Answer(params Action<Form>[] acts)
    {
        if (acts.Length == 0) return;
        var open = Application.OpenForms.Cast<Form>().ToList();
        var t = new Timer { Interval = 50 };
        t.Tick += (s, e) =>
        {
            var f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible && !open.Contains(x));
            if (f == null) return;
            t.Dispose();
            // The program leaves some dialogs undisposed, owned by a board; under Mono a form's
            // finalizer lays out its owner, whose fonts may be finalized by then once a test's
            // board is gone.
            GC.SuppressFinalize(f);
            Answer(acts.Skip(1).ToArray());
            acts[0](f);
        };
        t.Start();
    }

    public static void Click(Form f, string text) => All(f).OfType<Button>().First(b => b.Text == text).PerformClick();

    /// <summary>
    /// Presses the form's button that gives this result; a message box, whose buttons under Mono
    /// carry none, is given the result itself.
    /// </summary>
    public static void Press(Form f, DialogResult r)
    {
        var b = All(f).OfType<Button>().FirstOrDefault(x => x.DialogResult == r);
        if (b != null) b.PerformClick(); else f.DialogResult = r;
    }

    public static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
}
