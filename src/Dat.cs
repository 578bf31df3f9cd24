/*
 * Converts dates between the civil calendar (leap year every fourth year up to 1582, century rule
 * after it, with the October 1582 gap) and the Hebrew calendar through one absolute day count,
 * then derives from the Hebrew date the year's signs, weekly reading, daily page, counted days,
 * holiday texts and a table of day times for a chosen place. A constructor sets one side and calls
 * LazSwpHeb or HebSwpLaz, which fill the other side plus deys, Wyom and adr; then StartStrings and
 * StartLocations load the lookup lists. Display methods such as GetEvnts, GetAryTim, DatHeb and
 * DatLaz only read that state. StartEvents sets dgl, which GetAryTim reads, so times for a date
 * should be built after its events. Each stepping method changes one side and ends with a
 * conversion, so the two sides stay on the same day.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace LtmVew
{
    /// <summary>
    /// Instances are mutable; every public stepping method finishes by re-running a conversion so
    /// that the civil and Hebrew fields describe the same day.
    /// </summary>
    internal class Dat
    {
        // נתוני יום
        private long yer;// השנה בלוח לזועזי
        /// <summary>
        /// There is no year 0: the conversions and stepping methods jump from -1 to 1, and PMyer
        /// keeps the value within -3761..107240.
        /// </summary>
        private int mon;//מספר החודש הלועזי
        private int dey;//היום בחודש הלועזי
        /// <summary>
        /// Kept within 1..110999 by PMshna and the limit checks of the Hebrew stepping methods.
        /// </summary>
        private long shna;//שנה בלוח העברי
        /// <summary>
        /// 1..12, or 1..13 when adr is set; in a 13-month year each month after the fifth has a
        /// number one higher.
        /// </summary>
        private int hodsh;//החודש בלוח העברי
        /// <summary>
        /// 1 up to the month length that MaxYom reports (29 or 30).
        /// </summary>
        private int yom;//היום בחודש העברי
        /// <summary>
        /// This absolute day is the pivot of both conversions, and it is also the source of Wyom,
        /// which is deys % 7 + 1.
        /// </summary>
        private long deys;  //     מספר היום בשנים
        /// <summary>
        /// Holds 1..7; StrDay maps 7 to Saturday, and StartEvents, GetEvnts and GetAryTim test for
        /// 7.
        /// </summary>
        private int Wyom;// היום בשבוע
        /// <summary>
        /// True when GetAdr reports a 13-month year for shna; both conversions set it.
        /// </summary>
        private bool adr;
        /// <summary>
        /// Holds 0, 1 or 2 for the current day, set by StartEvents and read by GetAryTim to choose
        /// the evening time. It keeps its old value until StartEvents runs again.
        /// </summary>
        private int dgl;
        /// <summary>
        /// Set by StartGoodDays; it stays false unless the current Hebrew date matches one of that
        /// method's tests.
        /// </summary>
        private bool GoodDays;

        /// <summary>
        /// Text built by ShabatMbrcin; it stays empty when the scanned week holds no month start
        /// that sets it.
        /// </summary>
        private string ShabatM;

        /// <summary>
        /// GetAryTim fills it with 15 labels in display order, but only the first 12 are copied
        /// into TimDey.
        /// </summary>
        private readonly string[] TimDeyTitl = new string[15];//   מחרוזת מצב הזמנים
        /// <summary>
        /// Parallel to TimDeyTitl: the hh:mm text for each display position.
        /// </summary>
        private readonly string[] SlctTim = new string[15];
        /// <summary>
        /// Row 0 holds the labels and row 1 the hh:mm strings, in columns 0..11; only GetAryTim
        /// writes it.
        /// </summary>
        public readonly string[,] TimDey = new string[2, 12];//   מחרוזת מצב הזמנים
        /// <summary>
        /// A count of whole hours; GetAryTim adds it to the zone difference and multiplies the sum
        /// by 60.
        /// </summary>
        public int DifTim;//      מצב סטיית השעון
        /// <summary>
        /// Index into Tim used by GetAryTim; entry 0 is the reference whose Len, Wid and Dis every
        /// other place is measured against.
        /// </summary>
        public int Place;
        /// <summary>
        /// Page counts per tractate, in the same order as Chapters; StartStrings expands them into
        /// Page.
        /// </summary>
        private readonly ArrayList Pages = new ArrayList();
        private readonly ArrayList Chapters = new ArrayList();
        /// <summary>
        /// One entry per page, coded as tractate number * 1000 + page, with pages starting at 2;
        /// Yomi indexes it in a cycle.
        /// </summary>
        private readonly ArrayList Page = new ArrayList();
        /// <summary>
        /// Reading names, addressed by the 1-based numbers stored in PointerAffair, so their order
        /// is significant.
        /// </summary>
        private readonly ArrayList Affairs = new ArrayList();
        private readonly ArrayList Holidays = new ArrayList();
        /// <summary>
        /// Fourteen schedule strings, one per year type; GetParasha picks row GetSimn - 1 and reads
        /// one 3-digit Affairs number per week.
        /// </summary>
        private readonly ArrayList PointerAffair = new ArrayList();
        /// <summary>
        /// StartEvents clears and refills it; the order in which entries are added is the order in
        /// which they are displayed.
        /// </summary>
        private readonly ArrayList AryEvnt = new ArrayList();// arylist ruturn from starevents
        /// <summary>
        /// Slots 0..119 can hold places; slot 120 is not a place, and StartLocations stores the
        /// index of the last filled entry in its Len.
        /// </summary>
        public readonly LocalInfo[] Tim = new LocalInfo[121];
        /// <summary>
        /// Fields per place as GetAryTim uses them: Len and Wid feed the longitude and latitude
        /// shifts, Dis is an hour offset, and DifSunIn, DifSunOut and DifNer are minute
        /// adjustments.
        /// </summary>
        public struct LocalInfo
        {
            public string Nem;
            public int Dis;
            public double Len;
            public double Wid;
            public double Heg;
            public double DifSunIn;
            public double DifSunOut;
            public double DifNer;
        };
        /// <summary>
        /// Starts at today's civil date from the system clock and derives the Hebrew side from it.
        /// </summary>
        public Dat(){
            yer=DateTime.Now.Year;
            mon=DateTime.Now.Month;
            dey=DateTime.Now.Day;
            LazSwpHeb(yer,mon,dey);
            StartStrings();
            StartLocations();
        }
        /// <summary>
        /// When swp is true the three numbers are read as Hebrew year, month and day; otherwise as
        /// civil year, month and day. Both paths load the lookup lists, so every instance rebuilds
        /// them, including the short-lived copies made by StrtMon, StrtHodsh and ShabatMbrcin.
        /// </summary>
        public Dat(long sy,int hm,int yd,bool swp){
            if (swp==true){
                shna=sy;hodsh=hm;yom=yd;HebSwpLaz(shna,hodsh,yom);
            } else{
                yer=sy;mon=hm;dey=yd;LazSwpHeb(yer,mon,dey);
            }
            StartStrings();
            StartLocations();
        }
       
        /// <summary>
        /// Finds the Hebrew date whose absolute day equals that of the civil date. It starts from
        /// the guess shna = yer + 3760 (one more for years before 1, and never 0), moves shna a
        /// year at a time until the day offset from the Hebrew year's first day lies inside that
        /// year, then scans month starts to set hodsh and yom. Example: 2000 gives the guess 5760,
        /// and the loops then settle on 5760 or 5761 depending on the month.
        /// </summary>
        public void LazSwpHeb(long yer,int mon,int dey){
            // With month 1 and day 1, GetYmyShnim returns the absolute day of the first day of the
            // guessed year.
            hodsh=1;yom=1;
            shna = yer + 3760;
            if (yer < 1) {
                shna += 1;
            }
            if (shna == 0) {
                shna += 1;
            }
            // The absolute day of the civil date, stored because Wyom and later lookups depend on
            // it.
            deys = this.GetDeysYears(yer, mon, dey);
            long subtot = deys - (GetYmyShnim(shna, hodsh, yom));
            // The guess lies after the date, so step back a year until the year's first day falls
            // on or before deys.
            while (subtot < 0) {
                shna -= 1;
                subtot = deys - (GetYmyShnim(shna, hodsh, yom));
            }
            // subtot is the 0-based day inside the Hebrew year; once it reaches the year length
            // from GetYmim, the date belongs to a later year.
            while (subtot >= (GetYmim(shna))) {
                shna += 1;
                subtot = deys - (GetYmyShnim(shna, hodsh, yom));
            }
            // When subtot is 0, hodsh stays 1 and the line below gives yom = 1.
            if (subtot > 0) {
                hodsh = 1;
                // GetYomsHodshs(type, h) is the day count through month h for that year type, so
                // the loop stops at the first month that ends after subtot. The type index
                // GetSimn2 + 3 * GetAdr - 1 picks one of the six rows.
                while (subtot >= (GetYomsHodshs(GetSimn2(shna) + GetAdr(shna) * 3 - 1, hodsh))) {
                    hodsh += 1;
                }
            }
            // yom is 1 plus the offset past the start of month hodsh; the value at hodsh - 1 gives
            // where that month starts.
            yom = (int)(1 + subtot - (GetYomsHodshs(GetSimn2(shna) + GetAdr(shna) * 3 - 1, hodsh - 1)));
            // A civil day 5..14 of October 1582 has the same absolute day as the day ten later,
            // because GetDeysYears subtracts the correction only from the 15th on. Adding 10
            // therefore stores the date that really carries this deys.
            if (yer == 1582 && mon == 10 && dey > 4 && dey < 15){
                dey += 10;
            }
            // Weekday 1..7 from the absolute day; it depends only on deys, so both conversion
            // directions agree.
            Wyom = (int)(deys % 7) + 1;
            // The fields are written last because the parameters shadow them throughout the
            // computation, and dey may have been shifted just above.
            this.adr = GetAdr(shna) != 0;
            this.yer = yer;
            this.mon = mon;
            this.dey = dey;
        }
        /// <summary>
        /// Mirror of LazSwpHeb: it takes the absolute day from GetYmyShnim, guesses yer = shna -
        /// 3761 (one less below 3762), walks whole civil years while skipping year 0, and then
        /// scans months with DeyMons.
        /// </summary>
        public void HebSwpLaz(long shna,int hodsh,int yom){
            dey=1;mon=1;
            yer = (shna - 3761);
            if (shna < 3762) {
                yer -= 1;
            }
            deys =(int) GetYmyShnim(shna, hodsh, yom);
            // Days from 1 January of the guessed civil year to the Hebrew date.
            long subtot = deys - GetDeysYears(yer, mon, dey);
            while (subtot < 0) {
                yer -= 1;
                // There is no civil year 0: stepping down from 1 lands on -1 here, and stepping up
                // from -1 lands on 1 below.
                if (yer == 0) {
                    yer = -1;
                }
                subtot = deys - GetDeysYears(yer, mon, dey);
            }
            // DeyMons(yer, 12) serves as the length of civil year yer; subtot must fall below it.
            while (subtot >= (DeyMons(yer, 12))) {
                yer += 1;
                if (yer == 0) {
                    yer = 1;
                }
                subtot = deys - GetDeysYears(yer, mon, dey);
            }
            if (subtot > 0) {
                mon = 1;
                // DeyMons(yer, mon) is the day count through month mon, so this stops at the first
                // month that ends after subtot.
                while (subtot >= (DeyMons(yer, mon))) {
                    mon += 1;
                }
            }
            // The day is 1 plus the offset past the day count of the preceding month.
            dey = (int)((1 + subtot) - (DeyMons(yer, mon - 1)));
            // Inside October 1582 the computed day counts without the ten skipped days, so any day
            // after the 4th is moved up by ten; a computed 5 becomes 15.
            if (yer == 1582 && mon == 10 && dey > 4){
                dey += 10;
            }
            Wyom = (int)(deys % 7) + 1;
            // Unlike LazSwpHeb, the Hebrew fields keep the values passed in, so a yom past the
            // month's end is stored as given while the civil fields follow the absolute day.
            this.adr = (GetAdr(shna) != 0);
            this.shna = shna;
            this.hodsh = hodsh;
            this.yom = yom;
        }
        /// <summary>
        /// Absolute day of a civil date, on the same scale as GetYmyShnim. Years are re-based as
        /// yer1 = yer + 3761 (one more before year 1) and counted at 365 days plus one day per four
        /// years; bnd2 then removes the century correction from October 1582 on. Example: for 2000,
        /// bnd2 = 10 + 399/100 - 399/400 = 10 + 3 - 0 = 13; for 15 October 1582 it is 10 + 0 - 0 =
        /// 10, since integer division of -19 gives 0.
        /// </summary>
        public long GetDeysYears(long yer, int mon, int dey){
            long bnd2 = 0;
            int yer1 = (int)(yer + 3761);
            if (yer < 1) {
                yer1 += 1;
            }
            if (yer > 1582 || (yer == 1582 && mon == 10 && dey > 14)){
                bnd2 = 10 + ((yer - 1601) / 100) - ((yer - 1601) / 400);
            }
            // Math.Abs keeps the quarter-day term from going negative for yer1 below 2, and
            // DeyMons(yer, mon - 1) adds the days of the months before mon.
            long subtot = Math.Abs(yer1 - 2) / 4 + ((yer1 - 2) * 365) - (yer1 == 1 ? 1 : 0) + 86 + DeyMons(yer, mon - 1) + dey - bnd2;
            return subtot;
        }
        /// <summary>
        /// Reads a 3-digit field from three 39-character rows of 13 fields (mon 0..12): row 0 when
        /// GetFbro returns 0, row 1 when it returns 1, and row 2 for 1582 only. Callers treat the
        /// field at mon as the day count through month mon, so DeyMons(yer, 0) is 0 and
        /// DeyMons(yer, 12) is the year length. A mon outside 0..12 makes Substring throw.
        /// </summary>
        public static int DeyMons(long yer, int mon){
            int sw = (yer == 1582) ? 2 : GetFbro(yer);
            string daym = "000031059090120151181212243273304334365000031060091121152182213244274305335366000" +
                        "031059090120151181212243273294324355";
            return int.Parse(daym.Substring(sw * 39 + mon * 3, 3));
        }

        /// <summary>
        /// Returns 1 for a civil leap year and 0 otherwise. Up to 1582, every fourth year is a leap
        /// year, using (yer + 3761) % 4 for years before 1. 1582 itself is never a leap year. After
        /// 1582, century years not divisible by 400 are also excluded. Examples: 1500 gives 1, 1900
        /// gives 0, 2000 gives 1, and -1 gives 1 because 3760 % 4 is 0.
        /// </summary>
        public static int GetFbro(long yer) {
            int yah = (int)(yer % 4);
            int tok = (int)(yer % 100);
            int ar = (int)(yer % 400);
            if (yer < 1) {
                yah = (int)((yer + 3761) % 4);
            }
            if (yer >= 1582 || yah != 0) {
                if (yer <= 1582 || yah != 0 || (tok == 0 && ar != 0)) {
                    return 0;
                }
            }
            return 1;
        }
        /// <summary>
        /// Absolute day of a Hebrew date. shot months from GetMolds are counted as 29 days each,
        /// plus the whole days carried from their 12 hours and 793 parts each (1080 parts to the
        /// hour, 24 hours to the day) with fixed starting offsets. To that it adds the days before
        /// month hodsh, yom, and the 0..6 day move from the molad weekday (GetMoldShna) to the
        /// weekday GetSimn1 picks. Example: molad on weekday 1 and GetSimn1 of 2 adds one day.
        /// </summary>
        public long GetYmyShnim(long shna, int hodsh, int yom){
            int sm2;
            long shot;
            long bnd;
            shot = (GetMolds(shna));
            sm2 = GetYomsHodshs((GetSimn2(shna) + GetAdr(shna) * 3 - 1), hodsh - 1);
            bnd = ((shot * 29) + (int)((((shot * 12) + 5 + (int)(((shot) * 793 + 204) / 1080)) / 24)) + sm2 + yom + (GetSimn1(shna) - GetMoldShna(shna) + 7) % 7);
            return bnd;
        }
        /// <summary>
        /// Number of months before year shna: 235 for each completed 19-year cycle, 12 for each
        /// completed year of the current cycle, plus the truncated (position / 2.7 + 0.04) for the
        /// extra months. Example: shna 4 gives 0 + 36 + (int)(3 / 2.7 + 0.04) = 36 + 1 = 37.
        /// </summary>
        public static long GetMolds(long shna){
            return ((int)((int)((shna - 1) / 19) * 235 + (shna - 1) % 19 * 12 + ((shna - 1) % 19 / 2.7 + 0.04)));
        }
        /// <summary>
        /// Reduces the year length to a code: 353 or 383 gives 1, 354 or 384 gives 2, and 355 or
        /// 385 gives 3. SimnStr and the year-type index rely on this 1..3 range.
        /// </summary>
        public int GetSimn2(long shna){
            return (GetYmim(shna) % 10) - 2;
        }
        /// <summary>
        /// Year length from the weekday gap between this year's first day and the next year's:
        /// (next - this + 6) % 7 + 351, plus 28 in a 13-month year. Example: weekdays 2 and 6 in a
        /// 12-month year give (6 + 6 - 2) % 7 + 351 = 3 + 351 = 354.
        /// </summary>
        public int GetYmim(long shna){
            return (GetSimn1(shna + 1) + 6 - GetSimn1(shna)) % 7 + 351 + 28 * GetAdr(shna);
        }
        /// <summary>
        /// Weekday 1..7 of the year's first day. It starts from the molad weekday and moves one day
        /// later when the molad hour sm2 is 18 or more, or when sm3 (hours * 1080 + parts) passes
        /// one of two thresholds tied to weekday 2 after a 13-month year or weekday 3 in a 12-month
        /// year. It then wraps 8 to 1 and moves off weekdays 1, 4 and 6. Example: weekday 7 at hour
        /// 20 becomes 8, then 1, then 2.
        /// </summary>
        public static int GetSimn1(long shna){
            long shot=GetMolds(shna);
            int sm1 = GetMoldShna(shna);
            // Hour of day of the molad, from the 12 hours per month plus the hours carried from
            // the parts, modulo 24.
            int sm2 = (int)((shot * 12 + 5 + (int)((shot * 793 + 204) / 1080)) % 24);
            long sm3 = (sm2 * 1080 + (shot * 793 + 204) % 1080);
            if (sm2 >= 18 || (GetAdr(shna - 1) == 1 && sm1 == 2 && sm3 >= 16789) || (GetAdr(shna) == 0 && sm1 == 3 && sm3 >= 9924)) {
                sm1++;
            }
            if (sm1 > 7) {
                sm1 -= 7;
            }
            if (sm1 == 1 || sm1 == 4 || sm1 == 6) {
                sm1++;
            }
            return sm1;
        }
        /// <summary>
        /// Reads 1 or 0 from a 19-character string at (shna + 18) % 19, so the pattern repeats
        /// every 19 years and shna 1 reads position 0.
        /// </summary>
        public static int GetAdr(long shna){
            return (int.Parse("0010010100100100101".Substring((int)((shna + 18) % 19), 1)));
        }
     
        /// <summary>
        /// Reads a 3-digit field from six 42-character rows of 14 fields each; sug picks the row
        /// (listed below) and hodsh the field. Callers pass month - 1 to get how many days of the
        /// year precede that month.
        /// </summary>
        public static int GetYomsHodshs(int sug, int hodsh){
            string sugs;
            int bnd;
            /*
        0 - שנה רגילה    חסרה -  0
        1 - שנה רגילה    כסדרה - 1
        2 - שנה רגילה    שלמה -  2

        3 - שנה מעוברת   חסרה -  3
        4 - שנה מעוברת   כסדרה - 4
        5 - שנה מעוברת   שלמה -  5
        */
            sugs = "000030059088117147176206235265294324353000000030" +
                      "059089118148177207236266295325354000000030060090119149178208237267296326" +
                      "355000000030059088117147177206236265295324354383000030059089118148178207" +
                      "237266296325355384000030060090119149179208238267297326356385";
            // A sug outside 0..5 or a hodsh outside 0..13 makes Substring throw.
            bnd = int.Parse(sugs.Substring((sug * 42) + (hodsh * 3), 3));
            return bnd;
        }
        /// <summary>
        /// Weekday 1..7 of the year's first molad. shot stands in for shot * 29 days because 29
        /// leaves 1 modulo 7; the whole days carried from the hour count are added, then the result
        /// is shifted and wrapped into 1..7.
        /// </summary>
        public static int GetMoldShna(long shna){
            long shot;
            shot=GetMolds(shna);
            return (int)((shot + 2 + (int)(((shot * 12) + 5 + (int)(((shot) * 793 + 204) / 1080)) / 24) - 1) % 7 + 1);
        }

        /// <summary>
        /// Plain accessors: setting one calendar's fields here does not run a conversion, so the
        /// other side is stale until LazSwpHeb or HebSwpLaz is called.
        /// </summary>
        public long Yer{ get=>yer;set=>yer=value;}
        public int Mon{ get=>mon;set=>mon=value;}
        public int Dey{ get=>dey;set=>dey=value;}
        public long Shna{ get=>shna;set=>shna=value;}
        public int Hodsh{ get=>hodsh;set=>hodsh=value;}
        public int Yom{ get=>yom;set=>yom=value;}
        public bool Adr{ get=>adr;set=>adr=value;}
        public int WYom{ get=>Wyom;set=>Wyom=value;}
        public long Deys{ get=>deys;set=>deys=value;}

		/// <summary>
		/// Exposes the live list, whose contents change each time StartEvents runs.
		/// </summary>
		public ArrayList ARyEvnt => AryEvnt;

		public string SHabatM{get=>ShabatM;set=>ShabatM=value;}
        public bool GodDay{ get=>GoodDays;set=>GoodDays=value;}
        /// <summary>
        /// A nonzero adr selects the 13-name list; index 0 is empty, so hodsh must be 1..12, or
        /// 1..13 in a 13-month year.
        /// </summary>
        public string StrHodsh(int adr, int hodsh) {
            string[] hodsha = new string[] { "", "תשרי", "חשון", "כסלו", "טבת", "שבט", "אדר", "ניסן", "אייר", "סיון", "תמוז", "אב", "אלול" };
            string[] hodshb = new string[] { "", "תשרי", "חשון", "כסלו", "טבת", "שבט", "אדר א", "אדר ב", "ניסן", "אייר", "סיון", "תמוז", "אב", "אלול" };
            if (adr != 0) {
                return hodshb[hodsh];
            } else {
                return hodsha[hodsh];
            }
        }
        /// <summary>
        /// When sw is true it returns Hebrew names, otherwise English ones; mon must be 1..12.
        /// </summary>
        public string StrMon(int mon, bool sw){
            string[] monha = new string[] { "", "ינואר", "פברואר", "מרץ", "אפריל", "מאי", "יוני", "יולי", "אוגוסט", "ספטמבר", "אוקטובר",
                                             "נובמבר", "דצמבר" };
            string[] monla=new string[] { "", "January", "February", "March", "April", "May", "June", "July", "August", "September", 
                     "October", "November", "December" };
            if (sw==false){
                return monla[mon]; 
            }else {
                return monha[mon];
            }
        }
        /// <summary>
        /// When sw is true it returns Hebrew names, otherwise English ones; yom must be 1..7, as
        /// Wyom holds.
        /// </summary>
        public static string StrDay(int yom, bool sw) {
            string[] dayha = new string[] { "", "ראשון", "שני", "שלישי", "רביעי", "חמישי", "שישי", "שבת" };
            string[] dayla = new string[] { "", "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday" };
            if (sw == false) {
                return dayla[yom];
            } else {
                return dayha[yom];
            }
        }
        /// <summary>
        /// Joins three parts with dots: the year's first weekday as a letter numeral, one of three
        /// letters picked by GetSimn2 (1..3), and the GetSimn3 weekday as a letter numeral.
        /// </summary>
        public string SimnStr(long shna){
            return (GetTrgom(GetSimn1(shna)) + "." + ("חכש".Substring(GetSimn2(shna) - 1, 1)) + "." + (GetTrgom(GetSimn3(shna))));
        }

        /// <summary>
        /// Writes a number as Hebrew letter numerals. Pass 0 handles numr modulo 1000 (h hundreds,
        /// k tens, ahd units); pass 1 repeats the same steps on the thousands when there are any,
        /// and the two parts are joined with an apostrophe. Values above 110999 return an empty
        /// string. Example: 5784 gives the lower part from 784 and 5 thousands, so the result is
        /// the letter for 5, an apostrophe, then the letters for 400, 300, 80 and 4.
        /// </summary>
        public static string GetTrgom(long numr){
            string trgms = "";
            string trgms1 = "";
            int axb;
            long nm;
            long ahd;
            string trg0 = "אבגדהוזחט";
            string trg1 = "יכלמנסעפצ";
            string trg2 = "יךלםןסעףץ";
            string trg3 = "קרשת";
            if (numr > 110999){
                return "";
            }
            int kk = 0;
            long k = 0;
            long h = 0;
            axb = 0;
            for (kk = 0; kk <= 1; kk++){
                nm = numr;
                if (kk == 0 || ((kk == 1) && (nm / 1000) > 0)){
                    if (kk == 1){
                        trgms1 = trgms;
                        trgms = "";
                        axb = 1;
                        nm = nm / 1000;
                        h = nm / 100;
                    } else{
                        h = (nm % 1000) / 100;
                    }
                    k = nm % 100;
                    ahd = nm % 10;
                    // 15 and 16 are written as the letter for 9 followed by character 1493 or
                    // 1494, in place of the usual tens-then-units pair.
                    if (k == 15 || k == 16){
                        trgms = (((char)(1493 + k - 15)).ToString()) + trgms;
                        trgms = "ט" + trgms;
                    } else{
                        k = k / 10;
                        // Units come first because each step prepends, so the final order is
                        // hundreds, tens, units.
                        if ((ahd) > 0){
                            trgms = trg0.Substring(((int)(ahd) - 1), 1) + trgms;
                        }
                        // With no units digit the tens letter stands last, so the final-form row
                        // trg2 is used when there are hundreds or the number is above 1000.
                        // Example: 20 alone uses trg1, but 120 uses trg2.
                        if ((k) > 0 && trgms == ""){
                            if (h > 0 || nm > 1000){
                                trgms = trg2.Substring(((int)(k) - 1), 1) + trgms;
                            } else{
                                trgms = trg1.Substring(((int)(k) - 1), 1) + trgms;
                            }
                        } else if ((k) > 0){
                            trgms = trg1.Substring(((int)(k) - 1), 1) + trgms;
                        }
                    }
                    // Hundreds are built from one trg3 letter for the remainder modulo 4 plus one
                    // copy of its fourth letter for each full 400. Example: h = 7 gives k = 1 and
                    // h = 3, so the third letter goes after one copy of the fourth.
                    k = h / 4;
                    h = h % 4;
                    if ((k) > 0 && h > 0){
                        trgms = trg3.Substring(((int)(h) - 1), 1) + trgms;
                        while ((int)(k) >= 1){
                            trgms = trg3.Substring(3, 1) + trgms;
                            k -= 1;
                        }

                    } else if (h > 0){
                        trgms = trg3.Substring(((int)(h) - 1), 1) + trgms;
                    } else if ((k) > 0){
                        while ((int)(k) >= 1){
                            trgms = trg3.Substring(3, 1) + trgms;
                            k -= 1;
                        }
                    }
                }
            }
            // axb is 1 only when the thousands pass ran. For an exact multiple of 1000 the lower
            // part is empty, and the result is an apostrophe followed by the thousands letters.
            if (axb == 1){
                if (trgms1 != ""){
                    return trgms + "'" + trgms1;
                } else{
                    return "'" + trgms;
                }
            } else if (axb == 0){
                return trgms;
            } else{
                return "";
            }
        }
        /// <summary>
        /// (year length + first weekday - 1) / 7; for example, a 354-day year starting on weekday 2
        /// gives 355 / 7 = 50.
        /// </summary>
        public int Shbats(long shna){
            return (GetYmim(shna) + GetSimn1(shna) - 1) / 7;
        }
        /// <summary>
        /// Position in a 7-year cycle from (shna - 1) % 7: shna 1 gives case 0, and every shna
        /// divisible by 7 gives case 6. For shna below 1 the remainder can be negative, and the
        /// empty default is returned.
        /// </summary>
        public string Shmita(long shna){
            string shm ="";
            switch ( (shna - 1) % 7 ){
                case 0:
                    return "א' לשמיטה: מעשר שני";
                case 1:
                    return "ב' לשמיטה: מעשר שני";
                case 2:
                    return "ג' לשמיטה: מעשר עני";
                case 3:
                    return "ד' לשמיטה: מעשר שני";
                case 4:
                    return "ה' לשמיטה: מעשר שני";
                case 5:
                    return "ו' לשמיטה: מעשר עני";
                case 6:
                    return "שנת שמיטה:";
            }
            return shm;
        }
        /// <summary>
        /// 1-based cycle number and year within the cycle for 19- and 28-year cycles. Example: shna
        /// 5784 gives 5783 / 19 = 304, so cycle 305, and 5783 % 19 = 7, so year 8; for 28 it gives
        /// cycle 207 and year 16.
        /// </summary>
        public int CyclesMon(long shna){
            return (int) ((shna - 1) / 19 + 1);
        }
        public int CycleMon(long shna){
            return (int)((shna - 1)  % 19 + 1);
        }
        public int CyclesSun(long shna){
            return (int)((shna - 1) / 28 + 1);
        }
        public int CycleSun(long shna){
            return (int)((shna - 1) % 28 + 1);
        }
        /// <summary>
        /// Counts months the same way as GetMolds, adds hodsh - 1 to reach the requested month, and
        /// then splits the running hours-and-parts total into pieces: pr is parts modulo 18, pus is
        /// minutes (1080 parts / 18 = 60 per hour), hus is the hour 0..23, and yms is the weekday
        /// 1..7.
        /// </summary>
        public string Molad(long shna, int hodsh){
            long yers = shna - 1;
            long yers1 = yers / 19;
            yers1 = (long)(yers1 * 235 + (yers % 19 * 12) + ((yers % 19 / 2.7) + 0.04) + (hodsh - 1));
            long pr = (yers1 * 793 + 204) % 18;
            long pus = (yers1 * 793 + 204) % 1080 / 18;
            long hus = (yers1 * 12 + 5 + (yers1 * 793 + 204) / 1080) % 24;
            long yms = (yers1 + 2 + (yers1 * 12 + 5 + (yers1 * 793 + 204) / 1080) / 24 - 1) % 7 + 1;
            // (hus + 3) / 6 selects the label, so hours 0-2, 3-8, 9-14, 15-20 and 21-23 map to
            // indexes 0..4.
            string[] Chof ={
                "ערב", "ליל", "בוקר", "יום", "סוף"    };
            string Trgmms;
            // yms + 1487 gives consecutive Hebrew letters starting at U+05D0 for weekdays 1..7.
            // The shown hour (hus + 5) % 12 + 1 is a 12-hour clock six hours ahead of hus, so hus
            // 0 shows 06 and hus 6 shows 12. A plural suffix is added when pr is above 1.
            Trgmms = "מולד " + StrHodsh(GetAdr(shna), hodsh) + " " 
                  + Chof[(hus + 3) / 6] + " " + ((char)(yms + 1487)).ToString() + "'" + "  שעה " + ((hus + 5) % 12 + 1).ToString("00") + ":" + pus.ToString("00") + "  ו- " + pr.ToString() + " חלק"
                  + (pr > 1 ? "ים" : "");
            return Trgmms;
        }
        /// <summary>
        /// Picks the schedule row by year type (GetSimn), computes the week number tq = (days
        /// before the month + yom + first weekday - 2) / 7 + 1, reads the 3-digit field at (tq - 1)
        /// * 4, and returns that 1-based Affairs entry. Example: first weekday 2 and the 1st of
        /// month 1 give (0 + 1 + 2 - 2) / 7 + 1 = 1, the first field.
        /// </summary>
        public string GetParasha(long shna, int hodsh, int yom){
            int tq;
            string s;
            int sm = GetSimn(shna);
            int tim = GetSimn1(shna);
            int dig = GetSimn2(shna);
            int im;
            s = (string)PointerAffair[sm - 1];
            tq = (((GetYomsHodshs(dig + GetAdr(shna) * 3 - 1, hodsh - 1) + yom + tim - 2) / 7) + 1);
            im = int.Parse(s.Substring((tq - 1) * 4, 3));
                return (string)Affairs[im - 1];
        }
        /// <summary>
        /// Same lookup for this instance's current shna, hodsh and yom.
        /// </summary>
        public string GetParasha()
        {
            int tq;
            string s;
            int sm = GetSimn(shna);
            int tim = GetSimn1(shna);
            int dig = GetSimn2(shna);
            int im;
            s = (string)PointerAffair[sm - 1];
            tq = (((GetYomsHodshs(dig+GetAdr(shna)*3-1,hodsh-1)+yom+tim-2)/7)+1);
            im = int.Parse(s.Substring((tq - 1) * 4, 3));
            return (string)Affairs[im - 1];
        }
        /// <summary>
        /// Shifts the absolute day by 1012 and wraps it by 2711, which equals the number of entries
        /// StartStrings puts in Page (the sum of all page counts, 2751, minus one for each of the
        /// 40 tractates). dty / 1000 is then the 1-based tractate and the remainder is the page.
        /// </summary>
        public string Yomi(long shna, int hodsh, int yom)
        {
            int dty = (int)Page[(int)((GetYmyShnim(shna, hodsh, yom) + 1012) % 2711)];
            return "מסכת " + Chapters[dty / 1000 - 1] + " דף " + GetTrgom(dty - dty / 1000 * 1000);
        }
        /// <summary>
        /// Same lookup for this instance's current Hebrew date.
        /// </summary>
        public string Yomi()
        {
            int dty = (int)Page[(int)((GetYmyShnim(shna, hodsh, yom) + 1012) % 2711)];
            return "מסכת " + Chapters[dty / 1000 - 1] + " דף " + GetTrgom(dty - dty / 1000 * 1000);
        }
        /// <summary>
        /// Counts days from the 15th of month 7 + GetAdr, the month whose number moves up in
        /// 13-month years; it returns text only for 1..49 days after that day and an empty string
        /// otherwise.
        /// </summary>
        public string Omer(long shna, int hodsh, int yom)
        {
            long molad;
            int py2;
            molad = GetYmyShnim(shna, 7 + GetAdr(shna), 15);
            py2 = (int)(GetYmyShnim(shna, hodsh, yom) - molad);
            if (py2 < 1 || py2 > 49)
            {
                return "";
            }
            else
            {
                return (GetTrgom(py2) + " יום לעומר");
            }
        }
        /// <summary>
        /// Each test that holds adds its own number, and the sum becomes the 1-based PointerAffair
        /// row in GetParasha. Example: s1 = 2, s2 = 1 in a 12-month year gives s3 = 3; only s1 + s3
        /// == 5 holds, so the result is 1.
        /// </summary>
        int GetSimn(long shna)
        {
            int sif = 0;
            int s1 = GetSimn1(shna);
            int s2 = GetSimn2(shna);
            int s3 = GetSimn3(shna);
            sif = sif + (s1 + s3 == 5 ? 1 : 0);
            sif = sif + (s1 + s2 + s3 == 8 ? 2 : 0);
            sif = sif + ((s1 * s3 - s2) == 7 ? 3 : 0);
            sif = sif + (s1 + s3 == 9 ? 4 : 0);
            sif = sif + (s2 + s3 == 7 ? 5 : 0);
            sif = sif + (s1 + s3 - s2 == 8 ? 6 : 0);
            sif = sif + (s1 + s2 == 7 ? 7 : 0);
            sif = sif + (s1 + s2 == 6 ? 8 : 0);
            sif = sif + (s1 + s3 - s2 == 3 ? 9 : 0);
            sif = sif + ((s1 * s3 - s2) == 12 ? 10 : 0);
            sif = sif + ((s1 * s3 - s2) == 6 ? 11 : 0);
            sif = sif + ((s1 * s3 - s2) == 20 ? 12 : 0);
            sif = sif + (s1 + s3 + s2 == 13 ? 13 : 0);
            sif = sif + (s1 + s3 + s2 == 15 ? 14 : 0);
            return sif;
        }
        /// <summary>
        /// Weekday 1..7 from the first weekday and GetSimn2, plus 2 in a 13-month year; StartEvents
        /// compares it with 1, 3, 5 and 7 to move fasts and preparation days.
        /// </summary>
        int GetSimn3(long shna) {
            return ((GetSimn1(shna) + GetSimn2(shna) + (GetAdr(shna) * 2) - 1) % 7 + 1);
        }
        /// <summary>
        /// Appends the tractates, pages, readings and year-type schedules to the lists; both
        /// constructors call it, so each new instance loads its own copy.
        /// </summary>
        void StartStrings(){
            Pages.Add(64);
            Chapters.Add("ברכות");
            Pages.Add(157);
            Chapters.Add("שבת");
            Pages.Add(105);
            Chapters.Add("עירובין");
            Pages.Add(121);
            Chapters.Add("פסחים");
            Pages.Add(22);
            Chapters.Add("שקלים");
            Pages.Add(35);
            Chapters.Add("ראש השנה");
            Pages.Add(88);
            Chapters.Add("יומא");
            Pages.Add(56);
            Chapters.Add("סוכה");
            Pages.Add(40);
            Chapters.Add("ביצה");
            Pages.Add(31);
            Chapters.Add("תענית");
            Pages.Add(32);
            Chapters.Add("מגילה");
            Pages.Add(27);
            Chapters.Add("חגיגה");
            Pages.Add(29);
            Chapters.Add("מועד קטן");
            Pages.Add(122);
            Chapters.Add("יבמות");
            Pages.Add(112);
            Chapters.Add("כתובות");
            Pages.Add(91);
            Chapters.Add("נדרים");
            Pages.Add(66);
            Chapters.Add("נזיר");
            Pages.Add(49);
            Chapters.Add("סוטה");
            Pages.Add(90);
            Chapters.Add("גיטין");
            Pages.Add(82);
            Chapters.Add("קידושין");
            Pages.Add(119);
            Chapters.Add("בבא קמא");
            Pages.Add(119);
            Chapters.Add("בבא מציעא");
            Pages.Add(176);
            Chapters.Add("בבא בתרא");
            Pages.Add(113);
            Chapters.Add("סנהדרין");
            Pages.Add(24);
            Chapters.Add("מכות");
            Pages.Add(49);
            Chapters.Add("שבועות");
            Pages.Add(76);
            Chapters.Add("עבודה זרה");
            Pages.Add(14);
            Chapters.Add("הוריות");
            Pages.Add(120);
            Chapters.Add("זבחים");
            Pages.Add(110);
            Chapters.Add("מנחות");
            Pages.Add(142);
            Chapters.Add("חולין");
            Pages.Add(61);
            Chapters.Add("בכורות");
            Pages.Add(34);
            Chapters.Add("ערכין");
            Pages.Add(34);
            Chapters.Add("תמורה");
            Pages.Add(28);
            Chapters.Add("כריתות");
            Pages.Add(22);
            Chapters.Add("מעילה");
            Pages.Add(4);
            Chapters.Add("קינים");
            Pages.Add(9);
            Chapters.Add("תמיד");
            Pages.Add(5);
            Chapters.Add("מידות");
            Pages.Add(73);
            Chapters.Add("נידה");
            // Tractate d (1-based) contributes d * 1000 + c1 for c1 from 2 up to its page count,
            // so a tractate of n pages adds n - 1 entries.
            int d=0;    
            foreach (int ixc in Pages){
                d++;
                for (int c1 = 2; c1 <= ixc; c1++){
                    Page.Add((d * 1000) + c1);
                }
            }
            // Readings are addressed by position through PointerAffair, so inserting or reordering
            // entries shifts every later number.
            Affairs.Add("בראשית");
            Affairs.Add("נח");
            Affairs.Add("לך לך");
            Affairs.Add("וירא");
            Affairs.Add("חיי שרה");
            Affairs.Add("תולדות");
            Affairs.Add("ויצא");      // '7
            Affairs.Add("וישלח");
            Affairs.Add("וישב");
            Affairs.Add("מקץ");
            Affairs.Add("ויגש");
            Affairs.Add("ויחי");
            Affairs.Add("שמות");      // '13
            Affairs.Add("וארא");
            Affairs.Add("בא");
            Affairs.Add("בשלח - שבת שירה");
            Affairs.Add("יתרו");
            Affairs.Add("משפטים");
            Affairs.Add("תרומה");
            Affairs.Add("תצוה");
            Affairs.Add("כי תשא");    // '21
            Affairs.Add("ויקהל");
            Affairs.Add("פקודי");
            Affairs.Add("ויקרא");    // '24
            Affairs.Add("צו");
            Affairs.Add("שמיני");
            Affairs.Add("תזריע");
            Affairs.Add("מצורע");
            Affairs.Add("אחרי");
            Affairs.Add("קדושים");
            Affairs.Add("אמור");
            Affairs.Add("בהר");
            Affairs.Add("בחוקותי");
            Affairs.Add("במדבר");    // '34
            Affairs.Add("נשא");
            Affairs.Add("בהעלותך");
            Affairs.Add("שלח לך");
            Affairs.Add("קורח");
            Affairs.Add("חוקת");
            Affairs.Add("בלק");
            Affairs.Add("פנחס");
            Affairs.Add("מטות");
            Affairs.Add("מסעי");
            Affairs.Add("דברים - שבת חזון");
            Affairs.Add("ואתחנן - שבת נחמו");
            Affairs.Add("עקב");
            Affairs.Add("ראה");
            Affairs.Add("שופטים");
            Affairs.Add("כי תצא");
            Affairs.Add("כי תבוא");
            Affairs.Add("ניצבים");
            Affairs.Add("וילך");
            Affairs.Add("האזינו");
            Affairs.Add("משפטים - שקלים");
            Affairs.Add("תרומה - שקלים");
            Affairs.Add("ויקהל - שקלים");
            Affairs.Add("פקודי - שקלים");
            Affairs.Add("תרומה - שבת זכור");
            Affairs.Add("תצוה - שבת זכור");
            Affairs.Add("ויקרא - שבת זכור");
            Affairs.Add("צו - שבת זכור");
            Affairs.Add("כי תשא - שבת פרה");
            Affairs.Add("ויקהל - שבת פרה");
            Affairs.Add("ויקהל - פקודי:פרה");
            Affairs.Add("צו - שבת פרה");
            Affairs.Add("שמיני - שבת פרה");
            Affairs.Add("ויקהל - פקודי:החודש");
            Affairs.Add("פקודי - החודש");
            Affairs.Add("ויקרא - החודש");
            Affairs.Add("שמיני - החודש");
            Affairs.Add("תזריע - החודש");
            Affairs.Add("צו - שבת הגדול");
            Affairs.Add("מצורע - שבת הגדול");
            Affairs.Add("אחרי - שבת הגדול");
            Affairs.Add("וילך - שבת שובה");
            Affairs.Add("האזינו - שבת שובה");
            Affairs.Add("אחרי:בחו\"ל יום טוב");
            Affairs.Add("שמיני:בחו\"ל יום טוב");
            Affairs.Add("קדושים:בחו\"ל אחרי");
            Affairs.Add("תזריע - מצורע:בחו\"ל שמיני");
            Affairs.Add("אמור:בחו\"ל קדושים");
            Affairs.Add("אחרי - קדושים:בחו\"ל תזריע מצורע");
            Affairs.Add("בהר:בחו\"ל אמור");
            Affairs.Add("אמור:בחו\"ל אחרי קדושים");
            Affairs.Add("בהר:בחו\"ל אמור");
            Affairs.Add("בחוקותי:בחו\"ל בהר");
            Affairs.Add("במדבר:בחו\"ל בחוקותי");
            Affairs.Add("בחוקותי:בחו\"ל בהר בחוקותי");
            Affairs.Add("נשא:בחו\"ל יום טוב שני");
            Affairs.Add("נשא:בחו\"ל במדבר");
            Affairs.Add("בהעלותך:בחו\"ל נשא");
            Affairs.Add("שלח לך:בחו\"ל בהעלותך");
            Affairs.Add("קורח:בחו\"ל שלח לך");
            Affairs.Add("חוקת:בחו\"ל קורח");
            Affairs.Add("בלק:בחו\"ל חוקת בלק");
            Affairs.Add("בלק:בחו\"ל חוקת");
            Affairs.Add("פנחס:בחו\"ל בלק");
            Affairs.Add("מטות:בחו\"ל פנחס");
            Affairs.Add("מסעי:בחו\"ל מטות מסעי");
            Affairs.Add("תזריע - מצורע");
            Affairs.Add("אחרי - קדושים");
            Affairs.Add("בהר - בחוקותי");
            Affairs.Add("מטות - מסעי");
            Affairs.Add("ניצבים - וילך");
            Affairs.Add("שבת ראש השנה");
            Affairs.Add("שבת כפור");
            Affairs.Add("שבת סוכות");
            Affairs.Add("שבת שמחת תורה");
            Affairs.Add("שבת פסח");
            Affairs.Add("שבת חול המועד סוכות");
            Affairs.Add("שבת שביעי של פסח");
            Affairs.Add("שבת חול המועד פסח");
            Affairs.Add("ראש השנה(א)");
            Affairs.Add("ראש השנה(ב)");
            Affairs.Add("כפור");
            Affairs.Add("סוכות");
            Affairs.Add("שמחת תורה");
            Affairs.Add("פסח(א)");
            Affairs.Add("שביעי של פסח");
            Affairs.Add("שבועות");
            Holidays.Add("01/01");
            Holidays.Add("02/01");
            Holidays.Add("10/01");
            Holidays.Add("15/01");
            Holidays.Add("22/01");
            Holidays.Add("15/07");
            Holidays.Add("22/07");
            Holidays.Add("06/09");
            // Each schedule is a run of 3-digit Affairs numbers separated by underscores and split
            // across literals; GetParasha reads field n at offset (n - 1) * 4, so every separator
            // must stay in place, and 000 fields fill the end.
            PointerAffair.Add("075_053_110_001_002_003_004_005_006_007_008_009_010_011_012_013_014_015_0" +
            "16_017_054_019_059_062_067_024_072_112_026_100_101_031_102_034_035_036_037" +
            "_038_039_040_041_103_044_045_046_047_048_049_050_104_076_113_114_115_116_" +
            "117_118_119_120_000_000_000_000_000");
            PointerAffair.Add("075_053_110_001_002_003_004_005_006_007_008_009_010_011_012_013_014_015_0" +
            "16_017_018_019_020_021_056_023_060_065_070_027_073_112_029_030_031_032" +
            "_033_034_089_091_092_093_094_095_041_103_044_045_046_047_048_049_050" +
            "_104_105_113_114_115_116_117_118_119_120_000");
            PointerAffair.Add("075_053_110_001_002_003_004_005_006_007_008_009_010_011_012_013_014_015_0" +
 "16_017_054_019_059_062_067_024_072_112_026_100_101_031_102_034_089_091_092_093_094_" +
 "095_041_103_044_045_046_047_048_049_050_104_105_113_114_115_116_117_118_119_120_000_" +
 "000_000_000_000");
            PointerAffair.Add("075" +
 "_053_110_001_002_003_004_005_006_007_008_009_010_011_012_013_014_015_016_017_018_019" +
 "_020_021_056_023_060_025_066_071_073_109_077_079_081_085_086_087_090_091_092_093_094" +
 "_096_097_098_099_044_045_046_047_048_049_050_051_075_113_114_115_116_117_119_120_000");
            PointerAffair.Add("075_053_110_001_002_003_004_005_006_007_008_009_010_011_012_013_014_015_016_017" +
 "_054_019_059_062_067_024_072_112_026_100_101_031_102_034_089_091_092_093_094_095_041_1" +
 "03_044_045_046_047_048_049_050_104_105_113_114_115_116_117_118_119_120_000_000_000_00" +
 "0_000");
            PointerAffair.Add("075_053_110_001_002_003_004_005_006_007_008_009_010_011_012_013_014" +
 "_015_016_017_018_019_020_021_056_023_060_025_066_071_073_109_077_079_081_085_086_" +
 "087_090_091_092_093_094_096_097_098_099_044_045_046_047_048_049_050_051_075_113_" +
 "114_115_116_117_119_120_000");

            // Rows are stored in GetSimn order, so the position of a row ties it to one year type;
            // this is row 7.
            PointerAffair.Add("076_106_110_001_002_003_004_005_006_007_008_009_010_011_012_013_014_015" +
 "_016_017_054_019_059_021_064_069_072_109_078_080_082_084_085_088_034_035_036_037" +
 "_038_039_040_041_103_044_045_046_047_048_049_050_051_075_113_114_116_117_119" +
 "_120_000_000_000_000_000_000");
            PointerAffair.Add("076_106_110_001_002_003_004_005_006_007_008_009_010_011_012_013_014_015_0" +
 "16_017_018_019_020_021_022_057_060_025_066_071_028_074_111_030_031_032_033_0" +
 "34_035_036_037_038_039_040_041_042_043_044_045_046_047_048_049_050_051_075_1" +
 "13_114_116_117_118_120_000_000");
  PointerAffair.Add("076_106_110_001_002_003_004_005_006_007_008_009_010_011_012_013_014_015_016" +
  "_017_018_055_059_021_063_068_024_072_111_026_100_101_031_102_034_035_036_037" +
  "_038_039_040_041_103_044_045_046_047_048_049_050_051_075_113_114_116_117_118" +
  "_120_000_000_000_000_000_000");
   PointerAffair.Add("076_106_110_001_002_003_004_005_006_007_008_009_010_011_012_013_014_015_" +
   "016_017_018_019_020_021_022_057_024_061_066_071_028_074_112_030_031_032_03" +
   "3_034_035_036_037_038_039_040_041_042_043_044_045_046_047_048_049_050_104_0" +
   "76_113_114_116_117_118_119_120_000");
  PointerAffair.Add("105_076_107_108_001_002_003_004_005_006_007_008_009_010_011_012_013_014_0" +
  "15_016_017_054_058_020_062_067_024_072_111_026_100_101_031_102_034_035_036" +
  "_037_038_039_040_041_103_044_045_046_047_048_049_050_051_075_114_115_118" +
  "_120_000_000_000_000_000_000_000_000");
PointerAffair.Add("105_076_107_108_001_002_003_004_005_006_007_008_009_010_011_012_013_014_0" +
 "15_016_017_018_019_020_021_056_023_060_065_070_027_073_112_029_030_031_03" +
 "2_033_034_035_036_037_038_039_040_041_103_044_045_046_047_048_049_050_104" +
 "_076_114_115_118_119_120_000_000_000");
PointerAffair.Add("105_076_107_108_001_002_003_004_005_006_007_008_009_010_011_012_013_014_0" +
 "15_016_017_054_019_059_062_067_024_072_112_026_100_101_031_102_034_035_036" +
 "_037_038_039_040_041_103_044_045_046_047_048_049_050_104_076_114_115_118" +
 "_119_120_000_000_000_000_000_000_000");
PointerAffair.Add("105_076_107_108_001_002_003_004_005_006_007_008_009_010_011_012_013_014_0" +
 "15_016_017_018_019_020_021_056_023_060_065_070_027_073_112_029_030_031_03" +
 "2_033_034_089_091_092_093_094_095_041_103_044_045_046_047_048_049_050_10" +
 "4_105_114_115_118_119_120_000_000_000");
        }
         

        /// <summary>
        /// Weekday of the 1st of a civil month, taken from a short-lived copy so this instance's
        /// fields stay unchanged.
        /// </summary>
        public int StrtMon(long yer, int mon)
        {
            Dat kda = new Dat(yer, mon, 1, false);
            return kda.WYom;
        }
        /// <summary>
        /// Weekday of the 1st of a Hebrew month, again taken from a short-lived copy.
        /// </summary>
        public int StrtHodsh(long shna, int hodsh){
            Dat kda = new Dat(shna, hodsh, 1, true);
            return kda.WYom;
        }
        /// <summary>
        /// Reads a 2-digit month length from a 26-character row (fields for mon 0..12) chosen by
        /// GetFbro; sw 2 selects a third row only for year 107240, the upper limit that PMyer uses.
        /// </summary>
        public int MaxDey(long yer, int mon){
            long sw = (yer == 107240) ? 2 : GetFbro(yer);
            string mxd = "003128313031303131303130310031293130313031313031303100312931303130313130313019";
            int kd = int.Parse(mxd.Substring((int)(sw * 26 + mon * 2), 2));
            return kd;
        }
        /// <summary>
        /// Reads a 2-digit month length from a 28-character row of 14 fields (hodsh 0..13); the row
        /// index simn2 + 3 * GetAdr - 1 is the same year-type index that GetYomsHodshs uses.
        /// </summary>
        public int MaxYom(long shna, int hodsh, int simn2)
        {
            int dy;
            string s1;
            s1 = "003029292930293029302930290000302930293029302930293029000030303029302930293029302900003029292930302930293029302900302930293030293029302930290030303029303029302930293029";
            dy = int.Parse(s1.Substring(((simn2 + (GetAdr(shna) * 3 - 1)) * 28 + hodsh * 2), 2));
            return dy;
        }
        /// <summary>
        /// Sets both calendars from an absolute day. It guesses shna = deys / 385 and civil year
        /// deys / 366 - 3761, then corrects each guess with the same year-at-a-time walks the two
        /// conversions use, so each guess only needs to be near.
        /// </summary>
        public void YmimSwpDat(long deys)
        {
            yom = 1;
            hodsh = 1;
            shna = deys / 385;
            long subtot = deys - GetYmyShnim(shna, hodsh, yom);
            while (subtot < 0)
            {
                shna -= 1;
                subtot = deys - (GetYmyShnim(shna, hodsh, yom));
            }
            while (subtot >= GetYmim(shna))
            {
                shna += 1;
                subtot = deys - (GetYmyShnim(shna, hodsh, yom));
            }
            if (subtot > 0)
            {
                hodsh = 1;
                while (subtot >= (GetYomsHodshs((GetSimn2(shna) + GetAdr(shna) * 3 - 1), hodsh)))
                {
                    hodsh += 1;
                }
            }
            // As in LazSwpHeb, the day is the offset past the start of the month found.
            yom = (int)(1 + subtot - (GetYomsHodshs((GetSimn2(shna) + GetAdr(shna) * 3 - 1), hodsh - 1)));
            adr = (GetAdr(shna) != 0);
            dey = 1;
            mon = 1;
            // The civil side starts again from month 1, day 1 of the guessed year.
            yer = (int)(deys / 366) - 3761;
            subtot = deys - (GetDeysYears(yer, mon, dey));
            while (subtot < 0)
            {
                yer -= 1;
                if (yer == 0)
                {
                    yer = -1;
                }
                subtot = deys - (GetDeysYears(yer, mon, dey));
            }
            while (subtot >= (DeyMons(yer, 12)))
            {
                yer += 1;
                if (yer == 0)
                {
                    yer = 1;
                }
                subtot = deys - (GetDeysYears(yer, mon, dey));
            }
            if (subtot > 0)
            {
                mon = 1;
                while (subtot >=(DeyMons(yer, mon)))
                {
                    mon += 1;
                }
            }
            dey = (int)((1 + subtot) - (DeyMons(yer, mon - 1)));
            // Inside October 1582 a computed day after the 4th is moved up by ten, matching
            // HebSwpLaz.
            if (yer == 1582 && mon == 10 && dey > 4){
                dey += 10;
            }
            Wyom = (int)deys % 7 + 1;
            this.deys = deys;
        }
        /// <summary>
        /// Parses Hebrew letter numerals back into a number. Each letter adds its value from a
        /// parallel 3-digit table, with final forms worth the same as their regular letters; the
        /// first apostrophe multiplies the running total by 1000, so letters before it count as
        /// thousands. Other characters are ignored. Example: the letter for 5, an apostrophe, then
        /// 400, 300, 80 and 4 gives 5 * 1000 + 784 = 5784.
        /// </summary>
        public static long ValHeb(string str_heb){
            long tmm = 0;
            bool eiyC=false;
            string trm;
            int eh;
            int le=str_heb.Length;
            for (int ixt  = 0; ixt < le; ixt++)
            {
                trm = str_heb.Substring(ixt, 1);
                eh = "אבגדהוזחטיכךלמםנןסעפףצץקרשת".IndexOf(trm);
                if (trm == "'" && !eiyC){
                    tmm *= 1000;
                    eiyC = true;
                }
                if (eh>-1){
                    tmm +=long.Parse(("001"+"002"+"003"+"004"+"005"+"006"+"007"+"008"
           + "009"+"010"+"020"+"020"+"030"+"040"+"040"+"050"+"050"+"060" + "070"+"080"+"080"+"090"+"090"+"100"+"200"+"300"+"400").Substring((eh)*3,3));
                }
            }


        return tmm;
        }
        
        /// <summary>
        /// Rebuilds AryEvnt for the current Hebrew date from fixed month and day rules, several of
        /// which move with the first weekday (tim) or GetSimn3 (sim). It sets dgl to 1 on eves and
        /// 2 on the main festival days, and leaves it at 0 otherwise. From the sixth month on,
        /// months are tested as n + GetAdr so the same rules fit 12- and 13-month years.
        /// </summary>
        public void StartEvents(){
            AryEvnt.Clear();
            int lwy = WYom;
            int tim = GetSimn1(shna);
            int dig = GetSimn2(shna);
            int sim = GetSimn3(shna);
            dgl = 0;
            // On weekday 7 the reading is added first, and GetEvnts depends on that position to
            // skip entry 0 on those days.
            if ((lwy == 7))
                AryEvnt.Add(GetParasha((int)Shna, Hodsh, Yom));
            // Both day 30 and the following 1st are reported; the length of the previous month
            // from MaxYom (29 or 30) decides which text the 1st gets.
            if ((yom == 30)){
                AryEvnt.Add("א' דראש חודש");
            }
            if ((yom == 1 && hodsh > 1 && MaxYom(shna, hodsh - 1, dig) == 29)){
                AryEvnt.Add("ראש חודש");
            }
            if ((yom == 1 && hodsh > 1 && MaxYom(shna, hodsh - 1, GetSimn2(shna)) == 30)){
                AryEvnt.Add("ב' דראש חודש");
            }
            if ((hodsh == 1)){
                if ((yom < 3)){
                    AryEvnt.Add(GetTrgom(yom) + "' דראש השנה");
                    dgl = 2;
                }
                // When the first weekday tim is 5, this moves from the 3rd to the 4th, and the
                // second text is used.
                if ((yom == 3 + (tim == 5 ? 1 : 0))){
                    if ((yom == 3)){
                        AryEvnt.Add("צום גדליה");
                    }
                    if ((yom != 3)){
                        AryEvnt.Add("צום גדליה (נדחה)");
                    }
                }
                if ((yom == 9)){
                    AryEvnt.Add("ערב יום הכיפורים");
                    dgl = 1;
                }
                if ((yom == 10)){
                    AryEvnt.Add("יום הכיפורים");
                    dgl = 2;
                }
                // Days 3..8 are included unless it is weekday 7.
                if ((yom < 9 && yom > 2 && lwy != 7)){
                    AryEvnt.Add("עשרת ימי תשובה");
                }
                if ((yom == 14)){
                    AryEvnt.Add("ערב חג הסוכות");
                    dgl = 1;
                }
                if ((yom == 14 || yom == 21)){
                    if ((tim == 5)){
                        AryEvnt.Add("בחו'ל ערוב תבשילין");
                        dgl=1;
                    }
                }
                if ((yom == 15)){
                    AryEvnt.Add("חג הסוכות");
                    dgl=2;
                }
                // Days 16..20 are numbered 1..5 through GetTrgom(yom - 15), or get the weekday-7
                // text instead.
                if ((yom > 15 && yom < 21)){
                    AryEvnt.Add((lwy == 7 ? "שבת" : GetTrgom(yom - 15)) + "  חוה'מ סוכות");
                }
                if ((yom == 16)){
                    AryEvnt.Add("בחו'ל יום טוב");
                }
                if ((yom == 21)){
                    AryEvnt.Add("הושענא רבה");
                    dgl = 1;
                }
                if ((yom == 22)){
                    AryEvnt.Add("חג שמיני עצרת - שמחת תורה - 'וזאת הברכה'");
                    dgl=2;
                }
                if ((yom == 23)){
                    AryEvnt.Add("איסרו חג - בחו'ל שמחת תורה");
                }
            }
            if ((hodsh == 2)){
                if ((yom == 7)){
                    AryEvnt.Add("שאלת הגשמים  'טל ומטר'");
                }
            }
            if ((hodsh == 3)){
                if ((yom == 24)){
                    AryEvnt.Add("ערב חג החנוכה");
                }
                if ((yom > 24)){
                    AryEvnt.Add(GetTrgom(yom - 24) + "' דחנוכה");
                }
            }
            if ((hodsh == 4)){
                // The count continues from month 3, where it was yom - 24. If month 3 had 30 days,
                // the 1st and 2nd here are 7 and 8 (yom + 6); when GetSimn2 is 1 the offset is yom
                // + 5 and the 3rd is included, so the count still ends at 8.
                if ((yom < 3 || (yom == 3 && dig == 1))){
                    AryEvnt.Add(GetTrgom(yom + 6 - (dig == 1 ? 1 : 0)) + "' דחנוכה");
                }
                if ((yom == 10)){
                    AryEvnt.Add("צום עשרה בטבת 'יום הקדיש הכללי'");
                }
            }
            if ((hodsh == 5)){
                if ((yom == 15)){
                    AryEvnt.Add("ראש השנה לאילנות");
                }
            }
            // Only in a 13-month year, on the 14th of month 6.
            if ((hodsh == 6 && GetAdr((int)shna) != 0 && yom == 14)){
                AryEvnt.Add("פורים קטן");
            }
            // This is month 6 in a 12-month year and month 7 in a 13-month year.
            if ((hodsh == 6 + GetAdr((int)shna))){
                if ((yom == 7)){
                    AryEvnt.Add("יום פטירת משה רבינו");
                }
                // When sim is 3 the 13th becomes the 11th (13 - 2), and a tag is appended.
                if ((yom == 13 - 2 * (sim == 3 ? 1 : 0))){
                    AryEvnt.Add("תענית אסתר" + (sim == 3 ? "  'מוקדם'  " : ""));
                }
                if ((yom == 14)){
                    AryEvnt.Add("חג פורים");
                }
                if ((yom == 15)){
                    AryEvnt.Add((sim == 1 ? "'משולש' " : "") + "פורים דמוקפים");
                }
                // When sim is 1 the 14th and 16th get extra entries and the 15th gets a prefix.
                if ((sim == 1)){
                    if ((yom == 14 || yom == 16)){
                        AryEvnt.Add("במוקפות פורים משולש");
                    }
                }
                if ((sim == 1 && yom == 14)){
                    AryEvnt.Add("חג פורים 'מגילת אסתר'");
                }
                if ((sim == 1 && yom == 16)){
                    AryEvnt.Add("סעודת פורים");
                }
            }
            if ((hodsh == 7 + GetAdr((int)shna))){
                // When sim is 1 this moves from the 13th to the 12th.
                if ((yom == 13 - (sim == 1 ? 1 : 0))){
                    AryEvnt.Add("בדיקת חמץ" + (sim == 1 ? "  'מוקדם'" : ""));
                }
                if ((yom == 14)){
                    AryEvnt.Add("ערב חג הפסח");
                    dgl = 1;
                }
                if ((yom == 20 && sim == 7)){
                    AryEvnt.Add("עירוב תבשילין");
                    dgl=1;
                }
                if ((yom == 14 && sim == 5)){
                    AryEvnt.Add("בחו'ל עירוב תבשילין");
                    dgl=1;
            } 
                if ((yom == 15)){
                    AryEvnt.Add("יום טוב ראשון של פסח");
                    dgl=2;
                }
                if ((yom > 15 && yom < 21)){
                    AryEvnt.Add((lwy == 7 ? "שבת" : GetTrgom(yom - 15)) + "  חוה'מ פסח");
                }
                if ((yom == 16)){
                    AryEvnt.Add("בחו'ל יום טוב");
                }
                if ((yom == 21)){
                    AryEvnt.Add("שביעי של פסח");
                    dgl=2;
                }
                if ((yom == 22)){
                    AryEvnt.Add("איסרו חג - יום טוב שני של גלויות");
                }
                // Guards such as shna > 5707 make these entries appear only from a given year
                // onward.
                if ((yom == 27 && shna > 5707)){
                    AryEvnt.Add("יום השואה והגבורה");
                }
                // The day count runs as yom - 15 from the 16th, then as yom + 15 in the next
                // month, then as yom + 44 for days 1..5 of the month after; with 30- and 29-day
                // months it reaches 49 on the 5th.
                if ((yom > 15)){
                    AryEvnt.Add(GetTrgom(yom - 15) + "' לעומר");
                }
            }
            if ((hodsh == 8 + GetAdr((int)shna))){
                AryEvnt.Add(GetTrgom(yom + 15) + "' לעומר");
                if ((yom == 14)){
                    AryEvnt.Add("פסח שני");
                }
                // The base day is the 4th, moved to the 3rd when sim is 7 and to the 2nd when sim
                // is 1; the test on the 5th below uses the same shifts.
                if ((yom == 4 - (sim == 7 ? 1 : 0) - 2 * (sim == 1 ? 1 : 0) && shna > 5708)){
                    AryEvnt.Add("יום הזיכרון - לחללי מערכות ישראל");
                }
                if ((yom == 28 && shna > 5726)){
                    AryEvnt.Add("יום שחרור ירושלים");
                }
                if ((yom == 5 - (sim == 7 ? 1 : 0) - 2 * (sim == 1 ? 1 : 0) && shna > 5708)){
                    AryEvnt.Add("יום העצמאות ה... " + (shna - 5708).ToString());
                }
                if ((yom == 5 && shna == 5708)){
                    AryEvnt.Add("יום הכרזת המדינה");
                }
            }
            if ((hodsh == 9 + GetAdr((int)shna))){
                if ((yom < 6)){
                    AryEvnt.Add(GetTrgom(yom + 44) + "' לעומר");
                }
                if ((yom == 5)){
                    AryEvnt.Add("ערב חג השבועות");
                    dgl = 1;
                }
                if ((yom == 5 && sim == 5)){
                    AryEvnt.Add("עירוב תבשילין");
                    dgl = 1;
                }
                if ((yom == 6)){
                    AryEvnt.Add("חג השבועות");
                    dgl = 2;
                }
                if ((yom == 7)){
                    AryEvnt.Add("איסרו חג - בחו'ל יום טוב");
                }
            }
            if ((hodsh == 10 + GetAdr((int)shna))){
                // When sim is 7 the fast moves from the 17th to the 18th with a tag; the same
                // shift applies to the 9th in the next month.
                if ((yom == 17 + (sim == 7 ? 1 : 0))){
                    AryEvnt.Add("צום יז' בתמוז" + (sim == 7 ? "  'נדחה'" : ""));
                }
                if (yom > 17 && shna > 3829){
                    AryEvnt.Add("ימי בין המצרים");
                }
                }
            if ((hodsh == 11 + GetAdr((int)shna))){
                if ((yom < 9 && shna > 3829)){
                    AryEvnt.Add("ימי בין המצרים");
                }
                if ((yom == 9 + (sim == 7 ? 1 : 0))){
                    AryEvnt.Add("צום תשעה באב" + (sim == 7 ? "  'נדחה' " : ""));
                    // These counts are shna minus a fixed year, shown only once shna passes that
                    // year.
                    if ((shna > 3337)){
                        AryEvnt.Add("-" + (shna - 3338).ToString() + " לבית ראשון");
                    }
                    if ((shna > 3828)){
                        AryEvnt.Add("-" + (shna - 3829).ToString() + " לבית שני");
                    }
                }
                if ((yom == 15)){
                    AryEvnt.Add("ט'ו באב");
                }
            }
            if ((hodsh == 12 + GetAdr((int)shna))){
                if ((yom == 2)){
                    AryEvnt.Add("סליחות לעדות ספרד");
                }
                // One of four days chosen by sim (26, 24, 22 or 21); && binds tighter than ||, so
                // each pair reads as a day and a sim value together.
                if ((yom == 26 && sim == 3 || (yom == 24 && sim == 5 || (yom == 22 && sim == 7 || yom == 21 && sim == 1)))){
                    AryEvnt.Add("סליחות לעדות אשכנז");
                }
                if ((yom == 29)){
                    AryEvnt.Add("ערב ראש השנה");
                    dgl = 1;
                }
                if ((yom == 29 && sim == 3)){
                    AryEvnt.Add("ערוב תבשילין");
                }
            }
            // Notes keyed to the civil date in October 1582, where the 4th and the 15th are
            // adjacent days in this calendar.
            if ((yer == 1582 && mon == 10)){
                if ((dey == 4)){
                    AryEvnt.Add("בתאריך זה האפיפיור גריגורי ה-13");
                    AryEvnt.Add("תיקן והחסיר 10 ימים בלוח הלועזי");
                    AryEvnt.Add("למחרת 4/10/1582 יבוא 15/10/1582");
                }
                if ((dey == 15)){
                    AryEvnt.Add("עד היום כל 4 שנים פברואר 29 יום");
                    AryEvnt.Add("מעתה כל 100 שנים פברואר 28 יום");
                    AryEvnt.Add("חוץ מ-400 שנה שאז פברואר 29 יום");
                }
            }
        }
        /// <summary>
        /// Sets GoodDays to true when the current Hebrew date meets any of its conditions. Many
        /// reuse the month, sim and tim tests of StartEvents, while the festival weeks are tested
        /// as day ranges. It builds no text and leaves dgl unchanged. It starts from false, so a
        /// day with no match stays false.
        /// </summary>
        public void StartGoodDays()
        {
            GoodDays = false;
            int tim = GetSimn1(shna);
            int dig = GetSimn2(shna);
            int sim = GetSimn3(shna);
            if (yom == 30)
            {
                GoodDays = true;
            }
            if (yom == 1 && hodsh > 1 && MaxYom(shna, hodsh - 1, GetSimn2(shna)) == 29)
            {
                GoodDays = true;
            }
            if (yom == 1 && hodsh > 1 && MaxYom(shna, hodsh - 1, GetSimn2(shna)) == 30)
            {
                GoodDays = true;
            }
            if (hodsh == 1)
            {
                if (yom < 3)
                {
                    GoodDays = true;
                }
                if (yom == 3 + (tim == 5 ? 1 : 0))
                {
                    GoodDays = true;
                }
                if (yom == 10)
                {
                    GoodDays = true;
                }
                // Days 15..22 of month 1 as one range.
                if (yom > 14 && yom < 23)
                {
                    GoodDays = true;
                }
            }
            if (hodsh == 2)
            {
                if (yom == 7)
                {
                    GoodDays = true;
                }
            }
            if (hodsh == 3)
            {
                if (yom == 24)
                {
                    GoodDays = true;
                }
                if (yom > 24)
                {
                    GoodDays = true;
                }
            }
            if (hodsh == 4)
            {
                if (yom < 3 || (yom == 3 && dig == 1))
                {
                    GoodDays = true;
                }
                if (yom == 10)
                {
                    GoodDays = true;
                }
            }
            if (hodsh == 5)
            {
                if (yom == 15)
                {
                    GoodDays = true;
                }
            }
            if (hodsh == 6 && GetAdr(shna) > 0 && yom == 14)
            {
                GoodDays = true;
            }
            if (hodsh == 6 + GetAdr(shna))
            {
                if (yom == 7)
                {
                    GoodDays = true;
                }
                if (yom == 13 - 2 * (sim == 3 ? 1 : 0))
                {
                    GoodDays = true;
                }
                if (yom == 14)
                {
                    GoodDays = true;
                }
                if (yom == 15)
                {
                    GoodDays = true;
                }
                if (sim == 1)
                {
                    if (yom == 14 || yom == 16)
                    {
                        GoodDays = true;
                    }
                }
                if (sim == 1 && yom == 14)
                {
                    GoodDays = true;
                }
                if (sim == 1 && yom == 16)
                {
                    GoodDays = true;
                }
            }
            if (hodsh == 7 + GetAdr(shna))
            {
                if (yom == 13 - (sim == 1 ? 1 : 0))
                {
                    GoodDays = true;
                }
                // Days 14..22 as one range.
                if (yom > 13 && yom < 23)
                {
                    GoodDays = true;
                }
                if (yom == 27 && shna > 5707)
                {
                    GoodDays = true;
                }
            }
            if (hodsh == 8 + GetAdr(shna))
            {
                if (yom == 14)
                {
                    GoodDays = true;
                }
                // The 18th is flagged here, although StartEvents adds only the day count for it.
                if (yom == 18)
                {
                    GoodDays = true;
                }
                if (yom == 4 - (sim == 7 ? 1 : 0) - 2 * (sim == 1 ? 1 : 0) && shna > 5708)
                {
                    GoodDays = true;
                }
                if (yom == 28 && shna > 5726)
                {
                    GoodDays = true;
                }
                if (yom == 5 - (sim == 7 ? 1 : 0) - 2 * (sim == 1 ? 1 : 0) && shna > 5708)
                {
                    GoodDays = true;
                }
                if (yom == 5 && shna == 5708)
                {
                    GoodDays = true;
                }
            }
            if (hodsh == 9 + GetAdr(shna))
            {
                if (yom == 5)
                {
                    GoodDays = true;
                }
                if (yom == 5 && sim == 5)
                {
                    GoodDays = true;
                }
                if (yom == 6)
                {
                    GoodDays = true;
                }
                if (yom == 7)
                {
                    GoodDays = true;
                }
            }
            if (hodsh == 10 + GetAdr(shna))
            {
                if (yom == 17 + (sim == 7 ? 1 : 0))
                {
                    GoodDays = true;
                }
            }
            if (hodsh == 11 + GetAdr(shna))
            {
                if (yom == 9 + (sim == 7 ? 1 : 0) && shna > 3337)
                {
                    GoodDays = true;
                }
                if (yom == 15)
                {
                    GoodDays = true;
                }
            }
            if (hodsh == 12 + GetAdr(shna))
            {
                if (yom == 2)
                {
                    GoodDays = true;
                }
                if (yom == 26 && sim == 3 || (yom == 24 && sim == 5 || (yom == 22 && sim == 7 || yom == 21 && sim == 1)))
                {
                    GoodDays = true;
                }
                if (yom == 29)
                {
                    GoodDays = true;
                }
                if (yom == 29 && sim == 3)
                {
                    GoodDays = true;
                }
            }
            // Civil-date tests that match the October 1582 notes in StartEvents.
            if (yer == 1582 && mon == 10)
            {
                if (dey == 4)
                {
                    GoodDays = true;
                }
                if (dey == 15)
                {
                    GoodDays = true;
                }
            }
        }
        /// <summary>
        /// Fills ShabatM by working on a copy. The copy first advances day by day until weekday 1,
        /// then walks the seven days up to the next weekday 1, running StartEvents on each. When a
        /// day's texts contain the month-start phrase, the copy moves to the following month and
        /// that month's molad text is stored. A later match in the same week overwrites an earlier
        /// one.
        /// </summary>
        public void ShabatMbrcin()
        {
            Dat dbc = new Dat(shna, Hodsh, yom, true);
            string kda;
            ShabatM = "";
            do{
                // HebSwpLaz keeps yom as given, so yom can run past the month's end while WYom and
                // the civil fields still follow the absolute day.
                dbc.HebSwpLaz(dbc.shna, dbc.Hodsh, ++dbc.yom);
            }
            while (dbc.WYom != 1);
            do{
                dbc.StartEvents();
                for (int axq = 0; axq < dbc.AryEvnt.Count; axq++){
                    if (dbc.AryEvnt[axq].ToString().IndexOf("ראש חודש") > -1)
                    {
                        // Going past the last month wraps to month 1 of the next year; that branch
                        // sets no text, and the scan goes on with the next day.
                        if ((++dbc.Hodsh) > (12 + (((dbc.adr == false) ? 0 : 1))))
                        {
                            dbc.Hodsh = 1;
                            dbc.shna += 1;
                            break;
                        }
                        else
                        {
                            // Recomputes the copy for the new month before reading its molad.
                            dbc.HebSwpLaz(dbc.shna, dbc.Hodsh, dbc.yom);
                            kda = dbc.Molad(dbc.shna, dbc.hodsh);
                            ShabatM = "שבת מברכין: " + kda;
                            break;
                        }
                    }
                }
                dbc.yom++;
                dbc.HebSwpLaz(dbc.shna, dbc.Hodsh, dbc.yom);
            } while (dbc.WYom != 1);
        }
        /// <summary>
        /// Fills Tim from index 0 upward, one place per two source lines, and appends each place's
        /// DifNer in parentheses to its name; GetAryTim compares one full name with this suffix, so
        /// changing the format affects that test.
        /// </summary>
        void StartLocations()
        {
            int ixi =0;
            
// Entry 0 is the reference place: GetAryTim measures the Len, Wid and Dis of every other place
// against it.
Tim[ixi].Nem="ירושלים";Tim[ixi].Wid=31.78 ;Tim[ixi].Len=-35.231  ;Tim[ixi].Dis=2  ;Tim[ixi].Heg=800;
Tim[ixi].DifSunIn=-2.1    ;Tim[ixi].DifSunOut=4.9    ;Tim[ixi].DifNer=40;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="אילת"    ;Tim[ixi].Wid=29.55 ;Tim[ixi].Len=-34.95    ;Tim[ixi].Dis=2  ;Tim[ixi].Heg=5  ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0  ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")";ixi+=1;
Tim[ixi].Nem="אשדוד"        ;Tim[ixi].Wid=31.8 ;Tim[ixi].Len=-34.65    ;Tim[ixi].Dis=2  ;Tim[ixi].Heg=11  ;
Tim[ixi].DifSunIn=1.5   ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="אשקלון"   ;Tim[ixi].Wid=31.66    ;Tim[ixi].Len=-34.57   ;Tim[ixi].Dis=2  ;Tim[ixi].Heg=0  ;
Tim[ixi].DifSunIn=1.5   ;Tim[ixi].DifSunOut=1 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="באר שבע"  ;Tim[ixi].Wid=31.2333  ;Tim[ixi].Len=-34.7833  ;Tim[ixi].Dis=2  ;Tim[ixi].Heg=160  ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=30 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="ביתר"             ;Tim[ixi].Wid=31.6917 ;Tim[ixi].Len=-35.1667   ;Tim[ixi].Dis=2  ;Tim[ixi].Heg=783  ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="בני ברק"     ;Tim[ixi].Wid=32.0833  ;Tim[ixi].Len=-34.8333 ;Tim[ixi].Dis=2  ;Tim[ixi].Heg=30  ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="גבעת יערים"   ;Tim[ixi].Wid=31.8  ;Tim[ixi].Len=-35.158  ;Tim[ixi].Dis=2  ;Tim[ixi].Heg=700  ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="גני תקוה" ;Tim[ixi].Wid=32.0833  ;Tim[ixi].Len=-34.8333    ;Tim[ixi].Dis=2  ;Tim[ixi].Heg=30   ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="חברון"   ;Tim[ixi].Wid=31.525  ;Tim[ixi].Len=-35.125   ;Tim[ixi].Dis=2  ;Tim[ixi].Heg=1000  ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="חיפה"        ;Tim[ixi].Wid=32.8083    ;Tim[ixi].Len=-34.9833   ;Tim[ixi].Dis=2  ;Tim[ixi].Heg=50  ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=1.8 ;Tim[ixi].DifNer=30 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="חיפה הכרמל"   ;Tim[ixi].Wid=32.7833    ;Tim[ixi].Len=-35.017  ;Tim[ixi].Dis=2  ;Tim[ixi].Heg=200  ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="טבריה" ;Tim[ixi].Wid=32.7917    ;Tim[ixi].Len=-35.5333   ;Tim[ixi].Dis=2  ;Tim[ixi].Heg=-180  ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=30 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="יריחו"      ;Tim[ixi].Wid=31.8533    ;Tim[ixi].Len=-35.4583   ;Tim[ixi].Dis=2  ;Tim[ixi].Heg=-310  ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="מודיעין"            ;Tim[ixi].Wid=31.9 ;Tim[ixi].Len=-34.97    ;Tim[ixi].Dis=2  ;Tim[ixi].Heg=262  ;
Tim[ixi].DifSunIn=9.5   ;Tim[ixi].DifSunOut=2.5   ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="מירון"             ;Tim[ixi].Wid=32.9752 ;Tim[ixi].Len=-35.0645   ;Tim[ixi].Dis=2  ;Tim[ixi].Heg=1000 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="עפולה"    ;Tim[ixi].Wid=32.609  ;Tim[ixi].Len=-35.5333   ;Tim[ixi].Dis=2  ;Tim[ixi].Heg=0 ;
Tim[ixi].DifSunIn=1.1 ;Tim[ixi].DifSunOut=0   ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="פתח תקוה" ;Tim[ixi].Wid=32.0667    ;Tim[ixi].Len=-34.78   ;Tim[ixi].Dis=2  ;Tim[ixi].Heg=11 ;
Tim[ixi].DifSunIn=7.5 ;Tim[ixi].DifSunOut=0   ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="פתח תקוה" ;Tim[ixi].Wid=32.0667    ;Tim[ixi].Len=-34.78   ;Tim[ixi].Dis=2  ;Tim[ixi].Heg=11  ;
Tim[ixi].DifSunIn=7.5 ;Tim[ixi].DifSunOut=0   ;Tim[ixi].DifNer=40 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="קדומים" ;Tim[ixi].Wid=32.2111    ;Tim[ixi].Len=-35.2849   ;Tim[ixi].Dis=2  ;Tim[ixi].Heg=400 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="ראש העין"            ;Tim[ixi].Wid=32.0833    ;Tim[ixi].Len=-34.95   ;Tim[ixi].Dis=2  ;Tim[ixi].Heg=90 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="רחובות"        ;Tim[ixi].Wid=31.8833    ;Tim[ixi].Len=-34.817  ;Tim[ixi].Dis=2  ;Tim[ixi].Heg=30 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="רעננה"            ;Tim[ixi].Wid=32.18  ;Tim[ixi].Len=-34.13  ;Tim[ixi].Dis=2  ;Tim[ixi].Heg=11 ;
Tim[ixi].DifSunIn=7.5 ;Tim[ixi].DifSunOut=0   ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="תל אביב"      ;Tim[ixi].Wid=32.0667    ;Tim[ixi].Len=-34.78   ;Tim[ixi].Dis=2  ;Tim[ixi].Heg=11 ;
Tim[ixi].DifSunIn=7.5 ;Tim[ixi].DifSunOut=0   ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="אודסה" ;Tim[ixi].Wid=46.4833    ;Tim[ixi].Len=-30.7333   ;Tim[ixi].Dis=3  ;Tim[ixi].Heg=65 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="אטלנטה"    ;Tim[ixi].Wid=33.65    ;Tim[ixi].Len=84.4333  ;Tim[ixi].Dis=-5 ;Tim[ixi].Heg=306 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="איסטנבול"   ;Tim[ixi].Wid=40.9667  ;Tim[ixi].Len=-28.8333    ;Tim[ixi].Dis=3  ;Tim[ixi].Heg=18 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="אמסטרדם"        ;Tim[ixi].Wid=52.3833    ;Tim[ixi].Len=-4.9167  ;Tim[ixi].Dis=1  ;Tim[ixi].Heg=2 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="אתונה"       ;Tim[ixi].Wid=37.9667  ;Tim[ixi].Len=-23.7167    ;Tim[ixi].Dis=2  ;Tim[ixi].Heg=107 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="בגדד" ;Tim[ixi].Wid=33.3333  ;Tim[ixi].Len=-44.4    ;Tim[ixi].Dis=3  ;Tim[ixi].Heg=34 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="בואינוס איירס"    ;Tim[ixi].Wid=-34.5833   ;Tim[ixi].Len=58.4833 ;Tim[ixi].Dis=-3 ;Tim[ixi].Heg=30 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="בודפשט" ;Tim[ixi].Wid=47.5167    ;Tim[ixi].Len=-19.0333   ;Tim[ixi].Dis=1  ;Tim[ixi].Heg=120 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="בולטימור"         ;Tim[ixi].Wid=39.1667    ;Tim[ixi].Len=76.6667  ;Tim[ixi].Dis=-5 ;Tim[ixi].Heg=45 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="בוסטון" ;Tim[ixi].Wid=42.3667    ;Tim[ixi].Len=71.0333  ;Tim[ixi].Dis=-5 ;Tim[ixi].Heg=5 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="בוקרשט" ;Tim[ixi].Wid=44.4167    ;Tim[ixi].Len=-26.1    ;Tim[ixi].Dis=2  ;Tim[ixi].Heg=82 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="בנקוק"    ;Tim[ixi].Wid=13.7333  ;Tim[ixi].Len=-100.5  ;Tim[ixi].Dis=7  ;Tim[ixi].Heg=12 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="ברלין"    ;Tim[ixi].Wid=52.45    ;Tim[ixi].Len=-13.3    ;Tim[ixi].Dis=1  ;Tim[ixi].Heg=57 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="דאבלין"        ;Tim[ixi].Wid=53.3667    ;Tim[ixi].Len=6.3561   ;Tim[ixi].Dis=0  ;Tim[ixi].Heg=47 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="דאלאס"     ;Tim[ixi].Wid=32.85    ;Tim[ixi].Len=96.85    ;Tim[ixi].Dis=-6 ;Tim[ixi].Heg=146 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="דנוור" ;Tim[ixi].Wid=39.75    ;Tim[ixi].Len=104.8667 ;Tim[ixi].Dis=-7 ;Tim[ixi].Heg=1601 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="הוליווד"   ;Tim[ixi].Wid=26.1   ;Tim[ixi].Len=80.2  ;Tim[ixi].Dis=-5 ;Tim[ixi].Heg=8 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="הלסינקי"     ;Tim[ixi].Wid=60.1667    ;Tim[ixi].Len=-24.95   ;Tim[ixi].Dis=2  ;Tim[ixi].Heg=9 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="וארשה" ;Tim[ixi].Wid=52.2167    ;Tim[ixi].Len=-21.0333   ;Tim[ixi].Dis=1  ;Tim[ixi].Heg=120 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="וינה"         ;Tim[ixi].Wid=48.25    ;Tim[ixi].Len=-16.3667   ;Tim[ixi].Dis=1  ;Tim[ixi].Heg=196 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="טאביליסי" ;Tim[ixi].Wid=41.7167  ;Tim[ixi].Len=-44.8    ;Tim[ixi].Dis=3  ;Tim[ixi].Heg=402 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="טאשקאנט"  ;Tim[ixi].Wid=41.3333  ;Tim[ixi].Len=-69.3    ;Tim[ixi].Dis=5  ;Tim[ixi].Heg=478 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="טהרן" ;Tim[ixi].Wid=35.6833  ;Tim[ixi].Len=-51.4167  ;Tim[ixi].Dis=4  ;Tim[ixi].Heg=1213 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="טוקיו" ;Tim[ixi].Wid=35.6833  ;Tim[ixi].Len=-139.7667  ;Tim[ixi].Dis=9  ;Tim[ixi].Heg=6 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="טורונטו"         ;Tim[ixi].Wid=43.6833  ;Tim[ixi].Len=79.6333    ;Tim[ixi].Dis=-5 ;Tim[ixi].Heg=175 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="יוהנסבורג"   ;Tim[ixi].Wid=-26.1833    ;Tim[ixi].Len=-28.05 ;Tim[ixi].Dis=2  ;Tim[ixi].Heg=1655 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="לונדון"      ;Tim[ixi].Wid=51.4833    ;Tim[ixi].Len=0    ;Tim[ixi].Dis=0  ;Tim[ixi].Heg=45   ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;

Tim[ixi].Nem="לוס אנגלס"    ;Tim[ixi].Wid=34   ;Tim[ixi].Len=118.0167 ;Tim[ixi].Dis=-8 ;Tim[ixi].Heg=95 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="ליסבון" ;Tim[ixi].Wid=38.7167    ;Tim[ixi].Len=9.1333 ;Tim[ixi].Dis=0  ;Tim[ixi].Heg=95   ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="מדריד"       ;Tim[ixi].Wid=40.4167    ;Tim[ixi].Len=3.6833 ;Tim[ixi].Dis=1   ;Tim[ixi].Heg=667 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="מונטוידאו"   ;Tim[ixi].Wid=-34.85  ;Tim[ixi].Len=56.2167 ;Tim[ixi].Dis=-3 ;Tim[ixi].Heg=22 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="מונטריאול"    ;Tim[ixi].Wid=45.4667    ;Tim[ixi].Len=73.75  ;Tim[ixi].Dis=-5 ;Tim[ixi].Heg=30   ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="מוסקווה"     ;Tim[ixi].Wid=55.7667    ;Tim[ixi].Len=-37.6667   ;Tim[ixi].Dis=3 ;Tim[ixi].Heg=154 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="מיאמי"        ;Tim[ixi].Wid=25.8 ;Tim[ixi].Len=80.2667 ;Tim[ixi].Dis=-5 ;Tim[ixi].Heg=2   ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="מיאמי ביץ"       ;Tim[ixi].Wid=25.7833    ;Tim[ixi].Len=80.2833    ;Tim[ixi].Dis=-5 ;Tim[ixi].Heg=3 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="מיניאפוליס"     ;Tim[ixi].Wid=44.8833    ;Tim[ixi].Len=93.2167    ;Tim[ixi].Dis=-6 ;Tim[ixi].Heg=253 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;

Tim[ixi].Nem="מינסק" ;Tim[ixi].Wid=53.9    ;Tim[ixi].Len=-27.55   ;Tim[ixi].Dis=2 ;Tim[ixi].Heg=224 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="מלבורן"         ;Tim[ixi].Wid=-37.8167  ;Tim[ixi].Len=-144.9667 ;Tim[ixi].Dis=11 ;Tim[ixi].Heg=35 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="ניו אורליאנס"   ;Tim[ixi].Wid=30  ;Tim[ixi].Len=90.3333  ;Tim[ixi].Dis=-6 ;Tim[ixi].Heg=1 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="ניו יורק"    ;Tim[ixi].Wid=40.8333    ;Tim[ixi].Len=73.96    ;Tim[ixi].Dis=-5 ;Tim[ixi].Heg=6      ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="נירובי"         ;Tim[ixi].Wid=-1.2667    ;Tim[ixi].Len=-36.8    ;Tim[ixi].Dis=3 ;Tim[ixi].Heg=1820   ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="סאן פאולו" ;Tim[ixi].Wid=-23.55    ;Tim[ixi].Len=46.6333  ;Tim[ixi].Dis=-3 ;Tim[ixi].Heg=790 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="סופיה"        ;Tim[ixi].Wid=42.7 ;Tim[ixi].Len=-23.3333    ;Tim[ixi].Dis=2 ;Tim[ixi].Heg=550 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="סידני"      ;Tim[ixi].Wid=-33.8667    ;Tim[ixi].Len=-151.2   ;Tim[ixi].Dis=11 ;Tim[ixi].Heg=42 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="קנזס  סיטי"       ;Tim[ixi].Wid=39.1667    ;Tim[ixi].Len=94.6667 ;Tim[ixi].Dis=-6 ;Tim[ixi].Heg=225 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="פריס"  ;Tim[ixi].Wid=48.8167    ;Tim[ixi].Len=-2.4833  ;Tim[ixi].Dis=1 ;Tim[ixi].Heg=50 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="קאפטאון"     ;Tim[ixi].Wid=-33.9333    ;Tim[ixi].Len=-18.4833 ;Tim[ixi].Dis=2 ;Tim[ixi].Heg=17 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="קהיר"        ;Tim[ixi].Wid=29.8667    ;Tim[ixi].Len=-31.3333 ;Tim[ixi].Dis=2 ;Tim[ixi].Heg=116 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="קופנהאגן"     ;Tim[ixi].Wid=55.6833    ;Tim[ixi].Len=-12.55 ;Tim[ixi].Dis=1   ;Tim[ixi].Heg=13 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="קייב"  ;Tim[ixi].Wid=50.45    ;Tim[ixi].Len=-30.5 ;Tim[ixi].Dis=2  ;Tim[ixi].Heg=183 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="קראקוב" ;Tim[ixi].Wid=50    ;Tim[ixi].Len=-36.2333  ;Tim[ixi].Dis=2  ;Tim[ixi].Heg=143 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="רוסטוב"      ;Tim[ixi].Wid=47.2167    ;Tim[ixi].Len=-39.7167 ;Tim[ixi].Dis=3 ;Tim[ixi].Heg=48 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
Tim[ixi].Nem="שיקאגו"         ;Tim[ixi].Wid=41.9167    ;Tim[ixi].Len=87.75    ;Tim[ixi].Dis=-6 ;Tim[ixi].Heg=188 ;
Tim[ixi].DifSunIn=0  ;Tim[ixi].DifSunOut=0 ;Tim[ixi].DifNer=22 ;Tim[ixi].Nem+=" ("+(Tim[ixi].DifNer)+")" ;ixi+=1;
// Stores the index of the last filled entry in slot 120's Len field; with the 77 entries above it
// holds 76.
Tim[120].Len =ixi-1;

        }
        /// <summary>
        /// Builds the display list: year summary lines, the molad, the reading and the daily page
        /// for the current Hebrew date, then the StartEvents texts, then the ShabatMbrcin text.
        /// Calling StartGoodDays and StartEvents here also leaves GodDay and dgl set for this date.
        /// </summary>
        public System.Collections.Generic.List<string> GetEvnts()
        {
            System.Collections.Generic.List<string> lst = new System.Collections.Generic.List<string>();
            this.StartGoodDays();
            lst.Add("שנת " + Shna.ToString() + " לבריאת העולם");
            lst.Add("שנה " + ((Adr == true) ? "מעוברת" : "פשוטה") + " וסימנה: " + SimnStr((Shna)));
            lst.Add("בשנה זו " + GetYmim(Shna).ToString() + " ימים  ו-  " + Shbats(Shna).ToString() + " שבתות");
            lst.Add(Shmita(Shna));
            lst.Add("שנה " + CycleMon((Shna)).ToString() + "  במחזור לבנה..." + CyclesMon((Shna)).ToString());
            lst.Add("שנה " + CycleSun((Shna)).ToString() + "  במחזור חמה..." + CyclesSun((Shna)).ToString());
            lst.Add(Molad((Shna), Hodsh));
            lst.Add("פרשת השבוע:  " + GetParasha(Shna, Hodsh, Yom));
            lst.Add("הדף היומי:  " + Yomi(Shna, Hodsh, Yom));
            // events
            StartEvents();
            for (int ax = 0; ax < ARyEvnt.Count; ax++){
                // On weekday 7, entry 0 is the reading already listed above, so it is skipped.
                if ((ax!=0 || WYom!=7)){
                    lst.Add(ARyEvnt[ax].ToString());
                }
            }
            lst.Add("");
            lst.Add("הזמנים בהרצה, נא לא להסתמך עליהם");
            // Runs the week scan on a copy; the text it adds may be empty.
            this.ShabatMbrcin();
            lst.Add( SHabatM);
            return lst;
        }
        /// <summary>
        /// Computes the day's times in minutes after midnight from three tables indexed by day of
        /// the year for the reference place. It shifts them by the hour difference (difm), the
        /// longitude (difLen) and a latitude term scaled by day length (difWid), derives the other
        /// times from the seasonal hour shaa, and writes labels and hh:mm strings into TimDey.
        /// Place must index a filled entry of Tim.
        /// </summary>
        public void GetAryTim()
        {
            string[,] titls = new string[3, 16];
            titls[1, 1] = "עלות השחר 72 דקות";
            titls[1, 2] = "טלית ותפילין";
            titls[1, 3] = "הנץ הנראה";
            titls[1, 4] = "קריאת שמע";
            titls[1, 5] = "תפילת שחרית";
            titls[1, 6] = "חצות היום";
            titls[1, 7] = "מנחה גדולה";
            titls[1, 8] = "מנחה קטנה";
            titls[1, 9] = "פלג המנחה";
            titls[1, 10] = "שקיעת החמה";
            titls[1, 11] = "שונות";
            titls[1, 12] = WYom == 7 ? "מוצאי שבת" : "צאת הכוכבים";
            titls[1, 13] = "שעה זמנית";
            titls[1, 14] = "מוצאי שבת לר''ת";
            titls[1, 15] = "הדלקת נרות";
            titls[2, 1] = "Tallith & t'filin";
            titls[2, 2] = "Sunrise time";
            titls[2, 3] = "Reciting sh'ma";
            titls[2, 4] = "Morning prayer";
            titls[2, 5] = "Midday";
            titls[2, 6] = "Minha g'dola";
            titls[2, 7] = "Minha k'thana";
            titls[2, 8] = "Plag haminha";
            titls[2, 9] = "Sunset";
            titls[2, 10] = "Miscellaneous";
            titls[2, 11] = "End of Sabbath";
            titls[2, 12] = "Temporary hour";
            titls[2, 13] = "(End of Sabbath)R.T";
            titls[2, 14] = "Candle lighting";
            string[] tims = new string[15];
            string[] zug = new string[2];
            double[] dkot = new double[15];
            // 0-based day of the civil year (1 January gives 0), used as the table index.
            int dy = (int)GetDeysOfYer(Yer, Mon, Dey);
            // Hours from DifTim plus the Dis difference between Place and entry 0, converted to
            // minutes.
            int difm = (DifTim + (Tim[Place].Dis - Tim[0].Dis)) * 60;
            // הנץ החמה לפי יום בשנה
            string hnzs = "639.3639.5639.7639.9640.1640.2640.3640.3640.4640.4640.4640.3640.2640.1640.0639.8639.6639.4639.1638.8638.5638.2637.8637.4637.0636.5636.1635.6635.0634.5633.9633.3632.6632.0631.3630.6629.9629.1626.3627.5626.7625.9625.0624.1623.2622.3621.4620.4619.4618.4617.4616.4615.4614.3613.2612.2611.1609.9608.8607.7606.5605.4604.2603.0601.8600.6559.4558.2557.0555.8554.5553.3552.0550.8549.5548.3547.0545.7544.4543.2541.9540.6539.3538.0536.8535.5534.2532.9531.6530.4529.1527.8526.6525.3524.1522.8521.6520.3519.1517.9516.7515.4514.2513.1511.9510.7509.5508.4507.3506.1505.0503.9502.8501.7500.7459.6458.6457.6456.6455.6454.6453.7452.7451.8450.9450.0449.2448.3447.5446.7445.9445.1444.4443.7443.0442.3441.6441.0440.4439.8439.2438.7438.2437.7437.2436.8436.3436.0435.6435.2434.9434.6434.4434.1433.9433.7433.5433.4433.3433.2433.1433.0433.0433.0433.0433.1433.1433.2433.4433.5433.7433.8434.0434.3434.5434.8435.1435.4435.7436.1436.4436.8437.2437.6438.0438.5438.9439.4439.9440.4440.9441.4441.9442.5443.0443.6444.1444.7445.3445.9446.5447.1447.7448.4449.0449.6450.3450.9451.5452.2452.8453.5454.1454.8455.4456.1456.8457.4458.1458.7459.4500.0500.7561.3562.0502.6503.3503.9504.6505.2505.8506.5567.1507.8508.4509.0509.7510.3510.9511.5512.1512.8513.4514.0514.6515.2515.8516.4517.6517.6518.3518.9519.5520.1520.7521.3521.9522.5523.1563.7524.3524.9525.5526.1526.7527.3528.2528.6529.2529.8530.5531.1531.7532.4533.0533.6534.3534.9535.6536.3536.9537.6538.3539.0539.6540.3541.0541.7542.5543.2543.9544.6545.4546.1546.9547.6548.4549.2550.0550.7551.5552.3553.1553.9554.8555.6556.4557.2558.1558.9559.8600.6601.5602.3603.2604.1604.9605.8606.7607.6608.4609.3610.2611.1612.0612.9613.7614.6615.5616.4617.2618.1618.9619.8620.6621.5622.3623.1623.9624.7625.5626.2627.0627.7628.4629.1629.8630.5631.2631.9632.5633.1633.7634.3634.8635.3635.8636.3636.8637.3637.6638.0638.3638.6638.9639.2";
            // שקיעת החמה לפי יום בשנה
            string shkis = "445.4446.1446.8447.6448.4449.1449.9450.8451.6452.4453.3454.1455.0455.8456.7457.6458.5459.4500.3501.2502.1503.0503.9504.9505.8506.7507.6506.6509.5510.4511.3512.2513.1514.1515.0515.9516.8517.7518.6519.4520.3521.2522.1522.9523.8524.6525.5526.3527.1528.0526.6529.6530.4531.2532.0532.8533.6534.4535.2535.9536.7537.5538.2539.0539.7540.4541.2541.9542.6543.3544.0544.7545.5546.2546.8547.5548.2548.9549.6550.3551.0591.6552.3553.0553.7554.3555.0555.7556.4557.0557.7558.4559.0559.7600.0601.0601.7602.4603.0603.7604.4605.1605.7606.4607.1607.8608.5609.2609.8610.5611.2611.9612.6613.2613.9614.6615.3616.0616.7617.4618.1618.8619.5620.2621.0621.6622.3623.1623.8624.5625.1625.8626.5627.2627.9628.6629.3630.0630.6631.3632.0632.6633.3633.9634.6635.2635.8636.4637.0637.6638.2638.8639.3639.9640.4641.0641.5642.0642.4642.9643.4643.6644.2644.6645.0645.3645.7646.0646.3646.6646.8647.1647.3647.5647.7647.8648.0648.1648.2646.2648.2648.3648.2648.2648.1648.0647.9647.8647.6647.4647.2647.0646.7646.4646.1645.7645.3644.9644.5644.1643.6643.1642.6642.0641.5640.9640.3639.6639.0638.3637.6636.8636.1635.3634.5633.7632.9632.0631.1630.2629.3628.4627.4626.5625.5624.5623.4622.4621.3620.3619.2618.1617.0615.9614.7613.6612.4611.3610.1608.9607.7606.5605.2604.0602.7601.5600.2559.0557.7556.4555.1553.8552.5551.2549.9548.6547.3546.0544.7543.4542.1540.7539.4538.1536.8535.7534.2532.8531.5530.2528.9527.6526.3525.0523.8522.5521.2519.9518.7517.4516.2514.9513.7512.5511.3510.1508.9507.7506.6505.4504.3503.2502.1501.0459.9458.9457.8456.8455.8454.8453.8452.9451.9451.0450.1449.2448.4447.6446.7446.0445.2444.4443.7443.0442.4441.7441.1440.5439.9439.4438.9438.4437.9437.5437.1436.7436.4435.1435.8435.5435.3435.1434.9434.8434.7434.6434.6434.5434.5434.6434.7434.7434.9435.1435.3435.5435.7436.0436.3436.6436.9437.3437.7438.2438.6439.1439.6440.2440.6441.3441.9442.5443.2443.8444.5445.2";
            // עלות השחר לפי יום בשנה
            string alots = "539539539539539539539539539539539539539539538538538537537537536536535535534534533532532531530529529528527526525524523522521520519518517516515514513611510509506507505504503502500459458456455453452451449446446445444442441439438436435433432430429427426425423422420419417416414413411410406407406404403401400358357356354353352356349348346345344343341340339338337335334333332331336329328327326325324323322321326326319318317317316315315314313313312312311311311310310310309309309309308308308308308308308308308308308308308309309309309309310310310311311312312513313314314315315316316317317318319319320321321322323324324325326326327328329330330331332333334334335336337338338339344341342342343344345346347347348349354351351352353354355355356357358359359400401402403403404405406407407408409410411411412413414415416416417418419419420421422423424424425426427428429430430431432433434435436437438439440441441442444444445446447448449450451452453454455456457458459500501502503504505506507508509510511512513514515516517518519520521522523524525525526527528529530530531531532533533534534530535536535537537538538538538539";
            // Each 5-character field is an hour digit followed by a 4-character minutes value; a
            // field such as "512.4" gives 5 * 60 + 12.4 = 312.4 minutes.
            double hnz = int.Parse(hnzs.Substring(dy * 5, 1)) * 60 + double.Parse(hnzs.Substring(1 + dy * 5, 4)) + difm;
            // Same layout, but 12 is added to the hour digit before converting to minutes.
            double shkia = (int.Parse(shkis.Substring(dy * 5, 1)) + 12) * 60 + double.Parse(shkis.Substring(1 + dy * 5, 4)) + difm;
            // 3-character fields: an hour digit and two whole-minute digits.
            double alot = int.Parse(alots.Substring(dy * 3, 1)) * 60 + int.Parse(alots.Substring(1 + dy * 3, 2)) + difm;
            // Four minutes per degree of the Len difference between entry 0 and Place.
            double difLen = (-Tim[0].Len - -Tim[Place].Len) * 4d;
            double ork = shkia - hnz;
            double mmoza = 728.55;
            double tvah = 124.75;
            // yhs is 0 when the day length ork is 728.55 minutes, with 124.75 minutes as one unit.
            // Example: with ork = 853.3, yhs is 1, and a place one degree more in Wid than entry 0
            // gets difWid = -3, so sunrise moves 3 minutes earlier and sunset 3 minutes later.
            double yhs = (ork - mmoza) / tvah;
            double difWid = (Tim[0].Wid - Tim[Place].Wid) * 3d * yhs;
            double sunInDif = Tim[Place].DifSunIn;
            double sunOutDif = Tim[Place].DifSunOut;
            double nerDif = Tim[Place].DifNer;
            double netz = hnz + difLen + difWid;
            double shk = shkia + difLen - difWid;
            double alotM = alot + difLen - difWid;
            // One twelfth of the time from netz to sunset, in minutes.
            double shaa = (shk - netz) / 12d;
            dkot[0] = alotM;
            // Lies 50/72 of the dawn-to-netz gap before netz, so a 72-minute gap gives 50 minutes
            // before netz.
            dkot[1] = netz - (netz - alotM) / 72d * 50d;
            dkot[2] = netz + sunInDif;
            // Morning times count 3, 4 and 6 seasonal hours from netz, and afternoon times count
            // 5.5, 2.5 and 1.25 back from sunset; with shaa = 60 and sunset at 1140, dkot[6] is
            // 1140 - 330 = 810.
            dkot[3] = netz + shaa * 3d;
            dkot[4] = netz + shaa * 4d;
            dkot[5] = netz + shaa * 6d;
            dkot[6] = shk - shaa * 5.5;
            dkot[7] = shk - shaa * 2.5;
            dkot[8] = shk - shaa * 1.25;
            // One named entry gets one minute taken off its sunset.
            dkot[9] = shk + sunOutDif - (Tim[Place].Nem == "מודיעין (22)" ? 1 : 0);
            // dkot[10] is never set; the loop shows 12, 13 or 14 in position 10 instead.
            dkot[11] = shk + (netz - alotM) / 2d + 0.5;
            dkot[12] = shaa;
            dkot[13] = shk + netz - alotM;
            dkot[14] = shk + sunOutDif - nerDif;
            int ix, sh;
            // Position cy usually shows dkot[cy]. Position 10 shows 12 by default, 13 on weekday 7
            // or when dgl is 2 except on weekday 6, and 14 on weekday 6 or when dgl is 1 except on
            // weekday 7; the 14 test runs last and wins.
            for (int cy = 0; cy <= 14; cy++)
            {
                ix = cy;
                if (cy == 10)
                {
                    ix = 12;
                    if (WYom == 7 || (dgl == 2 && WYom != 6))
                    {
                        ix = 13;
                    }
                    if (WYom == 6 || (dgl == 1 && WYom != 7))
                    {
                        ix = 14;
                    }
                }
                tims[ix] = "";
                // Minutes become hh:mm with two digits each: hours wrap at 24 and fractional
                // minutes are truncated, so 1145.7 gives 19:05.
                sh = (int)(dkot[ix] / 60d) % 24;
                tims[ix] += (sh / 10).ToString();
                tims[ix] += (sh % 10).ToString();
                tims[ix] += ":";
                sh = (int)dkot[ix] % 60;
                tims[ix] += (sh / 10).ToString();
                tims[ix] += (sh % 10).ToString();
                // Row 1 of titls holds the Hebrew labels starting at index 1, so the label for ix
                // is at ix + 1.
                zug[0] = titls[1, ix + 1];
                zug[1] = tims[ix];
                TimDeyTitl[cy] = zug[0];
                SlctTim[cy] = zug[1];
            }
            // Only positions 0..11 reach TimDey.
            for (sh = 0; sh <= 11; sh++)
            {
                TimDey[0, sh] = TimDeyTitl[sh];
                TimDey[1, sh] = SlctTim[sh];
            }
        }
        #region DateManuf

        /// <summary>
        /// Moves by num Hebrew years, refusing any result outside 1..110999. When the month count
        /// changes, months after the extra one keep their names by dropping one (leaving a 13-month
        /// year) or gaining one (entering one). hodsh is then clamped to the new year's month count
        /// and yom to the month's length before HebSwpLaz derives the rest.
        /// </summary>
        public void PMshna(int num){
            int  py = GetAdr(shna);
            if (shna + num > 110999 || shna + num < 1) {
                return;
            }
            shna += num;
            GetYmyShnim(shna, hodsh, yom);
            if (py != GetAdr(shna)) {
                if (hodsh > 6 && py == 1) {
                    hodsh -= 1;
                }
                if (hodsh > 5 && py == 0) {
                    hodsh += 1;
                }
            }
            if (hodsh < 1) {
                hodsh = 1;
            }
            if (hodsh > 12 + GetAdr(shna)) {
                hodsh = 12 + GetAdr(shna);
            }
            // Only a day above 29 can be too long; it becomes the month's actual length from
            // MaxYom.
            if (yom > 29) {
                GetYmyShnim(shna, hodsh, yom);
                yom = MaxYom(shna,hodsh,GetSimn2(shna));
            }
            HebSwpLaz(Shna, Hodsh, Yom);
        }
        /// <summary>
        /// Moves by num civil years. A result outside -3761..107240 jumps to the matching boundary
        /// date instead (19 December 107240 or 7 October -3761). Otherwise dey is clamped with
        /// MaxDey, year 0 is skipped in the direction of travel, a day in the 1582 gap moves to the
        /// 15th going forward or the 4th going back, and the boundary date is enforced again before
        /// LazSwpHeb.
        /// </summary>
        public void PMyer(int num){
            if (yer + num > 107240 || yer + num < -3761) {
                yer = (num > 0) ? 107240 : -3761;
                 mon = (num > 0) ? 12 : 10;
                dey = (num > 0) ? 19 : 7;
                LazSwpHeb(Yer, Mon, Dey);
                return;
            }
            yer += num;
            if (dey > MaxDey(yer,mon)) {
                dey = MaxDey(yer, mon);
            }
            if (num > 0) {
                if (yer == 0) {
                    yer = 1;
                }
                if (yer == 1582 && mon == 10 && dey > 4 && dey < 15) {
                    dey = 15;
                }
                if (yer == 107240) {
                    if (mon > 12 || (mon == 12 && dey > 19)) {
                        mon = 12;
                        dey = 19;
                    }
                }
            }
            if (num < 0) {
                if (yer == 0) {
                    yer = -1;
                }
                if (yer == 1582 && mon == 10 && dey > 4 && dey < 15) {
                    dey = 4;
                }
                if (yer == -3761) {
                    if (mon < 10 || (mon == 10 && dey < 7)) {
                        mon = 10;
                        dey = 7;
                    }
                }
            }
            LazSwpHeb(Yer, Mon, Dey);
        }

        /// <summary>
        /// Next Hebrew month. Past the last month it calls PMshna(1), which also clamps and
        /// converts, and then sets month 1; yom is clamped to the new month's length. It stops at
        /// the last month of 110999.
        /// </summary>
        public void Phodsh(){
            if (shna == 110999 && hodsh > 11 + GetAdr(shna)) {
                return;
            }
            hodsh += 1;
            if (hodsh > 12 + GetAdr(shna)) {
                PMshna(1);
                hodsh = 1;
            }
            if (yom > MaxYom(shna,hodsh,GetSimn2(shna))) {
                yom = MaxYom(shna, hodsh, GetSimn2(shna));
            }
            HebSwpLaz(Shna, Hodsh, Yom);
        }
        /// <summary>
        /// Next Hebrew day, rolling into Phodsh at the month's end; Phodsh may clamp yom, but it is
        /// reset to 1 right after.
        /// </summary>
        public void Pyom()
        {
            if (shna == 110999 && hodsh == 12 && yom > 28)
            {
                return;
            }
            yom += 1;
            if (yom > MaxYom(shna, hodsh, GetSimn2(shna)))
            {
                Phodsh();
                yom = 1;
            }
            HebSwpLaz(Shna, Hodsh, Yom);
        }
        /// <summary>
        /// Previous Hebrew month. Before PMshna(-1), hodsh is set to the current year's last month
        /// so that PMshna's adjustment and clamp work on a valid value; it is then set again from
        /// the earlier year's own month count.
        /// </summary>
        public void Mhodsh()
        {
            if (shna == 1 && hodsh == 1)
            {
                return;
            }
            hodsh -= 1;
            if (hodsh < 1)
            {
                hodsh = 12 + GetAdr(shna);
                PMshna(-1);
                hodsh = 12 + GetAdr(shna);
            }
            if (yom > MaxYom(shna, hodsh, GetSimn2(shna)))
            {
                yom = MaxYom(shna, hodsh, GetSimn2(shna));
            }
            HebSwpLaz(Shna, Hodsh, Yom);
        }
        /// <summary>
        /// Previous Hebrew day, rolling to the last day of the previous month.
        /// </summary>
        public void Myom()
        {
            if (shna == 1 && hodsh == 1 && yom == 1)
            {
                return;
            }
            yom -= 1;
            if (yom < 1)
            {
                Mhodsh();
                yom = MaxYom(shna, hodsh, GetSimn2(shna));
            }
            HebSwpLaz(Shna, Hodsh, Yom);
        }
        /// <summary>
        /// Next civil month; December goes through PMyer(1), which also converts, and then becomes
        /// January. dey is clamped with MaxDey and moved out of the 1582 gap to the 15th.
        /// </summary>
        public void Pmon()
        {
            if (yer == 107240 && mon == 12)
            {
                return;
            }
            if (mon == 12)
            {
                PMyer(1);
                mon = 1;
            }
            else
            {
                mon += 1;
            }
            if (dey > MaxDey(yer, mon))
            {
                dey = MaxDey(yer, mon);
            }
            if (yer == 1582 && mon == 10 && dey > 4 && dey < 15)
            {
                dey = 15;
            }
            LazSwpHeb(Yer, Mon, Dey);
        }
        /// <summary>
        /// Next civil day; the month's last day goes through Pmon and then dey 1. From 4 October
        /// 1582 the day becomes 5, which is then pushed to 15.
        /// </summary>
        public void Pdey()
        {
            if (yer == 107240 && mon == 12 && dey == 19)
            {
                return;
            }
            if (dey == MaxDey(yer, mon))
            {
                Pmon();
                dey = 1;
            }
            else
            {
                dey += 1;
            }
            if (yer == 1582 && mon == 10 && dey > 4 && dey < 15)
            {
                dey = 15;
            }
            LazSwpHeb(Yer, Mon, Dey);
        }
        /// <summary>
        /// Previous civil month; January goes through PMyer(-1). A day in the 1582 gap moves back
        /// to the 4th.
        /// </summary>
        public void Mmon()
        {
            if (yer == -3761 && mon == 10)
            {
                return;
            }
            if (mon == 1)
            {
                PMyer(-1);
                mon = 12;
            }
            else
            {
                mon -= 1;
            }
            if (dey > MaxDey(yer, mon))
            {
                dey = MaxDey(yer, mon);
            }
            if (yer == 1582 && mon == 10 && dey > 4 && dey < 15)
            {
                dey = 4;
            }
            LazSwpHeb(Yer, Mon, Dey);
        }
        /// <summary>
        /// Previous civil day; the 1st goes through Mmon to that month's last day, and from 15
        /// October 1582 the day 14 falls in the gap and becomes 4.
        /// </summary>
        public void Mdey()
        {
            if (yer == -3761 && mon == 10 && dey == 7)
            {
                return;
            }
            if (dey == 1)
            {
                Mmon();
                dey = MaxDey(yer, mon);
            }
            else
            {
                dey -= 1;
            }
            if (yer == 1582 && mon == 10 && dey > 4 && dey < 15)
            {
                dey = 4;
            }
            LazSwpHeb(Yer, Mon, Dey);
        }

        /// <summary>
        /// Repeats single-day steps, so each step runs a full conversion. num moves toward 0 on
        /// every pass, even when a step is refused at a limit, so the loop ends.
        /// </summary>
        public void PMdey(int num){
            while (num != 0) {
                if (num > 0) {
                    Pdey();
                    num -= 1;
                }
                if (num < 0) {
                    Mdey();
                    num += 1;
                }
            }
        }
        /// <summary>
        /// Same repetition over civil months.
        /// </summary>
        public void PMmon(int num){
        while (num != 0) {
            if (num > 0) {
                Pmon();
                num -= 1;
            }
            if (num < 0) {
                Mmon();
                num += 1;
            }
        }
        }
        /// <summary>
        /// Same repetition over Hebrew days.
        /// </summary>
        public void PMyom(int num){
            while (num != 0)
            {
                if (num > 0)
                {
                    Pyom();
                    num -= 1;
                }
                if (num < 0)
                {
                    Myom();
                    num += 1;
                }
            }
        }
        /// <summary>
        /// Same repetition over Hebrew months.
        /// </summary>
        public void PMhodsh(int num){
            while (num != 0)
            {
                if (num > 0)
                {
                    Phodsh();
                    num -= 1;
                }
                if (num < 0)
                {
                    Mhodsh();
                    num += 1;
                }
            }
        }
        /// <summary>
        /// 0-based day of the civil year as the difference of two absolute days: 1 January gives 0,
        /// and 1 February gives DeyMons(yer, 1).
        /// </summary>
        public long GetDeysOfYer(long yer,int mon,int dey){
            long kp=GetDeysYears(yer,mon,dey);
            long kp2=GetDeysYears(yer,1,1);
            return (kp-kp2);
        }
        
       #endregion
        /// <summary>
        /// Weekday name, then day and year as letter numerals, with the month name chosen by the
        /// year's month count.
        /// </summary>
        public string DatHeb(){
            return ("יום " + StrDay(WYom, true) + " - " + GetTrgom(yom) + " - " 
                + StrHodsh(GetAdr(shna), hodsh) + " - " + GetTrgom(shna));
        }
        /// <summary>
        /// Hebrew month name, year and day, in that order, with a trailing space.
        /// </summary>
        public string DatLaz(){
           return (StrMon(mon, true) + "-" + Yer.ToString() + "-" + dey.ToString() + " ");
        }
    }
}
