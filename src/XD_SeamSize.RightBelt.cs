/*
 * Checks the band between two edge contours in an image and reports through an out flag whether
 * that band fails. JudgeRightBelt samples thirty evenly spaced image rows. On each row it measures
 * the gap between the first crossings of the two contours. It also compares the mean gray value
 * inside the band with the mean of a narrow strip just right of the second contour. The gaps must
 * be steady and their mean close to an expected width, and no row may have the strip darker than
 * the band. The first test that fails sets the flag to 1 and returns; HALCON errors free the
 * locals and reach the caller.
 */
using HalconDotNet;

namespace RalroRex
{
    partial class XD_SeamSize
    {
        #region 用于量高的函数
        private void Judge_Change_Point(HTuple hv_Rows, HTuple hv_Columns)
        {
        }

        /// <summary>
        /// ho_Contour1 and ho_Contour2 are XLD contours that must cross every sampled row,
        /// hv_BeltWidth is the expected mean gap in pixels, and hv_IsNg comes back 0 for pass or 1
        /// for fail.
        /// </summary>
        private void JudgeRightBelt(HObject ho_Image, HObject ho_Contour1, HObject ho_Contour2, HTuple hv_BeltWidth
          , out HTuple hv_IsNg)
        {
            // Local iconic variables 

            HObject ho_Line = null, ho_Rectangle = null, ho_Rectangle1 = null;

            // Local control variables 

            HTuple hv_Width = new HTuple(), hv_Height = new HTuple();
            // TVec gets one contour gap per sampled row and DiffInten one gray-value difference
            // per row, both appended in row order, so each holds 30 values after the loop.
            HTuple hv_TVec = new HTuple(), hv_DiffInten = new HTuple();
            HTuple hv_LineCount = new HTuple(), hv_LineStep = new HTuple();
            HTuple hv_i = new HTuple();
            HTuple hv_Q1Rows = new HTuple(), hv_Q1Cols = new HTuple();
            HTuple hv_Q1x = new HTuple();
            HTuple hv_Q2Rows = new HTuple(), hv_Q2Cols = new HTuple();
            HTuple hv_Q2x = new HTuple();
            HTuple hv_Distance = new HTuple(), hv_HorBelt = new HTuple();
            HTuple hv_VetBelt = new HTuple(), hv_HorBeltMean = new HTuple();
            HTuple hv_HorBeltDev = new HTuple();
            HTuple hv_TVecMean = new HTuple(), hv_TVecDev = new HTuple();
            HTuple hv_TVecVetBelt = new HTuple(), hv_SquaredDevSum = new HTuple();
            HTuple hv_DistanceTV = new HTuple(), hv_WidthDiff = new HTuple();
            HTuple hv_deBeltWidthLess = new HTuple(), hv_deBeltWidthLessEqualIndex = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_Line);
            HOperatorSet.GenEmptyObj(out ho_Rectangle);
            HOperatorSet.GenEmptyObj(out ho_Rectangle1);
            // Gives the out parameter a value before any HALCON call can throw.
            hv_IsNg = new HTuple();
            try
            {
                //*该判断主要判断右边轮廓的倾斜和宽度，正常和不正常的如下所示
                //***  |----------------*****
                //***  |                   |
                //***  |                    |
                //******|********************|
                //***  |                    |  
                //***  |                    |--------*****
                //正常情况                    
                //比较各个引导点与左侧Board，并计算相应的距离
                //该偏差必须是一样的，应该为皮带宽度

                hv_IsNg.Dispose();
                // Pass is the default; only the three checks after the loop change it to 1.
                hv_IsNg = 0;
                hv_Width.Dispose(); hv_Height.Dispose();
                HOperatorSet.GetImageSize(ho_Image, out hv_Width, out hv_Height);//*获取大小
                hv_TVec.Dispose();
                hv_TVec = new HTuple();
                hv_DiffInten.Dispose();
                hv_DiffInten = new HTuple();
                hv_LineCount.Dispose();
                hv_LineCount = 30;
                hv_LineStep.Dispose();
                // Dividing by 31 rather than 30 keeps every sampled row strictly inside the image.
                // With integer tuples this is integer division: a height of 1000 gives a step of
                // 32, so rows 32, 64, …, 960 are used, clear of the top and bottom edges.
                hv_LineStep = hv_Height / (hv_LineCount + 1);
                HTuple end_val = hv_LineCount;
                HTuple step_val = 1;
                // HALCON-style loop in which i runs from 1 through 30 inclusive, with Continue
                // testing against end_val and step_val.
                for (hv_i = 1; hv_i.Continue(end_val, step_val); hv_i = hv_i.TupleAdd(step_val))
                {
                    //*这是计算皮带库横向的
                    ho_Line.Dispose();
                    HOperatorSet.GenRegionLine(out ho_Line, hv_LineStep * hv_i, 0,
                        hv_LineStep * hv_i, hv_Width);
                    //*生成一条横向的线
                    //获得直线与左侧Board——1的交点
                    hv_Q1Rows.Dispose(); hv_Q1Cols.Dispose(); hv_Q1x.Dispose();
                    // The line spans the full row from column 0 to the image width, so the call
                    // may return several crossings or none. Only index 0 is used below, and an
                    // empty result makes TupleSelect(0) raise a HalconException, which the catch
                    // block handles.
                    HOperatorSet.IntersectionLineContourXld(ho_Contour1, hv_LineStep * hv_i, 0, hv_LineStep * hv_i
                        , hv_Width, out hv_Q1Rows, out hv_Q1Cols, out hv_Q1x);
                    //*求直线和皮带边缘线的交点
                    //获得直线与左侧Board——2的交点
                    hv_Q2Rows.Dispose(); hv_Q2Cols.Dispose(); hv_Q2x.Dispose();
                    HOperatorSet.IntersectionLineContourXld(ho_Contour2, hv_LineStep * hv_i, 0, hv_LineStep * hv_i
                        , hv_Width, out hv_Q2Rows, out hv_Q2Cols, out hv_Q2x);
                    
                    hv_Distance.Dispose();
                    // Both points lie on the same row, so the distance is in effect their column
                    // gap, e.g. crossings at columns 120 and 420 give 300.
                    HOperatorSet.DistancePp(hv_Q1Rows.TupleSelect(0), hv_Q1Cols.TupleSelect(0), hv_Q2Rows.TupleSelect(0), hv_Q2Cols.TupleSelect(0),
                        out hv_Distance);
                    //*计算上面两个点的距离
                    {
                        // TupleConcat builds a new tuple, so the old one is disposed before the
                        // reference is replaced to release its native memory.
                        HTuple
                          ExpTmpOutVar_0 = hv_TVec.TupleConcat(hv_Distance);
                        hv_TVec.Dispose();
                        hv_TVec = ExpTmpOutVar_0;
                    }
                    //颠簸测量  
                    ho_Rectangle.Dispose();
                    // Covers the band from the first contour crossing to the second, padded 3 rows
                    // above and below.
                    HOperatorSet.GenRectangle1(out ho_Rectangle, hv_Q1Rows.TupleSelect(0) - 3, hv_Q1Cols.TupleSelect(0),
                        hv_Q2Rows.TupleSelect(0) + 3, hv_Q2Cols.TupleSelect(0));
                    //*生成矩形1
                    ho_Rectangle1.Dispose();
                    // A 20-column strip starting at the second contour's crossing, with the same
                    // row padding as the band rectangle.
                    HOperatorSet.GenRectangle1(out ho_Rectangle1, hv_Q2Rows.TupleSelect(0) - 3, hv_Q2Cols.TupleSelect(0),
                        hv_Q2Rows.TupleSelect(0) + 3, (hv_Q2Cols.TupleSelect(0)) + 20);
                    //*生成矩形2

                    hv_HorBelt.Dispose(); hv_VetBelt.Dispose();
                    // HorBelt receives the band's mean gray value and VetBelt its deviation.
                    HOperatorSet.Intensity(ho_Rectangle, ho_Image, out hv_HorBelt, out hv_VetBelt);
                    //*这两个是计算2个矩形的灰度值区域
                    

                    hv_HorBeltMean.Dispose(); hv_HorBeltDev.Dispose();
                    // HorBeltMean receives the strip's mean gray value and HorBeltDev its
                    // deviation.
                    HOperatorSet.Intensity(ho_Rectangle1, ho_Image, out hv_HorBeltMean, out hv_HorBeltDev);

                    {
                        HTuple
                          ExpTmpOutVar_1 = hv_DiffInten.TupleConcat(hv_HorBeltMean - hv_HorBelt);
                        hv_DiffInten.Dispose();
                        hv_DiffInten = ExpTmpOutVar_1;
                    }

                }//*这个数组用于计算方差
                //皮带倾斜测量
                hv_TVecMean.Dispose();
                HOperatorSet.TupleMean(hv_TVec, out hv_TVecMean);//*看宽度
                hv_TVecDev.Dispose();
                // Subtracting the scalar mean from the tuple gives one deviation per row.
                HOperatorSet.TupleSub(hv_TVec, hv_TVecMean, out hv_TVecDev);
                hv_TVecVetBelt.Dispose();
                hv_TVecVetBelt = hv_TVecDev.TuplePow(2);//*计算乘方
                //*后面计算方差
                hv_SquaredDevSum.Dispose();
                HOperatorSet.TupleSum(hv_TVecVetBelt, out hv_SquaredDevSum);
                hv_DistanceTV.Dispose();
                // The root of the summed squared deviations is not divided by the count, so it
                // equals sqrt(30) times the population standard deviation. Example: with 29 gaps
                // of 300 and one of 330, the mean is 301 and the sum is 29·1 + 29² = 870. Its
                // root, about 29.5, passes the test below, while a single gap of 332 would give
                // about 31.5 and fail.
                hv_DistanceTV = hv_SquaredDevSum.TupleSqrt();

                //*比较这一切
                if ((int)(new HTuple(hv_DistanceTV.TupleGreater(30))) != 0)
                {
                    hv_IsNg.Dispose();
                    hv_IsNg = 1;
                    // Each early-return path frees every local itself, because the try block has
                    // no finally.
                    ho_Line.Dispose();
                    ho_Rectangle.Dispose();
                    ho_Rectangle1.Dispose();

                    hv_Width.Dispose();
                    hv_Height.Dispose();
                    hv_TVec.Dispose();
                    hv_DiffInten.Dispose();
                    hv_LineCount.Dispose();
                    hv_LineStep.Dispose();
                    hv_i.Dispose();
                    hv_Q1Rows.Dispose();
                    hv_Q1Cols.Dispose();
                    hv_Q1x.Dispose();
                    hv_Q2Rows.Dispose();
                    hv_Q2Cols.Dispose();
                    hv_Q2x.Dispose();
                    hv_Distance.Dispose();
                    hv_HorBelt.Dispose();
                    hv_VetBelt.Dispose();
                    hv_HorBeltMean.Dispose();
                    hv_HorBeltDev.Dispose();
                    hv_TVecMean.Dispose();
                    hv_TVecDev.Dispose();
                    hv_TVecVetBelt.Dispose();
                    hv_SquaredDevSum.Dispose();
                    hv_DistanceTV.Dispose();
                    hv_WidthDiff.Dispose();
                    hv_deBeltWidthLess.Dispose();
                    hv_deBeltWidthLessEqualIndex.Dispose();

                    return;
                }

                //比较Tbelt与皮带宽度，不可以超过60Pixel(2毫米)
                hv_WidthDiff.Dispose();
                // Absolute difference between the mean gap and the expected width, e.g. a mean of
                // 301 against a BeltWidth of 250 gives 51 and passes, while a BeltWidth of 240
                // gives 61 and fails.
                HOperatorSet.TupleAbs(hv_TVecMean - hv_BeltWidth, out hv_WidthDiff);

                if ((int)(new HTuple(hv_WidthDiff.TupleGreater(60))) != 0)
                {
                    hv_IsNg.Dispose();
                    hv_IsNg = 1;
                    ho_Line.Dispose();
                    ho_Rectangle.Dispose();
                    ho_Rectangle1.Dispose();

                    hv_Width.Dispose();
                    hv_Height.Dispose();
                    hv_TVec.Dispose();
                    hv_DiffInten.Dispose();
                    hv_LineCount.Dispose();
                    hv_LineStep.Dispose();
                    hv_i.Dispose();
                    hv_Q1Rows.Dispose();
                    hv_Q1Cols.Dispose();
                    hv_Q1x.Dispose();
                    hv_Q2Rows.Dispose();
                    hv_Q2Cols.Dispose();
                    hv_Q2x.Dispose();
                    hv_Distance.Dispose();
                    hv_HorBelt.Dispose();
                    hv_VetBelt.Dispose();
                    hv_HorBeltMean.Dispose();
                    hv_HorBeltDev.Dispose();
                    hv_TVecMean.Dispose();
                    hv_TVecDev.Dispose();
                    hv_TVecVetBelt.Dispose();
                    hv_SquaredDevSum.Dispose();
                    hv_DistanceTV.Dispose();
                    hv_WidthDiff.Dispose();
                    hv_deBeltWidthLess.Dispose();
                    hv_deBeltWidthLessEqualIndex.Dispose();

                    return;
                }
                //比较颠簸数组的数据，若存在小于零的数值则停机
                hv_deBeltWidthLess.Dispose();
                // Produces 1 for each row whose strip-minus-band difference is negative and 0
                // otherwise.
                HOperatorSet.TupleLessElem(hv_DiffInten, 0, out hv_deBeltWidthLess);
                //*判断每一个数是否小于0
                hv_deBeltWidthLessEqualIndex.Dispose();
                // Returns the indices of the 1 entries, or the single value -1 when there are
                // none.
                HOperatorSet.TupleFind(hv_deBeltWidthLess, 1, out hv_deBeltWidthLessEqualIndex);//*找到小于零的坐标
                //*确认是否找到
                if ((int)(new HTuple(hv_deBeltWidthLessEqualIndex.TupleNotEqual(-1))) != 0)
                {
                    hv_IsNg.Dispose();
                    hv_IsNg = 1;
                    ho_Line.Dispose();
                    ho_Rectangle.Dispose();
                    ho_Rectangle1.Dispose();

                    hv_Width.Dispose();
                    hv_Height.Dispose();
                    hv_TVec.Dispose();
                    hv_DiffInten.Dispose();
                    hv_LineCount.Dispose();
                    hv_LineStep.Dispose();
                    hv_i.Dispose();
                    hv_Q1Rows.Dispose();
                    hv_Q1Cols.Dispose();
                    hv_Q1x.Dispose();
                    hv_Q2Rows.Dispose();
                    hv_Q2Cols.Dispose();
                    hv_Q2x.Dispose();
                    hv_Distance.Dispose();
                    hv_HorBelt.Dispose();
                    hv_VetBelt.Dispose();
                    hv_HorBeltMean.Dispose();
                    hv_HorBeltDev.Dispose();
                    hv_TVecMean.Dispose();
                    hv_TVecDev.Dispose();
                    hv_TVecVetBelt.Dispose();
                    hv_SquaredDevSum.Dispose();
                    hv_DistanceTV.Dispose();
                    hv_WidthDiff.Dispose();
                    hv_deBeltWidthLess.Dispose();
                    hv_deBeltWidthLessEqualIndex.Dispose();

                    return;
                }
                if (HDevWindowStack.IsOpen())
                {
                }
                if (HDevWindowStack.IsOpen())
                {
                }
                // Reached only when all three checks pass, so hv_IsNg is still 0.
                ho_Line.Dispose();
                ho_Rectangle.Dispose();
                ho_Rectangle1.Dispose();

                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_TVec.Dispose();
                hv_DiffInten.Dispose();
                hv_LineCount.Dispose();
                hv_LineStep.Dispose();
                hv_i.Dispose();
                hv_Q1Rows.Dispose();
                hv_Q1Cols.Dispose();
                hv_Q1x.Dispose();
                hv_Q2Rows.Dispose();
                hv_Q2Cols.Dispose();
                hv_Q2x.Dispose();
                hv_Distance.Dispose();
                hv_HorBelt.Dispose();
                hv_VetBelt.Dispose();
                hv_HorBeltMean.Dispose();
                hv_HorBeltDev.Dispose();
                hv_TVecMean.Dispose();
                hv_TVecDev.Dispose();
                hv_TVecVetBelt.Dispose();
                hv_SquaredDevSum.Dispose();
                hv_DistanceTV.Dispose();
                hv_WidthDiff.Dispose();
                hv_deBeltWidthLess.Dispose();
                hv_deBeltWidthLessEqualIndex.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // Any HalconException from the try block, including an empty contour crossing,
                // frees the locals and is rethrown, so the caller gets the error rather than a
                // result.
                ho_Line.Dispose();
                ho_Rectangle.Dispose();
                ho_Rectangle1.Dispose();

                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_TVec.Dispose();
                hv_DiffInten.Dispose();
                hv_LineCount.Dispose();
                hv_LineStep.Dispose();
                hv_i.Dispose();
                hv_Q1Rows.Dispose();
                hv_Q1Cols.Dispose();
                hv_Q1x.Dispose();
                hv_Q2Rows.Dispose();
                hv_Q2Cols.Dispose();
                hv_Q2x.Dispose();
                hv_Distance.Dispose();
                hv_HorBelt.Dispose();
                hv_VetBelt.Dispose();
                hv_HorBeltMean.Dispose();
                hv_HorBeltDev.Dispose();
                hv_TVecMean.Dispose();
                hv_TVecDev.Dispose();
                hv_TVecVetBelt.Dispose();
                hv_SquaredDevSum.Dispose();
                hv_DistanceTV.Dispose();
                hv_WidthDiff.Dispose();
                hv_deBeltWidthLess.Dispose();
                hv_deBeltWidthLessEqualIndex.Dispose();

                throw HDevExpDefaultException;
            }
        }
        #endregion

        /// <summary>
        /// Parameterless constructor that does nothing; JudgeRightBelt keeps all its working state
        /// in locals.
        /// </summary>
        public XD_SeamSize() { }
        //内部用
        private static XD_SeamSize xd = null;
    }
}
