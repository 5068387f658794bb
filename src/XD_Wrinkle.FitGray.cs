/*
 * Fits a smooth curve to a one-dimensional gray-value profile in three ways. Each method takes the
 * profile as a tuple whose index is the x position and returns a tuple of the same length. Two
 * methods compute a least-squares polynomial fit, quadratic or quartic: they stack powers of the
 * index into a design matrix and solve it against the gray values with HALCON's matrix operators.
 * The third paints the profile into a small image and smooths it with a wide mean filter. It then
 * replaces the interior with the upper convex envelope of the smoothed values, keeps 50 raw
 * samples at each end, and changes a process-wide HALCON system setting. The methods share no
 * fields: each creates and disposes its own tuples and objects, and on a HalconException it
 * disposes them and rethrows.
 */
using HalconDotNet;
namespace RalroRex
{
    internal partial class XD_Wrinkle
    {
        /// <summary>
        /// Fits y = a·x² + b·x + c to InGray by least squares, with x the sample index 0..N-1, and
        /// returns the curve evaluated at every index. Example: InGray = [1, 2, 5] gives c = 1,
        /// a+b+c = 2 and 4a+2b+c = 5, so a = 1, b = 0, c = 1, and the output is again [1, 2, 5].
        /// Three samples are the fewest that fix all three coefficients.
        /// </summary>
        private void Get_Fit_Gray(HTuple hv_InGray, out HTuple hv_OutGray)
        {
            // Local iconic variables 

            HObject ho_CrossContour, ho_CrossContour1 = null;

            // Local control variables 

            HTuple hv_Iter = new HTuple(), hv_Matrix = new HTuple();
            HTuple hv_Matrix0 = new HTuple(), hv_Matrix1 = new HTuple();
            HTuple hv_F = new HTuple(), hv_Coefficients = new HTuple();
            HTuple hv_FittedGray = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_CrossContour);
            HOperatorSet.GenEmptyObj(out ho_CrossContour1);
            hv_OutGray = new HTuple();
            //获取拟合曲线
            //输出数据为图像上的点 色灰度值
            try
            {
                hv_Iter.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // The index sequence 0..N-1 serves as the x coordinate of each sample.
                    hv_Iter = HTuple.TupleGenSequence(0, (new HTuple(hv_InGray.TupleLength()
                        )) - 1, 1);
                }
                //计算x轴
                //色灰度值
                HTuple hv_Ys = hv_InGray.Clone();
                ho_CrossContour.Dispose();
                HOperatorSet.GenCrossContourXld(out ho_CrossContour, hv_Ys, hv_Iter, 6,
                    0.785398);

