/*
 * Shows a topmost right-to-left dialog with one label describing the local time zone: its name,
 * whether it uses daylight saving time, whether that is in effect now, and the current UTC offset.
 * Escape closes the form, and ClsGlobals.SetTitl sets its title on Load.
 */
using System;
using System.Drawing;
using System.Net;
using System.Text.Json;
using System.Windows.Forms;


namespace LtmVew
{
  [System.ComponentModel.DesignerCategory("Code")]
  public class FrmTimeZone : Form {
    public FrmTimeZone () {
      AutoScaleDimensions=new SizeF(6F,13F);
      AutoScaleMode=AutoScaleMode.Font;
      ClientSize=new Size(800,450);
      Name="FrmTimeZone";
      RightToLeft=RightToLeft.Yes;
      RightToLeftLayout=true;
      StartPosition=FormStartPosition.CenterParent;
      Text="TimeZone";
      TopMost=true;
      ResumeLayout(false);
      PerformLayout();

      // Width and Height are set after ClientSize, so they decide the final size.
      Width=600; Height=500;
      Load+=(s,e)=> ClsGlobals.SetTitl(this, "איזור זמן", Color.Brown, Color.Green,28);
      KeyDown+=(s,e)=>{if(e.KeyCode==Keys.Escape)Close();};
      // Both calls run in the constructor, so the label is filled and the web request finishes
      // before the form can be shown.
      ShowTimeZone();
      Ipinfo();
    }
    void ShowTimeZone(){
      var tz=TimeZoneInfo.Local;
      var info=new Label{
        AutoSize=true,
        Font=new Font("Microsoft Sans Serif", 15.75f, FontStyle.Bold, GraphicsUnit.Point, 177),
        Location=new Point(25,100),
        Name="Info",
        RightToLeft=RightToLeft.Yes,
        Size=new Size(116,25),
        TabIndex=0,
        Text="34512353"
      };
      // The label's initial Text is replaced right after it is added.
      Controls.Add(info);
      // The offset is the one now, so a UTC+2 zone shows 03:00:00 while summer time is in effect.
      info.Text=(TimeZoneInfo.Local?.ToString()??"")+"\n"+
        $"אזור זמן נוכחי: {tz.DisplayName}\n"+
        $"האם משתמשים בשעון קיץ באזור זה? {(tz.SupportsDaylightSavingTime?"כן":"לא")}\n"+
        $"האם עכשיו זמן קיץ? {(tz.IsDaylightSavingTime(DateTime.Now)?"כן":"לא")}\n"+
        $"הפרש זמן מ־UTC: {tz.GetUtcOffset(DateTime.Now)}";
    }
    /// <summary>
    /// Downloads the ipinfo.io JSON synchronously and reads its timezone field, returning when it
    /// is missing or blank; any exception from the download or the parsing is swallowed.
    /// </summary>
    void Ipinfo(){
      using (var client=new WebClient()) {
        try {
          using(var json=JsonDocument.Parse(client.DownloadString("https://ipinfo.io/json"))) {
            var root=json.RootElement;
            var tzStr=root.TryGetProperty("timezone", out var tzElem)?tzElem.GetString():null;
            if(string.IsNullOrWhiteSpace(tzStr))return;
          }
        } catch(Exception) {}
      }
    }
  }
}
