/*
 * xUnit tests that fix the results of GlobalObjects for the cases shown. They cover number
 * parsing, the plane geometry routines and their return codes, point sorting and lookup, printer
 * and paper selection, and the GDI wrappers. Coordinates are compared to nine decimal places
 * through AssertPoint. The printer tests need the CUPS queue named by PRINTER, and the GDI test
 * draws on the device context of an in-memory bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using Xunit;

namespace ViewPLT.Tests
{
    public class GlobalObjectsTests
    {
        //CUPSの印刷キュー名（.ci/runが追加する）
        private const string PRINTER = "ViewPLT_Test";

        private static void AssertPoint(double x, double y, double xk, double yk)
        {
            Assert.Equal(x, xk, 9);
            Assert.Equal(y, yk, 9);
        }

        [Fact]
        public void conv_ReadsNumbers()
        {
            Assert.Equal(2.5, GlobalObjects.conv_stod("2.5"));
            // A boxed int is accepted too and reads as 3.0.
            Assert.Equal(3.0, GlobalObjects.conv_stod((object)3));
            Assert.Equal(12, GlobalObjects.conv_stoi("12"));
        }

        [Fact]
        public void conv_GivesZeroForWhatIsNoNumber()
        {
            // Text that is no number gives 0 and throws nothing, and a leading letter, as in "x1",
            // is enough to give 0.
            Assert.Equal(0, GlobalObjects.conv_stod(""));
            Assert.Equal(0, GlobalObjects.conv_stod((object)"abc"));
            Assert.Equal(0, GlobalObjects.conv_stoi("x1"));
        }

        [Fact]
        public void dcal_cvt_MovesTurnsScalesAndPlaces()
        {
            // The expected value follows from (3, 4) minus (1, 1), which is (2, 3); the turn given
            // by 0 and 1 makes it (3, -2); scaling by 2 gives (6, -4); adding (10, 20) gives (16,
            // 16).
            Assert.Equal(0, GlobalObjects.dcal_cvt(3, 4, 1, 1, 0, 1, 2, 10, 20, out double xk, out double yk));
            AssertPoint(16, 16, xk, yk);
        }

        [Fact]
        public void dcal_asi_FindsFootOnAndOffSegment()
        {
            // The foot from (4, 5) on (0,0)-(10,0) is (4, 0), and the result is 0 because the foot
            // lies within the segment. Feet beyond either end are still given but return 1. Equal
            // ends return -1.
            Assert.Equal(0, GlobalObjects.dcal_asi(0, 0, 10, 0, 4, 5, out double xk, out double yk));
            AssertPoint(4, 0, xk, yk);
            Assert.Equal(1, GlobalObjects.dcal_asi(0, 0, 10, 0, 12, 3, out xk, out yk));
            AssertPoint(12, 0, xk, yk);
            Assert.Equal(1, GlobalObjects.dcal_asi(0, 0, 10, 0, -2, 1, out xk, out yk));
            AssertPoint(-2, 0, xk, yk);
            Assert.Equal(-1, GlobalObjects.dcal_asi(5, 5, 5, 5, 1, 1, out xk, out yk));
        }

        [Fact]
        public void jcal_rad_TurnsCounterClockwiseFromSecondToFirst()
        {
            // The first argument is the vertex. The angle runs counterclockwise from the ray to
            // the second point to the ray to the first point. A clockwise quarter turn comes back
            // as 3π/2, not as -π/2.
            Assert.Equal(Math.PI / 2, GlobalObjects.jcal_rad(1, 1, 1, 2, 2, 1), 9);
            Assert.Equal(Math.PI * 3 / 2, GlobalObjects.jcal_rad(1, 1, 2, 1, 1, 2), 9);
            Assert.Equal(Math.PI * 3 / 2, GlobalObjects.jcal_rad(1, 1, 1, 0, 2, 1), 9);
        }

        [Fact]
        public void dcal_ktn_CrossesSegments()
        {
            // The crossing of the two lines is given even when it lies off a segment. The code is
            // 1 when it lies beyond the first segment, 2 when beyond the second, 3 when beyond
            // both, and -1 for parallel lines.
            Assert.Equal(0, GlobalObjects.dcal_ktn(0, 0, 10, 10, 0, 10, 10, 0, out double xk, out double yk));
            AssertPoint(5, 5, xk, yk);
            Assert.Equal(1, GlobalObjects.dcal_ktn(0, 0, 2, 2, 0, 10, 10, 0, out xk, out yk));
            AssertPoint(5, 5, xk, yk);
            Assert.Equal(2, GlobalObjects.dcal_ktn(0, 0, 10, 10, 0, 10, 2, 8, out xk, out yk));
            AssertPoint(5, 5, xk, yk);
            Assert.Equal(3, GlobalObjects.dcal_ktn(0, 0, 2, 2, 0, 10, 2, 8, out xk, out yk));
            AssertPoint(5, 5, xk, yk);
            Assert.Equal(-1, GlobalObjects.dcal_ktn(0, 0, 1, 0, 0, 1, 1, 1, out xk, out yk));
        }

        /// <summary>
        /// l_soto changes the ends in place, so both ends are checked after the call against the
        /// sheet from (0,0) to (100,100).
        /// </summary>
        private static int Clip(double sx, double sy, double ex, double ey, double[] expected)
        {
            int ret = GlobalObjects.l_soto(ref sx, ref sy, ref ex, ref ey, new CPointD(0, 0), new CPointD(100, 100));
            AssertPoint(expected[0], expected[1], sx, sy);
            AssertPoint(expected[2], expected[3], ex, ey);
            return ret;
        }

        [Fact]
        public void l_soto_ClipsLineToSheet()
        {
            Assert.Equal(0, Clip(10, 10, 90, 80, new double[] { 10, 10, 90, 80 }));
            Assert.Equal(1, Clip(-50, 50, 50, 50, new double[] { 0, 50, 50, 50 }));
            Assert.Equal(2, Clip(50, 50, 150, 50, new double[] { 50, 50, 100, 50 }));
            Assert.Equal(3, Clip(-50, 50, 150, 50, new double[] { 0, 50, 100, 50 }));
            Assert.Equal(3, Clip(50, -50, 50, 150, new double[] { 50, 0, 50, 100 }));
            // This line stays left of x = 0 along its whole length, so it misses the sheet and its
            // ends come back unchanged.
            Assert.Equal(-1, Clip(-50, -50, -10, 150, new double[] { -50, -50, -10, 150 }));
        }

        [Fact]
        public void jcal_vrt_hrz_LeadFromB()
        {
            // From A(0,0) and B(10,0) at a distance of 5, jcal_vrt steps across from B to (10, 5),
            // and jcal_hrz steps on past B to (15, 0). Both give -1 when A equals B.
            Assert.Equal(0, GlobalObjects.jcal_vrt(0, 0, 10, 0, 5, out double xk, out double yk));
            AssertPoint(10, 5, xk, yk);
            Assert.Equal(0, GlobalObjects.jcal_hrz(0, 0, 10, 0, 5, out xk, out yk));
            AssertPoint(15, 0, xk, yk);
            Assert.Equal(-1, GlobalObjects.jcal_vrt(3, 3, 3, 3, 5, out xk, out yk));
            Assert.Equal(-1, GlobalObjects.jcal_hrz(3, 3, 3, 3, 5, out xk, out yk));
        }

        [Fact]
        public void dcal_enk_CrossesSegmentAndCircle()
        {
            // The centre is 3 from the line and the radius is 5, so the half chord is √(25 − 9) =
            // 4, which gives (4, 0) as the first point and (-4, 0) as the second.
            Assert.Equal(0, GlobalObjects.dcal_enk(-10, 0, 10, 0, 0, 3, 5,
                out double xd, out double yd, out double xe, out double ye));
            AssertPoint(4, 0, xd, yd);
            AssertPoint(-4, 0, xe, ye);
        }

        [Fact]
        public void dcal_enk_TellsWhichPointsAreOnSegment()
        {
            // 1 means only the first point lies on the segment, 2 only the second, and 3 neither.
            // The two points keep their order whichever way the segment runs, so reversing it
            // swaps 1 and 2. A tangent (radius 3) gives 11, and a miss or equal ends give -1.
            double xd, yd, xe, ye;
            //横長（ＡからＢへ右向き・左向き）と縦長の線分
            Assert.Equal(1, GlobalObjects.dcal_enk(0, 0, 10, 0, 0, 3, 5, out xd, out yd, out xe, out ye));
            Assert.Equal(2, GlobalObjects.dcal_enk(0, 0, -10, 0, 0, 3, 5, out xd, out yd, out xe, out ye));
            Assert.Equal(3, GlobalObjects.dcal_enk(10, 0, 5, 0, 0, 3, 5, out xd, out yd, out xe, out ye));
            Assert.Equal(2, GlobalObjects.dcal_enk(0, 0, 0, 10, 3, 0, 5, out xd, out yd, out xe, out ye));
            Assert.Equal(1, GlobalObjects.dcal_enk(0, 0, 0, -10, 3, 0, 5, out xd, out yd, out xe, out ye));
            Assert.Equal(11, GlobalObjects.dcal_enk(-10, 0, 10, 0, 0, 3, 3, out xd, out yd, out xe, out ye));
            Assert.Equal(-1, GlobalObjects.dcal_enk(-10, 0, 10, 0, 0, 3, 2, out xd, out yd, out xe, out ye));
            Assert.Equal(-1, GlobalObjects.dcal_enk(1, 1, 1, 1, 0, 3, 5, out xd, out yd, out xe, out ye));
            //中心が線分上にある
            Assert.Equal(1, GlobalObjects.dcal_enk(-10, 0, 20, 0, 0, 0, 15, out xd, out yd, out xe, out ye));
            AssertPoint(15, 0, xd, yd);
            Assert.Equal(-1, GlobalObjects.dcal_enk(-10, 0, 20, 0, 0, 0, 25, out xd, out yd, out xe, out ye));
        }

        [Fact]
        public void p_contdrw_GivesLeaderPointAndAngle()
        {
            GlobalObjects.p_contdrw(0, 0, 0, 20, 0, 0, 10, 3, out double xk, out double yk, out double rd);
            AssertPoint(3, 5, xk, yk);
            Assert.Equal(-90, rd, 9);
            // With both ends at (2, 2) and zero lengths, the point comes back unchanged and the
            // angle is exactly 0.
            GlobalObjects.p_contdrw(2, 2, 2, 2, 0, 0, 0, 0, out xk, out yk, out rd);
            AssertPoint(2, 2, xk, yk);
            Assert.Equal(0, rd);
        }

        [Fact]
        public void kchk_naigai_TellsInsideFromOutside()
        {
            // The first vertex is repeated to close the square, and 4 is passed as the number of
            // sides. kchk_naigai returns false inside and true outside, and both LRsw values agree
            // here.
            CPointD[] xy = { new CPointD(0, 0), new CPointD(10, 0), new CPointD(10, 10), new CPointD(0, 10), new CPointD(0, 0) };
            foreach (int LRsw in new[] { 0, 1 })
            {
                Assert.False(GlobalObjects.kchk_naigai(5, 5, xy, 4, LRsw));
                Assert.True(GlobalObjects.kchk_naigai(15, 5, xy, 4, LRsw));
            }
        }

        [Fact]
        public void sort_xy_search_point2_SortAndFindPoints()
        {
            // The pair (1, 5) appears twice. sort_xy orders the points by x and then by y, drops
            // the duplicate, and lowers cnt from 12 to 11 through the ref.
            int[] xx = { 3, 1, 2, 1, 3, 7, 5, 2, 9, 4, 6, 1 };
            int[] yy = { 1, 5, 0, 5, 0, 2, 8, 3, 1, 4, 6, 2 };
            int cnt = xx.Length;
            GlobalObjects.sort_xy(xx, yy, ref cnt);
            Assert.Equal(11, cnt);
            Assert.Equal(new[] { 1, 1, 2, 2, 3, 3, 4, 5, 6, 7, 9 }, xx.Take(cnt));
            Assert.Equal(new[] { 2, 5, 0, 3, 0, 1, 4, 8, 6, 2, 1 }, yy.Take(cnt));
            for (int i = 0; i < cnt; i++)
            {
                Assert.Equal(i, GlobalObjects.search_point2(xx[i], yy[i], xx, yy, cnt));
            }
            // (3, 2) is not in the list, and the test checks only that the index returned does not
            // point at such a point.
            int r = GlobalObjects.search_point2(3, 2, xx, yy, cnt);
            Assert.False(xx[r] == 3 && yy[r] == 2);
        }

        [Fact]
        public void printercheck_ChoosesPrinterPaperAndOrientation()
        {
            PrintDocument doc = new PrintDocument();
            GlobalObjects.printercheck(doc, PRINTER, "Legal", true);
            Assert.Equal(PRINTER, doc.PrinterSettings.PrinterName);
            Assert.Equal(PaperKind.Legal, doc.DefaultPageSettings.PaperSize.Kind);
            Assert.True(doc.DefaultPageSettings.Landscape);
        }

        [Fact]
        public void printercheck_LeavesDocumentForUnknownPrinterOrPaper()
        {
            // These cases are an unknown printer, an empty name and an unknown paper kind. The
            // paper size stays the same and landscape stays false even though true is asked for. A
            // known printer is still applied when only its paper is unknown.
            foreach (string[] pp in new[] { new[] { "NoSuchPrinter", "Legal" }, new[] { "", "Legal" }, new[] { PRINTER, "NoSuchKind" } })
            {
                PrintDocument doc = new PrintDocument();
                string name = doc.PrinterSettings.PrinterName;
                PaperKind kind = doc.DefaultPageSettings.PaperSize.Kind;
                GlobalObjects.printercheck(doc, pp[0], pp[1], true);
                Assert.Equal(pp[0] == PRINTER ? PRINTER : name, doc.PrinterSettings.PrinterName);
                Assert.Equal(kind, doc.DefaultPageSettings.PaperSize.Kind);
                Assert.False(doc.DefaultPageSettings.Landscape);
            }
        }

        [Fact]
        public void GDI_DrawsWithPenOnDeviceContext()
        {
            // Red goes in the low byte, then green, then blue, so 0x12, 0x34, 0x56 packs to
            // 0x00563412.
            int color = GlobalObjects.GDI.RGB(0x12, 0x34, 0x56);
            Assert.Equal(0x00563412, color);
            using (Bitmap bmp = new Bitmap(10, 10))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                IntPtr hdc = g.GetHdc();
                IntPtr pen = GlobalObjects.GDI.CreatePen(GlobalObjects.PenStyles.PS_DASH, 1, color);
                Assert.NotEqual(IntPtr.Zero, pen);
                IntPtr old = GlobalObjects.GDI.SelectObject(hdc, pen);
                // SelectObject returns the pen it replaced, and putting that pen back later
                // returns this pen, which shows it was selected.
                Assert.NotEqual(IntPtr.Zero, old);
                Assert.NotEqual(IntPtr.Zero, GlobalObjects.GDI.MoveToEx(hdc, 1, 1, 0));
                Assert.True(GlobalObjects.GDI.LineTo(hdc, 8, 8));
                Assert.NotEqual(0, GlobalObjects.GDI.Arc(hdc, 0, 0, 9, 9, 9, 5, 0, 5));
                Assert.NotEqual(0, GlobalObjects.GDI.SetPixelV(hdc, 2, 3, color));
                // SetROP2 returns the previous mix mode, so the first call shows R2_COPYPEN as the
                // start mode and the second call puts it back.
                Assert.Equal((int)GlobalObjects.drawingMode.R2_COPYPEN, GlobalObjects.GDI.SetROP2(hdc, GlobalObjects.drawingMode.R2_XORPEN));
                Assert.Equal((int)GlobalObjects.drawingMode.R2_XORPEN, GlobalObjects.GDI.SetROP2(hdc, GlobalObjects.drawingMode.R2_COPYPEN));
                Assert.Equal(pen, GlobalObjects.GDI.SelectObject(hdc, old));
                Assert.True(GlobalObjects.GDI.DeleteObject(pen));
                g.ReleaseHdc(hdc);
            }
        }
    }
}