                //拟合参数
                hv_Matrix.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // The design matrix starts as N×3 filled with 1.0. Columns 0 and 1 are
                    // overwritten below, so column 2 keeps the ones that multiply the constant
                    // term c.
                    HOperatorSet.CreateMatrix(new HTuple(hv_Iter.TupleLength()), 3, 1.0, out hv_Matrix);
                }
                hv_Matrix0.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // CreateMatrix fills an N×1 column from a tuple of N values, here the
                    // element-wise squares of the index.
                    HOperatorSet.CreateMatrix(new HTuple(hv_Iter.TupleLength()), 1, hv_Iter * hv_Iter, out hv_Matrix0);
                }
                hv_Matrix1.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    HOperatorSet.CreateMatrix(new HTuple(hv_Iter.TupleLength()), 1, hv_Iter, out hv_Matrix1);
                }
                // The column order x², x, 1 fixes the order of the coefficients read back below:
                // row 0 is a, row 1 is b, row 2 is c.
                HOperatorSet.SetSubMatrix(hv_Matrix, hv_Matrix0, 0, 0);
                HOperatorSet.SetSubMatrix(hv_Matrix, hv_Matrix1, 0, 1);
                hv_F.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // The right-hand side is the measured gray values as an N×1 vector.
                    HOperatorSet.CreateMatrix(new HTuple(hv_Iter.TupleLength()), 1, hv_InGray,
                        out hv_F);
                }
                //计算拟合方程系数 （最小二乘拟合）
                hv_Coefficients.Dispose();

                // The result is a 3×1 matrix whose rows follow the design-matrix column order.
                HOperatorSet.SolveMatrix(hv_Matrix, "general", 0, hv_F, out hv_Coefficients);
                //得到拟合函数

                hv_Iter.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Regenerates the same 0..N-1 sequence used to build the matrix, so the curve
                    // is evaluated at the original sample positions.
                    hv_Iter = HTuple.TupleGenSequence(0, (new HTuple(hv_InGray.TupleLength()
                        )) - 1, 1);
                }
                //计算参数
                HTuple _a = null;//aX * X
                HTuple _b = null;//bX
                HTuple _c = null;
                //计算系数
                hv_FittedGray.Dispose();
                // Each GetValueMatrix call reads one row of the 3×1 coefficient vector into a
                // single-value tuple.
                HOperatorSet.GetValueMatrix(hv_Coefficients, 0, 0, out _a);
                HOperatorSet.GetValueMatrix(hv_Coefficients, 1, 0, out _b);
                HOperatorSet.GetValueMatrix(hv_Coefficients, 2, 0, out _c);

                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Evaluates the fitted curve at every index, giving N fitted gray values.
                    hv_FittedGray = _a * hv_Iter * hv_Iter + _b * hv_Iter + _c;
                }
                ho_CrossContour1.Dispose();
                HOperatorSet.GenCrossContourXld(out ho_CrossContour1, hv_FittedGray,
                    hv_Iter, 6, 0.785398);
                hv_OutGray.Dispose();
                // Cloned before FittedGray is disposed below, so the caller receives its own
                // tuple.
                hv_OutGray = hv_FittedGray.Clone();




                // The normal path releases every local before returning. The catch block repeats
                // the same list so these are released when an operator throws.
                ho_CrossContour.Dispose();
                ho_CrossContour1.Dispose();

                hv_Iter.Dispose();
                hv_Matrix.Dispose();
                hv_Matrix0.Dispose();
                hv_Matrix1.Dispose();
                hv_F.Dispose();
                hv_Coefficients.Dispose();
                hv_FittedGray.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                ho_CrossContour.Dispose();
                ho_CrossContour1.Dispose();

                hv_Iter.Dispose();
                hv_Matrix.Dispose();
                hv_Matrix0.Dispose();
                hv_Matrix1.Dispose();
                hv_F.Dispose();
                hv_Coefficients.Dispose();
                hv_FittedGray.Dispose();

                // After cleanup the HalconException propagates to the caller.
                throw HDevExpDefaultException;
            }

        }
        /// <summary>
        /// Same least-squares scheme as Get_Fit_Gray, but with a quartic y = p0·x⁴ + p1·x³ + p2·x²
        /// + p3·x + p4, so at least five samples are needed to fix the five coefficients. Example:
        /// InGray = [0, 1, 16, 81, 256], which is x⁴ at x = 0..4, solves to p0 = 1 with the other
        /// coefficients 0, and the output reproduces the input.
        /// </summary>
        private void Get_Fit_Gray4(HTuple hv_InGray, out HTuple hv_OutGray)
        {


            // Local control variables 

            HTuple hv_Iter1 = new HTuple(), hv_Ys1 = new HTuple();
            HTuple hv_Pairs = new HTuple(), hv_Matrix = new HTuple();
            HTuple hv_Matrix0 = new HTuple(), hv_Matrix1 = new HTuple();
            HTuple hv_Matrix2 = new HTuple(), hv_Matrix3 = new HTuple();
            HTuple hv_F = new HTuple(), hv_Coefficients = new HTuple(), hv_Iter = new HTuple();
            HTuple hv_Params0 = new HTuple();
            HTuple hv_Params1 = new HTuple(), hv_Params2 = new HTuple();
            HTuple hv_Params3 = new HTuple(), hv_Params4 = new HTuple();
            HTuple hv_FittedGray = new HTuple();
            // Initialize local and output iconic variables 
            //获取拟合曲线
            //输出数据为图像上的点 色灰度值
            hv_OutGray = new HTuple();
            try
            {
                hv_Iter1.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_Iter1 = HTuple.TupleGenSequence(0, (new HTuple(hv_InGray.TupleLength()
                        )) - 1, 1);
                }
                //计算x轴
                hv_Ys1.Dispose();
                hv_Ys1 = hv_InGray.Clone();
                //色灰度值
                hv_Pairs.Dispose();
                HOperatorSet.CreateFunct1dPairs(hv_Iter1, hv_Ys1, out hv_Pairs);
                //拟合参数
                hv_Matrix.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // N×5 matrix of ones. Columns 0 to 3 are replaced by x⁴, x³, x² and x, leaving
                    // column 4 as the constant column.
                    HOperatorSet.CreateMatrix(new HTuple(hv_Iter1.TupleLength()), 5, 1.0, out hv_Matrix);
                }
                hv_Matrix0.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Each power is computed element-wise over the index tuple. For example, index
                    // 3 gives 81 here and 27, 9 and 3 in the next three columns.
                    HOperatorSet.CreateMatrix(new HTuple(hv_Iter1.TupleLength()), 1, ((hv_Iter1 * hv_Iter1) * hv_Iter1) * hv_Iter1,
                        out hv_Matrix0);
                }
                hv_Matrix1.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    HOperatorSet.CreateMatrix(new HTuple(hv_Iter1.TupleLength()), 1, (hv_Iter1 * hv_Iter1) * hv_Iter1,
                        out hv_Matrix1);
                }
                hv_Matrix2.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    HOperatorSet.CreateMatrix(new HTuple(hv_Iter1.TupleLength()), 1, hv_Iter1 * hv_Iter1,
                        out hv_Matrix2);
                }
                hv_Matrix3.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    HOperatorSet.CreateMatrix(new HTuple(hv_Iter1.TupleLength()), 1, hv_Iter1, out hv_Matrix3);
                }
                // These column positions decide that coefficient rows 0 to 4 map to x⁴, x³, x², x
                // and the constant.
                HOperatorSet.SetSubMatrix(hv_Matrix, hv_Matrix0, 0, 0);
                HOperatorSet.SetSubMatrix(hv_Matrix, hv_Matrix1, 0, 1);
                HOperatorSet.SetSubMatrix(hv_Matrix, hv_Matrix2, 0, 2);
                HOperatorSet.SetSubMatrix(hv_Matrix, hv_Matrix3, 0, 3);
                hv_F.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // The right-hand side uses the copied gray values, which are identical to
                    // InGray.
                    HOperatorSet.CreateMatrix(new HTuple(hv_Iter1.TupleLength()), 1, hv_Ys1,
                        out hv_F);
                }
                //计算拟合方程系数 （最小二乘拟合）
                hv_Coefficients.Dispose();
                // Returns a 5×1 coefficient vector in the design-matrix column order.
                HOperatorSet.SolveMatrix(hv_Matrix, "general", 0, hv_F, out hv_Coefficients);
                //得到拟合函数

                hv_Iter.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_Iter = HTuple.TupleGenSequence(0, (new HTuple(hv_InGray.TupleLength()
                        )) - 1, 1);
                }
                //计算参数



                HOperatorSet.GetValueMatrix(hv_Coefficients, 0, 0, out hv_Params0);
                HOperatorSet.GetValueMatrix(hv_Coefficients, 1, 0, out hv_Params1);
                HOperatorSet.GetValueMatrix(hv_Coefficients, 2, 0, out hv_Params2);
                HOperatorSet.GetValueMatrix(hv_Coefficients, 3, 0, out hv_Params3);
                HOperatorSet.GetValueMatrix(hv_Coefficients, 4, 0, out hv_Params4);

                //计算系数
                hv_FittedGray.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // For each index x this evaluates p0·x⁴ + p1·x³ + p2·x² + p3·x + p4, giving
                    // one fitted value per input sample.
                    hv_FittedGray = ((((((hv_Params0 * hv_Iter) * hv_Iter) * hv_Iter) * hv_Iter) + ((((hv_Params1 * hv_Iter) * hv_Iter) * hv_Iter))) + ((hv_Params2 * hv_Iter) * hv_Iter)) + (hv_Params3 * hv_Iter) + hv_Params4;
                }
                hv_OutGray.Dispose();
                // Cloned before FittedGray is disposed, so the caller keeps a valid tuple.
                hv_OutGray = hv_FittedGray.Clone();

                // Every local is released on the normal path, and the catch block mirrors this
                // list for the exception path.
                hv_Iter1.Dispose();
                hv_Ys1.Dispose();
                hv_Pairs.Dispose();
                hv_Matrix.Dispose();
                hv_Matrix0.Dispose();
                hv_Matrix1.Dispose();
                hv_Matrix2.Dispose();
                hv_Matrix3.Dispose();
                hv_F.Dispose();
                hv_Coefficients.Dispose();
                hv_Iter.Dispose();
                hv_Params0.Dispose();
                hv_Params1.Dispose();
                hv_Params2.Dispose();
                hv_Params3.Dispose();
                hv_Params4.Dispose();
                hv_FittedGray.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                hv_Iter1.Dispose();
                hv_Ys1.Dispose();
                hv_Pairs.Dispose();
                hv_Matrix.Dispose();
                hv_Matrix0.Dispose();
                hv_Matrix1.Dispose();
                hv_Matrix2.Dispose();
                hv_Matrix3.Dispose();
                hv_F.Dispose();
                hv_Coefficients.Dispose();
                hv_Iter.Dispose();
                hv_Params0.Dispose();
                hv_Params1.Dispose();
                hv_Params2.Dispose();
                hv_Params3.Dispose();
                hv_Params4.Dispose();
                hv_FittedGray.Dispose();

                // After cleanup the HalconException propagates to the caller.
                throw HDevExpDefaultException;
            }
        }
        /// <summary>
        /// Builds an envelope of the profile instead of a polynomial. The interior of the
        /// mean-smoothed profile is replaced by its upper convex hull, so dips are bridged by
        /// straight lines between higher points. Samples 0..49 and N-50..N-1 are copied from InGray
        /// unchanged, and the interior only has columns when N exceeds 100. Example: smoothed
        /// values 10, 5, 10 at three adjacent columns give hull rows -10, -5, -10. The middle
        /// column's topmost hull crossing is -10, so its output is 10.
        /// </summary>
        private void Get_Fit_Gray_UseContour(HTuple hv_InGray, out HTuple hv_OutGray)
        {




            // Local iconic variables 

            HObject ho_Image, ho_ImageMean, ho_ImageMedian;
            HObject ho_CenterCross, ho_RegionLines, ho_Contours, ho_ObjectSelected = null;

            // Local control variables 

            HTuple hv_Iter = new HTuple(), hv_H = new HTuple();
            HTuple hv_CenterLine = new HTuple(), hv_Delta = new HTuple();
            HTuple hv_ptY = new HTuple(), hv_PtsY_Abs = new HTuple();
            HTuple hv_HullRows = new HTuple(), hv_Col = new HTuple();
            HTuple hv_HullCols = new HTuple(), hv_IsOverlapping = new HTuple();
            HTuple hv_indices = new HTuple();
            HTuple hv_PtsY_Abs_Begin = new HTuple(), hv_PtsY_Abs_End = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_Image);
            HOperatorSet.GenEmptyObj(out ho_ImageMean);
            HOperatorSet.GenEmptyObj(out ho_ImageMedian);
            HOperatorSet.GenEmptyObj(out ho_CenterCross);
            HOperatorSet.GenEmptyObj(out ho_RegionLines);
            HOperatorSet.GenEmptyObj(out ho_Contours);
            HOperatorSet.GenEmptyObj(out ho_ObjectSelected);
            hv_OutGray = new HTuple();
            try
            {
                //取消区域取整
                HOperatorSet.SetSystem("clip_region", "false");
                hv_Iter.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_Iter = HTuple.TupleGenSequence(0, (new HTuple(hv_InGray.TupleLength()
                        )) - 1, 1);
                }
                //生成图像
                ho_Image.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // The image is N columns wide and 5 rows high, so each column holds one sample
                    // and filtering runs along the profile. The uint2 type stores unsigned 16-bit
                    // gray values.
                    HOperatorSet.GenImageConst(out ho_Image, "uint2", new HTuple(hv_InGray.TupleLength()),
                        5);
                }
                //填充数据
                for (hv_H = 0; (int)hv_H <= 4; hv_H = (int)hv_H + 1)
                {
                    hv_CenterLine.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // Row index H repeated N times pairs with Iter, so SetGrayval writes the
                        // whole profile into row H. After the loop all five rows are identical.
                        HOperatorSet.TupleGenConst(new HTuple(hv_InGray.TupleLength()), hv_H,
                            out hv_CenterLine);
                    }
                    HOperatorSet.SetGrayval(ho_Image, hv_CenterLine, hv_Iter, hv_InGray);
                }
                //均值滤波
                ho_ImageMean.Dispose();
                // The mask is 100 columns wide by 5 rows high, so each sample is averaged with its
                // neighbours along the profile.
                HOperatorSet.MeanImage(ho_Image, out ho_ImageMean, 100, 5);
                ho_ImageMedian.Dispose();
                HOperatorSet.MedianImage(ho_Image, out ho_ImageMedian, "circle", 2, "mirrored");
                //为了避免形成开运算 取中心点
                //位置坐标
                hv_Delta.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Columns 50..N-51 skip 50 samples at each end, half the 100-column mask
                    // width, leaving N-100 interior columns. For example, N = 300 gives columns
                    // 50..249.
                    hv_Delta = HTuple.TupleGenSequence(0 + 50, (new HTuple(hv_InGray.TupleLength()
                        )) - 51, 1);
                }
                hv_ptY.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Row 2 is the middle of the five identical rows.
                    HOperatorSet.TupleGenConst(new HTuple(hv_Delta.TupleLength()), 2, out hv_ptY);
                }
                hv_PtsY_Abs.Dispose();
                HOperatorSet.GetGrayval(ho_ImageMean, hv_ptY, hv_Delta, out hv_PtsY_Abs);
                //输出灰度值 为直线
                //反向。液晶显示中负值为白色
                ho_CenterCross.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    HOperatorSet.GenCrossContourXld(out ho_CenterCross, (new HTuple(-1)) * hv_PtsY_Abs,
                        hv_Delta, 6, 0.785398);
                }
                ho_RegionLines.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Open polygon through the negated values, with row = -gray and column =
                    // sample index. Negating places higher gray values at smaller rows.
                    HOperatorSet.GenContourPolygonXld(out ho_RegionLines, (new HTuple(-1)) * hv_PtsY_Abs,
                        hv_Delta);
                }
                ho_Contours.Dispose();
                // Convex hull of that polygon. Its boundary at the smallest rows traces the upper
                // envelope of the gray values.
                HOperatorSet.ShapeTransXld(ho_RegionLines, out ho_Contours, "convex");
                //计算轮廓上的点
                hv_PtsY_Abs.Dispose();
                // Reset so the loop below can collect one value per column. The loop runs from 50
                // to len(Delta)+49 = N-51, the same columns as Delta.
                hv_PtsY_Abs = new HTuple();
                //角度线 随便找一个中心点连线就行

                for (hv_Col = 0 + 50; (int)hv_Col <= (int)((new HTuple(hv_Delta.TupleLength()
                    )) + 49); hv_Col = (int)hv_Col + 1)
                {
                    //角度线
                    //配置角度起点和终点 用直线形式
                    hv_HullRows.Dispose();
                    hv_HullCols.Dispose();
                    hv_IsOverlapping.Dispose();
                    // Vertical line at column Col running from row 0 up to row -100000. Because
                    // all negated gray values lie within that span, it crosses the hull wherever
                    // the hull spans that column.
                    HOperatorSet.IntersectionLineContourXld(ho_Contours, 0, hv_Col, -100000,
                        hv_Col, out hv_HullRows, out hv_HullCols, out hv_IsOverlapping);
                    //排序对应的Y
                    hv_indices.Dispose();
                    // Sorting the crossing rows ascending puts the smallest row, which is the
                    // highest gray value on the hull, at index 0.
                    HOperatorSet.TupleSortIndex(hv_HullRows, out hv_indices);
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        {
                            HTuple
                              ExpTmpLocalVar_HullRows = hv_HullRows.TupleSelect(
                                hv_indices);
                            hv_HullRows.Dispose();
                            hv_HullRows = ExpTmpLocalVar_HullRows;
                        }
                    }
                    // The columns are reordered with the same indices so they stay paired with
                    // their rows.
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        {
                            HTuple
                              ExpTmpLocalVar_HullCols = hv_HullCols.TupleSelect(
                                hv_indices);
                            hv_HullCols.Dispose();
                            hv_HullCols = ExpTmpLocalVar_HullCols;
                        }
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        {
                            // Appends the topmost crossing, so after the loop PtsY_Abs holds N-100
                            // negated envelope values in column order.
                            HTuple
                              ExpTmpLocalVar_PtsY_Abs = hv_PtsY_Abs.TupleConcat(
                                hv_HullRows.TupleSelect(0));
                            hv_PtsY_Abs.Dispose();
                            hv_PtsY_Abs = ExpTmpLocalVar_PtsY_Abs;
                        }
                    }
                }
                hv_PtsY_Abs_Begin.Dispose();
                // The first and last 50 samples come from InGray, not the smoothed image, and pad
                // the result back to N values.
                HOperatorSet.TupleSelectRange(hv_InGray, 0, 49, out hv_PtsY_Abs_Begin);
                hv_PtsY_Abs_End.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    HOperatorSet.TupleSelectRange(hv_InGray, (new HTuple(hv_InGray.TupleLength())) - 50,
                        (new HTuple(hv_InGray.TupleLength())) - 1, out hv_PtsY_Abs_End);
                }
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    {
                        // Begin and End are negated to match the negated hull values. The order
                        // Begin, interior, End follows the sample index, giving 50 + (N-100) + 50
                        // = N entries.
                        HTuple
                          ExpTmpLocalVar_PtsY_Abs = ((((new HTuple(-1)) * hv_PtsY_Abs_Begin).TupleConcat(
                            hv_PtsY_Abs)).TupleConcat((new HTuple(-1)) * hv_PtsY_Abs_End));
                        hv_PtsY_Abs.Dispose();
                        hv_PtsY_Abs = ExpTmpLocalVar_PtsY_Abs;
                    }
                }
                //创建区域
                ho_ObjectSelected.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    HOperatorSet.GenContourPolygonXld(out ho_ObjectSelected, hv_PtsY_Abs, hv_Iter);
                }
                hv_OutGray.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Negating again restores the gray-value sign, so OutGray holds 50 raw
                    // samples, N-100 envelope values and 50 raw samples.
                    hv_OutGray = (new HTuple(-1)) * hv_PtsY_Abs;
                }


                // Every iconic and control local is released on the normal path, and the catch
                // block mirrors this list.
                ho_Image.Dispose();
                ho_ImageMean.Dispose();
                ho_ImageMedian.Dispose();
                ho_CenterCross.Dispose();
                ho_RegionLines.Dispose();
                ho_Contours.Dispose();
                ho_ObjectSelected.Dispose();

                hv_Iter.Dispose();
                hv_H.Dispose();
                hv_CenterLine.Dispose();
                hv_Delta.Dispose();
                hv_ptY.Dispose();
                hv_PtsY_Abs.Dispose();
                hv_HullRows.Dispose();
                hv_Col.Dispose();
                hv_HullCols.Dispose();
                hv_IsOverlapping.Dispose();
                hv_indices.Dispose();
                hv_PtsY_Abs_Begin.Dispose();
                hv_PtsY_Abs_End.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                ho_Image.Dispose();
                ho_ImageMean.Dispose();
                ho_ImageMedian.Dispose();
                ho_CenterCross.Dispose();
                ho_RegionLines.Dispose();
                ho_Contours.Dispose();
                ho_ObjectSelected.Dispose();

                hv_Iter.Dispose();
                hv_H.Dispose();
                hv_CenterLine.Dispose();
                hv_Delta.Dispose();
                hv_ptY.Dispose();
                hv_PtsY_Abs.Dispose();
                hv_HullRows.Dispose();
                hv_Col.Dispose();
                hv_HullCols.Dispose();
                hv_IsOverlapping.Dispose();
                hv_indices.Dispose();
                hv_PtsY_Abs_Begin.Dispose();
                hv_PtsY_Abs_End.Dispose();

                // After cleanup the HalconException propagates to the caller. The clip_region
                // setting changed above is not restored on this path either.
                throw HDevExpDefaultException;
            }
        }

    }
}
