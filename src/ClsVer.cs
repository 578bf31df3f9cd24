/*
 * Builds a display string from the executing assembly's version: the build time, decoded from
 * Build as days and Revision as two-second units after the base date in the code, followed by
 * Major, Minor and only the first digit of Build and MinorRevision.
 */
using System;
using System.IO;
using System.Reflection;


namespace LtmVew
{
  public static class ClsVer {
    static readonly string VersionFilePath=
  Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "last_version.txt");
    public static string GetVersion() {
      Version v=Assembly.GetExecutingAssembly().GetName().Version;
      if(v==null) return "גרסה לא זמינה";
      var startOfEpoch=new DateTime(2000, 1, 1);
      var buildDT=startOfEpoch
        .AddDays(v.Build)
        .AddSeconds(v.Revision*2);
      string justVer=$"{v.Major}.{v.Minor}.{v.Build.ToString()[0]}.{v.MinorRevision.ToString()[0]}";
      string justDate=buildDT.ToString("dd/MM/yyyy    HH:mm:ss");
      return "   ("+justDate+")  "+justVer;
    }
  }
}
