/*
 * Holds the PLT drawing record classes and shared 2D geometry helpers, plus printer selection. The
 * geometry helpers build on one another: dcal_vec1 (dot) and dcal_vec2 (cross) feed dcal_asi (foot
 * of perpendicular) and dcal_ktn (segment intersection); l_soto clips a segment to a rectangle
 * with dcal_ktn; dcal_enk intersects a line and a circle with dcal_asi and jcal_vrt. sort_xy
 * prepares integer point pairs so that search_point2 can binary-search them. Results come back
 * through out or ref parameters, and most helpers return an int status in which -1 means the
 * geometry is degenerate.
 */
using System;
using System.Drawing.Printing;

namespace ViewPLT
{
    public struct CPointD
    {
        public double x;
        public double y;

        public CPointD(double xx, double yy)
        {
            x = xx;
            y = yy;
        }
    };

    public class CLtype
    {
        public double rl;       //リード長
        public double dl;       //鍛錬
        public int lt;          //線の種類
        public int lno;         //画層番号
        public string name;

        /// <summary>
        /// Like every record class here, the constructor delegates to Initial, which sets all
        /// numeric fields to 0 and any string field to empty.
        /// </summary>
        public CLtype()
        {
            Initial();
        }

        public void Initial()
        {
            rl = 0;
            dl = 0;
            lt = 0;
            lno = 0;
            name = "";
        }
    };

    public class CLayer
    {
        public int lno;
        public int lw;
        public int clno;
        public int pno;
        public string name;

        public CLayer()
        {
            Initial();
        }

        public void Initial()
        {
            lno = 0;
            lw = 0;
            clno = 0;
            pno = 0;

            name = "";
        }
    };

    public class CDline
    {
        //ＰＬＴファイルのＤ線データに対応するクラス
        public double xa;   //始点座標	
        public double ya;
        public double xb;   //終点座標	
        public double yb;
        public int pno;	//画層ポインタ

        public CDline()
        {
            Initial();
        }

        public void Initial()
        {
            xa = 0;
            ya = 0;
            xb = 0;
            yb = 0;
            pno = 0;
        }
    };

    public class CPlline
    {
        public double xa;   //座標
        public double ya;
        public int psw; //接続フラグ
        public int csw;	//鍛錬フラグ
        public int pno;	//画層ポインタ

        public CPlline()
        {
            Initial();
        }

        public void Initial()
        {
            xa = 0;
            ya = 0;
            psw = 0;
            csw = 0;
            pno = 0;
        }
    };

    public class CAploff
    {
        //ＰＬＴファイルのポイント・データに対応するクラス
        public double xa;   //座標
        public double ya;
        public double r;    //半径
        public int pk;
        public int pno;    //画層ポインタ

        public CAploff()
        {
            Initial();
        }

        public void Initial()
        {
            xa = 0;
            ya = 0;
            r = 0;
            pk = 0;
            pno = 0;
        }
    };

    public class CGcir
    {
        //ＰＬＴファイルの管円データに対応するクラス
        public double xs;   //始点座標
        public double ys;
        public double xc;   //中心座標
        public double yc;
        public double xe;   //終点座標
        public double ye;
        public int ic;      //円弧方向フラグ
        public int pno;     //画層ポインタ

        public CGcir()
        {
            Initial();
        }

        public void Initial()
        {
            xs = 0;
            ys = 0;
            xc = 0;
            yc = 0;
            xe = 0;
            ye = 0;
            ic = 0;
            pno = 0;
        }
    };

    public class CArohd
    {
        //ＰＬＴファイルの矢印データに対応するクラス
        public double xa;
        public double ya;
        public double xb;
        public double yb;
        public double al;
        public double aw;
        public int ic;
        public int pno;

        public CArohd()
        {
            Initial();
        }

        public void Initial()
        {
            xa = 0;
            ya = 0;
            xb = 0;
            yb = 0;
            al = 0;
            aw = 0;
            ic = 0;
            pno = 0;
        }
    };

    public class CVkanji
    {
        public double posx;
        public double posy;
        public double height;
        public double width;
        public double space;
        public string moji;
        public double rad;
        public int pno;

        public CVkanji()
        {
            Initial();
        }

        public void Initial()
        {
            posx = 0;
            posy = 0;
            height = 0;
            width = 0;
            space = 0;
            moji = "";
            rad = 0;
            pno = 0;
        }
    };

