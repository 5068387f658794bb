/*
 * Two HALCON routines. Get_SortPoints cuts parallel row/column tuples into consecutive 200-point
 * blocks and re-emits whole blocks ordered by the column of each block's middle point.
 * JudgeRightBelt measures a band between two contours on 30 evenly spaced image rows and compares
 * the gray level inside the band with a strip just right of it. It then sets a pass/fail flag from
 * three checks: width spread, mean width against a nominal width, and darkness. Every exit of both
 * routines, including the exception path that rethrows, disposes each local HTuple and HObject.
 */
using HalconDotNet;

namespace RalroRex
{
    partial class XD_SeamSizeSort : HBasic
    {
        private static XD_SeamSizeSort xd = null;

        /// <summary>
        /// Rows and Cols are parallel point tuples read as blocks of 200 consecutive points. Each
        /// block is keyed by Cols at its position 100 and blocks are emitted in ascending key
        /// order. WidthCols returns those keys, sorted, one per emitted block. For example, 450
        /// points with Cols[100]=800 and Cols[300]=150 give points 200..399 first, then 0..199,
        /// with WidthCols [150, 800].
        /// </summary>
        public void Get_SortPoints(HTuple hv_Rows, HTuple hv_Cols, out HTuple hv_WidthCols,
            out HTuple hv_outRows, out HTuple hv_outCols)
        {
            // Local iconic variables

            // Local control variables 

            HTuple hv_number = new HTuple(), hv_BlockKeys = new HTuple();
            HTuple hv_BlockOrder = new HTuple();
            HTuple hv_SortRow = new HTuple();
            HTuple hv_SortCol = new HTuple(), hv_i = new HTuple(), hv_BlockRows = new HTuple();
            HTuple hv_BlockCols = new HTuple();
            // Initialize local and output iconic variables 
            hv_WidthCols = new HTuple();
            hv_outRows = new HTuple();
            hv_outCols = new HTuple();
            try
            {
                hv_number.Dispose();
                using (new HDevDisposeHelper())
                {
                    // Both operands are integers, so HALCON divides without a remainder: 450
                    // points give 2 blocks, and points 400..449 never reach the outputs. Fewer
                    // than 200 points give 0, so neither loop runs.
                    hv_number = new HTuple(hv_Rows.TupleLength()) / 200;
                }

                hv_BlockKeys.Dispose();
                hv_BlockKeys = new HTuple();
                {
                    // HALCON's Continue includes the end value, so i runs 0 to number-1, one pass
                    // per block.
                    HTuple end_val9 = hv_number - 1;
                    HTuple step_val9 = 1;
                    for (hv_i = 0; hv_i.Continue(end_val9, step_val9); hv_i = hv_i.TupleAdd(step_val9))
                    {
                        using (new HDevDisposeHelper())
                        {
                            {
                                HTuple ExpTmpOutVar_0;
                                // Position (2i+1)*100 equals 200i+100, the middle of block i; for
                                // block 2 it is Cols[500]. Cols must be at least as long as the
                                // blocks taken from Rows, or TupleSelect raises a HalconException.
                                HOperatorSet.TupleConcat(hv_BlockKeys, hv_Cols.TupleSelect(((new HTuple(2)) * hv_i + 1) * 100),
                                    out ExpTmpOutVar_0);
                                hv_BlockKeys.Dispose();
                                hv_BlockKeys = ExpTmpOutVar_0;
                            }
                        }
                    }
                }
                hv_BlockOrder.Dispose();
                // TupleSortIndex gives block numbers in ascending key order: keys [800, 150, 420]
                // give [1, 2, 0]. Equal keys may come out in either order.
                HOperatorSet.TupleSortIndex(hv_BlockKeys, out hv_BlockOrder);
                hv_SortRow.Dispose();
                hv_SortRow = new HTuple();
                hv_SortCol.Dispose();
                hv_SortCol = new HTuple();
                {
                    HTuple end_val24 = hv_number - 1;
                    HTuple step_val24 = 1;
                    for (hv_i = 0; hv_i.Continue(end_val24, step_val24); hv_i = hv_i.TupleAdd(step_val24))
                    {
                        using (new HDevDisposeHelper())
                        {
                            hv_BlockRows.Dispose();
                            // Block k covers positions 200k to 200k+199, the same arithmetic used
                            // for the key. Rows and Cols are sliced with identical bounds so each
                            // row stays paired with its column.
                            HOperatorSet.TupleSelectRange(hv_Rows, (new HTuple(2)) * (hv_BlockOrder.TupleSelect(
                                hv_i)) * 100, ((new HTuple(2)) * (hv_BlockOrder.TupleSelect(hv_i)) * 100) + 199, out hv_BlockRows);
                        }
                        using (new HDevDisposeHelper())
                        {
                            hv_BlockCols.Dispose();
                            HOperatorSet.TupleSelectRange(hv_Cols, (new HTuple(2)) * (hv_BlockOrder.TupleSelect(
                                hv_i)) * 100, ((new HTuple(2)) * (hv_BlockOrder.TupleSelect(hv_i)) * 100) + 199, out hv_BlockCols);
                        }
                        using (new HDevDisposeHelper())
                        {
                            {
                                HTuple ExpTmpOutVar_0;
                                // Whole blocks are appended in sorted order. The point order
                                // inside each block is left as it came in.
                                HOperatorSet.TupleConcat(hv_SortRow, hv_BlockRows, out ExpTmpOutVar_0);
                                hv_SortRow.Dispose();
                                hv_SortRow = ExpTmpOutVar_0;
                            }
                        }
                        using (new HDevDisposeHelper())
                        {
                            {
                                HTuple ExpTmpOutVar_0;
                                HOperatorSet.TupleConcat(hv_SortCol, hv_BlockCols, out ExpTmpOutVar_0);
                                hv_SortCol.Dispose();
                                hv_SortCol = ExpTmpOutVar_0;
                            }
                        }
                    }
                }
                hv_outRows.Dispose();
                // The results are copied into new tuples, so the working tuples can be disposed
                // below without affecting the outputs.
                hv_outRows = new HTuple(hv_SortRow);
                hv_outCols.Dispose();
                hv_outCols = new HTuple(hv_SortCol);
                hv_WidthCols.Dispose();
                using (new HDevDisposeHelper())
                {
                    // Selecting the keys by the sort order gives them ascending, e.g. [150, 420,
                    // 800]. Entry k describes the k-th 200-point block of outRows/outCols.
                    hv_WidthCols = hv_BlockKeys.TupleSelect(hv_BlockOrder);
                }

                // Locals hold native HALCON memory, so they are released before returning. The
                // catch block repeats this.
                hv_number.Dispose();
                hv_BlockKeys.Dispose();
                hv_BlockOrder.Dispose();
                hv_SortRow.Dispose();
                hv_SortCol.Dispose();
                hv_i.Dispose();
                hv_BlockRows.Dispose();
                hv_BlockCols.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // A failing operator, such as an out-of-range TupleSelect, lands here. Locals are
                // released and the same exception is rethrown to the caller.
                hv_number.Dispose();
                hv_BlockKeys.Dispose();
                hv_BlockOrder.Dispose();
                hv_SortRow.Dispose();
                hv_SortCol.Dispose();
                hv_i.Dispose();
                hv_BlockRows.Dispose();
                hv_BlockCols.Dispose();

                throw HDevExpDefaultException;
            }
        }

