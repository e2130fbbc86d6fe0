/*
 * Wraps gdi32 drawing calls through P/Invoke, with RGB color packing and enums whose values match
 * the Win32 pen-style and ROP2 constants. The usual GDI order applies: CreatePen, SelectObject
 * into the device context while keeping the returned handle, optionally SetROP2, draw with
 * MoveToEx/LineTo/Arc/SetPixelV, select the old object back, then DeleteObject on the pen.
 */
using System;
using System.Runtime.InteropServices;

namespace ViewPLT
{
    internal partial class GlobalObjects
    { 
        /// <summary>
        /// GDI関係
        /// </summary>
        public class GDI
        {
            [DllImport("gdi32.dll")] //WinGDI.h
            internal static extern int Arc(
                IntPtr hdc,         //ディスプレイハンドル
                int x1,             //外接矩形左上X座標
                int y1,             //外接矩形左上Y座標
                int x2,             //外接矩形右下X座標
                int y2,             //外接矩形右下Y座標
                int x3,             //始点X座標
                int y3,             //始点Y座標
                int x4,             //終点X座標
                int y4);            //終点Y座標

            /// <summary>
            /// Passing 0 for oldp means the previous position is not returned.
            /// </summary>
            [DllImport("gdi32.dll")]
            internal static extern IntPtr MoveToEx(
                IntPtr hdc,
                int x,
                int y,
                int oldp);

            [DllImport("gdi32.dll")]
            internal static extern bool LineTo(
                IntPtr hdc,
                int x,
                int y);

            /// <summary>
            /// GDI draws the dashed and dotted styles only with pens of width 1 or less.
            /// </summary>
            [DllImport("gdi32.dll")]
            internal static extern IntPtr CreatePen(PenStyles enPenStyle, int nWidth, int crColor);

            [DllImport("gdi32.dll")]
            internal static extern bool DeleteObject(IntPtr hObject);

            [DllImport("gdi32.dll")]
            internal static extern IntPtr SelectObject(IntPtr hdc, IntPtr hObject);

            /// <summary>
            /// Returns the previous mix mode so it can be restored later.
            /// </summary>
            [DllImport("gdi32.dll")]
            internal static extern int SetROP2(IntPtr hdc, drawingMode enDrawMode);

            /// <summary>
            /// Example: RGB(255,128,0) gives 255 | 32768 = 33023 (0x0080FF). No channel is masked,
            /// so each must stay within 0..255 or it spills into the next byte.
            /// </summary>
            [DllImport("gdi32.dll")]
            internal static extern int SetPixelV(IntPtr hdc, int x, int y, int crColor);

            /// <summary>
            /// RGB値から、GDI用カラー値を作る
            /// </summary>
            internal static int RGB(int R, int G, int B)
            {
                //[戻り値]：作成した値
                //[ビット]： [31-24]固定ゼロ、[23-16]Blue、[15-8]Green、[7-0]Red
                return R | (G << 8) | (B << 16);   //下位ビットがＲになる旧型指示
            }
        }

        public enum PenStyles
        {
            PS_SOLID = 0,
            PS_DASH = 1,
            PS_DOT = 2,
            PS_DASHDOT = 3,
            PS_DASHDOTDOT = 4
        }

        public enum drawingMode
        {
            R2_BLACK = 1,
            R2_NOTMERGEPEN = 2,
            R2_MASKNOTPEN = 3,
            R2_NOTCOPYPEN = 4,
            R2_MASKPENNOT = 5,
            R2_NOT = 6,
            /// <summary>
            /// With XOR, drawing the same shape twice restores the pixels beneath it.
            /// </summary>
            R2_XORPEN = 7,
            R2_NOTMASKPEN = 8,
            R2_MASKPEN = 9,
            R2_NOTXORPEN = 10,
            R2_NOP = 11,
            R2_MERGENOTPEN = 12,
            R2_COPYPEN = 13,        //通常の書き込み
            R2_MERGEPENNOT = 14,
            R2_MERGEPEN = 15,
            R2_WHITE = 16,
            R2_LAST = 16
        }
    }
}