    public class CJun
    {
        public int zumenno;
        public int cmdkind;
        public int cmdnum;

        public CJun()
        {
            Initial();
        }

        public void Initial()
        {
            zumenno = 0;
            cmdkind = 0;
            cmdnum = 0;
        }
    };

    internal partial class GlobalObjects
    {
        public static string gSysPath;

        public static int VERSION_NUMBER = 3300;    //デバック用のバージョン数
        public static int WindArea = 0x8000000;

        /*最大値定義*/
        public static int MAX_NENCHAKU = 64;		/*接着数*/
        public static int MAX_ANZEN = 32;		/*安全度数*/
        public static int MAX_POINT = 1024;		/*プレートへの取り付け孔数*/
        public static int MAX_LINE = 1024;		/*ワイヤー１本当たりの切断回数*/
        public static int MAX_BLOCK = 256;		/*ワイヤー１回当たりの切断回数*/
        public static int MAX_ENKSW = 4;		/*緩加速切り替え数*/
        public static int MAX_ANSWER = (64 * 1024);	/*答え数*/
        public static int LTYPEINC = 10;
        public static int LAYERINC = 20;
        public static int DLINEINC = 1000;
        public static int PLLINEINC = 1000;
        public static int APLOFFINC = 100;
        public static int GCIRINC = 100;
        public static int AROHDINC = 100;
        public static int VKANJIINC = 100;
        public static int JUNINC = 5000;

        /// <summary>
        /// LIMIT guards divisions against zero lengths and parallel lines, LIMIT2 widens the 0..1
        /// segment-parameter range in dcal_asi and dcal_ktn, and LIMIT3 is the coordinate tolerance
        /// used in dcal_enk.
        /// </summary>
        private const double LIMIT = 1e-10;
        private const double LIMIT2 = 1e-9;
        private const double LIMIT3 = 1e-7;

        /// <summary>
        /// Any exception from the conversion, such as bad format or overflow, yields 0, so a real 0
        /// and a failed conversion look the same to the caller; a null object also gives 0.
        /// </summary>
        public static double conv_stod(object value)
        {
            //変換できなかったら値は０
            try
            {
                return (System.Convert.ToDouble(value));
            }
            catch
            {
                return (0);
            }
        }

        /// <summary>
        /// Convert.ToInt32 rounds a double value to the nearest integer with ties going to even
        /// (2.5 gives 2, 3.5 gives 4), while a string holding "3.7" fails to parse and returns 0.
        /// </summary>
        public static int conv_stoi(object value)
        {
            //変換できなかったら値は０
            try
            {
                return (System.Convert.ToInt32(value));
            }
            catch
            {
                return (0);
            }
        }

        /// <summary>
        /// String overload that parses with the current culture; unparsable text or null gives 0.
        /// </summary>
        public static double conv_stod(string value)
        {
            //変換できなかったら値は０
            try
            {
                return (System.Convert.ToDouble(value));
            }
            catch
            {
                return (0);
            }
        }

        /// <summary>
        /// Moves (xa,ya) so that (kx,ky) is the origin, rotates by the angle whose cosine and sine
        /// are cs and sn (clockwise for positive sn), scales by scl and shifts by (gx,gy); it
        /// always returns 0. Example: point (2,1), k=(1,1), cs=0, sn=1, scl=2, g=(10,10) gives
        /// xb=1, yb=0, xc=0, yc=-1, so the result is (10,8).
        /// </summary>
        public static int dcal_cvt(double xa, double ya,
            double kx, double ky, double cs, double sn, double scl, double gx, double gy,
            out double xk, out double yk)
        {
            double xb = xa - kx;
            double yb = ya - ky;
            double xc = xb * cs + yb * sn;
            double yc = yb * cs - xb * sn;
            xk = gx + xc * scl;
            yk = gy + yc * scl;

            return (0);
        }

        /// <summary>
        /// Dot product of vectors AB and CD.
        /// </summary>
        public static double dcal_vec1(double xa, double ya, double xb, double yb,
            double xc, double yc, double xd, double yd)
        {
            return ((xb - xa) * (xd - xc) + (yb - ya) * (yd - yc));
        }

