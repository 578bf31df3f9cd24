/*
 * A transparent control that draws right-to-left text as an optional title line followed by
 * content lines, which it wraps to its width and scrolls upward on a timer when they fill the
 * area. Each paint recomputes paintRect, rewraps _text through WrapText into titleLine and
 * contentLines, and lets UpdateScrollState start or stop the timer. Each tick moves scrollOffset
 * and scrollIndex and invalidates, which causes the next paint. Content lines holding the marker
 * \<> or \>< are drawn as two parts. ShowRct and ShowPad add hatched overlays with handle marks
 * and store eight hit rectangles in rectPad.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace LtmVew
{
  [DesignerCategory("Code")]
  public class ClsAreaControl : Control {
    /// <summary>
    /// Set by WrapText on every paint to the first wrapped line when HasTitleLine is on, otherwise
    /// null, so values assigned from outside are overwritten.
    /// </summary>
    public string titleLine;
    /// <summary>
    /// Rebuilt by WrapText on every paint; each entry fits the padded width, and blank paragraphs
    /// are kept as "".
    /// </summary>
    readonly List<string> contentLines=new List<string>();
    /// <summary>
    /// Pixels the first drawn line has slid up; the tick loop keeps it below contentLineHeight.
    /// </summary>
    float scrollOffset=0;
    readonly Timer scrollTimer;
    float contentLineHeight=0;
    float titleHeight=0;
    string _text="";
    /// <summary>
    /// Index in contentLines of the first drawn line; it wraps modulo Count, so the content loops.
    /// </summary>
    int scrollIndex=0;
    Color? _titleColor;
    public bool ShowPad = false;
    public bool ShowRct = false;
    /// <summary>
    /// Filled by GetHandleRects during paint; when both ShowRct and ShowPad are on, the padded
    /// rectangle's handles replace the outer ones.
    /// </summary>
    public Rectangle[] rectPad = new Rectangle[8];
    Rectangle paintRect;
    public Point TitleShadowOffset { get; set; }=new Point(3, 3);
    public Brush TitleShadowBrush { get; set; }=Brushes.Gray;
    /// <summary>
    /// Read only once, in the constructor, so later changes do not reach the timer.
    /// </summary>
    public int ScrollInterval { get; set; }=1;
    public bool ForceScroll { get; set; }=false;
    public Font TitleFont { get; set; }
    public Color TitleColor{get=>_titleColor??ForeColor;set=>_titleColor=value;}
    public bool HasTitleLine { get; set; }=true;
    public float SpsTtlCntnt { get; set; }
    /// <summary>
    /// Pixels added to scrollOffset per tick; at the default 0 the timer runs but nothing moves.
    /// </summary>
    public int ScrollSpeed { get; set; }
    public ContentAlignment TextAlign { get; set; }=ContentAlignment.MiddleCenter;
    public bool SwapSplitParts { get; set; }
    public bool TitleShadow { get; set; }
    /// <summary>
    /// Only the value 270 changes drawing; any other value draws unrotated.
    /// </summary>
    public float Rotate = 0;
    /// <summary>
    /// Scroll position is reset only when the text really changes, and null is stored as "".
    /// </summary>
    public override string Text {
      get=>_text;
      set {
        var v=value??"";
        if(_text!=v) {
          _text=v;
          scrollIndex=0; scrollOffset=0;
          Invalidate();
        }
      }
    }

    public ClsAreaControl() {
      SetStyle(ControlStyles.SupportsTransparentBackColor, true);
      SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
      SetStyle(ControlStyles.AllPaintingInWmPaint, true);
      SetStyle(ControlStyles.UserPaint, true);
      SetStyle(ControlStyles.ResizeRedraw, true);
      Paint+=OnPaint;
      BackColor=Color.Transparent;
      DoubleBuffered=true;
      Padding=new Padding(0);
      scrollTimer=new Timer { Interval=ScrollInterval };
      // Example: contentLineHeight 20, scrollOffset 15, ScrollSpeed 10 gives 25, then the loop
      // subtracts 20 to leave 5 and advances scrollIndex by one; a speed above one line height
      // advances several lines per tick.
      scrollTimer.Tick+=(s, e) =>
      {
        // With no content the timer stops itself; UpdateScrollState restarts it after a later
        // wrap.
        if(contentLines.Count==0) { scrollOffset=0; scrollIndex=0; scrollTimer.Stop(); return; }
        scrollOffset+=ScrollSpeed;
        while(scrollOffset>=contentLineHeight) {
          scrollOffset-=contentLineHeight;
          scrollIndex=(scrollIndex+1)%contentLines.Count;
        }
        Invalidate();
      };
    }
    void OnPaint(object sender, PaintEventArgs e) {
      var g=e.Graphics;
      // paintRect is recomputed on every paint, so wrapping follows the current size and rotation.
      paintRect=DisplayRectangle;
      // Width and height of paintRect are swapped, and the transforms map (0,0) to the control's
      // bottom-left corner, so text laid out in the swapped size runs from the bottom edge upward.
      if(Rotate==270) {
        paintRect=SwpRct(paintRect);
        g.TranslateTransform(Width/2f, Height/2f);
        g.RotateTransform(270);
        g.TranslateTransform(-Height/2f, -Width/2f);
      }
      // Must follow the paintRect assignment, because WrapText measures against paintRect.
      WrapText();
      float y=Padding.Top;
      if(ShowRct) {
        // One pixel is taken off each size so the right and bottom edges fall on visible pixels.
        var rct = new Rectangle(0, 0, paintRect.Width-1, paintRect.Height-1);
        using(var pen=new Pen(Color.Red, 2)) {
          g.DrawRectangle(pen, rct);
          using(var hatch=new HatchBrush(HatchStyle.DarkDownwardDiagonal, Color.FromArgb(128, Color.Red), Color.Transparent))
            g.FillRectangle(hatch, rct);
          // Handle length comes from the form's client size, so the marks keep one size across
          // controls of the same form.
          DrawLineHandles(FindForm().ClientSize, rct, Color.PaleVioletRed, 4f, .12f, g);
          rectPad=GetHandleRects(rct, .06f, 4);
        }
      }
      if(ShowPad) {
        using(var pen=new Pen(Color.Green, 2)) {
          // The padded overlay is skipped when padding leaves no more than one pixel of width or
          // height.
          int PadWidth = paintRect.Width-Padding.Horizontal-1, PadHeight=paintRect.Height-Padding.Vertical-1;
          if(PadWidth>1 && PadHeight>1) {
            var rect = new Rectangle(Padding.Left, Padding.Top, paintRect.Width-Padding.Horizontal, paintRect.Height-Padding.Vertical);
            g.DrawRectangle(pen, rect);
            using(var hatch=new HatchBrush(HatchStyle.DarkDownwardDiagonal, Color.FromArgb(128, Color.Green), Color.Transparent))
              g.FillRectangle(hatch, rect);
            DrawLineHandles(FindForm().ClientSize, rect, Color.LightSeaGreen, 4f, .12f, g);
            rectPad=GetHandleRects(rect, .06f, 4);
          }
        }
      }
      if(HasTitleLine && titleLine!=null) {
        using var titleSF=new StringFormat {
          Alignment=StringAlignment.Center,
          LineAlignment=StringAlignment.Near,
          FormatFlags=StringFormatFlags.DirectionRightToLeft
        };
        var font=TitleFont??Font;
        var rectTitle=new RectangleF(Padding.Left, y, paintRect.Width-Padding.Horizontal, titleHeight);
        // The shadow is drawn first so the title is painted over it.
        if(TitleShadow) {
          var shadowRect=new RectangleF(
              rectTitle.X+TitleShadowOffset.X,
              rectTitle.Y+TitleShadowOffset.Y,
              rectTitle.Width,
              rectTitle.Height
          );
          g.DrawString(titleLine, font, TitleShadowBrush, shadowRect, titleSF);
        }
        using(var titleBrush=new SolidBrush(TitleColor))
          g.DrawString(titleLine, font, titleBrush, rectTitle, titleSF);
        y+=titleHeight;
      }
      // The gap is added even when no title is drawn.
      y+=SpsTtlCntnt;
      using var sf=new StringFormat {
        Alignment=ToHorizontalAlignment(TextAlign),
        LineAlignment=StringAlignment.Near,
        FormatFlags=StringFormatFlags.DirectionRightToLeft
      };
      // Starting above y by scrollOffset lets the first line slide partly out of view between
      // ticks.
      float ty=y-scrollOffset;
      int cnt=0;
      // Only lines that end above the bottom padding are drawn, and at most Count of them, so no
      // line repeats in one frame. Example: height 200, no padding, y 30, line height 20, offset 5
      // gives ty 25, 45 … 165, which is eight lines.
      while(ty+contentLineHeight<paintRect.Height-Padding.Bottom && contentLines.Count>0 && cnt<contentLines.Count) {
        int idx = (scrollIndex+cnt)%contentLines.Count;
        string line = contentLines[idx];
        using(var brush=new SolidBrush(ForeColor)) {
          var rectLine=new RectangleF(Padding.Left, ty, paintRect.Width-Padding.Horizontal, contentLineHeight);
          // If a line holds both markers, \<> is used.
          if(line.Contains("\\<>") || line.Contains("\\><")) {
            string sep = line.Contains("\\<>") ? "\\<>" : "\\><";
            // Only the first two parts are drawn, each trimmed.
            var parts = line.Split(new[] { sep }, StringSplitOptions.None);
            string left  = parts.Length>0?parts[0].Trim():"";
            string right = parts.Length>1?parts[1].Trim():"";
            if(SwapSplitParts) { var tmp=left; left=right; right=tmp; }
            // \<> splits the width into equal halves; because of DirectionRightToLeft, Far places
            // the left part against the left edge of the left half, and the right part is
            // left-aligned in the right half without right-to-left layout.
            if(sep=="\\<>") {
              float halfWidth=(paintRect.Width-Padding.Horizontal)/2f;
              var leftRect=new RectangleF(Padding.Left, ty, halfWidth, contentLineHeight);
              var rightRect=new RectangleF(Padding.Left+halfWidth, ty, halfWidth, contentLineHeight);
              using(var sfRight=new StringFormat {
                Alignment=StringAlignment.Far,
                LineAlignment=StringAlignment.Near,
                FormatFlags=StringFormatFlags.DirectionRightToLeft
              })
                g.DrawString(left, Font, brush, leftRect, sfRight);
              using(var sfLeft=new StringFormat {
                Alignment=StringAlignment.Near,
                LineAlignment=StringAlignment.Near,
                FormatFlags=0
              })
                g.DrawString(right, Font, brush, rightRect, sfLeft);
            } else {
              // \>< puts the left part at the left padding and the right part after a gap that
              // fills the rest of the width, at least 10 pixels. Example: width 300, widths 100
              // and 80 give gap 120, so the right part ends flush at 300.
              var lw=g.MeasureString(left, Font).Width;
              var rw=g.MeasureString(right, Font).Width;
              var totalWidth=lw+rw;
              var gap=Math.Max(paintRect.Width-Padding.Horizontal-totalWidth, 10f);
              float xLeft=Padding.Left;
              float xRight=Padding.Left+lw+gap;
              g.DrawString(left, Font, brush, new PointF(xLeft, ty));
              g.DrawString(right, Font, brush, new PointF(xRight, ty));
            }
          } else {
            // Plain lines use sf, whose alignment comes from TextAlign through
            // ToHorizontalAlignment.
            g.DrawString(line, Font, brush, rectLine, sf);
          }
        }
        ty+=contentLineHeight;
        cnt++;
      }
    }
    /// <summary>
    /// Wraps in two passes on each call. _text keeps the text as set, so it wraps afresh when the
    /// size changes.
    /// </summary>
    void WrapText() {
      // On the early return below, contentLines stays empty and titleLine null, so nothing is
      // drawn and the next tick stops the timer.
      contentLines.Clear();
      titleLine=null;
      if(string.IsNullOrEmpty(_text)||paintRect.Width<=0||paintRect.Height<=0) return;
      using(var g=CreateGraphics()) {
        var font=Font;
        var titleFont=TitleFont??font;
        using var sf=new StringFormat { FormatFlags=StringFormatFlags.MeasureTrailingSpaces, Trimming=StringTrimming.Word };
        sf.FormatFlags&=~StringFormatFlags.NoWrap;
        int W=paintRect.Width-Padding.Horizontal;
        // The first pass breaks lines with unbounded measurement; the loop below then measures
        // each result again with the layout width and sf.
        var lines=AutoInsertNewlines(_text, g, Font, W).Split(new[] { "\n" }, StringSplitOptions.None);
        int nStart=0;
        // The title is the first wrapped line, even when blank, so the overflow of a long first
        // paragraph becomes content.
        if(HasTitleLine && lines.Length>0) {
          titleLine=lines[0];
          titleHeight=titleFont.GetHeight(g);
          nStart=1;
        } else {
          titleHeight=0;
        }
        contentLineHeight=font.GetHeight(g);
        for(int n=nStart;n<lines.Length;n++) {
          var para=lines[n];
          if(string.IsNullOrWhiteSpace(para)) { contentLines.Add(""); continue; }
          var txt=para;
          while(!string.IsNullOrEmpty(txt)) {
            int len=txt.Length;
            // Shrinks the candidate one character at a time until it measures within the padded
            // width.
            while(len>0) {
              var test=txt.Substring(0, len);
              if(g.MeasureString(test, font, paintRect.Width-Padding.Horizontal, sf).Width<=paintRect.Width-Padding.Horizontal) break;
              len--;
            }
            // Forces at least one character so the loop advances even when a single character is
            // too wide.
            if(len==0) len=1;
            var chunk=txt.Substring(0, len);
            // When the text is cut, it backs up to the last space after index 0. Example: if "abc
            // def ghi" fits to "abc def g", the chunk becomes "abc def" and "ghi" continues.
            if(len<txt.Length) {
              int brk=chunk.LastIndexOf(' ');
              if(brk>0) { len=brk; chunk=txt.Substring(0, len); }
            }
            contentLines.Add(chunk.TrimEnd());
            txt=txt.Substring(len).TrimStart();
          }
        }
        UpdateScrollState();
      }
    }
    void UpdateScrollState() {
      int vis=MaxVisibleLines();
      if(ForceScroll || contentLines.Count>=vis) scrollTimer.Start();
      else {
        // Stopping also resets the position, so content that fits is drawn from its first line.
        scrollTimer.Stop();
        scrollOffset=0;
        scrollIndex=0;
      }
    }
    int MaxVisibleLines() {
      return (int)Math.Floor((paintRect.Height-Padding.Vertical-titleHeight)/contentLineHeight);
    }
    /// <summary>
    /// With DirectionRightToLeft, Near is the right edge and Far the left, so left alignments map
    /// to Far and right ones to Near; the vertical part of ContentAlignment is ignored.
    /// </summary>
    static StringAlignment ToHorizontalAlignment(ContentAlignment align) {
      switch(align) {
        case ContentAlignment.TopLeft:
        case ContentAlignment.MiddleLeft:
        case ContentAlignment.BottomLeft: return StringAlignment.Far;
        case ContentAlignment.TopCenter:
        case ContentAlignment.MiddleCenter:
        case ContentAlignment.BottomCenter: return StringAlignment.Center;
        case ContentAlignment.TopRight:
        case ContentAlignment.MiddleRight:
        case ContentAlignment.BottomRight:
        default:
          return StringAlignment.Near;
      }
    }
    /// <summary>
    /// Splits the text on CRLF or LF and breaks each line with the same shrink-then-back-to-space
    /// rule as WrapText, keeping blank lines as "" and joining the result with "\n" for WrapText to
    /// split again.
    /// </summary>
    string AutoInsertNewlines(string text, Graphics g, Font font, int maxWidth) {
      var resultLines=new List<string>();
      var rawLines=text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
      foreach(var rawLine in rawLines) {
        var remaining=rawLine;
        if(string.IsNullOrWhiteSpace(remaining)) {
          resultLines.Add("");
          continue;
        }
        while(!string.IsNullOrEmpty(remaining)) {
          int charsFit=remaining.Length;
          while(charsFit>0) {
            var sub=remaining.Substring(0, charsFit);
            var size=g.MeasureString(sub, font);
            if(size.Width<=maxWidth) break;
            charsFit--;
          }
          if(charsFit==0) charsFit=1;
          var segment=remaining.Substring(0, charsFit);
          if(charsFit<remaining.Length) {
            int brk=segment.LastIndexOf(' ');
            if(brk>0) {
              charsFit=brk;
              segment=remaining.Substring(0, charsFit);
            }
          }
          resultLines.Add(segment.TrimEnd());
          remaining=remaining.Substring(charsFit).TrimStart();
        }
      }
      return string.Join("\n", resultLines);
    }

    /// <summary>
    /// Keeps the origin and swaps width and height.
    /// </summary>
    Rectangle SwpRct(Rectangle r) =>new Rectangle(r.Left, r.Top, r.Height, r.Width);
    /// <summary>
    /// Draws twelve segments, two at each corner and one centered on each side. Length is the
    /// larger side of sz times pct over 8, capped at a third of the rectangle's side. Example: an
    /// 800 by 600 size with pct .12 gives 12 pixels. Smoothing and pixel offset modes are restored
    /// afterward, so the caller's Graphics state is unchanged.
    /// </summary>
    public static void DrawLineHandles(
      Size sz,
        Rectangle r,
      Color color,
      float thickness,
      float pct,
        Graphics g
  ) {
      int fullLength=(int)(Math.Max(sz.Width, sz.Height)*pct / 8);
      int xInset=Math.Min(fullLength, r.Width/3);
      int yInset=Math.Min(fullLength, r.Height/3);
      var prevMode=g.SmoothingMode;
      var prevPx=g.PixelOffsetMode;
      g.SmoothingMode=SmoothingMode.None;
      g.PixelOffsetMode=PixelOffsetMode.Half;
      using(var p=new Pen(color, thickness)) {
        p.LineJoin=LineJoin.Miter;
        int left=r.Left, right=r.Right, xCenter=r.Left+r.Width/2;
        int top=r.Top, bottom=r.Bottom, yCenter=r.Top+r.Height/2;
        var contrast=Color.White;
        DrawFancyHandle(g, left, top, left+xInset, top, thickness, color, contrast);
        DrawFancyHandle(g, left, top, left, top+yInset, thickness, color, contrast);
        DrawFancyHandle(g, right-xInset, top, right, top, thickness, color, contrast);
        DrawFancyHandle(g, right, top, right, top+yInset, thickness, color, contrast);
        DrawFancyHandle(g, left, bottom, left+xInset, bottom, thickness, color, contrast);
        DrawFancyHandle(g, left, bottom-yInset, left, bottom, thickness, color, contrast);
        DrawFancyHandle(g, right-xInset, bottom, right, bottom, thickness, color, contrast);
        DrawFancyHandle(g, right, bottom-yInset, right, bottom, thickness, color, contrast);
        DrawFancyHandle(g, xCenter-xInset/2, top, xCenter+xInset/2, top, thickness, color, contrast);
        DrawFancyHandle(g, xCenter-xInset/2, bottom, xCenter+xInset/2, bottom, thickness, color, contrast);
        DrawFancyHandle(g, left, yCenter-yInset/2, left, yCenter+yInset/2, thickness, color, contrast);
        DrawFancyHandle(g, right, yCenter-yInset/2, right, yCenter+yInset/2, thickness, color, contrast);
      }
      g.SmoothingMode=prevMode;
      g.PixelOffsetMode=prevPx;
    }


    /// <summary>
    /// Returns eight squares of side 2 × half centered on the corners and side midpoints, where
    /// half is the larger of minPx and the shorter side times pct. Example: 200 by 100 with pct .06
    /// and minPx 4 gives half 6, so 12-pixel squares.
    /// </summary>
    public static Rectangle[] GetHandleRects(Rectangle r, float pct, int minPx=6) {
      int half=Math.Max(minPx, (int)(Math.Min(r.Width, r.Height)*pct));
      Rectangle C(int cx, int cy) =>new Rectangle(cx-half, cy-half, 2*half, 2*half);
      int xL=r.Left;
      int xC=r.Left+r.Width/2;
      int xR=r.Right;
      int yT=r.Top;
      int yC=r.Top+r.Height/2;
      int yB=r.Bottom;
      return new[]
      {
        C(xL, yT),                // 0:↖
        C(xC, yT),                // 1:↑
        C(xR, yT),                // 2:↗
        C(xR, yC),                // 3:→
        C(xR, yB),                // 4:↘
        C(xC, yB),                // 5:↓
        C(xL, yB),                // 6:↙
        C(xL, yC),                // 7:←
    };
    }

    /// <summary>
    /// The thinner contrast line, at least one pixel, is drawn over the main line, leaving a stripe
    /// down its middle.
    /// </summary>
    private static void DrawFancyHandle(
      Graphics g,
      int x1, int y1,
      int x2, int y2,
      float thickness,
      Color main,
      Color contrast
  ) {
      using(var p=new Pen(main, thickness)) {
        using(var c=new Pen(contrast, Math.Max(1, thickness/2f))) {
          p.LineJoin=LineJoin.Miter;
          c.LineJoin=LineJoin.Miter;
          g.DrawLine(p, x1, y1, x2, y2);
          g.DrawLine(c, x1, y1, x2, y2);
        }
      }
    }
  }
}
