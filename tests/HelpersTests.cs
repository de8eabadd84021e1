/*
 * Checks the small helpers with exact inputs and outputs: coordinate text in both notations,
 * great-circle distance, Unix timestamps, stored settings, label bitmaps, URL and web helpers,
 * cache codes in names, and how the custom GMap.NET marker places its image. Because each case
 * pins an exact format, a change to any of these formats shows up here.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using GMap.NET;
using GMap.NET.WindowsForms.Markers;
using GPOM;
using Xunit;

namespace GPOM.Tests
{
    public class HelpersTests
    {
        private readonly helpers h = new helpers();

        [Fact]
        public void CoordinatesConvertBothWays()
        {
            // Degrees plus minutes over 60: 52 + 30/60 = 52.5 and 13 + 15/60 = 13.25, while S and
            // W make a value negative, as in -(33 + 52/60) = -33.86666667 shown to eight decimals.
            Assert.Equal("52.5 13.25", h.Coord_dmm_to_ddd("N 52° 30.000' E 13° 15.000'"));
            Assert.Equal("-33.86666667 -151.2", h.Coord_dmm_to_ddd("S 33° 52.000' W 151° 12.000'"));
            // 0.003 minutes is 0.003/60 = 0.00005 degrees, kept rather than rounded away.
            Assert.Equal("52.00005 13.25", h.Coord_dmm_to_ddd("N 52° 0.003' E 13° 15.000'"));
            Assert.Equal("E", h.Coord_dmm_to_ddd("52.5 13.25"));

            // The second argument picks the axis, 0 for N or S and 1 for E or W; a negative value
            // picks S or W and drops the sign, a comma separator is read too, and 0.25 degrees
            // becomes 15'.
            Assert.Equal("N 52° 30'", h.Coord_ddd_to_dmm("52.5", 0));
            Assert.Equal("E 13° 15'", h.Coord_ddd_to_dmm("13,25", 1));
            Assert.Equal("W 0° 30'", h.Coord_ddd_to_dmm("-0.5", 1));
            Assert.Equal("S 33° 0'", h.Coord_ddd_to_dmm("-33", 0));
            Assert.Equal(8.5, h.ToDouble("8,5"));
        }

        [Fact]
        public void DistanceIsKilometresOfTheGreatCircle()
        {
            // One degree of longitude along the equator; the precision argument compares both
            // values rounded to two decimals.
            Assert.Equal(111.19, h.GetDistanceBetweenTwoPoints(0, 0, 0, 1), 2);
            Assert.Equal(0, h.GetDistanceBetweenTwoPoints(52.5, 13.25, 52.5, 13.25));
        }

        [Fact]
        public void TimestampsConvertToDatesAndBack()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // The output format depends on the thread culture, so it is fixed to the invariant one
            // here and restored in finally for the other tests.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                string date = h.timestampToDate(1262309400);
                Assert.Equal("01/01/2010, 01:30", date);
                Assert.Equal(1262309400, h.TimestampFromDateTime(DateTime.ParseExact(date, "MM/dd/yyyy, HH:mm", CultureInfo.InvariantCulture)));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            // Both calls read the clock, so a two-second window allows for them falling on
            // different seconds.
            Assert.InRange(h.GetUnixTimestamp() - h.TimestampFromDateTime(DateTime.UtcNow), -2, 2);
        }

        [Fact]
        public void SettingsAreSavedAndReadBack()
        {
            h.setAppSetting("lastDevice", "E:\\");
            // A second save to the same key replaces the first, and an unknown key gives the text
            // "null", not a null reference.
            h.setAppSetting("lastDevice", "/");
            Assert.Equal("/", h.getAppSetting("lastDevice"));
            Assert.Equal("null", h.getAppSetting("noSuchKey"));
        }

        [Fact]
        public void Text2BitmapDrawsAnArrowAndALabel()
        {
            Font font = new Font(FontFamily.GenericSansSerif, 10);
            int width, height;
            h.TextSize("Am Main", font, out width, out height);
            Bitmap label = (Bitmap)h.Text2Bitmap("Am Main", font, Color.Black, Color.Yellow);
            // The bitmap is 15 pixels wider than the text to hold the arrow; its corner stays
            // transparent and a pixel inside the arrow has the background colour.
            Assert.Equal(new Size(width + 15, height), label.Size);
            Assert.Equal(0, label.GetPixel(0, 0).A);
            Assert.Equal(Color.Yellow.ToArgb(), label.GetPixel(3, height / 2).ToArgb());

            // An empty label gets the same size as the word Unbenannt.
            Assert.Equal(h.Text2Bitmap("Unbenannt", font, Color.Black, Color.Yellow).Size, h.Text2Bitmap("", font, Color.Black, Color.Yellow).Size);
        }

        [Fact]
        public void WebHelpersEncodeReadAndFindCacheCodes()
        {
            // Spaces become %20 and & becomes %26, while decoding accepts both + and %20 for a
            // space.
            Assert.Equal("Am%20Main%20%26%20Rhein", h.urlencode("Am Main & Rhein"));
            Assert.Equal("Am Main & Rhein", h.urldecode("Am+Main%20%26+Rhein"));

            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<html>GC1ABCD</html>");
            Assert.Equal("<html>GC1ABCD</html>", h.getWebSource(new Uri(file).AbsoluteUri));
            File.Delete(file);
            // Nothing answers on port 1 of the loopback address, and the failure comes back as an
            // empty string.
            Assert.Equal("", h.getWebSource("http://127.0.0.1:1/"));

            Assert.Equal("GC1ABCD", h.GC_Code("Am Main (GC1ABCD)"));
            Assert.Equal("GC1234", h.GC_Code("Alt (GC1234)"));
            // The code is the parenthesised part starting with GC; a trailing (F) after it is
            // ignored, and shorter codes work too.
            Assert.Equal("GC1ABCD", h.GC_Code("Am Main (GC1ABCD) (F)"));
        }

        [Fact]
        public void MarkerDrawsItsImageCentredOnItsPosition()
        {
            Bitmap image = new Bitmap(32, 32);
            Graphics.FromImage(image).Clear(Color.Red);
            Bitmap map = new Bitmap(200, 200);
            Graphics g = Graphics.FromImage(map);
            g.Clear(Color.White);

            GMapCustomImageMarker marker = new GMapCustomImageMarker(image, new PointLatLng(50.1, 8.5));
            marker.LocalPosition = new Point(100, 100);
            marker.OnRender(g);
            g.Flush();

            // The 32-pixel image is centred on (100, 100), so it covers 84 to 115 on both axes
            // (100 - 16 = 84, 84 + 31 = 115), and the pixels just outside stay white.
            Assert.Equal(Color.Red.ToArgb(), map.GetPixel(84, 84).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), map.GetPixel(115, 115).ToArgb());
            Assert.Equal(Color.White.ToArgb(), map.GetPixel(83, 84).ToArgb());
            Assert.Equal(Color.White.ToArgb(), map.GetPixel(116, 115).ToArgb());
        }
    }
}