        public static int dcal_asi(double xa, double ya, double xb, double yb,
            double xc, double yc,
            out double xk, out double yk)
        {
            //点Ｃから線分ABへ下ろした垂線の足の座標を求める
            xk = yk = 0;
            // vec is AB·AC and vec2 is |AB|², so kou = vec/vec2 is the foot's position along AB (0
            // at A, 1 at B). Example: A(0,0), B(4,0), C(1,3) gives vec=4, vec2=16, kou=0.25 and
            // the foot (1,0) with return 0.
            double vec = dcal_vec1(xa, ya, xb, yb, xa, ya, xc, yc);
            double vec2 = (xa - xb) * (xa - xb) + (ya - yb) * (ya - yb);

            if (Math.Abs(vec2) < LIMIT)
            {
                return -1;   //演算不可能
            }

            double kou = vec / vec2;
            xk = xa * (1 - kou) + kou * xb;
            yk = ya * (1 - kou) + kou * yb;

            // The foot is computed even when the return is 1, so callers get the point on the
            // infinite line either way.
            if ((kou < 1 + LIMIT2) && (kou > -LIMIT2))
            {
                return 0;   //線分AB上にある
            }

            return 1;   //線分AB上でない
        }

        /// <summary>
        /// Returns the counterclockwise angle that turns direction B onto direction A as seen from
        /// (bx,by), in [0, 2π). Example: center (0,0), A(0,1), B(1,0) gives π/2 - 0 = π/2; swapping
        /// A and B gives -π/2 + 2π = 3π/2.
        /// </summary>
        public static double jcal_rad(double bx, double by, double xa, double ya, double xb, double yb)
        {
            //３点と中心からなる２本の直線の角度（ラベル）を返す
            //反時計回りに正（ラジアン）を返す

            double angl1, angl2, ss;
            const double k2PI = 2.0 * Math.PI;

            angl1 = Math.Atan2(ya - by, xa - bx);
            angl2 = Math.Atan2(yb - by, xb - bx);

            if (angl1 < 0)
            {
                angl1 += k2PI;
            }
            if (angl2 < 0)
            {
                angl2 += k2PI;
            }
            // Both angles were already shifted into [0, 2π), so adding one 2π is enough to bring a
            // negative difference into range.
            ss = angl1 - angl2;
            if (ss < 0)
            {
                ss += k2PI;
            }
            if (ss > k2PI)
            {
                ss -= k2PI;
            }

            return ss;
        }

        /// <summary>
        /// Cross product of AB and CD; positive when CD points counterclockwise from AB and 0 when
        /// they are parallel.
        /// </summary>
        public static double dcal_vec2(double xa, double ya, double xb, double yb, double xc, double yc,
            double xd, double yd)
        {
            //外積の計算（ベクトルAB,ベクトルCD）
            return ((xb - xa) * (yd - yc) - (yb - ya) * (xd - xc));
        }


        /// <summary>
        /// Returns -1 for parallel lines, otherwise a bit mask: bit 1 set when the crossing lies
        /// outside segment 1, bit 2 set when it lies outside segment 2, so 0 means it lies on both.
        /// Example: segments (0,0)-(2,2) and (0,2)-(2,0) give vec1=-8, vec_k1=-4, vec2=8, vec_k2=4,
        /// so kou1=kou2=0.5, the point (1,1) and return 0.
        /// </summary>
        public static int dcal_ktn(double xa, double ya, double xb, double yb, double xc, double yc,
            double xd, double yd,
            out double xk, out double yk)
        {
            //２線分の交点を求める

            //線分1   xa,ya--xb,yb
            //線分2   xc,yc--xd,yd

            //両線分に垂直な線との交点を求める
            double vec1 = dcal_vec2(xa, ya, xb, yb, xc, yc, xd, yd);
            // vec2 is always -vec1, so the single check on vec1 also protects the division by
            // vec2.
            double vec2 = dcal_vec2(xc, yc, xd, yd, xa, ya, xb, yb);
            double vec_k1 = dcal_vec2(xa, ya, xc, yc, xc, yc, xd, yd);
            double vec_k2 = dcal_vec2(xc, yc, xa, ya, xa, ya, xb, yb);

            xk = yk = 0;

            if (Math.Abs(vec1) < LIMIT)
            {
                return (-1);   //演算不可能
            }

            // kou1 is the crossing's parameter along AB (0 at A, 1 at B) and kou2 its parameter
            // along CD (0 at C, 1 at D), both taken from ratios of cross products.
            double kou1 = vec_k1 / vec1;	//線分1に対して面積の比率
            double kou2 = vec_k2 / vec2;	//線分2に対して面積の比率

            // Either parameter gives the same point in exact arithmetic; the one nearer its start
            // point is used to compute the coordinates.
            if (Math.Abs(kou1) <= Math.Abs(kou2))
            {
                //比率の小さい方を使って交点の座標を計算する
                xk = xa * (1 - kou1) + kou1 * xb;
                yk = ya * (1 - kou1) + kou1 * yb;
            }
            else
            {
                xk = xc * (1 - kou2) + kou2 * xd;
                yk = yc * (1 - kou2) + kou2 * yd;
            }

            /*---------------------------------------*/
            /*どちらの線分が交点を含んでいるかの評価*/
            /*---------------------------------------*/
            int answer = 0;
            if ((kou1 < -LIMIT2) || (kou1 > 1 + LIMIT2)) answer++;
            if ((kou2 < -LIMIT2) || (kou2 > 1 + LIMIT2)) answer += 2;

            return answer;
        }

