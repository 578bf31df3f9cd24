/*
 * Holds the display settings for a set of screen areas, each with a title and per-theme,
 * per-rotation strings for padding, colors, fonts and an image, and stores them in LtmVew.ini
 * beside the executable. DisplayConfigManager.Current is filled by Load. Load starts from the
 * Defaults tables, runs ValidateLtmVewIni over the file's lines, and then lays each recognized key
 * over the defaults. A missing file is written from defaults. A file that fails validation is
 * first copied to a timestamped backup and then overwritten from defaults. Save writes the flat
 * keys, then each area's title and its non-blank [theme, rotation] values, in a form the validator
 * accepts as long as titles are non-blank and PlaceTim and DifTim hold integer text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LtmVew
{
    /// <summary>
    /// Settings for one screen area. Every style array is indexed [theme, rotation], with rotation
    /// 0 or 1, and is allocated when the object is built, so a new area has null entries until
    /// SetDefaults or Load fills them.
    /// </summary>
    public class DisplayArea
    {
        /// <summary>
        /// Save writes this as the AreaN line. It must be non-blank, because the validator rejects
        /// an empty value and a missing title line makes the whole file invalid.
        /// </summary>
        public string Title;                     // area title (e.g. Shabat) 
        /// <summary>
        /// Padding text of four comma-separated numbers of one to three digits each, such as
        /// 16,25,18,8; the validator rejects spaces or a fifth number.
        /// </summary>
        public string[,] PAD = new string[ClsGlobals.RKAIM, 2];            // [theme][rot]
        /// <summary>
        /// The title, content and Reka colors (this field and the next two) are hex strings of six
        /// or eight digits, such as FFA52A2A; any other text makes the validator fail the file.
        /// </summary>
        public string[,] TitleColorTR = new string[ClsGlobals.RKAIM, 2];
        public string[,] ContentColorTR = new string[ClsGlobals.RKAIM, 2];
        public string[,] RekaColorTR = new string[ClsGlobals.RKAIM, 2];
        /// <summary>
        /// Fonts (this field and the next) use Name|Size|Style, such as David|36|Bold; size may
        /// have a decimal part and style is Regular, Bold, Italic or BoldItalic.
        /// </summary>
        public string[,] TitleFontTR = new string[ClsGlobals.RKAIM, 2];
        public string[,] ContentFontTR = new string[ClsGlobals.RKAIM, 2];
        /// <summary>
        /// Image text; the validator accepts any non-empty value, but Save skips blank entries, so
        /// the all-empty defaults write no Image lines.
        /// </summary>
        public string[,] ImageTR = new string[ClsGlobals.RKAIM, 2];

    }

    /// <summary>
    /// Owns the shared configuration instance and the file-level operations around it: loading,
    /// resetting to defaults and backing up the ini.
    /// </summary>
    public static class DisplayConfigManager
    {
        /// <summary>
        /// Builds a fresh config and lets DisplayConfig.Load fill it, so each call reads the file
        /// again and may create or rewrite it.
        /// </summary>
        public static DisplayConfig Load()
        {
            DisplayConfig d = new DisplayConfig();
            d.Load();
            return d;
        }

        /// <summary>
        /// The backup is taken before Save overwrites the file, so the old settings survive as a
        /// .reset.bak.ini copy. Current is replaced only after the new file is written, so an
        /// exception in Save leaves Current as it was.
        /// </summary>
        public static void ResetToDefaults()
        {
            BackupIni("reset");
            var d = new DisplayConfig();
            d.SetDefaults();
            d.Save();
            Current = d;
        }

        /// <summary>
        /// Create a timestamped backup of LtmVew.ini in the same folder as the application.
        /// Example: LtmVew.20251215-124512.bak.ini
        /// </summary>
        public static void BackupIni(string suffix = null)
        {
            // Same path that DisplayConfig uses for iniPath; both are built from
            // Application.StartupPath.
            string src = System.IO.Path.Combine(Application.StartupPath, "LtmVew.ini");

            // If the ini doesn't exist, there's nothing to back up
            if (!System.IO.File.Exists(src)) return;

            // The name has one-second resolution. Two backups with the same suffix in one second
            // get the same name; the first one is kept. With suffix "reset":
            // LtmVew.20251215-124512.reset.bak.ini.
            string ts = DateTime.Now.ToString("yyyyMMdd-HHmmss");

            // Optional suffix, e.g. "reset"
            string dst = System.IO.Path.Combine(
                Application.StartupPath,
                $"LtmVew.{ts}{(string.IsNullOrEmpty(suffix) ? "" : "." + suffix)}.bak.ini"
            );

            // File.Copy with overwrite set to false would throw on an existing name, so that case
            // returns first.
            if (System.IO.File.Exists(dst)) return;
            System.IO.File.Copy(src, dst, overwrite: false);
        }

        /// <summary>
        /// Set from Load() by the static initializer, so the ini is read, and possibly created or
        /// rewritten, before Current is first used; ResetToDefaults replaces the instance.
        /// </summary>
        public static DisplayConfig Current { get; set; } = Load();
    }

    /// <summary>
    /// Holds the flat settings and the array of areas, and converts both to and from the ini text.
    /// </summary>
    public class DisplayConfig
    {
        /// <summary>
        /// These start values stay unless a matching key in Load overwrites them; FulScr is the
        /// only flag that starts as true.
        /// </summary>
        public bool FulScr = true;
        public bool ShowPad;
        public bool ShowRct;
        /// <summary>
        /// PlaceTim and DifTim are kept as text but must parse as integers. The validator counts a
        /// missing or non-integer value as an error, and Load then rewrites the file.
        /// </summary>
        public string PlaceTim = "0";
        public string DifTim = "0";
        public bool Rotate;
        /// <summary>
        /// Selects the theme index into the [theme, rotation] arrays; Load reads it with int.Parse
        /// only after the validator has checked its range.
        /// </summary>
        public int Themes = 0;

        /// <summary>
        /// Slots start null. SetDefaults fills every one, and EnsureAreaExists guards the Load and
        /// Save paths against a slot left null.
        /// </summary>
        public DisplayArea[] Areas = new DisplayArea[ClsGlobals.AREA_COUNT];

        /// <summary>
        /// Static and set once, so every instance reads and writes the same file.
        /// </summary>
        static readonly string iniPath = System.IO.Path.Combine(Application.StartupPath, "LtmVew.ini");

        /// <summary>
        /// Replaces every Areas slot with a new DisplayArea filled from the Defaults tables,
        /// discarding earlier changes. The tables are indexed [theme, rot, area], so
        /// Defaults.PADS[1, 0, 2] is area 2's padding for theme 1, rotation 0, which is 1,25,1,7.
        /// </summary>
        public void SetDefaults()
        {
            for (int a = 0; a < ClsGlobals.AREA_COUNT; a++)
            {
                var area = new DisplayArea();

                area.Title = Defaults.Titles[a];

                // The outer counter walks the themes and the inner one the rotations, matching
                // DisplayArea's [theme, rot] layout and the first two dimensions of the Defaults
                // tables.
                for (int t = 0; t < ClsGlobals.RKAIM; t++)
                {
                    for (int r = 0; r < 2; r++)
                    {
                        area.PAD[t, r] = Defaults.PADS[t, r, a];
                        area.TitleColorTR[t, r] = Defaults.TitleColorTR[t, r, a];
                        area.ContentColorTR[t, r] = Defaults.ContentColorTR[t, r, a];
                        area.RekaColorTR[t, r] = Defaults.RekaColorTR[t, r, a];
                        area.TitleFontTR[t, r] = Defaults.TitleFontTR[t, r, a];
                        area.ContentFontTR[t, r] = Defaults.ContentFontTR[t, r, a];
                        area.ImageTR[t, r] = Defaults.ImagesTR[t, r, a];
                    }
                }

                Areas[a] = area;
            }
        }

        /// <summary>
        /// Fills the config in three stages: defaults first, then a validity check of the whole
        /// file, then a key-by-key overlay. Any key that is absent or not matched here keeps its
        /// default value.
        /// </summary>
        public void Load()
        {
            // Because loading starts from defaults, a file that lacks a key such as
            // Area4.PAD.T0.R0 still leaves that entry set.
            SetDefaults();

            // If the file does not exist, start with factory defaults, save them, and exit
            if (!System.IO.File.Exists(iniPath))
            {
                SetDefaults();
                Save();
                return;
            }

            // The whole file is read up front so the validator and the parser below see the same
            // lines.
            var lines = System.IO.File.ReadAllLines(iniPath);
            // Defensive: validate hand-edited INI even if file already exists
            if (!ValidateLtmVewIni(lines, Defaults.Titles.Length))
            {
                // The file is backed up, then rewritten from defaults, replacing all of its hand
                // edits. One error anywhere, such as a duplicate key, is enough to get here.
                DisplayConfigManager.BackupIni("invalid");
                SetDefaults();
                Save();
                return;
            }

            // Only files that passed validation reach this loop, which is why the bool.Parse and
            // int.Parse calls below are expected not to throw.
            foreach (var raw in lines)
            {
                var l = raw.Trim();
                // Lines starting with ';', such as Save's section remarks, are not skipped here.
                // They contain no '=', so the split below yields one part and the length check
                // drops them.
                if (string.IsNullOrEmpty(l) || l.StartsWith("#")) continue;

                // A value that itself contains '=' splits into more than two parts, so the line is
                // ignored and the default stays. The validator splits at the first '=' and accepts
                // such a line.
                var parts = l.Split('=');
                if (parts.Length != 2) continue;

                // Only a lower-case 'area' becomes 'Area'. The flat keys and suffix patterns below
                // are compared case-sensitively, so 'placetim' or 'Area0.titlecolor.T0.R0' passes
                // the case-insensitive validator but is ignored here.
                var key = parts[0].Trim().Replace("area", "Area");
                var val = parts[1].Trim();

                // Keys the validator accepts but this chain does not handle, such as AreaN.Enabled
                // or AreaN.TitleColor without .Tn.Rm, fall through every branch and change
                // nothing.
                if (key == "PlaceTim") PlaceTim = val;
                else if (key == "DifTim") DifTim = val;
                else if (key == "FulScr") FulScr = bool.Parse(val);
                else if (key == "ShowPad") ShowPad = bool.Parse(val);
                else if (key == "ShowRct") ShowRct = bool.Parse(val);
                else if (key == "Rotate") Rotate = bool.Parse(val);
                else if (key == "Themes") Themes = int.Parse(val);
                else if (key.StartsWith("Area"))
                {
                    // Example: Area3.PAD.T1.R0 gives rest 3.PAD.T1.R0, areaPart 3 and suffix
                    // .PAD.T1.R0 with its leading dot. Area10 has no dot, so areaPart is 10 and
                    // suffix is empty.
                    var rest = key.Substring("Area".Length);
                    int dot = rest.IndexOf('.');
                    string areaPart = dot >= 0 ? rest.Substring(0, dot) : rest;
                    string suffix = dot >= 0 ? rest.Substring(dot) : "";

                    // An index that fails to parse or lies outside Areas is skipped without error.
                    if (int.TryParse(areaPart, out int idx) && idx >= 0 && idx < Areas.Length)
                    {
                        // After SetDefaults every slot is filled, so this only acts on a slot that
                        // was left null.
                        EnsureAreaExists(idx);

                        // A key that contains a dot can never equal AreaN, so in practice only the
                        // dot test selects the title branch.
                        if (dot < 0 || key == $"Area{idx}")
                        {
                            Areas[idx].Title = val;
                        }
                        else if (System.Text.RegularExpressions.Regex.IsMatch(suffix, @"^\.PAD\.T(\d+)\.R([01])$"))
                        {
                            var m = System.Text.RegularExpressions.Regex.Match(suffix, @"^\.PAD\.T(\d+)\.R([01])$");
                            // The theme index must be 0, 1 or 2 to fit the [3,2] arrays. The
                            // pattern admits any digits, but the validator admits only 0 to 2,
                            // so the store below stays in range. The same holds for every suffix
                            // branch that follows.
                            int t = int.Parse(m.Groups[1].Value);
                            // The R group admits only 0 or 1, matching the second dimension of the
                            // arrays.
                            int r = int.Parse(m.Groups[2].Value);
                            // DisplayArea allocates this array when it is built; the check matters
                            // only if the field has been set to null.
                            if (Areas[idx].PAD == null) Areas[idx].PAD = new string[ClsGlobals.RKAIM, 2];
                            
                            // A later line for the same key would overwrite this one, but the
                            // validator has already rejected duplicate keys.
                            Areas[idx].PAD[t, r] = val;
                        }
                        else if (System.Text.RegularExpressions.Regex.IsMatch(suffix, @"^\.TitleColor\.T(\d+)\.R([01])$"))
                        {
                            var m = System.Text.RegularExpressions.Regex.Match(suffix, @"^\.TitleColor\.T(\d+)\.R([01])$");
                            int t = int.Parse(m.Groups[1].Value);
                            int r = int.Parse(m.Groups[2].Value);
                            if (Areas[idx].TitleColorTR == null) Areas[idx].TitleColorTR = new string[ClsGlobals.RKAIM, 2];
                            Areas[idx].TitleColorTR[t, r] = val;
                        }
                        else if (System.Text.RegularExpressions.Regex.IsMatch(suffix, @"^\.ContentColor\.T(\d+)\.R([01])$"))
                        {
                            var m = System.Text.RegularExpressions.Regex.Match(suffix, @"^\.ContentColor\.T(\d+)\.R([01])$");
                            int t = int.Parse(m.Groups[1].Value);
                            int r = int.Parse(m.Groups[2].Value);
                            if (Areas[idx].ContentColorTR == null) Areas[idx].ContentColorTR = new string[ClsGlobals.RKAIM, 2];
                            Areas[idx].ContentColorTR[t, r] = val;
                        }
                        else if (System.Text.RegularExpressions.Regex.IsMatch(suffix, @"^\.RekaColor\.T(\d+)\.R([01])$"))
                        {
                            var m = System.Text.RegularExpressions.Regex.Match(suffix, @"^\.RekaColor\.T(\d+)\.R([01])$");
                            int t = int.Parse(m.Groups[1].Value);
                            int r = int.Parse(m.Groups[2].Value);
                            if (Areas[idx].RekaColorTR == null) Areas[idx].RekaColorTR = new string[ClsGlobals.RKAIM, 2];
                            Areas[idx].RekaColorTR[t, r] = val;
                        }
                        else if (System.Text.RegularExpressions.Regex.IsMatch(suffix, @"^\.TitleFont\.T(\d+)\.R([01])$"))
                        {
                            var m = System.Text.RegularExpressions.Regex.Match(suffix, @"^\.TitleFont\.T(\d+)\.R([01])$");
                            int t = int.Parse(m.Groups[1].Value);
                            int r = int.Parse(m.Groups[2].Value);
                            if (Areas[idx].TitleFontTR == null) Areas[idx].TitleFontTR = new string[ClsGlobals.RKAIM, 2];
                            Areas[idx].TitleFontTR[t, r] = val;
                        }
                        else if (System.Text.RegularExpressions.Regex.IsMatch(suffix, @"^\.ContentFont\.T(\d+)\.R([01])$"))
                        {
                            var m = System.Text.RegularExpressions.Regex.Match(suffix, @"^\.ContentFont\.T(\d+)\.R([01])$");
                            int t = int.Parse(m.Groups[1].Value);
                            int r = int.Parse(m.Groups[2].Value);
                            if (Areas[idx].ContentFontTR == null) Areas[idx].ContentFontTR = new string[ClsGlobals.RKAIM, 2];
                            Areas[idx].ContentFontTR[t, r] = val;
                        }
                        else if (System.Text.RegularExpressions.Regex.IsMatch(suffix, @"^\.Image\.T(\d+)\.R([01])$"))
                        {
                            // The validator does not check Image values, so any non-empty text is
                            // stored as it stands.
                            var m = System.Text.RegularExpressions.Regex.Match(suffix, @"^\.Image\.T(\d+)\.R([01])$");
                            int t = int.Parse(m.Groups[1].Value);
                            int r = int.Parse(m.Groups[2].Value);
                            if (Areas[idx].ImageTR == null) Areas[idx].ImageTR = new string[ClsGlobals.RKAIM, 2];
                            Areas[idx].ImageTR[t, r] = val;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites the whole file in a fixed order: display flags, timing values and Themes, then
        /// each area's title followed by its values grouped by rotation and then by theme. The
        /// output passes ValidateLtmVewIni on the next Load as long as every title is non-blank and
        /// PlaceTim and DifTim are integer text.
        /// </summary>
        public void Save()
        {
            // Passing false truncates and overwrites the file. StreamWriter's default UTF-8
            // encoding keeps the Hebrew titles readable by File.ReadAllLines.
            using (var w = new System.IO.StreamWriter(iniPath, false))
            {
                // bool.ToString gives True or False, which bool.Parse and bool.TryParse accept
                // when the file is read back.
                w.WriteLine("ShowPad=" + ShowPad.ToString());
                w.WriteLine("ShowRct=" + ShowRct.ToString());
                w.WriteLine();
                w.WriteLine("FulScr=" + FulScr.ToString());
                w.WriteLine();
                w.WriteLine("Rotate=" + Rotate.ToString());
                w.WriteLine("PlaceTim=" + PlaceTim);
                w.WriteLine("DifTim=" + DifTim);
                w.WriteLine();
                w.WriteLine("Themes=" + Themes.ToString());
                w.WriteLine();

                // AREA_COUNT (11) must match Areas.Length, Defaults.Titles.Length and the last
                // dimension of every Defaults table. The validator requires a title line for each
                // of these areas.
                for (int a = 0; a < ClsGlobals.AREA_COUNT; a++)
                {
                    // A null slot becomes a new area here. Its null Title is written as AreaN=
                    // with no value, which the validator counts as malformed.
                    EnsureAreaExists(a);
                    w.WriteLine($"Area{a}={Areas[a].Title}");
                    w.WriteLine();


                    for (int r = 0; r < 2; r++)
                    {
                        // Remark lines start with ';' and carry no '=', so both the validator and
                        // Load pass over them.
                        w.WriteLine($"; Area{a} – R{r} ({(r == 0 ? "Normal" : "Rotated")})");

                        // Themes are nested inside rotations here, the reverse of SetDefaults.
                        // Each key names both indexes, so the order does not affect loading.
                        for (int t = 0; t < ClsGlobals.RKAIM; t++)
                        {
                            w.WriteLine($"; Themes-{t} ");

                            var padVal = Areas[a].PAD[t, r];
                            var titleColor = Areas[a].TitleColorTR[t, r];
                            var contentColor = Areas[a].ContentColorTR[t, r];
                            var rekaColor = Areas[a].RekaColorTR[t, r];
                            var titleFont = Areas[a].TitleFontTR[t, r];
                            var contentFont = Areas[a].ContentFontTR[t, r];
                            // Only the image array is read through ?., so a null ImageTR writes no
                            // Image lines.
                            var image = Areas[a].ImageTR?[t, r];

                            // Blank values are left out because the validator treats a line ending
                            // in '=' as malformed. The all-empty default images are therefore
                            // never written, and a missing key simply keeps its default on Load.
                            if (!string.IsNullOrWhiteSpace(padVal)) w.WriteLine($"Area{a}.PAD.T{t}.R{r}={padVal}");
                            if (!string.IsNullOrWhiteSpace(titleColor)) w.WriteLine($"Area{a}.TitleColor.T{t}.R{r}={titleColor}");
                            if (!string.IsNullOrWhiteSpace(contentColor)) w.WriteLine($"Area{a}.ContentColor.T{t}.R{r}={contentColor}");
                            if (!string.IsNullOrWhiteSpace(rekaColor)) w.WriteLine($"Area{a}.RekaColor.T{t}.R{r}={rekaColor}");
                            if (!string.IsNullOrWhiteSpace(titleFont))    w.WriteLine($"Area{a}.TitleFont.T{t}.R{r}={titleFont}");
                            if (!string.IsNullOrWhiteSpace(contentFont))    w.WriteLine($"Area{a}.ContentFont.T{t}.R{r}={contentFont}");
                            if (!string.IsNullOrWhiteSpace(image))    w.WriteLine($"Area{a}.Image.T{t}.R{r}={image}");
                        }

                        w.WriteLine();
                    }

                    w.WriteLine();
                }
            }
        }

        /// <summary>
        /// Fills a null Areas slot with a new DisplayArea whose arrays are allocated but empty and
        /// whose Title is null.
        /// </summary>
        void EnsureAreaExists(int i)
        {
            if (Areas[i] == null)
                Areas[i] = new DisplayArea();
        }

        /// <summary>
        /// Static, so it is shared by all callers; ValidateLtmVewIni resets it to zero on entry and
        /// reads it for its result.
        /// </summary>
        static int errorCount = 0;
        public static void ErrorCountPP()
        {
            errorCount++;
        }

        /// <summary>
        /// Validates a hand-edited LtmVew.ini (recommended: call BEFORE Load/Save).
        /// Enforces:
        /// - PlaceTim and DifTim exist (integers)
        /// - FulScr, ShowPad, ShowRct, Rotate are bool when present
        /// - Themes is 0, 1 or 2 when present
        /// - Every AreaX title exists (0..areaCount-1)
        /// - No unknown keys per Area* section
        /// - No duplicate keys overall
        /// - Basic format validation for Colors / Fonts / PAD rectangles
        /// 
        /// Returns true if valid; false otherwise.
        /// </summary>
        public static bool ValidateLtmVewIni(string[] lines, int areaCount)
        {
            // Reset first so errors from an earlier call do not carry over into this result.
            errorCount = 0;

            // === Validation state (all local to this function) ===
            var seenKeys = new System.Collections.Generic.HashSet<string>(System.StringComparer.OrdinalIgnoreCase);

            // For each area: keep a per-area key set (for "missing keys" detection)
            var areaSeen = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.HashSet<string>>(areaCount);
            // Set by the PlaceTim and DifTim branches and checked after the loop, because those
            // two keys are required while the flags and Themes are optional.
            bool hasPlaceTim = false;
            bool hasDifTim = false;

            int lineNo = 0;

            foreach (var raw in lines)
            {
                lineNo++;
                var l = raw.Trim();
                if (string.IsNullOrEmpty(l)) continue;
                // Both ';' and '#' remarks are accepted here, while Load skips only '#' by name.
                if (l.StartsWith(";") || l.StartsWith("#")) continue;

                int eq = l.IndexOf('=');
                // eq is -1 when there is no '=' and 0 when the key is empty. Because l is trimmed,
                // a key followed by '=' and only spaces ends in '=' and is caught by the last
                // test. Each case counts one error and the line is not checked further.
                if (eq <= 0 || eq == l.Length - 1) { ErrorCountPP(); continue; /* malformed line */ }

                // The duplicate set ignores case, so PlaceTim and placetim in one file count as a
                // duplicate, and the second one gets no further checks.
                var key = l.Substring(0, eq).Trim();
                var val = l.Substring(eq + 1).Trim();

                // Duplicate key check (whole file)
                if (!seenKeys.Add(key) ) { ErrorCountPP(); continue; /* duplicate key */ }

                // Known flat keys
                if (key.Equals("PlaceTim", StringComparison.OrdinalIgnoreCase)) { hasPlaceTim = true; if (!int.TryParse(val, out _)) { ErrorCountPP();/* invalid PlaceTim */ } continue; }
                // int.TryParse accepts a leading sign, so -5 passes; only non-integer text counts
                // as an error.
                if (key.Equals("DifTim", StringComparison.OrdinalIgnoreCase)) { hasDifTim = true; if (!int.TryParse(val, out _)) { ErrorCountPP();/* invalid DifTim */ } continue; }
                // The four flags are optional. When present they must be text that bool.TryParse
                // accepts, such as true or False.
                if (key.Equals("FulScr", StringComparison.OrdinalIgnoreCase) ||
                    key.Equals("ShowPad", StringComparison.OrdinalIgnoreCase) ||
                    key.Equals("ShowRct", StringComparison.OrdinalIgnoreCase) ||
                    key.Equals("Rotate", StringComparison.OrdinalIgnoreCase))
                {
                    if (!bool.TryParse(val, out _)) { ErrorCountPP();/* invalid bool */ }
                    continue;
                }
                if (key.Equals("Themes", StringComparison.OrdinalIgnoreCase))
                {
                    // Themes must be 0, 1 or 2, the theme index of every [theme, rotation] table.
                    if (!int.TryParse(val, out int theme) || theme < 0 || theme >= ClsGlobals.RKAIM) { ErrorCountPP();/* invalid Themes */ }
                    continue;
                }

                // AreaX or AreaX.Suffix
                if (!key.StartsWith("Area", StringComparison.OrdinalIgnoreCase)) { ErrorCountPP();/* unknown key */ continue; }

                // The prefix test above ignores case but this pattern does not, so a key like
                // area3 passes the first test and fails here. Example: Area3.PAD.T1.R0 gives group
                // 1 = 3 and group 2 = PAD.T1.R0 without the dot; Area3 alone leaves group 2
                // unmatched.
                var areaMatch = System.Text.RegularExpressions.Regex.Match(key, @"^Area(\d+)(?:\.(.+))?$");
                if (!areaMatch.Success) { ErrorCountPP();/* bad Area key */ continue; }

                int idx = int.Parse(areaMatch.Groups[1].Value);
                // The bound is the areaCount argument; Load passes the number of default titles.
                if (idx < 0 || idx >= areaCount) { ErrorCountPP(); /* Area index out of range */ continue; }

                // The text (Title) stands for the bare AreaN key, both in the per-area set and in
                // the completeness check below.
                string suffix = areaMatch.Groups[2].Success ? areaMatch.Groups[2].Value : "(Title)";

                // A set is created on the first key seen for an area; an area with no key at all
                // has no entry and fails the completeness loop.
                if (!areaSeen.TryGetValue(idx, out var set))
                {
                    set = new System.Collections.Generic.HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
                    areaSeen[idx] = set;
                }
                // Track which keys were seen for this area
                set.Add(suffix);

                // Title: AreaX
                if (suffix == "(Title)")
                {
                    if (string.IsNullOrWhiteSpace(val)) { ErrorCountPP();/* empty title */ }
                    // title can be anything
                    continue;
                }

                // AreaX.Enabled=true|false
                if (suffix.Equals("Enabled", StringComparison.OrdinalIgnoreCase))
                {
                    // Enabled is accepted as a per-area bool even though Load stores no such
                    // value.
                    if (!bool.TryParse(val, out _)) { ErrorCountPP();/* invalid Enabled bool */ }
                    continue;
                }

                // AreaX.PAD.Tn.Rm=x,y,w,h
                if (System.Text.RegularExpressions.Regex.IsMatch(suffix, @"^PAD\.T[0-2]\.R[01]$"))
                {
                    // must be a, b, c, d
                    if (!System.Text.RegularExpressions.Regex.IsMatch(val, @"^\d{1,3},\d{1,3},\d{1,3},\d{1,3}$"))
                        ErrorCountPP(); /* invalid PAD rect */
                    // The PAD suffix pattern has no IgnoreCase, unlike the color, font and image
                    // patterns, so PAD must be written in upper case. Its theme digit is limited
                    // to 0 to 2 and its rotation to 0 or 1. A value like 16,25,18,8 passes; 16,
                    // 25,18,8 or 1000,0,0,0 fails.
                    continue;
                }

                // AreaX.TitleColor.Tn.Rm=AARRGGBB
                // AreaX.ContentColor.Tn.Rm=AARRGGBB
                // AreaX.RekaColor.Tn.Rm=AARRGGBB
                if (System.Text.RegularExpressions.Regex.IsMatch(suffix, @"^(TitleColor|ContentColor|RekaColor)\.T[0-2]\.R[01]$", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                {
                    // 6 or 8 hex digits
                    if (!System.Text.RegularExpressions.Regex.IsMatch(val, @"^[0-9A-Fa-f]{6}([0-9A-Fa-f]{2})?$"))
                        ErrorCountPP();  /* invalid color */
                    // Six or eight hex digits pass, so both FFA52A2A and A52A2A are accepted; a
                    // leading # fails.
                    continue;
                }

                // AreaX.TitleFont.Tn.Rm=FontName|Size|Style
                // AreaX.ContentFont.Tn.Rm=FontName|Size|Style
                if (System.Text.RegularExpressions.Regex.IsMatch(suffix, @"^(TitleFont|ContentFont)\.T[0-2]\.R[01]$", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                {
                    // Format: Name|Size|Style  (style: Regular/Bold/Italic/BoldItalic)
                    if (!System.Text.RegularExpressions.Regex.IsMatch(val, @"^[^|]+\|\d+(\.\d+)?\|(Regular|Bold|Italic|BoldItalic)$", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                        ErrorCountPP(); /* invalid font string */
                    // David|36|Bold and Arial|10.5|italic pass. David|36 fails, and so does
                    // David|36|Bold Italic, because the style must be one of the four words.
                    continue;
                }

                // AreaX.Image.Tn.Rm=path
                if (System.Text.RegularExpressions.Regex.IsMatch(suffix, @"^Image\.T[0-2]\.R[01]$", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                {
                    // any path is OK
                    continue;
                }

                // Legacy non-suffixed keys
                if (suffix.Equals("TitleColor", StringComparison.OrdinalIgnoreCase) ||
                    suffix.Equals("ContentColor", StringComparison.OrdinalIgnoreCase) ||
                    suffix.Equals("RekaColor", StringComparison.OrdinalIgnoreCase))
                {
                    // Color and font keys without .Tn.Rm are checked for format and accepted here,
                    // though Load does not read them.
                    if (!System.Text.RegularExpressions.Regex.IsMatch(val, @"^[0-9A-Fa-f]{6}([0-9A-Fa-f]{2})?$"))
                        { ErrorCountPP(); }
                    continue;
                }

                if (suffix.Equals("TitleFont", StringComparison.OrdinalIgnoreCase) ||
                    suffix.Equals("ContentFont", StringComparison.OrdinalIgnoreCase))
                {
                    if (!System.Text.RegularExpressions.Regex.IsMatch(val, @"^[^|]+\|\d+(\.\d+)?\|(Regular|Bold|Italic|BoldItalic)$", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                        ErrorCountPP(); /* invalid font string */
                    continue;
                }

                if (suffix.Equals("Image", StringComparison.OrdinalIgnoreCase))
                {
                    // any path is OK
                    continue;
                }

                // If it's none of the known suffix patterns, treat as unknown key
                ErrorCountPP();
            }

            // === Full-file completeness checks ===

            for (int i = 0; i < areaCount; i++)
            {
                // Each area from 0 to areaCount-1 needs at least one key and a title line. A
                // missing area adds one error and skips the title test.
                if (!areaSeen.TryGetValue(i, out var set) || set.Count == 0)
                { ErrorCountPP();/* Missing Area section */  continue; }

                if (!set.Contains("(Title)")) { ErrorCountPP(); /* Missing AreaX title line */ continue; }
            }

            // The two timing keys are the only flat keys that must appear.
            if (!hasPlaceTim) ErrorCountPP();/* Missing PlaceTim */
            if (!hasDifTim) ErrorCountPP();/* Missing DifTim */

            // Any single error, of any kind, makes the whole file invalid.
            return errorCount == 0;
        }
    }

	/// <summary>
	/// Factory values used by SetDefaults. Titles has 11 entries. Every table below is laid out
	/// [theme, rotation, area] with 3 themes, 2 rotations and 11 areas: one row per theme and
	/// rotation, with the area index running along the row. The last area, index 10, uses FFFFFFFF
	/// in all three color tables and has a smaller title font than the others.
	/// </summary>
	public static class Defaults
	{
        const int ROT_COUNT = 2; // rectangular space horizontal - 0, vertical - 1

        /// <summary>
        /// Titles are indexed by area, and their count is the areaCount that Load passes to the
        /// validator, so adding an area means adding a title here and a column in each table below.
        /// </summary>
        public static readonly string[] Titles = new[]
        {
                "זמני שבת",
                "לעילוי נשמת",
                "תאריך שעה",
                "שם המוסד המפעיל",
                "אירועי היום",
                "משולחנו של הרב",
                "זמני היום",
                "זמני שיעורים",
                "זמני חול",
                "מזל טוב",
                "קרדיט"
        };

        // theme × rotation × area → PAD string
        public static readonly string[,,] PADS = new string[,,] {
        {
/* T0.R0 */{ "16,25,18,8", "10,10,10,10", "2,9,2,2", "5,24,5,5", "20,3,19,10", "11,10,11,10", "15,2,19,10", "11,10,11,10", "22,26,19,8", "10,10,10,10", "5,20,5,10" },
/* T0.R1 */{ "10,14,11,11", "10,10,11,11", "2,4,2,2", "2,2,2,0", "16,11,15,11", "10,11,11,11", "17,11,17,11", "10,11,11,11", "15,14,16,11", "10,11,12,11", "2,32,2,0" }
        },
		{
/* T1.R0 */{ "23,31,23,8", "12,10,12,10", "1,25,1,7", "5,20,5,5", "12,10,12,10", "12,10,12,10", "12,10,12,10", "12,10,12,10", "23,31,23,8", "12,10,12,10", "5,20,5,10" },
/* T1.R1 */{ "18,11,18,11", "18,10,18,11", "2,8,2,2", "2,1,2,1", "18,11,18,11", "18,11,18,11", "18,11,18,11", "18,11,18,11", "25,11,25,11", "18,11,18,11", "2,32,2,0" }
		},
		{
/* T2.R0 */{ "21,34,21,8", "16,12,15,13", "1,25,1,7", "5,20,5,5", "22,15,22,17", "17,15,17,16", "28,15,25,17", "17,15,17,16", "23,34,23,8", "16,12,14,13", "5,20,5,10" },
/* T2.R1 */{ "25,17,25,16", "16,17,15,17", "2,7,4,2", "2,2,2,1", "20,17,20,17", "16,17,15,10", "25,17,25,17", "16,17,15,10", "25,17,25,17", "16,17,15,17", "2,32,2,0" }
		}
        };

        // theme × rotation × area → title color
        public static readonly string[,,] TitleColorTR = new string[,,] {
        {
/* T0.R0 */{ "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFFFFFFF" },
/* T0.R1 */{ "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFFFFFFF" }
        },
        {
/* T1.R0 */{ "FF80FFFF", "FF80FFFF", "FF80FF00", "FF80FFFF", "FF80FFFF", "FF80FFFF", "FF80FFFF", "FF80FFFF", "FF80FFFF", "FF80FFFF", "FFFFFFFF" },
/* T1.R1 */{ "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFFFFFFF" }
		},
		{
/* T2.R0 */{ "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFFFFFFF" },
/* T2.R1 */{ "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFA52A2A", "FFFFFFFF" }
		}
        };

        // theme × rotation × area → content color
        public static readonly string[,,] ContentColorTR = new string[,,] {
        {
/* T0.R0 */{ "FF205B2C", "FF205B2C", "FF205B2C", "FF205B2C", "FF205B2C", "FF205B2C", "FF205B2C", "FF205B2C", "FF205B2C", "FF205B2C", "FFFFFFFF" },
/* T0.R1 */{ "FF205B2C", "FF205B2C", "FF205B2C", "FF205B2C", "FF205B2C", "FF205B2C", "FF205B2C", "FF205B2C", "FF205B2C", "FF205B2C", "FFFFFFFF" }
        },
        {
/* T1.R0 */{ "FF80FF00", "FF80FF00", "FF00FFFF", "FFFF00FF", "FF80FF00", "FF80FF00", "FF80FF00", "FF80FF00", "FF80FF00", "FF80FF00", "FFFFFFFF" },
/* T1.R1 */{ "FF205B2C", "FF205B2C", "FF205B2C", "FF205B2C", "FF205B2C", "FF205B2C", "FF205B2C", "FF205B2C", "FF205B2C", "FF205B2C", "FFFFFFFF" }
		},
		{
/* T2.R0 */{ "FF205B2C", "FF205B2C", "FF205B2C", "FF205B2C", "FF205B2C", "FF205B2C", "FF205B2C", "FF205B2C", "FF205B2C", "FF205B2C", "FFFFFFFF" },
/* T2.R1 */{ "FF205B2C", "FF205B2C", "FF205B2C", "FF205B2C", "FF205B2C", "FF205B2C", "FF205B2C", "FF205B2C", "FF205B2C", "FF205B2C", "FFFFFFFF" }
		}
        };

        // theme × rotation × area → background (reka) color
        public static readonly string[,,] RekaColorTR = new string[,,] {
        {
/* T0.R0 */{ "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFFFFFFF" },
/* T0.R1 */{ "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFFFFFFF" }
        },
        {
/* T1.R0 */{ "FF4D97E2", "FF4D97E2", "FFF4CAB7", "FF4D97E2", "FF4D97E2", "FF4D97E2", "FF4D97E2", "FF4D97E2", "FF4D97E2", "FF4D97E2", "FFFFFFFF" },
/* T1.R1 */{ "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFFFFFFF" }
		},
		{
/* T2.R0 */{ "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFFFFFFF" },
/* T2.R1 */{ "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFF4CAB7", "FFFFFFFF" }
		}
        };
		
		// theme × rotation × area → title font
        public static readonly string[,,] TitleFontTR = new string[,,] {
        {
/* T0.R0 */{ "David|36|Bold", "David|36|Bold", "David|36|Bold", "David|42|Bold", "David|36|Bold", "David|36|Bold", "David|36|Bold", "David|36|Bold", "David|36|Bold", "David|36|Bold", "David|16|Bold" },
/* T0.R1 */{ "David|36|Bold", "David|36|Bold", "David|36|Bold", "David|42|Bold", "David|36|Bold", "David|36|Bold", "David|36|Bold", "David|36|Bold", "David|36|Bold", "David|36|Bold", "David|16|Bold" }
        },
        {
/* T1.R0 */{ "David|36|Bold", "David|36|Bold", "David|36|Bold", "David|42|Bold", "David|36|Bold", "David|36|Bold", "David|36|Bold", "David|36|Bold", "David|36|Bold", "David|36|Bold", "David|16|Bold" },
/* T1.R1 */{ "David|36|Bold", "David|36|Bold", "David|36|Bold", "David|42|Bold", "David|36|Bold", "David|36|Bold", "David|36|Bold", "David|36|Bold", "David|36|Bold", "David|36|Bold", "David|16|Bold" }
		},
		{
/* T2.R0 */{ "David|36|Bold", "David|36|Bold", "David|36|Bold", "David|42|Bold", "David|36|Bold", "David|36|Bold", "David|36|Bold", "David|36|Bold", "David|36|Bold", "David|36|Bold", "David|16|Bold" },
/* T2.R1 */{ "David|36|Bold", "David|36|Bold", "David|36|Bold", "David|42|Bold", "David|36|Bold", "David|36|Bold", "David|36|Bold", "David|36|Bold", "David|36|Bold", "David|36|Bold", "David|16|Bold" }
		}
        };
		
		// theme × rotation × area → content font
        public static readonly string[,,] ContentFontTR = new string[,,] {
        {
/* T0.R0 */{ "David|16|Bold", "David|16|Bold", "David|36|Bold", "David|16|Bold", "David|16|Bold", "David|16|Bold", "David|16|Bold", "David|16|Bold", "David|16|Bold", "David|16|Bold", "David|22|Bold" },
/* T0.R1 */{ "David|16|Bold", "David|16|Bold", "David|36|Bold", "David|16|Bold", "David|16|Bold", "David|16|Bold", "David|16|Bold", "David|16|Bold", "David|16|Bold", "David|16|Bold", "David|22|Bold" }
        },
        {
/* T1.R0 */{ "David|16|Bold", "David|16|Bold", "David|36|Bold", "David|16|Bold", "David|16|Bold", "David|16|Bold", "David|16|Bold", "David|16|Bold", "David|16|Bold", "David|16|Bold", "David|22|Bold" },
/* T1.R1 */{ "David|16|Bold", "David|16|Bold", "David|36|Bold", "David|16|Bold", "David|16|Bold", "David|16|Bold", "David|16|Bold", "David|16|Bold", "David|16|Bold", "David|16|Bold", "David|22|Bold" }
		},
		{
/* T2.R0 */{ "David|16|Bold", "David|16|Bold", "David|36|Bold", "David|16|Bold", "David|16|Bold", "David|16|Bold", "David|16|Bold", "David|16|Bold", "David|16|Bold", "David|16|Bold", "David|22|Bold" },
/* T2.R1 */{ "David|16|Bold", "David|16|Bold", "David|36|Bold", "David|16|Bold", "David|16|Bold", "David|16|Bold", "David|16|Bold", "David|16|Bold", "David|16|Bold", "David|16|Bold", "David|22|Bold" }
		}
        };
		
		// theme × rotation × area → image path
        public static readonly string[,,] ImagesTR = new string[,,] {
        {
/* T0.R0 */{ "", "", "", "", "", "", "", "", "", "", "" },
/* T0.R1 */{ "", "", "", "", "", "", "", "", "", "", "" }
        },
        {
/* T1.R0 */{ "", "", "", "", "", "", "", "", "", "", "" },
/* T1.R1 */{ "", "", "", "", "", "", "", "", "", "", "" }
		},
		{
/* T2.R0 */{ "", "", "", "", "", "", "", "", "", "", "" },
/* T2.R1 */{ "", "", "", "", "", "", "", "", "", "", "" }
		}
        };
	}
}
