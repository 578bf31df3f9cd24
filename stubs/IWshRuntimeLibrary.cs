// Stand-in for the Windows Script Host object model (COM library IWshRuntimeLibrary), which no
// package serves and which has no COM under Mono. Only the members FrmMain calls: a shortcut is
// written as a small text file (target, working folder, icon) and read back from it.
using System.IO;
using System.Linq;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string WorkingDirectory { get; set; }
        string IconLocation { get; set; }
        void Save();
    }

    public class WshShell
    {
        public object CreateShortcut(string PathLink) => new WshShortcut(PathLink);

        class WshShortcut : IWshShortcut
        {
            readonly string path;
            public string TargetPath { get; set; } = "";
            public string WorkingDirectory { get; set; } = "";
            public string IconLocation { get; set; } = "";

            public WshShortcut(string path)
            {
                this.path = path;
                if (!File.Exists(path)) return;
                var values = File.ReadAllLines(path).Select(l => l.Split(new[] { '=' }, 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
                TargetPath = values.TryGetValue("TargetPath", out var t) ? t : "";
                WorkingDirectory = values.TryGetValue("WorkingDirectory", out var w) ? w : "";
                IconLocation = values.TryGetValue("IconLocation", out var i) ? i : "";
            }

            public void Save()
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllLines(path, new[] { "TargetPath=" + TargetPath, "WorkingDirectory=" + WorkingDirectory, "IconLocation=" + IconLocation });
            }
        }
    }
}