        /// <summary>
        /// Clips the segment to the rectangle zmin..zmax by overwriting the ref end points. Returns
        /// 0 when both ends lie inside or the clip has no single result, -1 when no edge is
        /// crossed, 1 when only the start was moved, 2 when only the end was moved, and 3 when both
        /// were moved.
        /// </summary>
        public static int l_soto(ref double sx, ref double sy, ref double ex, ref double ey,
            CPointD zmin, CPointD zmax)
        {
            //線を範囲内におさめる計算

            double[] xk = new double[5];
            double[] yk = new double[5];

            int tw = 0, qw = 0, cq = 0;

            // tw flags a start point outside the rectangle and qw an end point outside; a point
            // exactly on an edge counts as inside.
            if (sx > zmax.x) tw = 1;
            if (sx < zmin.x) tw = 1;
            if (sy > zmax.y) tw = 1;
            if (sy < zmin.y) tw = 1;

            if (ex > zmax.x) qw = 1;
            if (ex < zmin.x) qw = 1;
            if (ey > zmax.y) qw = 1;
            if (ey < zmin.y) qw = 1;

            // Edges are tested in the order left, top, right, bottom; only crossings that lie on
            // both the segment and the edge are kept in xk/yk, and a failed test leaves cq
            // unchanged, so its slot is reused by the next edge.
            if (tw != 0 || qw != 0)
            {
                //x=xmin	
                if (dcal_ktn(sx, sy, ex, ey, zmin.x, zmin.y,
                    zmin.x, zmax.y, out xk[cq], out yk[cq]) == 0) cq++;

                //y=ymax
                if (dcal_ktn(sx, sy, ex, ey, zmin.x, zmax.y,
                    zmax.x, zmax.y, out xk[cq], out yk[cq]) == 0) cq++;

                //x=xmax	
                if (dcal_ktn(sx, sy, ex, ey, zmax.x, zmax.y,
                    zmax.x, zmin.y, out xk[cq], out yk[cq]) == 0) cq++;

                //y=ymin
                if (dcal_ktn(sx, sy, ex, ey, zmax.x, zmin.y,
                    zmin.x, zmin.y, out xk[cq], out yk[cq]) == 0) cq++;

                // No crossing with any edge while an end is outside means the segment lies
                // entirely outside the rectangle.
                if (cq == 0) return -1;

                // With two crossings, the one nearer the original start becomes the new start,
                // which keeps the segment's direction. Three or four crossings fall through to
                // return 0 unchanged.
                if ((cq == 2))
                {
                    /*共に台紙の外にある線を台紙内におさめる（closs）*/
                    if ((Math.Pow(sx - xk[0], 2.0) + Math.Pow(sy - yk[0], 2.0)) <
                        (Math.Pow(sx - xk[1], 2.0) + Math.Pow(sy - yk[1], 2.0)))
                    {
                        sx = xk[0];
                        ex = xk[1];
                        sy = yk[0];
                        ey = yk[1];
                    }
                    else
                    {
                        sx = xk[1];
                        ex = xk[0];
                        sy = yk[1];
                        ey = yk[0];
                    }

                    return 3;
                }

                // With a single crossing, whichever end lies outside is moved onto it; the start
                // is checked first.
                if ((cq == 1) && (tw == 1))
                {
                    /*始点が台紙の外にある線を台紙内におさめる*/
                    sx = xk[0];
                    sy = yk[0];

                    return 1;
                }

                if ((cq == 1) && (qw == 1))
                {
                    /*終点が台紙の外にある線を台紙内におさめる*/
                    ex = xk[0];
                    ey = yk[0];

                    return 2;
                }
            }

            return 0;   //線は変化しない
        }

