/*
 * Turns the TR arrays of every display area in a DisplayConfig into C# source text that declares
 * static readonly three-dimensional string arrays. The dump method writes that text as UTF-8 next
 * to the executable and shows the path. ExportTRDefaultsAsCode calls Emit3D once per array with a
 * lambda that reads one cell. Emit3D writes the declaration and one block per rkaim index.
 * AppendRow writes the quoted value of every area for one rkaim and rotation.
 */
using System;
using System.IO;
using System.Text;

namespace LtmVew
{
    /// <summary>
    /// כותב Defaults.TR.generated.cs.txt בתיקיית היישום, עם מערכים <c>public static readonly</c> ליצירת <c>Defaults.cs</c>.
    /// </summary>
    public static class ClsDevExport
    {
        /// <summary>
        /// מייצא את מערכי ה-TR של כל אזורי התצוגה מ<c>DisplayConfigManager.Current</c> כקוד.
        /// </summary>
        public static void DumpTRDefaultsToFile()
        {
            string code = ExportTRDefaultsAsCode(DisplayConfigManager.Current);
            string path = Path.Combine(System.Windows.Forms.Application.StartupPath, "Defaults.TR.generated.cs.txt");
            // WriteAllText replaces any earlier dump at the same path.
            File.WriteAllText(path, code, Encoding.UTF8);
            System.Windows.Forms.MessageBox.Show(
                "מייצא את התצוגה עם הגדרות עיצוב כברירת מחדל לסיבוב 270° ולערכות נושא שונות.:\n" + path, "Export", 
                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
        }

        public static string ExportTRDefaultsAsCode(DisplayConfig cfg)
        {
            var b = new StringBuilder();
            // Each lambda maps (area, rkaim, rotation) to one cell, so one Emit3D serves all seven
            // arrays, and the order of these calls is the order of the declarations in the output.
            Emit3D(b, cfg, "PADS", (area, rkaim, rot) => area.PAD[rkaim, rot]);
            Emit3D(b, cfg, "TitleColorTR", (area, rkaim, rot) => area.TitleColorTR[rkaim, rot]);
            Emit3D(b, cfg, "ContentColorTR", (area, rkaim, rot) => area.ContentColorTR[rkaim, rot]);
            Emit3D(b, cfg, "RekaColorTR", (area, rkaim, rot) => area.RekaColorTR[rkaim, rot]);
            Emit3D(b, cfg, "TitleFontTR", (area, rkaim, rot) => area.TitleFontTR[rkaim, rot]);
            Emit3D(b, cfg, "ContentFontTR", (area, rkaim, rot) => area.ContentFontTR[rkaim, rot]);
            Emit3D(b, cfg, "ImagesTR", (area, rkaim, rot) => area.ImageTR[rkaim, rot]);
            return b.ToString();
        }

        private static void Emit3D(StringBuilder sb, DisplayConfig cfg, string name, Func<DisplayArea, int, int, string> get)
        {
            sb.AppendLine("public static readonly string[,,] " + name + " = new string[FMain.RKAIM, ROT_COUNT, CGlobals.AREA_COUNT]{");
            // Only rotation indices 0 and 1 are written in each rkaim block. After rkaim 0 and 1 a
            // comma follows the block; after any later index the closing brace and semicolon end
            // the initializer.
            for (int rkaim = 0; rkaim < ClsGlobals.RKAIM; rkaim++)
            {
                sb.Append("            {");
                AppendRow(sb, cfg, name, get, rkaim, rotOuter: 0);
                sb.AppendLine(",");
                sb.Append("            ");
                AppendRow(sb, cfg, name, get, rkaim, rotOuter: 1);
                sb.Append('}');
                sb.AppendLine(rkaim < 2 ? "," : "};");
            }
            sb.AppendLine();
        }

        private static void AppendRow(StringBuilder sb, DisplayConfig cfg, string name, Func<DisplayArea, int, int, string> get, int rkaim, int rotOuter)
        {
            sb.Append('{');
            for (int area = 0; area < ClsGlobals.AREA_COUNT; area++)
            {
                var a = cfg.Areas[area];
                // A null area or a null cell becomes an empty string literal, so every row still
                // has AREA_COUNT entries.
                string v = a == null ? "" : (get(a, rkaim, rotOuter) ?? "");
                // This matches TitleColorTR, ContentColorTR and RekaColorTR. Their values are
                // trimmed and upper-cased, so " #ff00aa " becomes "#FF00AA".
                if (name.EndsWith("ColorTR", StringComparison.Ordinal))
                {
                    v = v.Trim().ToUpperInvariant();
                }
                if (v.IndexOf('\\') >= 0 || v.IndexOf('"') >= 0)
                {
                    // Backslashes are doubled before quotes are escaped, because in the other
                    // order the backslash added before each quote would be doubled too. For
                    // example, a"b\c becomes a\"b\\c.
                    v = v.Replace("\\", "\\\\").Replace("\"", "\\\"");
                }
                if (area > 0) sb.Append(',');
                sb.Append('"').Append(v).Append('"');
            }
            sb.Append('}');
        }
    }
}
