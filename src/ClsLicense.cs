/*
 * Decides whether licensed features may run. A machine is licensed when license.dat holds a
 * 16-character hash of its first non-empty disk serial. Otherwise a trial runs from the earliest
 * install date found across several marker files. EnsureInstallDate reconciles those copies,
 * keeping the earliest date and the longest limit, and rewrites them. IsTrialExpired compares the
 * days elapsed with the larger of that limit and the limit stored in trial_limit.dat.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

public static class ClsLicense
{
    private static readonly string licenseFile = Path.Combine(Application.StartupPath, "license.dat");

    /// <summary>
    /// EnsureInstallDate reads every one of these paths, Reset deletes all of them and
    /// SimulateExpiredTrial writes all of them, but only the middle three receive the reconciled
    /// install date.
    /// </summary>
    private static readonly string[] InstallPaths = new string[]
    {
        Path.Combine(Application.StartupPath, "license.dat"),
        Path.Combine(Application.StartupPath, "install.dat"),
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LtmVewInstall.dat"),
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "LtmVewInstall.dat"),
        Path.Combine(Application.StartupPath, "trial_limit.dat")
    };

    public static bool IsLicensed()
    {
        // The stored text is trimmed before the comparison, so a trailing newline does not fail
        // the check.
        return File.Exists(licenseFile) && File.ReadAllText(licenseFile).Trim() == GetLicenseCode();
    }

    public static bool IsTrialExpired()
    {
        int limit;
        DateTime installDate = EnsureInstallDate(out limit);
        // If the install date was 40 days ago, the stored limit is 30 and trial_limit.dat holds
        // 45, then 40 > 45 is false and the trial is still running.
        return (DateTime.Now - installDate).TotalDays > Math.Max(limit, GetTrialLimit());
    }

    public static DateTime EnsureInstallDate(out int trialLimit)
    {
        // Each file yields one (date, days) entry. A "date|days" text gives days clamped to 1..90,
        // or 30 when days is missing or not a number. A bare date gives 30 days, and any other
        // text is skipped.
        var entries = new List<(DateTime, int)>();
        foreach (string path in InstallPaths)
        {
            if (!File.Exists(path))
            {
                continue;
            }
            string text = File.ReadAllText(path).Trim();
            if (text.Contains("|"))
            {
                string[] parts = text.Split('|');
                DateTime date;
                if (DateTime.TryParse(parts[0], out date))
                {
                    int days = 30;
                    int parsed;
                    if (parts.Length > 1 && int.TryParse(parts[1], out parsed))
                    {
                        days = parsed;
                    }
                    if (days < 1) days = 1;
                    if (days > 90) days = 90;
                    entries.Add((date, days));
                }
            }
            else
            {
                DateTime date;
                if (DateTime.TryParse(text, out date))
                {
                    entries.Add((date, 30));
                }
            }
        }

        // When no file gives an entry, the current time becomes the install date, and the writes
        // below record it as the first run.
        DateTime installDate = entries.Count > 0 ? entries.Min(x => x.Item1) : DateTime.Now;
        trialLimit = entries.Count > 0 ? entries.Max(x => x.Item2) : 30;
        // The earliest date and the largest limit win, so editing or deleting a single copy
        // changes nothing while another copy remains.
        string content = string.Format("{0:yyyy-MM-dd}|{1}", installDate, trialLimit);
        foreach (string path in InstallPaths)
        {
            // The licence and the trial extension keep their own files.
            if (path == licenseFile || Path.GetFileName(path) == "trial_limit.dat") continue;
            // Write failures, such as a folder without write access, are ignored so that the
            // method still returns a date.
            try
            {
                File.WriteAllText(path, content);
            }
            catch
            {
            }
        }
        return installDate;
    }

    public static string GetLicenseCode()
    {
        return GetHash(GetHWID() + "LTMWIN");
    }

    public static string GetHWID()
    {
        try
        {
            var searcher = new ManagementObjectSearcher("SELECT SerialNumber FROM Win32_PhysicalMedia");
            foreach (ManagementBaseObject item in searcher.Get())
            {
                // The first instance with a non-empty serial decides. If the query fails or finds
                // no serial, the fixed string below is used, and every such machine then gets the
                // same licence code.
                string serial = item["SerialNumber"]?.ToString().Trim();
                if (!string.IsNullOrEmpty(serial))
                {
                    return serial;
                }
            }
        }
        catch
        {
        }
        return "UNKNOWN-HWID";
    }

    public static void Activate()
    {
        File.WriteAllText(licenseFile, GetLicenseCode());
    }

    public static void Reset()
    {
        foreach (string path in InstallPaths)
        {
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch
            {
            }
        }
    }

    public static string GenerateLicenseForHWID(string hwid)
    {
        return GetHash(hwid + "LTMWIN");
    }

    private static string EncryptDate(DateTime date)
    {
        string text = date.ToString("yyyy-MM-dd");
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
    }

    private static string GetHash(string input)
    {
        using (SHA256 sha = SHA256.Create())
        {
            // SHA-256 gives 32 bytes, which is 44 Base64 characters, and only the first 16 are
            // kept.
            return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(input))).Substring(0, 16);
        }
    }

    public static void SimulateExpiredTrial()
    {
        // The date is stored Base64-encoded rather than in the yyyy-MM-dd|days form, and it is
        // written to all five paths, license.dat included.
        string content = EncryptDate(DateTime.Now.AddDays(-31d));
        foreach (string path in InstallPaths)
        {
            try
            {
                File.WriteAllText(path, content);
            }
            catch
            {
            }
        }
    }

    public static bool LicenseCheck(string msg = "פג תוקף תקופת הניסיון. יש לרכוש רישיון להפעלת אפשרות זו.", string caption = "רישוי")
    {
        // Because of short-circuiting, an activated machine never calls IsTrialExpired, which
        // rewrites the install files.
        if (!IsLicensed() && IsTrialExpired())
        {
            MessageBox.Show(msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return false;
        }
        return true;
    }

    public static int DecodeTrialCode(string code)
    {
        code = code.Trim().ToUpper();
        // The length check makes sure the two letters at positions 7 and 8 exist. UPTO45#DE gives
        // 45 from the digits and D=4, E=5 from the letters (A=1 to I=9, Z=0), so it returns 45,
        // while UPTO45#DF returns -1.
        if (!code.StartsWith("UPTO") || !code.Contains("#") || code.Length < 9)
        {
            return -1;
        }
        int hashIndex = code.IndexOf('#');
        if (hashIndex != 6)
        {
            return -1;
        }
        string numberPart = code.Substring(4, 2);
        string letterPart = code.Substring(hashIndex + 1, 2);
        int days;
        if (!int.TryParse(numberPart, out days))
        {
            return -1;
        }
        char tensChar = letterPart[0];
        char unitsChar = letterPart[1];
        int tens = tensChar == 'Z' ? 0 : tensChar - 'A' + 1;
        int units = unitsChar == 'Z' ? 0 : unitsChar - 'A' + 1;
        if (tens * 10 + units == days)
        {
            return days;
        }
        return -1;
    }

    public static int GetTrialLimit()
    {
        string path = Path.Combine(Application.StartupPath, "trial_limit.dat");
        int limit = 30;
        if (File.Exists(path))
        {
            string text = File.ReadAllText(path).Trim();
            // Substring(6, Length - 10) strips the six-character prefix and the four-character
            // suffix, so TRIAL-60-END yields 60. A parsed value is then clamped to 30..90.
            if (text.StartsWith("TRIAL-") && text.EndsWith("-END") && int.TryParse(text.Substring(6, text.Length - 10), out limit))
            {
                if (limit < 30) limit = 30;
                if (limit > 90) limit = 90;
            }
        }
        return limit;
    }

    public static void SetTrialLimit(int days)
    {
        if (days < 30) days = 30;
        if (days > 90) days = 90;
        // This writes the TRIAL-n-END form that GetTrialLimit parses.
        File.WriteAllText(Path.Combine(Application.StartupPath, "trial_limit.dat"), string.Format("TRIAL-{0}-END", days));
    }
}