        /// <summary>
        /// Sets the point at distance rl from B along AB turned 90° counterclockwise; a negative rl
        /// puts it on the clockwise side. Example: A(0,0), B(2,0), rl=1 gives dd=2, kou=0.5 and the
        /// point (2,1). Returns -1 when A and B coincide.
        /// </summary>
        public static int jcal_vrt(double xa, double ya, double xb, double yb, double rl,
            out double xk, out double yk)
        {
            //線分ABの垂直・反時計回りにリード長ｒｌの線を引く

            xk = yk = 0;

            double dd = Math.Sqrt((xa - xb) * (xa - xb) + (ya - yb) * (ya - yb));

            if (Math.Abs(dd) < LIMIT)
            {
                return (-1);    //演算不可能
            }

            double kou = rl / dd;
            // Simplifies to B + kou·(ya-yb, xb-xa), and that vector has length dd, so the offset
            // is exactly rl.
            xk = xb * (1 - kou) + kou * (xb - yb + ya);
            yk = yb * (1 - kou) + kou * (yb - xa + xb);

            return (0);
        }

        /// <summary>
        /// The point is B + rl·(unit vector from A to B); a negative rl goes back toward A.
        /// Example: A(0,0), B(3,4), rl=5 gives dd=5, kou=2 and the point (6,8).
        /// </summary>
        public static int jcal_hrz(double xa, double ya, double xb, double yb, double rl,
            out double xk, out double yk)
        {
            //線分ABの延長線上、点Ｂからリード長ｒｌの点を求める

            xk = yk = 0;

            double dd = Math.Sqrt((xa - xb) * (xa - xb) + (ya - yb) * (ya - yb));

            if (Math.Abs(dd) < LIMIT)
            {
                return (-1);    //演算不可能
            }

            double kou = (dd + rl) / dd;
            xk = xa * (1 - kou) + kou * xb;
            yk = ya * (1 - kou) + kou * yb;

            return (0);
        }

