namespace PurlinChecks 
{
    /// <summary>
    /// Derives zone geometry once from a WindLoad; all values are fixed at construction, so later
    /// changes to the WindLoad are not seen. Angle is taken in degrees and converted to radians for
    /// Math.Tan. Eaves height H is ridge height minus the rise over half of WideD, e.g. ridge 8,
    /// pitch 10°, WideD 20 gives 8 - 0.1763 * 10 ≈ 6.24. A steep pitch or wide span can make H zero
    /// or negative, which then makes e and Y zero or negative too, since both take a minimum with
    /// H. Zone width e is the larger of D/4 and B/3, capped at 2H; with B 30, D 20, H 6.24 it is
    /// min(max(5, 10), 12.48) = 10. A LengthB of zero makes both ratios infinite or NaN, because
    /// nothing here checks it. HalfLength and HalfSpan come from WideD, not LengthB, so HalfSpan is
    /// WideD/4, e.g. 20 gives 10 and 5. ThirdWidth and HalfWidth come from LengthB despite their
    /// names.
    /// </summary>
    internal class RoofZoneDimensions
    {
        // 结构宽度
        readonly double lengthB, widthD, zoneWidthE, ridgeBaseHeight, heightToWidthRatio, heightLimit, lengthToWidthRatio, halfLength, halfSpan, thirdWidth, halfWidth;

        // </ 构造函数 >
        // ----------------------------------------------------
        public RoofZoneDimensions(Pelvilor.DataModel.Wind.WindLoad windLoad)
        {
            // </ 顶 >
            // A
            lengthB = windLoad.LengthB;
            // B
            widthD = windLoad.WideD;
            // H
            ridgeBaseHeight = windLoad.RefHeightRidge - System.Math.Tan(windLoad.AngleAlpha * System.Math.PI / 180d) * (windLoad.WideD / 2d);
            // H_b
            heightToWidthRatio = ridgeBaseHeight / lengthB;
            // e
            zoneWidthE = System.Math.Min(System.Math.Max(widthD / 4d, lengthB / 3d), 2d * ridgeBaseHeight);
            // Y
            heightLimit = System.Math.Min(ridgeBaseHeight, 0.15 * lengthB);
            // </ 接触系数 >
            // A_b
            lengthToWidthRatio = widthD / lengthB;
            // A_2
            halfLength = widthD / 2d;
            // A_4
            halfSpan = halfLength / 2d;
            // B_3
            thirdWidth = lengthB / 3d;
            // B_2
            halfWidth = lengthB / 2d;
        }

        // </ 属性 >
        // ----------------------------------------------------
        /// <summary>
        /// </ 结构宽度 >
        /// </ A >
        /// </ 参考 - 表7.4 图7.32示例（d） >
        /// </ 计算 - 8.12 表8.4 >
        /// </ 标记 #8.12-01 >
        /// </summary>
        public double LengthB { get { return lengthB; } }
        // -------------------------------------------------------
        /// <summary>
        /// </ B >
        /// </ 参考 - 表7.4 图7.32示例（d） >
        /// </ 计算 - 8.12 表8.4 >
        /// </ 标记 #8.12-02 >
        /// </summary>
        public double WidthD { get { return widthD; } }
        // -------------------------------------------------------
        /// <summary>
        /// </ e >
        /// </ 参考 - 表7.4 图7.32示例（d） >
        /// </ 计算 - 8.12 表8.5 >
        /// </ 标记 #8.12-03 >
        /// </summary>
        public double ZoneWidthE { get { return zoneWidthE; } }
        // -------------------------------------------------------
        /// <summary>
        /// </ H >
        /// </ 参考 - 表7.4 图7.32示例（d） >
        /// </ 计算 - 8.12 表8.4 >
        /// </ 标记 #8.12-04 >
        /// </summary>
        public double RidgeBaseHeight { get { return ridgeBaseHeight; } }
        // -------------------------------------------------------
        /// <summary>
        /// </ H/b >
        /// </ 参考 - 表7.4 图7.32示例（d） >
        /// </ 计算 - 8.12 表8.4 >
        /// </ 标记 #8.12-05 >
        /// </summary>
        public double HeightToWidthRatio { get { return heightToWidthRatio; } }
        // -------------------------------------------------------
        /// <summary>
        /// </ Y >
        /// </ 参考 - 表7.4 图7.32示例（d） >
        /// </ 计算 - 8.12 表8.4 >
        /// </ 标记 #8.12-06 >
        /// </summary>
        public double HeightLimit { get { return heightLimit; } }
        // -------------------------------------------------------
        /// <summary>
        /// </ 接触系数 >
        /// </ A_b >
        /// </ 参考 - 表7.8 图 7.39（g）>
        /// </ 计算 - 8.12 表8.8 >
        /// </ 标记 #8.12-07 >
        /// </summary>
        public double LengthToWidthRatio { get { return lengthToWidthRatio; } }
        // -------------------------------------------------------
        /// <summary>
        /// </ A / 2 >
        /// </ 参考 - 表7.8 图 7.39（g）>
        /// </ 计算 - 8.12 表8.8 >
        /// </ 标记 #8.12-08 >
        /// </summary>
        public double HalfLength { get { return halfLength; } }
        // -------------------------------------------------------
        /// <summary>
        /// </ A / 4 >
        /// </ 参考 - 表7.8 图 7.39（g）>
        /// </ 计算 - 8.12 表8.8 >
        /// </ 标记 #8.12-09 >
        /// </summary>
        public double HalfSpan { get { return halfSpan; } }
        // -------------------------------------------------------
        /// <summary>
        /// </ B / 3 >
        /// </ 参考 - 表7.8 图 7.39（g）>
        /// </ 计算 - 8.12 表8.8 >
        /// </ 标记 #8.12-10 >
        /// </summary>
        public double ThirdWidth { get { return thirdWidth; } }
        // -------------------------------------------------------
        /// <summary>
        /// </ B / 2 >
        /// </ 参考 - 表7.8 图 7.39（g）>
        /// </ 计算 - 8.12 表8.8 >
        /// </ 标记 #8.12-11 >
        /// </summary>
        public double HalfWidth { get { return halfWidth; } }
    }
}