        public void Judge_Change_Point(HTuple hv_Rows, HTuple hv_Columns)
        {
            return;
        }

        /// <summary>
        /// IsNg is 0 for pass and 1 for fail. Three checks run in order: width spread, mean width
        /// against BeltWidth, and a darker strip. The first check that fails returns immediately,
        /// so the later checks are skipped.
        /// </summary>
        public void JudgeRightBelt( HObject ho_Image, HObject ho_Contour1, HObject ho_Contour2,
            HTuple hv_BeltWidth, out HTuple hv_IsNg)
        {
            // Local iconic variables 

            HObject ho_Line0 = null, ho_Rectangle4 = null;
            HObject ho_Rectangle3 = null;

            // Local control variables 

            HTuple hv_Width = new HTuple(), hv_Height = new HTuple();
            HTuple hv_BandWidths = new HTuple(), hv_DiffInten = new HTuple();
            HTuple hv_Num = new HTuple(), hv_Step = new HTuple(), hv_i = new HTuple();
            HTuple hv_RowBegin1 = new HTuple(), hv_ColBegin1 = new HTuple();
            HTuple hv_IsOverlapping1 = new HTuple(), hv_RowEnd1 = new HTuple();
            HTuple hv_ColEnd1 = new HTuple(), hv_IsOverlapping2 = new HTuple();
            HTuple hv_Dist = new HTuple();
            HTuple hv_Mean = new HTuple(), hv_Deviation = new HTuple();
            HTuple hv_Mean1 = new HTuple(), hv_Deviation1 = new HTuple();
            HTuple hv_WidthMean = new HTuple(), hv_WidthDev = new HTuple(), hv_SquaredDev = new HTuple();
            HTuple hv_SquaredDevSum = new HTuple(), hv_WidthSpread = new HTuple(), hv_WidthDiff = new HTuple();
            HTuple hv_IsDarker = new HTuple(), hv_Indices = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_Line0);
            HOperatorSet.GenEmptyObj(out ho_Rectangle4);
            HOperatorSet.GenEmptyObj(out ho_Rectangle3);
            hv_IsNg = new HTuple();
            try
            {
                hv_IsNg.Dispose();
                // Pass is the default. Only the three checks below set the flag to 1.
                hv_IsNg = 0;
                hv_Width.Dispose(); hv_Height.Dispose();
                HOperatorSet.GetImageSize(ho_Image, out hv_Width, out hv_Height);
                hv_BandWidths.Dispose();
                hv_BandWidths = new HTuple();
                hv_DiffInten.Dispose();
                hv_DiffInten = new HTuple();
                hv_Num.Dispose();
                // Number of horizontal scan rows sampled down the image.
                hv_Num = 30;
                hv_Step.Dispose();
                using (new HDevDisposeHelper())
                {
                    // Image sizes are integers, so Step is divided without a remainder. Height
                    // 1000 gives 1000/31 = 32, so rows 32, 64 … 960 are scanned, all inside the
                    // image and none on its top or bottom edge.
                    hv_Step = hv_Height / (hv_Num + 1);
                }

                HTuple end_val17 = hv_Num;
                HTuple step_val17 = 1;
                // i runs 1 to 30 inclusive. Starting at 1 keeps row 0 out of the scan.
                for (hv_i = 1; hv_i.Continue(end_val17, step_val17); hv_i = hv_i.TupleAdd(step_val17))
                {
                    using (new HDevDisposeHelper())
                    {
                        ho_Line0.Dispose();
                        HOperatorSet.GenRegionLine(out ho_Line0, hv_Step * hv_i, 0, hv_Step * hv_i,
                            hv_Width);
                    }

                    using (new HDevDisposeHelper())
                    {
                        hv_RowBegin1.Dispose(); hv_ColBegin1.Dispose(); hv_IsOverlapping1.Dispose();
                        // A horizontal segment across the full width at row Step*i is intersected
                        // with Contour1. Only the first intersection is used below.
                        HOperatorSet.IntersectionLineContourXld(ho_Contour1, hv_Step * hv_i, 0, hv_Step * hv_i,
                            hv_Width, out hv_RowBegin1, out hv_ColBegin1, out hv_IsOverlapping1);
                    }

                    using (new HDevDisposeHelper())
                    {
                        hv_RowEnd1.Dispose(); hv_ColEnd1.Dispose(); hv_IsOverlapping2.Dispose();
                        // The same scan row is intersected with Contour2. These crossings mark the
                        // other side of the band.
                        HOperatorSet.IntersectionLineContourXld(ho_Contour2, hv_Step * hv_i, 0, hv_Step * hv_i,
                            hv_Width, out hv_RowEnd1, out hv_ColEnd1, out hv_IsOverlapping2);
                    }

                    using (new HDevDisposeHelper())
                    {
                        hv_Dist.Dispose();
                        // TupleSelect(0) throws a HalconException if either contour misses this
                        // row, which ends the method through the catch. Otherwise the distance
                        // between the two first crossings is this row's band width.
                        HOperatorSet.DistancePp(hv_RowBegin1.TupleSelect(0), hv_ColBegin1.TupleSelect(0),
                            hv_RowEnd1.TupleSelect(0), hv_ColEnd1.TupleSelect(0), out hv_Dist);
                    }
                    using (new HDevDisposeHelper())
                    {
                        {
                            HTuple ExpTmpOutVar_0;
                            HOperatorSet.TupleConcat(hv_BandWidths, hv_Dist, out ExpTmpOutVar_0);
                            hv_BandWidths.Dispose();
                            hv_BandWidths = ExpTmpOutVar_0;
                        }
                    }

                    using (new HDevDisposeHelper())
                    {
                        ho_Rectangle4.Dispose();
                        // Both crossings lie on the same horizontal scan row. This rectangle
                        // therefore covers the band from the Contour1 crossing to the Contour2
                        // crossing, 7 rows tall (3 above and 3 below).
                        HOperatorSet.GenRectangle1(out ho_Rectangle4, hv_RowBegin1.TupleSelect(
                            0) - 3, hv_ColBegin1.TupleSelect(0), hv_RowEnd1.TupleSelect(0) + 3,
                            hv_ColEnd1.TupleSelect(0));
                    }
                    using (new HDevDisposeHelper())
                    {
                        ho_Rectangle3.Dispose();
                        // A 7-row by 21-column strip starts at the Contour2 crossing and extends
                        // to the right, outside the band.
                        HOperatorSet.GenRectangle1(out ho_Rectangle3, hv_RowEnd1.TupleSelect(
                            0) - 3, hv_ColEnd1.TupleSelect(0), hv_RowEnd1.TupleSelect(0) + 3,
                            (hv_ColEnd1.TupleSelect(0)) + 20);
                    }

                    hv_Mean.Dispose(); hv_Deviation.Dispose();
                    // Mean is the average gray value inside the band. Mean1 is the average in the
                    // outside strip.
                    HOperatorSet.Intensity(ho_Rectangle4, ho_Image, out hv_Mean, out hv_Deviation);
                    hv_Mean1.Dispose(); hv_Deviation1.Dispose();
                    HOperatorSet.Intensity(ho_Rectangle3, ho_Image, out hv_Mean1, out
                        hv_Deviation1);

                    using (new HDevDisposeHelper())
                    {
                        {
                            HTuple ExpTmpOutVar_0;
                            // A positive value means the outside strip is brighter than the band.
                            // For example, band 120 and strip 90 give -30, which fails the
                            // darkness check below.
                            HOperatorSet.TupleConcat(hv_DiffInten, hv_Mean1 - hv_Mean, out ExpTmpOutVar_0);
                            hv_DiffInten.Dispose();
                            hv_DiffInten = ExpTmpOutVar_0;
                        }
                    }
                }

                hv_WidthMean.Dispose();
                HOperatorSet.TupleMean(hv_BandWidths, out hv_WidthMean);
                hv_WidthDev.Dispose();
                // Each row's width minus the mean width, one entry per scan row.
                HOperatorSet.TupleSub(hv_BandWidths, hv_WidthMean, out hv_WidthDev);
                hv_SquaredDev.Dispose();
                using (new HDevDisposeHelper())
                {
                    hv_SquaredDev = hv_WidthDev.TuplePow(2);
                }
                hv_SquaredDevSum.Dispose();
                HOperatorSet.TupleSum(hv_SquaredDev, out hv_SquaredDevSum);
                hv_WidthSpread.Dispose();
                using (new HDevDisposeHelper())
                {
                    // The squared deviations are summed but not divided by the row count, so with
                    // 30 rows this is √30 times the population standard deviation. If every width
                    // is 6 off the mean, √(30·36) ≈ 32.9, which exceeds 30 and fails.
                    hv_WidthSpread = hv_SquaredDevSum.TupleSqrt();
                }

                //若寬度偏差大于30，不通過
                if ((int)(new HTuple(hv_WidthSpread.TupleGreater(30))) != 0)
                {
                    hv_IsNg.Dispose();
                    hv_IsNg = 1;

                    ho_Line0.Dispose(); ho_Rectangle4.Dispose(); ho_Rectangle3.Dispose();
                    // Fails on spread. Every local is released before the early return.
                    hv_Width.Dispose(); hv_Height.Dispose(); hv_BandWidths.Dispose(); hv_DiffInten.Dispose(); hv_Num.Dispose(); hv_Step.Dispose(); hv_i.Dispose(); hv_RowBegin1.Dispose(); hv_ColBegin1.Dispose(); hv_IsOverlapping1.Dispose(); hv_RowEnd1.Dispose(); hv_ColEnd1.Dispose(); hv_IsOverlapping2.Dispose(); hv_Dist.Dispose(); hv_Mean.Dispose(); hv_Deviation.Dispose(); hv_Mean1.Dispose(); hv_Deviation1.Dispose(); hv_WidthMean.Dispose(); hv_WidthDev.Dispose(); hv_SquaredDev.Dispose(); hv_SquaredDevSum.Dispose(); hv_WidthSpread.Dispose(); hv_WidthDiff.Dispose(); hv_IsDarker.Dispose(); hv_Indices.Dispose();
                    return;
                }
                //取平均寬度與測量寬度比對
                using (new HDevDisposeHelper())
                {
                    hv_WidthDiff.Dispose();
                    // For example, mean width 540 against BeltWidth 600 gives 60, which is not
                    // greater than 60 and passes; 539 gives 61 and fails.
                    HOperatorSet.TupleAbs(hv_WidthMean - hv_BeltWidth, out hv_WidthDiff);
                }
                //若寬度误差值 大于60，不通过
                if ((int)(new HTuple(hv_WidthDiff.TupleGreater(60))) != 0)
                {
                    hv_IsNg.Dispose();
                    hv_IsNg = 1;

                    ho_Line0.Dispose(); ho_Rectangle4.Dispose(); ho_Rectangle3.Dispose();
                    // Fails on mean width. Every local is released before the early return.
                    hv_Width.Dispose(); hv_Height.Dispose(); hv_BandWidths.Dispose(); hv_DiffInten.Dispose(); hv_Num.Dispose(); hv_Step.Dispose(); hv_i.Dispose(); hv_RowBegin1.Dispose(); hv_ColBegin1.Dispose(); hv_IsOverlapping1.Dispose(); hv_RowEnd1.Dispose(); hv_ColEnd1.Dispose(); hv_IsOverlapping2.Dispose(); hv_Dist.Dispose(); hv_Mean.Dispose(); hv_Deviation.Dispose(); hv_Mean1.Dispose(); hv_Deviation1.Dispose(); hv_WidthMean.Dispose(); hv_WidthDev.Dispose(); hv_SquaredDev.Dispose(); hv_SquaredDevSum.Dispose(); hv_WidthSpread.Dispose(); hv_WidthDiff.Dispose(); hv_IsDarker.Dispose(); hv_Indices.Dispose();

                    return;
                }

                hv_IsDarker.Dispose();
                // Gives 1 for each scan row whose outside strip is darker than the band, 0
                // otherwise.
                HOperatorSet.TupleLessElem(hv_DiffInten, 0, out hv_IsDarker);
                hv_Indices.Dispose();
                // TupleFind returns the single value -1 when no row is darker, otherwise the
                // indices of the darker rows. Any index list compares unequal to -1, so one darker
                // row is enough to fail.
                HOperatorSet.TupleFind(hv_IsDarker, 1, out hv_Indices);
                if ((int)(new HTuple(hv_Indices.TupleNotEqual(-1))) != 0)
                {
                    hv_IsNg.Dispose();
                    hv_IsNg = 1;

                    ho_Line0.Dispose(); ho_Rectangle4.Dispose(); ho_Rectangle3.Dispose();
                    // Fails on the darkness check. Every local is released before the early
                    // return.
                    hv_Width.Dispose(); hv_Height.Dispose(); hv_BandWidths.Dispose(); hv_DiffInten.Dispose(); hv_Num.Dispose(); hv_Step.Dispose(); hv_i.Dispose(); hv_RowBegin1.Dispose(); hv_ColBegin1.Dispose(); hv_IsOverlapping1.Dispose(); hv_RowEnd1.Dispose(); hv_ColEnd1.Dispose(); hv_IsOverlapping2.Dispose(); hv_Dist.Dispose(); hv_Mean.Dispose(); hv_Deviation.Dispose(); hv_Mean1.Dispose(); hv_Deviation1.Dispose(); hv_WidthMean.Dispose(); hv_WidthDev.Dispose(); hv_SquaredDev.Dispose(); hv_SquaredDevSum.Dispose(); hv_WidthSpread.Dispose(); hv_WidthDiff.Dispose(); hv_IsDarker.Dispose(); hv_Indices.Dispose();

                    return;
                }

                // All three checks passed and IsNg stays 0. Locals are released on this path too.
                ho_Line0.Dispose(); ho_Rectangle4.Dispose(); ho_Rectangle3.Dispose();
                hv_Width.Dispose(); hv_Height.Dispose(); hv_BandWidths.Dispose(); hv_DiffInten.Dispose(); hv_Num.Dispose(); hv_Step.Dispose(); hv_i.Dispose(); hv_RowBegin1.Dispose(); hv_ColBegin1.Dispose(); hv_IsOverlapping1.Dispose(); hv_RowEnd1.Dispose(); hv_ColEnd1.Dispose(); hv_IsOverlapping2.Dispose(); hv_Dist.Dispose(); hv_Mean.Dispose(); hv_Deviation.Dispose(); hv_Mean1.Dispose(); hv_Deviation1.Dispose(); hv_WidthMean.Dispose(); hv_WidthDev.Dispose(); hv_SquaredDev.Dispose(); hv_SquaredDevSum.Dispose(); hv_WidthSpread.Dispose(); hv_WidthDiff.Dispose(); hv_IsDarker.Dispose(); hv_Indices.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // Reached when an operator fails, e.g. a contour that misses a scan row.
                // Everything is released and the exception is rethrown unchanged.
                ho_Line0.Dispose();
                ho_Rectangle4.Dispose();
                ho_Rectangle3.Dispose();

                hv_Width.Dispose(); hv_Height.Dispose(); hv_BandWidths.Dispose(); hv_DiffInten.Dispose(); hv_Num.Dispose(); hv_Step.Dispose(); hv_i.Dispose(); hv_RowBegin1.Dispose(); hv_ColBegin1.Dispose(); hv_IsOverlapping1.Dispose(); hv_RowEnd1.Dispose(); hv_ColEnd1.Dispose(); hv_IsOverlapping2.Dispose(); hv_Dist.Dispose(); hv_Mean.Dispose(); hv_Deviation.Dispose(); hv_Mean1.Dispose(); hv_Deviation1.Dispose(); hv_WidthMean.Dispose(); hv_WidthDev.Dispose(); hv_SquaredDev.Dispose(); hv_SquaredDevSum.Dispose(); hv_WidthSpread.Dispose(); hv_WidthDiff.Dispose(); hv_IsDarker.Dispose(); hv_Indices.Dispose();
                throw HDevExpDefaultException;
            }
        }

    }
}