        public static int dcal_enk(
    double xa, double ya, double xb, double yb,
    double xc, double yc, double rr,
    out double xd, out double yd,
    out double xe, out double ye)
        {
            //--------------------------------------------------------------------
            //xa,ya -- xb,yb　座標ＡとＢ
            //xc,yc　部分円の中心座標
            //rrは半径

            //戻り値	-1	演算不能 ＡＢは点
            //						＝１	解は中心を含む
            //						＝１１	中心にかすっています
            //						＝０	解は共に線分上
            //						＝１	解Ｄは線分上解Ｅは線分外
            //						＝２	解Ｄは線分外解Ｅは線分上
            //						＝３	共に解は線分外

            //xd,yd  --  解１
            //xe,ye	--	解２
            //解は共に外積の演算結果
            //--------------------------------------------------------------------
            int answer;
            double xf, yf;

            xd = yd = xe = ye = 0;

            // xx,yy is the foot of the perpendicular from the center C onto line AB; it is used
            // even when it lies beyond the segment.
            if (dcal_asi(xa, ya, xb, yb, xc, yc, out double xx, out double yy) < 0)
            {
                return (-1);    //ＡＢが点になっている
            }

            //中心 線分垂線　距離

            //中心は下の垂線とほぼ同じ
            if (Math.Abs(xc - xx) < LIMIT3 && Math.Abs(yc - yy) < LIMIT3)
            {
                //特殊なケース 線分中央に円弧の中心がある
                double bb1 = Math.Sqrt(Math.Pow(xa - xc, 2.0) + Math.Pow(ya - yc, 2.0));
                double bb2 = Math.Sqrt(Math.Pow(xb - xc, 2.0) + Math.Pow(yb - yc, 2.0));
                // When the center sits on line AB, only one point is returned: at distance rr from
                // C toward the farther end of AB. It is rejected when rr is outside the range
                // spanned by the distances to A and B.
                if (rr < Math.Min(bb1, bb2) - LIMIT3 || rr > Math.Max(bb1, bb2) + LIMIT3)
                {
                    return (-1);
                }

                // f is set to the end farther from the center, so per = rr / that distance stays
                // within 0..1 after the range check above.
                if (bb1 < bb2)
                {
                    xf = xb;
                    yf = yb;
                }
                else
                {
                    xf = xa;
                    yf = ya;
                }
                double per = rr / Math.Max(bb1, bb2);
                xd = xc * (1 - per) + per * xf;
                yd = yc * (1 - per) + per * yf;

                return (1);     //１個の解直線はｘｆｙｆで分かる
            }

            // bb is the distance from the center to the line; a radius smaller than this means the
            // circle misses the line.
            double bb = Math.Sqrt((xc - xx) * (xc - xx) + (yc - yy) * (yc - yy));
            if (rr < (bb - LIMIT3))
            {
                return (-1);
            }

            //中心にかすっている
            if (Math.Abs(rr - bb) < LIMIT3)
            {
                // Returns 11 for a tangent circle with all four outputs still 0, so the touching
                // point is not handed back.
                return (11);
            }

            //線分と中心の垂線はＸＤ２上にある
            double dd = Math.Sqrt(rr * rr - bb * bb);
            // The two crossings lie at distance dd = √(rr² - bb²) on either side of the foot;
            // jcal_vrt, turning the center-to-foot direction by ±90°, runs along AB.
            if (jcal_vrt(xc, yc, xx, yy, dd, out xd, out yd) < 0)
            {
                return (-1);
            }

            if (jcal_vrt(xc, yc, xx, yy, -dd, out xe, out ye) < 0)
            {
                return (-1);
            }

            //解はxdydにある
            if (Math.Abs(xa - xb) > Math.Abs(ya - yb))
            {
                // The on-segment test compares only the coordinate that varies more along AB, so a
                // nearly vertical segment is checked by y and the comparison never works with a
                // near-zero range.
                if (xa > xb)
                {
                    if (xa + LIMIT3 > xd && xd > xb - LIMIT3)
                    {
                        // answer starts at 0 or 2 according to whether D is on the segment, and 1
                        // is added if E is off, which gives the codes 0 to 3 listed in the header.
                        answer = 0;
                    }
                    else
                    {
                        answer = 2;     //ｘｄは線分上にない
                    }

                    if (xa + LIMIT3 < xe || xe < xb - LIMIT3)
                    {
                        answer++;   //ｘｅも線分上にない
                    }
                }
                else
                {
                    if (xa - LIMIT3 < xd && xd < xb + LIMIT3)
                    {
                        answer = 0;         //ｘｄは線分上にある
                    }
                    else
                    {
                        answer = 2;     //ｘｄは線分上にない
                    }
                    if (xa - LIMIT3 > xe || xe > xb + LIMIT3)
                    {
                        answer++;           //ｘｅも線分上にない
                    }
                }

            }
            else
            {
                if (ya > yb)
                {
                    if (ya + LIMIT3 > yd && yd > yb - LIMIT3)
                    {
                        answer = 0;
                    }
                    else
                    {
                        answer = 2;     //ｙｄは線分上にない
                    }
                    if (ya + LIMIT3 < ye || ye < yb - LIMIT3)
                    {
                        answer++;   //ｙｅも線分上にない
                    }
                }
                else
                {
                    if (ya - LIMIT3 < yd && yd < yb + LIMIT3)
                    {
                        answer = 0;         //ｙｄは線分上にある
                    }
                    else
                    {
                        answer = 2;     //ｙｄは線分上にない
                    }
                    if (ya - LIMIT3 > ye || ye > yb + LIMIT3)
                    {
                        answer++; //ｙｅも線分上にない
                    }
                }
            }

            // Example: A(-5,0), B(5,0), C(0,3), rr=5 gives foot (0,0), bb=3, dd=4, D=(4,0) and
            // E=(-4,0), both within x -5..5, so the return is 0.
            return answer;  //２個の解直線はｘｄｙｄｘｅｙｅで分かる
        }

