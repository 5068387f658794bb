/*
 * Finds four rising-edge and four falling-edge points along a line segment of a gray image and
 * returns them in image coordinates. A measure rectangle laid over the segment, slightly widened
 * at its ends, yields a gray profile, which is smoothed with a Gaussian and differentiated. The
 * local extrema of that derivative are grouped into runs of equal sign, and each run becomes one
 * position with a signed strength. The four strongest positive and the four strongest negative
 * positions are mapped back to rows and columns and sorted by column. The outermost columns are
 * then set to the segment's given end columns.
 */
using HalconDotNet;

namespace RalroRex
{
    internal partial class XD_SeamSizeSort : HBasic
    {
        /// <summary>
        /// hv_StartLocation is read as [RowBegin, ColBegin, RowEnd, ColEnd]; hv_MeasureLength2 is
        /// the half-width of the measure rectangle across the segment and hv_MeasureSigma the
        /// Gaussian sigma for the profile. On return each out tuple holds exactly four values: P
        /// are points where the smoothed gray value rises from the begin end toward the end end, N
        /// are points where it falls.
        /// </summary>
        public void Get_Right_Points(HObject ho_Image, HTuple hv_StartLocation, HTuple hv_MeasureLength2, HTuple hv_MeasureSigma, out HTuple hv_out_P_Rows, out HTuple hv_out_P_Columns, out HTuple hv_out_N_Rows, out HTuple hv_out_N_Columns)
        {
            // Local control variables 

            HTuple hv_RowBegin = new HTuple(), hv_ColBegin = new HTuple();
            HTuple hv_RowEnd = new HTuple(), hv_ColEnd = new HTuple();
            HTuple hv_Row = new HTuple(), hv_Column = new HTuple();
            HTuple hv_Phi = new HTuple(), hv_Length1 = new HTuple();
            HTuple hv_Length2 = new HTuple();
            HTuple hv_Width = new HTuple(), hv_Height = new HTuple();
            HTuple hv_MeasureHandle = new HTuple(), hv_MeasureValues = new HTuple();
            HTuple hv_Sigma = new HTuple(), hv_Function = new HTuple();
            HTuple hv_SmoothedFunction = new HTuple(), hv_Function1 = new HTuple();
            HTuple hv_Function2 = new HTuple();
            HTuple hv_MeasureRow = new HTuple(), hv_MeasureColumn = new HTuple();
            HTuple hv_Min = new HTuple(), hv_Max = new HTuple();
            HTuple hv_GoodMaxMin = new HTuple(), hv_ExtremaIndex = new HTuple();
            HTuple hv_ExtremaValues = new HTuple(), hv_I = new HTuple();
            HTuple hv_i = new HTuple(), hv_check = new HTuple();
            HTuple hv_GoodResults = new HTuple(), hv_PosClusterIndex = new HTuple();
            HTuple hv_tmp = new HTuple(), hv_MaxIndex = new HTuple();
            HTuple hv_Foot = new HTuple(), hv_ExtremaStrengths = new HTuple();
            HTuple hv_PosFoot = new HTuple(), hv_PosValues = new HTuple();
            HTuple hv_NegFoot = new HTuple(), hv_NegValues = new HTuple();
            HTuple hv_i_UP = new HTuple();
            HTuple hv_y_L1 = new HTuple(), hv_x_L1 = new HTuple();
            HTuple hv_L1_sort_index_y = new HTuple(), hv_L1_sort_index = new HTuple();
            HTuple hv_IndexInverse = new HTuple(), hv_resultUp = new HTuple();
            HTuple hv_resultColUp = new HTuple(), hv_resultDown = new HTuple();
            HTuple hv_resultColDown = new HTuple();
            HTuple hv_P_Rows = new HTuple(), hv_P_Columns = new HTuple();
            HTuple hv_P_sort_index = new HTuple();
            HTuple hv_N_Rows = new HTuple(), hv_N_Columns = new HTuple();

            // Initialize local and output iconic variables 
            hv_out_P_Rows = new HTuple();
            // Every out tuple gets an empty placeholder first, so C# sees it assigned even on the
            // exception path; each one is disposed before its final value is stored.
            hv_out_P_Columns = new HTuple();
            hv_out_N_Rows = new HTuple();
            hv_out_N_Columns = new HTuple();
            // Any HalconException raised below, including one from selecting a fifth-missing
            // index, lands in the catch, which disposes every local and rethrows.
            try
            {
                //轮廓线的起始点坐标
                hv_RowBegin.Dispose();
                // The dispose helper collects the temporary tuples that the expression in its
                // block creates; only the value assigned to the variable outlives the block.
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_RowBegin = hv_StartLocation.TupleSelect(0);
                }
                hv_ColBegin.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // The begin column moves 5 pixels left and the end column 5 pixels right, so
                    // for a left-to-right segment the profile reaches past both ends. Example:
                    // (100, 50) to (100, 150) becomes columns 45 and 155.
                    hv_ColBegin = hv_StartLocation.TupleSelect(1) - 5;
                }
                hv_RowEnd.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_RowEnd = hv_StartLocation.TupleSelect(2);
                }
                hv_ColEnd.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_ColEnd = hv_StartLocation.TupleSelect(3) + 5;
                }

                //以轮廓线的两端点坐标算出矩形坐标
                hv_Row.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Centre of the widened segment; for the example, row 100 and column 100.
                    hv_Row = 0.5 * (hv_RowBegin + hv_RowEnd);
                }
                hv_Column.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_Column = 0.5 * (hv_ColBegin + hv_ColEnd);
                }
                hv_Phi.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // The row difference is negated because image rows grow downward, which gives
                    // the counterclockwise angle the measure rectangle expects. Example: begin
                    // (200, 50), end (100, 150) gives atan2(100, 100 + 10) ≈ 0.74 rad; a
                    // horizontal segment gives 0.
                    hv_Phi = (hv_RowBegin - hv_RowEnd).TupleAtan2(hv_ColEnd - hv_ColBegin);
                }
                hv_Length1.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Half the length of the widened segment; for (100, 45) to (100, 155) this is
                    // 55, so the rectangle spans the whole widened segment.
                    hv_Length1 = 0.5 * (((hv_RowBegin - hv_RowEnd) * (hv_RowBegin - hv_RowEnd)) + ((hv_ColEnd - hv_ColBegin) * (hv_ColEnd - hv_ColBegin))).TupleSqrt()
                        ;
                }
                //根据情况也可以改变矩形高度
                hv_Length2.Dispose();
                // Half-width across the segment; gray values across this width are averaged into
                // each profile sample, so a larger value lowers noise but blurs edges that are not
                // perpendicular to the segment.
                hv_Length2 = new HTuple(hv_MeasureLength2);
                hv_Width.Dispose(); hv_Height.Dispose();
                // The image size is passed to the measure rectangle so it can be set up for images
                // of this size.
                HOperatorSet.GetImageSize(ho_Image, out hv_Width, out hv_Height);
                hv_MeasureHandle.Dispose();
                // Nearest-neighbour sampling reads whole pixels and does no interpolation between
                // them.
                HOperatorSet.GenMeasureRectangle2(hv_Row, hv_Column, hv_Phi, hv_Length1, hv_Length2, 
                    hv_Width, hv_Height, "nearest_neighbor", out hv_MeasureHandle);
                //轮廓线在矩形中的仿射投影

                hv_MeasureValues.Dispose();
                // The profile holds one mean gray value per step along the major axis; the mapping
                // further down treats index 0 as the begin end of the rectangle.
                HOperatorSet.MeasureProjection(ho_Image, hv_MeasureHandle, out hv_MeasureValues);
                //========================================
                hv_Sigma.Dispose();
                hv_Sigma = new HTuple(hv_MeasureSigma);
                hv_Function.Dispose();
                // The profile becomes a 1D function whose x values are the sample indices 0, 1, 2,
                // ..., so every later position is a distance along the profile in samples.
                HOperatorSet.CreateFunct1dArray(hv_MeasureValues, out hv_Function);
                // A larger sigma removes extrema caused by noise but can merge two close edges
                // into one extremum.
                hv_SmoothedFunction.Dispose();
                //使用高斯滤波器对投影灰度函数进行平滑
                HOperatorSet.SmoothFunct1dGauss(hv_Function, hv_Sigma, out hv_SmoothedFunction);
                // The first derivative of the smoothed profile is positive where gray rises toward
                // the end end and negative where it falls; only this derivative feeds the extrema
                // search.
                hv_Function1.Dispose();
                //导数方式1
                HOperatorSet.DerivateFunct1d(hv_SmoothedFunction, "first", out hv_Function1);
                //导数方式2
                hv_Function2.Dispose();
                HOperatorSet.DerivateFunct1d(hv_Function, "first", out hv_Function2);
                hv_MeasureRow.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Start of the profile in the image: the rounded centre moved back by
                    // floor(Length1) against the segment direction. With centre (100, 100),
                    // Length1 55 and Phi 0 this gives row 100.
                    hv_MeasureRow = (hv_Row + 0.5).TupleFloor() + (hv_Length1.TupleFloor() * (hv_Phi.TupleSin()));
                }
                hv_MeasureColumn.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // With the same numbers the start column is 100 - 55 = 45, the widened begin
                    // column.
                    hv_MeasureColumn = (hv_Column + 0.5).TupleFloor() - (hv_Length1.TupleFloor() * (hv_Phi.TupleCos()));
                }

                //==========================================
                //取极值索引
                hv_Min.Dispose(); hv_Max.Dispose();
                // Positions of local minima and maxima of the derivative, with interpolation
                // enabled so they can fall between samples; hv_Max is reused further down as a
                // scratch value once it has been merged here.
                HOperatorSet.LocalMinMaxFunct1d(hv_Function1, "strict_min_max", "true", out hv_Min, out hv_Max);
                hv_GoodMaxMin.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_GoodMaxMin = HTuple.TupleConcat(hv_Min, hv_Max);
                }
                hv_ExtremaIndex.Dispose();
                // Minima and maxima are merged and sorted by position, so the loop below meets
                // them in profile order; the grouping into equal-sign runs depends on that order.
                HOperatorSet.TupleSort(hv_GoodMaxMin, out hv_ExtremaIndex);
                hv_ExtremaValues.Dispose();
                // Derivative value at each extremum position; its sign marks a rising or falling
                // edge and its magnitude the edge strength.
                HOperatorSet.GetYValueFunct1d(hv_Function1, hv_ExtremaIndex, "constant", out hv_ExtremaValues);
                // hv_check holds the derivative values of the open run and hv_GoodResults their
                // positions, in step; hv_Foot and hv_ExtremaStrengths get one entry per closed
                // run.
                hv_Foot.Dispose();
                hv_Foot = new HTuple();
                hv_ExtremaStrengths.Dispose();
                hv_ExtremaStrengths = new HTuple();
                hv_check.Dispose();
                hv_check = new HTuple();
                hv_GoodResults.Dispose();
                hv_GoodResults = new HTuple();
                //筛选优质局部点
                HTuple end_val43 = (new HTuple(hv_ExtremaValues.TupleLength())) - 1;
                HTuple step_val43 = 1;
                for (hv_I = 0; hv_I.Continue(end_val43, step_val43); hv_I = hv_I.TupleAdd(step_val43))
                {
                    // An empty run only occurs at the first extremum, which then opens the first
                    // run.
                    if ((int)(new HTuple((new HTuple(hv_check.TupleLength())).TupleGreater(0))) != 0)
                    {
                        // The sign test compares with the first value of the run; zero counts as
                        // non-negative, so a zero joins a positive run and opens a positive one.
                        if ((int)(((((hv_ExtremaValues.TupleSelect(hv_I))).TupleLess(0)).TupleAnd(((hv_check.TupleSelect(0)).TupleLess(0)))).TupleOr(
                            (((hv_ExtremaValues.TupleSelect(hv_I))).TupleGreaterEqual(0)).TupleAnd(((hv_check.TupleSelect(0)).TupleGreaterEqual(0))))) != 0)
                        {
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                hv_check = hv_check.TupleConcat(hv_ExtremaValues.TupleSelect(hv_I));
                            }
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                hv_GoodResults = hv_GoodResults.TupleConcat(hv_ExtremaIndex.TupleSelect(hv_I));
                            }
                            // On the last extremum the open cluster has to be closed here, because
                            // no later sign change would close it; a cluster of one that it opens
                            // is closed at the end of the loop.
                            if ((int)(hv_I.TupleEqual((new HTuple(hv_ExtremaValues.TupleLength())) - 1)) != 0)
                            {
                                hv_tmp.Dispose();
                                // Magnitudes are compared, so the strongest value is found for a
                                // negative run as well as a positive one.
                                HOperatorSet.TupleAbs(hv_check, out hv_tmp);
                                hv_Max.Dispose();
                                HOperatorSet.TupleMax(hv_tmp, out hv_Max);
                                hv_MaxIndex.Dispose();
                                // TupleFind returns every index that equals the maximum, so tied
                                // strongest values are all kept and averaged below.
                                HOperatorSet.TupleFind(hv_tmp, hv_Max, out hv_MaxIndex);
                                hv_PosClusterIndex.Dispose();
                                hv_PosClusterIndex = new HTuple();
                                //取平均值划分区分
                                HTuple end_val54 = (new HTuple(hv_MaxIndex.TupleLength())) - 1;
                                HTuple step_val54 = 1;
                                // Each index into hv_tmp is also an index into hv_GoodResults,
                                // because both were filled in step.
                                for (hv_i = 0; hv_i.Continue(end_val54, step_val54); hv_i = hv_i.TupleAdd(step_val54))
                                {
                                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                    {
                                        hv_PosClusterIndex = hv_PosClusterIndex.TupleConcat(hv_GoodResults.TupleSelect(hv_MaxIndex.TupleSelect(hv_i)));
                                    }
                                }
                                hv_tmp.Dispose();
                                // Mean position of the strongest values; in the example the ties
                                // at 25 and 27 give 26.
                                HOperatorSet.TupleMean(hv_PosClusterIndex, out hv_tmp);
                                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                {
                                    hv_Foot = hv_Foot.TupleConcat(hv_tmp);
                                }
                                // The run's sign is taken from its first value and put back on the
                                // magnitude, so negative runs store -max.
                                if ((int)(((hv_check.TupleSelect(0))).TupleLess(0)) != 0)
                                {
                                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                    {
                                        hv_ExtremaStrengths = hv_ExtremaStrengths.TupleConcat(-hv_Max.TupleSelect(0));
                                    }
                                }
                                else
                                {
                                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                    {
                                        hv_ExtremaStrengths = hv_ExtremaStrengths.TupleConcat(hv_Max.TupleSelect(0));
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A sign change closes the open run with the same steps as above: mean
                            // position of its strongest values and their signed magnitude.
                            hv_tmp.Dispose();
                            HOperatorSet.TupleAbs(hv_check, out hv_tmp);
                            hv_Max.Dispose();
                            HOperatorSet.TupleMax(hv_tmp, out hv_Max);
                            hv_MaxIndex.Dispose();
                            HOperatorSet.TupleFind(hv_tmp, hv_Max, out hv_MaxIndex);
                            hv_PosClusterIndex.Dispose();
                            hv_PosClusterIndex = new HTuple();
                            HTuple end_val70 = (new HTuple(hv_MaxIndex.TupleLength())) - 1;
                            HTuple step_val70 = 1;
                            for (hv_i = 0; hv_i.Continue(end_val70, step_val70); hv_i = hv_i.TupleAdd(step_val70))
                            {
                                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                {
                                    hv_PosClusterIndex = hv_PosClusterIndex.TupleConcat(hv_GoodResults.TupleSelect(hv_MaxIndex.TupleSelect(hv_i)));
                                }
                            }
                            hv_tmp.Dispose();
                            HOperatorSet.TupleMean(hv_PosClusterIndex, out hv_tmp);
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                hv_Foot = hv_Foot.TupleConcat(hv_tmp);
                            }
                            if ((int)(((hv_check.TupleSelect(0))).TupleLess(0)) != 0)
                            {
                                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                {
                                    hv_ExtremaStrengths = hv_ExtremaStrengths.TupleConcat(-hv_Max.TupleSelect(0));
                                }
                            }
                            else
                            {
                                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                {
                                    hv_ExtremaStrengths = hv_ExtremaStrengths.TupleConcat(hv_Max.TupleSelect(0));
                                }
                            }
                            // The run restarts with only the current extremum; without this reset
                            // the next sign test would still compare against the closed run's
                            // first value.
                            hv_check.Dispose();
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                hv_check = hv_ExtremaValues.TupleSelect(hv_I);
                            }
                            hv_GoodResults.Dispose();
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                hv_GoodResults = hv_ExtremaIndex.TupleSelect(hv_I);
                            }
                        }
                    }
                    else
                    {
                        // First extremum: it opens the run, and the test at the end of the loop
                        // closes it if it is also the last.
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_check = hv_check.TupleConcat(hv_ExtremaValues.TupleSelect(hv_I));
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_GoodResults = hv_GoodResults.TupleConcat(hv_ExtremaIndex.TupleSelect(hv_I));
                        }
                    }
                    // A cluster of one opened by the last extremum is closed as it stands: its
                    // position and its signed strength.
                    if ((int)((hv_I.TupleEqual((new HTuple(hv_ExtremaValues.TupleLength())) - 1)).TupleAnd((new HTuple(hv_check.TupleLength())).TupleEqual(1))) != 0)
                    {
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            // hv_check has length one on the last pass only when the last extremum
                            // opened a new run or was the only one; a run closed in the
                            // matching-sign branch has two or more values and is not added twice.
                            hv_Foot = hv_Foot.TupleConcat(hv_GoodResults);
                            hv_ExtremaStrengths = hv_ExtremaStrengths.TupleConcat(hv_check);
                        }
                    }
                }

                //==========================================
                //对点进行分区，排序
                hv_PosFoot.Dispose();
                // Runs alternate in sign, so positive and negative entries interleave in hv_Foot;
                // here they are split apart.
                hv_PosFoot = new HTuple();
                hv_PosValues.Dispose();
                hv_PosValues = new HTuple();
                hv_NegFoot.Dispose();
                hv_NegFoot = new HTuple();
                hv_NegValues.Dispose();
                hv_NegValues = new HTuple();
                HTuple end_val196 = (new HTuple(hv_Foot.TupleLength())) - 1;
                HTuple step_val196 = 1;
                for (hv_i_UP = 0; hv_i_UP.Continue(end_val196, step_val196); hv_i_UP = hv_i_UP.TupleAdd(step_val196))
                {
                    // A strength of exactly zero goes to the positive list.
                    if ((int)(((hv_ExtremaStrengths.TupleSelect(hv_i_UP))).TupleLess(0)) != 0)
                    {
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_NegFoot = hv_NegFoot.TupleConcat(hv_Foot.TupleSelect(hv_i_UP));
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_NegValues = hv_NegValues.TupleConcat(hv_ExtremaStrengths.TupleSelect(hv_i_UP));
                        }
                    }
                    else
                    {
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_PosFoot = hv_PosFoot.TupleConcat(hv_Foot.TupleSelect(hv_i_UP));
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_PosValues = hv_PosValues.TupleConcat(hv_ExtremaStrengths.TupleSelect(hv_i_UP));
                        }
                    }
                }
                //拆分排序
                hv_L1_sort_index_y.Dispose();
                // The ascending sort order is reversed, so hv_PosFoot is reordered with the
                // strongest rising edge first. Example: strengths [4, 9, 6] give indices [0, 2,
                // 1], reversed [1, 2, 0].
                HOperatorSet.TupleSortIndex(hv_PosValues, out hv_L1_sort_index_y);
                hv_IndexInverse.Dispose();
                HOperatorSet.TupleInverse(hv_L1_sort_index_y, out hv_IndexInverse);
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    HTuple ExpTmpLocalVar_PosFoot = hv_PosFoot.TupleSelect(hv_IndexInverse);
                    hv_PosFoot.Dispose();
                    hv_PosFoot = ExpTmpLocalVar_PosFoot;
                }
                hv_L1_sort_index.Dispose();
                // Ascending order of negative strengths already puts the most negative, the
                // strongest falling edge, first; hv_NegValues itself is not reordered, only the
                // positions.
                HOperatorSet.TupleSortIndex(hv_NegValues, out hv_L1_sort_index);
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    HTuple ExpTmpLocalVar_NegFoot = hv_NegFoot.TupleSelect(hv_L1_sort_index);
                    hv_NegFoot.Dispose();
                    hv_NegFoot = ExpTmpLocalVar_NegFoot;
                }
                hv_resultUp.Dispose();
                hv_resultUp = new HTuple();
                hv_resultColUp.Dispose();
                hv_resultColUp = new HTuple();
                hv_resultDown.Dispose();
                hv_resultDown = new HTuple();
                hv_resultColDown.Dispose();
                hv_resultColDown = new HTuple();

                //坐标还原
                end_val43 = 3;
                step_val43 = 1;
                for (hv_I = 0; hv_I.Continue(end_val43, step_val43); hv_I = hv_I.TupleAdd(step_val43))
                {
                    hv_y_L1.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // A position d along the profile maps to row MeasureRow - d*sin(Phi) and
                        // column MeasureColumn + d*cos(Phi). Example: Phi 0, start (100, 45), d 20
                        // gives (100, 65).
                        hv_y_L1 = hv_MeasureRow - (hv_PosFoot.TupleSelect(hv_I) * (hv_Phi.TupleSin()));
                    }
                    hv_x_L1.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_x_L1 = hv_MeasureColumn + (hv_PosFoot.TupleSelect(hv_I) * (hv_Phi.TupleCos()));
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_resultUp = hv_resultUp.TupleConcat(hv_y_L1);
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_resultColUp = hv_resultColUp.TupleConcat(hv_x_L1);
                    }
                    hv_y_L1.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // Negative runs use the same mapping, so both point sets share the
                        // profile's coordinate frame.
                        hv_y_L1 = hv_MeasureRow - (hv_NegFoot.TupleSelect(hv_I) * (hv_Phi.TupleSin()));
                    }
                    hv_x_L1.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_x_L1 = hv_MeasureColumn + (hv_NegFoot.TupleSelect(hv_I) * (hv_Phi.TupleCos()));
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_resultDown = hv_resultDown.TupleConcat(hv_y_L1);
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_resultColDown = hv_resultColDown.TupleConcat(hv_x_L1);
                    }
                }
                hv_P_Rows.Dispose();
                hv_P_Rows = new HTuple(hv_resultUp);
                hv_P_Columns.Dispose();
                hv_P_Columns = new HTuple(hv_resultColUp);
                hv_P_sort_index.Dispose();
                // Sort order by column, so the rising-edge points are returned from smallest to
                // largest column.
                HOperatorSet.TupleSortIndex(hv_P_Columns, out hv_P_sort_index);
                hv_N_Rows.Dispose();
                hv_N_Rows = new HTuple(hv_resultDown);
                hv_N_Columns.Dispose();
                hv_N_Columns = new HTuple(hv_resultColDown);
                // hv_L1_sort_index_y is reused here for the column order of the falling-edge
                // points; its earlier value is no longer needed.
                hv_L1_sort_index_y.Dispose();
                HOperatorSet.TupleSortIndex(hv_N_Columns, out hv_L1_sort_index_y);
                hv_out_N_Rows.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_out_N_Rows = hv_N_Rows.TupleSelect(hv_L1_sort_index_y);
                }
                hv_out_N_Columns.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_out_N_Columns = hv_N_Columns.TupleSelect(hv_L1_sort_index_y);
                }
                if (hv_out_N_Columns == null)
                    hv_out_N_Columns = new HTuple();
                // The falling-edge point with the smallest column gets the given begin column,
                // without the 5-pixel widening; its row is left as measured.
                hv_out_N_Columns[0] = hv_StartLocation.TupleSelect(1);
                hv_out_P_Rows.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_out_P_Rows = hv_P_Rows.TupleSelect(hv_P_sort_index);
                }
                hv_out_P_Columns.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_out_P_Columns = hv_P_Columns.TupleSelect(hv_P_sort_index);
                }
                if (hv_out_P_Columns == null)
                    hv_out_P_Columns = new HTuple();
                // The rising-edge point with the largest column gets the given end column; its row
                // is left as measured.
                hv_out_P_Columns[3] = hv_StartLocation.TupleSelect(3);

                // All locals are disposed on success; the four out tuples are not, because the
                // caller receives them.
                hv_RowBegin.Dispose();
                hv_ColBegin.Dispose();
                hv_RowEnd.Dispose();
                hv_ColEnd.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Phi.Dispose();
                hv_Length1.Dispose();
                hv_Length2.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_MeasureHandle.Dispose();
                hv_MeasureValues.Dispose();
                hv_Sigma.Dispose();
                hv_Function.Dispose();
                hv_SmoothedFunction.Dispose();
                hv_Function1.Dispose();
                hv_Function2.Dispose();
                hv_MeasureRow.Dispose();
                hv_MeasureColumn.Dispose();
                hv_Min.Dispose();
                hv_Max.Dispose();
                hv_GoodMaxMin.Dispose();
                hv_ExtremaIndex.Dispose();
                hv_ExtremaValues.Dispose();
                hv_I.Dispose();
                hv_i.Dispose();
                hv_check.Dispose();
                hv_GoodResults.Dispose();
                hv_PosClusterIndex.Dispose();
                hv_tmp.Dispose();
                hv_MaxIndex.Dispose();
                hv_Foot.Dispose();
                hv_ExtremaStrengths.Dispose();
                hv_PosFoot.Dispose();
                hv_PosValues.Dispose();
                hv_NegFoot.Dispose();
                hv_NegValues.Dispose();
                hv_i_UP.Dispose();
                hv_y_L1.Dispose();
                hv_x_L1.Dispose();
                hv_L1_sort_index_y.Dispose();
                hv_L1_sort_index.Dispose();
                hv_IndexInverse.Dispose();
                hv_resultUp.Dispose();
                hv_resultColUp.Dispose();
                hv_resultDown.Dispose();
                hv_resultColDown.Dispose();
                hv_P_Rows.Dispose();
                hv_P_Columns.Dispose();
                hv_P_sort_index.Dispose();
                hv_N_Rows.Dispose();
                hv_N_Columns.Dispose();
            }
            catch (HalconException HDevExpDefaultException)
            {
                // On failure the same locals are disposed before the exception goes on to the
                // caller.
                hv_RowBegin.Dispose();
                hv_ColBegin.Dispose();
                hv_RowEnd.Dispose();
                hv_ColEnd.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Phi.Dispose();
                hv_Length1.Dispose();
                hv_Length2.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_MeasureHandle.Dispose();
                hv_MeasureValues.Dispose();
                hv_Sigma.Dispose();
                hv_Function.Dispose();
                hv_SmoothedFunction.Dispose();
                hv_Function1.Dispose();
                hv_Function2.Dispose();
                hv_MeasureRow.Dispose();
                hv_MeasureColumn.Dispose();
                hv_Min.Dispose();
                hv_Max.Dispose();
                hv_GoodMaxMin.Dispose();
                hv_ExtremaIndex.Dispose();
                hv_ExtremaValues.Dispose();
                hv_I.Dispose();
                hv_i.Dispose();
                hv_check.Dispose();
                hv_GoodResults.Dispose();
                hv_PosClusterIndex.Dispose();
                hv_tmp.Dispose();
                hv_MaxIndex.Dispose();
                hv_Foot.Dispose();
                hv_ExtremaStrengths.Dispose();
                hv_PosFoot.Dispose();
                hv_PosValues.Dispose();
                hv_NegFoot.Dispose();
                hv_NegValues.Dispose();
                hv_i_UP.Dispose();
                hv_y_L1.Dispose();
                hv_x_L1.Dispose();
                hv_L1_sort_index_y.Dispose();
                hv_L1_sort_index.Dispose();
                hv_IndexInverse.Dispose();
                hv_resultUp.Dispose();
                hv_resultColUp.Dispose();
                hv_resultDown.Dispose();
                hv_resultColDown.Dispose();
                hv_P_Rows.Dispose();
                hv_P_Columns.Dispose();
                hv_P_sort_index.Dispose();
                hv_N_Rows.Dispose();
                hv_N_Columns.Dispose();

                throw HDevExpDefaultException;
            }
        }
    }
}
