/*
 * Reads a segment's two ends from the command line and clips it to a 100 by 100 sheet with l_soto.
 * It then converts both ends to a fourfold-scaled view with dcal_cvt and draws the segment in red
 * through the GDI wrappers on a 400 by 400 bitmap. When a printer name and a paper kind follow, it
 * applies them to a PrintDocument and prints what was chosen.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;

namespace ViewPLT
{
    internal static class Program
    {
        //使い方: ViewPLT.Example xa ya xb yb [プリンタ名 用紙の種類]
        private static void Main(string[] args)
        {
            // A missing or non-numeric argument reads as 0.
            double sx = GlobalObjects.conv_stod(args.Length > 0 ? args[0] : "");
            double sy = GlobalObjects.conv_stod(args.Length > 1 ? args[1] : "");
            double ex = GlobalObjects.conv_stod(args.Length > 2 ? args[2] : "");
            double ey = GlobalObjects.conv_stod(args.Length > 3 ? args[3] : "");

            //100 x 100 の台紙に線をおさめる
            int ret = GlobalObjects.l_soto(ref sx, ref sy, ref ex, ref ey, new CPointD(0, 0), new CPointD(100, 100));
            // ret is 0 if the segment was already on the sheet, 1, 2 or 3 if its start, its end or
            // both ends were moved onto the edge, and -1 if the segment misses the sheet and its
            // ends stay as given.
            Console.WriteLine("l_soto: {0}  ({1}, {2}) - ({3}, {4})", ret, sx, sy, ex, ey);

            //台紙を４倍の画面座標へ変換する
            GlobalObjects.dcal_cvt(sx, sy, 0, 0, 1, 0, 4, 0, 0, out double vsx, out double vsy);
            GlobalObjects.dcal_cvt(ex, ey, 0, 0, 1, 0, 4, 0, 0, out double vex, out double vey);
            Console.WriteLine("view: ({0}, {1}) - ({2}, {3})", vsx, vsy, vex, vey);

            //変換した線を赤いペンで画面（ビットマップ）に描く
            using (Bitmap bmp = new Bitmap(400, 400))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                IntPtr hdc = g.GetHdc();
                IntPtr pen = GlobalObjects.GDI.CreatePen(GlobalObjects.PenStyles.PS_SOLID, 1, GlobalObjects.GDI.RGB(255, 0, 0));
                // The old pen is put back before DeleteObject, so the pen is never deleted while
                // it is still selected into the device context.
                IntPtr old = GlobalObjects.GDI.SelectObject(hdc, pen);
                GlobalObjects.GDI.MoveToEx(hdc, (int)vsx, (int)vsy, 0);
                Console.WriteLine("LineTo: {0}", GlobalObjects.GDI.LineTo(hdc, (int)vex, (int)vey));
                GlobalObjects.GDI.SelectObject(hdc, old);
                GlobalObjects.GDI.DeleteObject(pen);
                g.ReleaseHdc(hdc);
            }

            // Both the printer and the paper arguments must be present, and true asks for
            // landscape.
            if (args.Length > 5)
            {
                //指定のプリンタ・用紙・横向き
                PrintDocument doc = new PrintDocument();
                GlobalObjects.printercheck(doc, args[4], args[5], true);
                Console.WriteLine("printer: {0}  paper: {1} ({2})  landscape: {3}", doc.PrinterSettings.PrinterName,
                    doc.DefaultPageSettings.PaperSize.Kind, doc.DefaultPageSettings.PaperSize.PaperName, doc.DefaultPageSettings.Landscape);
            }
        }
    }
}