        public static void p_contdrw(double xa, double ya, double xb, double yb,
            double dat, int idt, double dlt, double dl,
            out double xk, out double yk, out double rd)
        {
            //リード長＝１０ｍｍタレント引き出し線を書くときに使う（取りめモード)**
            //
            //dl	任意のリード長
            //dlt	リード長（第一引数がキャラクタタレントではｌｔｔｙｐでは通常１０ｍｍ）
            //
            //xk,yk は答え座標　キャラクタタレントでは文字入り出力ルーチンに渡す
            //
            //rd		角度を返す（キャラクタタレントでは文字の角度）

            double dd, kaku, lsi;

            // lsi is half of what remains of |AB| after removing dlt, so with dl=0 the result is
            // where a gap of length dlt centered on AB begins.
            lsi = (Math.Sqrt((xa - xb) * (xa - xb) + (yb - ya) * (yb - ya)) - dlt) / 2;

            if (Math.Abs(xa - xb) > LIMIT || Math.Abs(yb - ya) > LIMIT)
            {
                // The y difference is negated, so kaku is the direction of AB measured with the y
                // axis pointing down; the yk line below subtracts the sine to match.
                kaku = Math.Atan2(ya - yb, xb - xa);
            }
            else
            {
                kaku = 0;
            }

            if (Math.Abs(dl) > LIMIT || Math.Abs(lsi) > LIMIT)
            {
                dd = Math.Atan2(dl, lsi);
            }
            else
            {
                dd = 0;
            }

            // Example: A(0,0), B(30,0), dlt=10, dl=0 gives lsi=10, kaku=0, dd=0 and hypo=10, so
            // the result is (10,0) with rd=0; dl=5 instead moves it to (10,-5).
            double hypo = Math.Sqrt(dl * dl + lsi * lsi);
            xk = xa + hypo * Math.Cos(dd + kaku);
            yk = ya - hypo * Math.Sin(dd + kaku);
            // Unlike jcal_rad, this angle is returned in degrees.
            rd = kaku * 180 / Math.PI;
        }

        /// <summary>
        /// Sums, as seen from (mx,my), the signed angle between each pair of consecutive vertices.
        /// The result is true only when the total is near 0, so the polygon does not wind around
        /// the point; a total near one full turn, meaning the point is enclosed, returns false, as
        /// does anything else.
        /// </summary>
        public static bool kchk_naigai(double mx, double my, CPointD[] xy, int acnt, int LRsw)
        {
            //(ｘ１，ｙ１）が面の内外にあるかの判定
            //
            //ｘｙ();	各Ｘ Ｙ座標      添え字０から
            //cnt;	座標の数        添え字０から
            //LRsw;	回転方向 ０で左回り、それ以外は右回り

            double rad = 0;

            // Both directions read indexes 0..acnt, so xy must hold acnt+1 entries, with the last
            // one closing the outline.
            for (int i = 0; i < acnt; i++)
            {
                int st = 0, ed = 0;
                if (LRsw == 0)
                {
                    //回転左回り
                    st = i;
                    ed = st + 1;
                }
                else
                {
                    //回転右回り
                    st = acnt - i;
                    // The right-hand branch walks the same edges from index acnt down to 0;
                    // because the absolute value is taken later, this only flips the sign of the
                    // sum.
                    ed = st - 1;
                }

                double r1 = Math.Atan2((xy[st].y - my), (xy[st].x - mx));
                if (r1 < 0) r1 = 2 * Math.PI + r1;
                double r2 = Math.Atan2((xy[ed].y - my), (xy[ed].x - mx));
                if (r2 < 0) r2 = 2 * Math.PI + r2;

                double ss = r1 - r2;
                // Wraps each step into (-π, π] so that a step crossing the 0/2π seam counts as the
                // short turn.
                if (ss < -Math.PI) ss = ss + 2 * Math.PI;
                if (ss > Math.PI) ss = ss - 2 * Math.PI;

                rad += ss;
            }
            rad = Math.Abs(rad);

            // The tolerance on the total is 1e-3 radians.
            if (Math.Abs(rad - 2 * Math.PI) < 1e-3)
            {
                //一周している
                return false;
            }

            if (Math.Abs(rad - 0) < 1e-3)
            {
                //回転していない
                return true;
            }

            return false;   //どちらでもない
        }

