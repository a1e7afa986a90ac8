using System;

namespace RenveBex
{
    /// <summary>
    /// 平面座標の角度を計算するライブラリです。
    /// </summary>
    class Geometry
    {
        /// <summary>
        /// ラジアン変換定数
        /// </summary>
        private const double RAD = 180.0 / Math.PI;


        /// <summary>
        /// 直線間の距離を求める
        /// </summary>
        /// <param name="x1">始点X座標</param>
        /// <param name="y1">始点Y座標</param>
        /// <param name="x2">終点X座標</param>
        /// <param name="y2">終点Y座標</param>
        /// <returns>距離</returns>
        public static double Distance(double x1, double y1, double x2, double y2)
        {
            // 直線間の距離を求める
            double result = Math.Sqrt(Math.Abs((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1)));

            // Math.Abs has no effect here, since a sum of squares is never negative.
            return result;
        }

        /// <summary>
        /// 指定された２つの座標に形成される直線の円周方向の角度を求める
        /// </summary>
        /// <param name="x1">ベクトルに変換する点の始点のX座標</param>
        /// <param name="y1">ベクトルに変換する点の始点のY座標</param>
        /// <param name="x2">ベクトルに変換する点の終点のX座標</param>
        /// <param name="y2">ベクトルに変換する点の終点のY座標</param>
        /// <returns>角度(0～359度)</returns>
        public static double VectorAngle(double x1, double y1, double x2, double y2)
        {
            double sx = x2 - x1;
            double sy = y2 - y1;

            // Acos gives 0 to 180 degrees; the sign of sy then picks the half circle. If both
            // points are the same, 0/0 gives NaN.
            double angle = Degree(Math.Acos(sx / Math.Sqrt(sx * sx + sy * sy)));

            if (sy < 0)
            {
                // For example, a vector (1, -1) gives 45 degrees, which turns into 315.
                angle = 360.0 - angle;
            }

            return angle;
        }

        /// <summary>
        /// 直線の角度を(0,0)を中心に回転させる。
        /// </summary>
        /// <param name="angle">角度</param>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        public static void RotateCoordinate(double angle, ref double x, ref double y)
        {
            double x2 = x;
            double y2 = y;

            double cosq = Math.Cos(Geometry.Radian(angle));
            double sinq = Math.Sin(Geometry.Radian(angle));

            // This is the standard rotation about the origin, using copies of the original x and
            // y.
            x = x2 * cosq - y2 * sinq;
            y = x2 * sinq + y2 * cosq;
        }

        /// <summary>
        /// ラジアンに変換する。
        /// </summary>
        /// <param name="degree">変換する角度 (0～359.99999)</param>
        /// <returns>変換された角度 (0～2π)</returns>
        public static double Radian(double degree)
        {
            // RAD is degrees per radian, so 180 divided by RAD gives π.
            return degree / RAD;
        }

        /// <summary>
        /// 度に変換する。
        /// </summary>
        /// <param name="radian">変換する角度 (0～2π)</param>
        /// <returns>度に変換された角度 (0～360)</returns>
        public static double Degree(double radian)
        {
            return radian * RAD;
        }
    }
}