        /// <summary>
        /// Sorts the (xx, yy) pairs by x and then y, removes duplicate pairs, and writes the new
        /// count back into cntp; the compaction pass assumes at least one point. Example:
        /// (2,1),(1,5),(2,1) sorts to (1,5),(2,1),(2,1) and is compacted to two pairs, so cntp
        /// becomes 2.
        /// </summary>
        public static void sort_xy(int[] xx, int[] yy, ref int cntp)
        {
            int gss = cntp;

            int r1;
            do
            {
                // Comb sort: the gap shrinks by a factor of 1.3 each pass, and the loop ends only
                // after a gap-1 pass makes no swap.
                gss = (int)(gss / 1.3);
                if (gss < 1)
                {
                    gss = 1;
                }
                else if (gss == 9 || gss == 10)
                {
                    // Gaps 9 and 10 are replaced by 11, a known comb-sort tweak that avoids slow
                    // gap sequences.
                    gss = 11;
                }

                r1 = 0;
                for (int i = 0; i < cntp - gss; i++)
                {
                    int j = i + gss;
                    //大小関係を入れ替え
                    if ((xx[i] > xx[j]) || ((xx[i] == xx[j]) && (yy[i] > yy[j])))
                    {
                        // Both arrays are swapped together so each x keeps its y.
                        int tmp = xx[i];
                        xx[i] = xx[j];
                        xx[j] = tmp;
                        tmp = yy[i];
                        yy[i] = yy[j];
                        yy[j] = tmp;
                        r1++;
                    }
                }
            }
            while (r1 != 0 || gss != 1);

            //重複を消しながら詰める
            int cnt1 = 1;
            // The input is now sorted, so duplicates sit next to each other and comparing with the
            // last kept pair is enough to drop them.
            for (int i = 1; i < cntp; i++)
            {
                if ((xx[cnt1 - 1] != xx[i]) || (yy[cnt1 - 1] != yy[i]))
                {
                    xx[cnt1] = xx[i];
                    yy[cnt1] = yy[i];
                    cnt1++;
                }
            }

            //点の数を訂正
            cntp = cnt1;
        }

        /// <summary>
        /// Binary search over pairs sorted as sort_xy leaves them. It returns the index of the
        /// match, or, when none is found, the last index probed, so the caller must compare xx and
        /// yy at that index to tell the two cases apart.
        /// </summary>
        public static int search_point2(int sx, int sy, int[] xx, int[] yy, int cntp)
        {
            int st = 0;
            int ed = cntp - 1;

            int r1;

            while (true)
            {
                // Mid index rounded down; the bounds move to r1 itself unless r1 already equals
                // that bound, in which case they step past it so the range always shrinks.
                r1 = (int)((st + ed) * 0.5);
                if ((xx[r1] == sx) && (yy[r1] == sy))
                {
                    break;  //発見
                }

                // The match test above runs before this exit check, so a range narrowed to one
                // element is still examined.
                if (st >= ed)
                {
                    break;  //発見できない
                }

                if (xx[r1] == sx)
                {
                    if (yy[r1] > sy)
                    {
                        if (ed == r1)
                        {
                            ed = r1 - 1;
                        }
                        else
                        {
                            ed = r1;
                        }
                    }
                    else if (yy[r1] < sy)
                    {
                        if (st == r1)
                        {
                            st = r1 + 1;
                        }
                        else
                        {
                            st = r1;
                        }
                    }
                }
                else if (xx[r1] > sx)
                {
                    if (ed == r1)
                    {
                        ed = r1 - 1;
                    }
                    else
                    {
                        ed = r1;
                    }
                }
                else
                {
                    if (st == r1)
                    {
                        st = r1 + 1;
                    }
                    else
                    {
                        st = r1;
                    }
                }
            }

            return r1;
        }

        /// <summary>
        /// Nothing changes unless pname names an installed printer. When it does, the printer is
        /// selected; paper size and orientation are set only if a paper size whose Kind enum name
        /// equals pkind exists, and pmuki true means landscape.
        /// </summary>
        public static void printercheck(PrintDocument printDocument, string pname, string pkind, bool pmuki)
        {
            //指定のプリンタがあれば用紙サイズと向きを設定する
            bool found = false;

            if (pname != "")
            {
                for (int i = 0; i < PrinterSettings.InstalledPrinters.Count; i++)
                {
                    string name = PrinterSettings.InstalledPrinters[i];
                    if (pname == name)
                    {
                        found = true;
                        break;
                    }
                }
            }

            if (found)
            {
                printDocument.PrinterSettings.PrinterName = pname;
                foreach (PaperSize ps in printDocument.PrinterSettings.PaperSizes)
                {
                    // pkind is compared with the PaperKind name as text, such as "A4", and the
                    // match is case-sensitive.
                    if (ps.Kind.ToString() == pkind)
                    {
                        printDocument.DefaultPageSettings.PaperSize = ps;
                        printDocument.DefaultPageSettings.Landscape = pmuki;
                        return;
                    }
                }
            }
        }

    }
}
