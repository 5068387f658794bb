/*
 * Traces seam points down an image along evenly spaced horizontal scan lines and collects them
 * into eight point tracks. For each scan row, the first crossing with the start contour and the
 * first crossing with the end contour go to Get_Right_Points. Get_NewPointByOld then adjusts each
 * resulting point set against the previous row's points, so the rows must be processed from top to
 * bottom. Tracks 0 and 7 are output as collected. Tracks 1 to 6 are split wherever the column
 * jumps, then rebuilt around their longest run before output. A spread value per track, computed
 * from the collected columns, is returned alongside the points.
 */
using HalconDotNet;

namespace RalroRex
{
    partial class XD_SeamSizeSort : HBasic
    {
        /// <summary>
        /// Cuts hv_LineNumber horizontal scan lines across the image, takes the seam points between the two
        /// contours on each line, regroups the middle tracks and returns all points plus one spread
        /// value per track. hv_errorMessage is only set to an empty tuple; HALCON errors are
        /// rethrown.
        /// </summary>
        public void Get_All_Points(HObject ho_Image, HObject ho_StartContour, HObject ho_EndContour, HTuple hv_PointNumber, out HTuple hv_outRows, out HTuple hv_outColumns, out HTuple hv_outVar, out HTuple hv_errorMessage)
        {
            // Local control variables	
            HTuple hv_Width = new HTuple(), hv_Height = new HTuple();
            HTuple hv_NextIndex = new HTuple(), hv_OneLength = new HTuple();
            HTuple hv_i = new HTuple(), hv_Rows1 = new HTuple(), hv_Columns1 = new HTuple();
            HTuple hv_IsOverlapping1 = new HTuple();
            HTuple hv_Rows2 = new HTuple(), hv_Columns2 = new HTuple();
            HTuple hv_IsOverlapping2 = new HTuple();
            HTuple hv_InfPointsLastX = new HTuple();
            HTuple hv_InfPointsLastY = new HTuple(), hv_InfPointsNextX = new HTuple();
            HTuple hv_InfPointsNextY = new HTuple(), hv_AllPoints = new HTuple();
            HTuple hv_NewPointLast_X = new HTuple();
            HTuple hv_NewPointLast_Y = new HTuple(), hv_NewPointNext_X = new HTuple();
            HTuple hv_NewPointNext_Y = new HTuple(), hv_all_rows_everyseg1 = new HTuple();
            HTuple hv_j = new HTuple();
            HTuple hv_all_cols_everyseg1_each = new HTuple();
            HTuple hv_outputOnlyCols_each = new HTuple();
            HTuple hv_LongestIndex = new HTuple(), hv_LongestLength = new HTuple();
            HTuple hv_l = new HTuple(), hv_ColumnGap = new HTuple();
            HTuple hv_NumberOfVector = new HTuple(), hv_NumberOfVectorLess = new HTuple();
            HTuple hv_m = new HTuple(), hv_OriginalNumberPoints1 = new HTuple();
            HTuple hv_OriginalNumberPoints2 = new HTuple();
            HTuple hv_PrevIndex = new HTuple(), hv_PrevLength = new HTuple();
            HTuple hv_NextLength = new HTuple(), hv_MergedLength = new HTuple();
            HTuple hv_EvenSlotCols = new HTuple(), hv_OddSlotCols = new HTuple();
            HTuple hv_Mean = new HTuple(), hv_Tmp = new HTuple();
            HTuple hv_Pow = new HTuple(), hv_Sum = new HTuple();

            // Eight slots per axis, one per track. Slot 2j takes the Next point of pair j and slot
            // 2j+1 takes the Last point. Rows and columns are kept in parallel vectors, so index k
            // in both describes the same point.
            HTupleVector v_all_rows_EveryVec = new HTupleVector(1);
            HTupleVector v_all_cols_EveryVec = new HTupleVector(1);
            // Scratch vectors used while regrouping one middle track. They are cleared at the
            // start of each track and hold that track's runs, one run per slot.
            HTupleVector v_all_rows_EveryVec_tmp = new HTupleVector(1);
            HTupleVector v_all_cols_EveryVec_tmp = new HTupleVector(1);
            // Working scan-line count taken from hv_PointNumber. It is disposed on both exit
            // paths.
            HTuple hv_LineNumber = new HTuple(hv_PointNumber);
            // Every out parameter is assigned before the try block, because C# requires out values
            // to be set before the method returns.
            hv_outRows = new HTuple();
            hv_outColumns = new HTuple();
            hv_outVar = new HTuple();
            hv_errorMessage = new HTuple();
            try
            {
                // Each tuple is disposed before an operator or expression overwrites it, which
                // releases the previous handle. The same pattern repeats before almost every
                // reassignment below.
                hv_Width.Dispose(); hv_Height.Dispose();
                HOperatorSet.GetImageSize(ho_Image, out hv_Width, out hv_Height);
                // Counts below 50 are raised to 50, so an hv_PointNumber of 20 still gives 50 scan
                // lines. Values of 50 or more are kept as given.
                if ((int)(new HTuple(hv_LineNumber.TupleLess(50))) != 0)
                {
                    hv_LineNumber.Dispose();
                    hv_LineNumber = 50;
                }
                // Creates empty tracks 0 to 7 before the scan, so every later TupleConcat has a
                // tuple to append to. hv_NextIndex is only a counter here; the merge step
                // reassigns it as a neighbour index.
                for (hv_NextIndex = 0; (int)hv_NextIndex <= 7; hv_NextIndex = (int)hv_NextIndex + 1)
                {
                    v_all_rows_EveryVec[hv_NextIndex] = new HTupleVector(new HTuple());
                    v_all_cols_EveryVec[hv_NextIndex] = new HTupleVector(new HTuple());
                }
                // The previous-row reference points start empty, so on the first scan row
                // Get_NewPointByOld gets no earlier points to compare with.
                hv_InfPointsLastX.Dispose();
                hv_InfPointsLastX = new HTuple();
                hv_InfPointsLastY.Dispose();
                hv_InfPointsLastY = new HTuple();
                hv_InfPointsNextX.Dispose();
                hv_InfPointsNextX = new HTuple();
                hv_InfPointsNextY.Dispose();
                hv_InfPointsNextY = new HTuple();
                hv_OneLength.Dispose();
                // LineNumber is multiplied by 1.0 so the band height stays a real number. With
                // Height 1000 and 60 lines, each band is about 16.67 rows high.
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // The image height is split into LineNumber equal bands. For example, Height 1000
                    // and LineNumber 50 give OneLength 20, so the scan rows are 10, 30, ..., 990.
                    hv_OneLength = hv_Height / (hv_LineNumber * 1.0);
                }
                //分段测量
                HTuple end_valSegment = hv_LineNumber - 1;
                HTuple step_valSegment = 1;
                // Runs i from 0 to LineNumber-1 inclusive, giving one horizontal scan line per
                // band, from top to bottom.
                for (hv_i = 0; hv_i.Continue(end_valSegment, step_valSegment); hv_i = hv_i.TupleAdd(step_valSegment))
                {
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_Rows1.Dispose(); hv_Columns1.Dispose(); hv_IsOverlapping1.Dispose();
                        // Intersects the full-width horizontal segment at row OneLength/2 +
                        // i*OneLength with the start contour. The segment runs from column 0 to
                        // the image width.
                        HOperatorSet.IntersectionLineContourXld(ho_StartContour, (hv_OneLength / 2.0) + (hv_i * hv_OneLength), 0,
                            (hv_OneLength / 2.0) + (hv_i * hv_OneLength), hv_Width,
                            out hv_Rows1, out hv_Columns1, out hv_IsOverlapping1);
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_Rows2.Dispose(); hv_Columns2.Dispose(); hv_IsOverlapping2.Dispose();
                        // Uses the same scan row against the end contour, so both crossings lie on
                        // one row.
                        HOperatorSet.IntersectionLineContourXld(ho_EndContour, (hv_OneLength / 2.0) + (hv_i * hv_OneLength), 0,
                            (hv_OneLength / 2.0) + (hv_i * hv_OneLength), hv_Width,
                            out hv_Rows2, out hv_Columns2, out hv_IsOverlapping2);
                    }
                    hv_AllPoints.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // Rebuilds the four-value tuple row1, col1, row2, col2 from empty on each
                        // scan row. Only the first crossing of each contour is used; further
                        // crossings on the same row are ignored.
                        hv_AllPoints = new HTuple();
                        hv_AllPoints = hv_AllPoints.TupleConcat(hv_Rows1.TupleSelect(0));
                        hv_AllPoints = hv_AllPoints.TupleConcat(hv_Columns1.TupleSelect(0));
                        hv_AllPoints = hv_AllPoints.TupleConcat(hv_Rows2.TupleSelect(0));
                        hv_AllPoints = hv_AllPoints.TupleConcat(hv_Columns2.TupleSelect(0));
                    }
                    // 调用子程序进行图像处理
                    hv_NewPointLast_X.Dispose(); hv_NewPointLast_Y.Dispose(); hv_NewPointNext_X.Dispose(); hv_NewPointNext_Y.Dispose();
                    // Get_Right_Points turns the two crossings into paired Last and Next point
                    // tuples. Both tuples are read in parallel below, with index j of each
                    // describing pair j.
                    Get_Right_Points(ho_Image, hv_AllPoints, 10,
                            2, out hv_NewPointLast_X, out hv_NewPointLast_Y, out hv_NewPointNext_X,
                            out hv_NewPointNext_Y);
                    {
                        HTuple ExpTmpOutVar_0, ExpTmpOutVar_1;
                        // Adjusts this row's Last points using the previous row's Last points held
                        // in hv_InfPointsLastX/Y. The results replace hv_NewPointLast_X/Y.
                        Get_NewPointByOld(ho_Image, hv_InfPointsLastX, hv_InfPointsLastY, hv_NewPointLast_X, hv_NewPointLast_Y, out ExpTmpOutVar_0, out ExpTmpOutVar_1);
                        hv_NewPointLast_X.Dispose();
                        hv_NewPointLast_X = ExpTmpOutVar_0;
                        hv_NewPointLast_Y.Dispose();
                        hv_NewPointLast_Y = ExpTmpOutVar_1;
                    }
                    {
                        HTuple ExpTmpOutVar_0, ExpTmpOutVar_1;
                        // Applies the same adjustment to the Next points, using the previous row's
                        // Next points.
                        Get_NewPointByOld(ho_Image, hv_InfPointsNextX, hv_InfPointsNextY, hv_NewPointNext_X, hv_NewPointNext_Y, out ExpTmpOutVar_0, out ExpTmpOutVar_1);
                        hv_NewPointNext_X.Dispose();
                        hv_NewPointNext_X = ExpTmpOutVar_0;
                        hv_NewPointNext_Y.Dispose();
                        hv_NewPointNext_Y = ExpTmpOutVar_1;
                    }
                    // The loop length comes from the Last tuple only, and the Next tuples are
                    // indexed with the same j. Pair j goes to slots 2j and 2j+1, so four pairs
                    // fill slots 0 to 7.
                    for (hv_j = 0; (int)hv_j <= (int)((new HTuple(hv_NewPointLast_X.TupleLength())) - 1); hv_j = (int)hv_j + 1)
                    {
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            // X values go into the row vectors and Y values into the column
                            // vectors. Each slot gains one entry per scan row for its pair.
                            v_all_rows_EveryVec[(2 * hv_j)] = dh.Add(new HTupleVector(v_all_rows_EveryVec[(2 * hv_j)].T.TupleConcat(hv_NewPointNext_X.TupleSelect(hv_j))));
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            v_all_cols_EveryVec[(2 * hv_j)] = dh.Add(new HTupleVector(v_all_cols_EveryVec[(2 * hv_j)].T.TupleConcat(hv_NewPointNext_Y.TupleSelect(hv_j))));
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            v_all_rows_EveryVec[(2 * hv_j) + 1] = dh.Add(new HTupleVector(v_all_rows_EveryVec[(2 * hv_j) + 1].T.TupleConcat(hv_NewPointLast_X.TupleSelect(hv_j))));
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            v_all_cols_EveryVec[(2 * hv_j) + 1] = dh.Add(new HTupleVector(v_all_cols_EveryVec[(2 * hv_j) + 1].T.TupleConcat(hv_NewPointLast_Y.TupleSelect(hv_j))));
                        }
                    }
                    // Stores this row's adjusted points as the reference for the next scan row.
                    // This must happen after both Get_NewPointByOld calls; otherwise a row would
                    // be compared with itself.
                    hv_InfPointsLastX.Dispose();
                    hv_InfPointsLastX = new HTuple(hv_NewPointLast_X);
                    hv_InfPointsLastY.Dispose();
                    hv_InfPointsLastY = new HTuple(hv_NewPointLast_Y);
                    hv_InfPointsNextX.Dispose();
                    hv_InfPointsNextX = new HTuple(hv_NewPointNext_X);
                    hv_InfPointsNextY.Dispose();
                    hv_InfPointsNextY = new HTuple(hv_NewPointNext_Y);

                }
                // The outputs start with track 0 exactly as collected, with no regrouping.
                hv_outRows.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_outRows = new HTuple(v_all_rows_EveryVec[0].T);
                }
                hv_outColumns.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_outColumns = new HTuple(v_all_cols_EveryVec[0].T);
                }
                // Regroups tracks 1 to 6 one at a time, and each appends its rebuilt points to the
                // outputs. The output order is therefore track 0, tracks 1 to 6, then track 7.
                for (hv_i = 1; (int)hv_i <= 6; hv_i = (int)hv_i + 1)
                {
                    hv_all_rows_everyseg1.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // Copies track i's rows and columns out of the collected slots. The slots
                        // themselves are not changed, and the spread step reads them later.
                        hv_all_rows_everyseg1 = new HTuple(v_all_rows_EveryVec[hv_i].T);
                    }
                    hv_all_cols_everyseg1_each.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_all_cols_everyseg1_each = new HTuple(v_all_cols_EveryVec[hv_i].T);
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // Clears the scratch vectors so runs from the previous track don't carry
                        // into this one.
                        v_all_rows_EveryVec_tmp.Clear();
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        v_all_cols_EveryVec_tmp.Clear();
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // Run 0 starts with the track's first point, so index 0 of the track must
                        // exist here.
                        v_all_rows_EveryVec_tmp[0] = dh.Add(new HTupleVector(hv_all_rows_everyseg1.TupleSelect(0)));
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        v_all_cols_EveryVec_tmp[0] = dh.Add(new HTupleVector(hv_all_cols_everyseg1_each.TupleSelect(0)));
                    }
                    hv_outputOnlyCols_each.Dispose();
                    // hv_outputOnlyCols_each holds the column of the previous point, which is the
                    // reference for the jump test. LongestIndex and LongestLength start at run 0
                    // with length 0.
                    hv_outputOnlyCols_each = 0;
                    hv_LongestIndex.Dispose();
                    hv_LongestIndex = 0;
                    hv_LongestLength.Dispose();
                    hv_LongestLength = 0;
                    // Splits the track into runs, starting a new run wherever the column changes
                    // by more than 3 from the previous scan row. For example, columns 100, 101,
                    // 102, 110, 111 give run 0 = 100 to 102 and run 1 = 110, 111, because
                    // |110-102| = 8 > 3.
                    for (hv_j = 0; (int)hv_j <= (int)((new HTuple(hv_all_rows_everyseg1.TupleLength())) - 1); hv_j = (int)hv_j + 1)
                    {
                        // The first point is already in run 0, so this branch only sets the
                        // reference column.
                        if ((int)(new HTuple(hv_j.TupleEqual(0))) != 0)
                        {
                            hv_outputOnlyCols_each.Dispose();
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                hv_outputOnlyCols_each = hv_all_cols_everyseg1_each.TupleSelect(hv_j);
                            }
                        }
                        else
                        {
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                hv_ColumnGap.Dispose();
                                // The gap is measured to the previous point's column, not to the
                                // run's start, so slow drift stays within one run.
                                HOperatorSet.TupleAbs(hv_all_cols_everyseg1_each.TupleSelect(hv_j) - hv_outputOnlyCols_each, out hv_ColumnGap);
                            }
                            hv_NumberOfVector.Dispose();
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                // Current run count. The open run is always the last one, at
                                // NumberOfVector-1.
                                hv_NumberOfVector = new HTuple(((HTupleVector)v_all_cols_EveryVec_tmp).Length);
                            }
                            // A gap above 3 closes the open run. A gap of exactly 3 keeps the
                            // point in the same run.
                            if ((int)(new HTuple(hv_ColumnGap.TupleGreater(3))) != 0)
                            {
                                // Before a group is closed, it is checked against the longest
                                // group so far. LongestIndex holds the index of the longest
                                // group and LongestLength holds its length. The test is
                                // strict, so on a tie the earlier group is kept.
                                if ((int)(new HTuple(new HTuple(v_all_rows_EveryVec_tmp[hv_NumberOfVector - 1].T.TupleLength()).TupleGreater(hv_LongestLength))) != 0)
                                {
                                    hv_LongestIndex.Dispose();
                                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                    {
                                        hv_LongestIndex = hv_NumberOfVector - 1;
                                    }
                                    hv_LongestLength.Dispose();
                                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                    {
                                        hv_LongestLength = new HTuple(v_all_rows_EveryVec_tmp[hv_NumberOfVector - 1].T.TupleLength()
                                            );
                                    }
                                }
                                // Opens a new empty run at the end and refreshes the count, so the
                                // append below goes into the new run.
                                v_all_rows_EveryVec_tmp[hv_NumberOfVector] = new HTupleVector(new HTuple());
                                v_all_cols_EveryVec_tmp[hv_NumberOfVector] = new HTupleVector(new HTuple());
                                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                {
                                    hv_NumberOfVector.Dispose();
                                    hv_NumberOfVector = new HTuple(((HTupleVector)v_all_cols_EveryVec_tmp).Length);
                                }
                            }
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                // Appends point j to the open run, keeping its row and column at
                                // the same position.
                                v_all_rows_EveryVec_tmp[hv_NumberOfVector - 1] = dh.Add(new HTupleVector(v_all_rows_EveryVec_tmp[hv_NumberOfVector - 1].T.TupleConcat(hv_all_rows_everyseg1.TupleSelect(hv_j))));
                            }
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                v_all_cols_EveryVec_tmp[hv_NumberOfVector - 1] = dh.Add(new HTupleVector(v_all_cols_EveryVec_tmp[hv_NumberOfVector - 1].T.TupleConcat(hv_all_cols_everyseg1_each.TupleSelect(hv_j))));
                            }
                            hv_outputOnlyCols_each.Dispose();
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                // Moves the reference to this point, so the next gap is measured
                                // from it.
                                hv_outputOnlyCols_each = hv_all_cols_everyseg1_each.TupleSelect(hv_j);
                            }
                            // At the last point the open run was never closed by a jump, so it is
                            // checked against the longest here. In the example above, run 1 has
                            // length 2, which is not above 3, so LongestIndex stays 0. A track
                            // with a single point never reaches this branch and keeps LongestIndex
                            // 0.
                            if ((int)(new HTuple(new HTuple(new HTuple(hv_all_rows_everyseg1.TupleLength()) - 1).TupleEqual(hv_j))) != 0)
                            {
                                if ((int)(new HTuple(new HTuple(v_all_rows_EveryVec_tmp[hv_NumberOfVector - 1].T.TupleLength()).TupleGreater(hv_LongestLength))) != 0)
                                {
                                    hv_LongestIndex.Dispose();
                                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                    {
                                        hv_LongestIndex = hv_NumberOfVector - 1;
                                    }
                                    hv_LongestLength.Dispose();
                                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                    {
                                        hv_LongestLength = new HTuple(v_all_rows_EveryVec_tmp[hv_NumberOfVector - 1].T.TupleLength()
                                            );
                                    }
                                }
                            }
                        }
                    }
                    //Need to Sort
                    hv_NumberOfVectorLess.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // With k runs, a neighbour can be at most k-1 positions from the longest
                        // run, so k-1 bounds the merge loop.
                        hv_NumberOfVectorLess = new HTuple(((HTupleVector)v_all_cols_EveryVec_tmp).Length)-1;
                    }

                    HTuple end_valSort = new HTuple(hv_NumberOfVectorLess);
                    HTuple step_valSort = 1;
                    // Grows the longest run outward by one neighbour on each side per step, m+1
                    // positions away. Example: runs A, L, B with L longest at index 1. At m=0, A
                    // is merged in front and B behind; at m=1 both neighbour indices fall outside,
                    // so the loop stops. Earlier runs are prepended nearest first, so every run
                    // ends up in its original order.
                    for (hv_m = 0; hv_m.Continue(end_valSort, step_valSort); hv_m = hv_m.TupleAdd(step_valSort))
                    {
                        hv_OriginalNumberPoints1.Dispose();
                        // Each flag becomes 1 when no neighbour remains on its side: the first for
                        // the side before the longest run, the second for the side after it.
                        hv_OriginalNumberPoints1 = 0;
                        hv_OriginalNumberPoints2.Dispose();
                        hv_OriginalNumberPoints2 = 0;
                        hv_PrevIndex.Dispose();
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            // Neighbour indices are counted from LongestIndex in the run list. The
                            // run list doesn't shift as the merged run grows, because runs are
                            // copied into the merged run rather than removed.
                            hv_PrevIndex = hv_LongestIndex - (hv_m + 1);
                        }
                        hv_NextIndex.Dispose();
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_NextIndex = hv_LongestIndex + (hv_m + 1);
                        }
                        // An index of -1 or lower means no run remains before the longest.
                        if ((int)(new HTuple(hv_PrevIndex.TupleGreater(-1))) != 0)
                        {
                            hv_PrevLength.Dispose();
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                hv_PrevLength = new HTuple(v_all_cols_EveryVec_tmp[hv_PrevIndex].T.TupleLength()
                                    );
                            }
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                hv_ColumnGap.Dispose();
                                // Compares the last column of the preceding run with the first
                                // column of the merged run. Because the merged run is prepended to
                                // at each step, index 0 is always its current first point.
                                HOperatorSet.TupleAbs(v_all_cols_EveryVec_tmp[hv_PrevIndex].T.TupleSelect(
                                    hv_PrevLength - 1) - v_all_cols_EveryVec_tmp[hv_LongestIndex].T.TupleSelect(
                                    0), out hv_ColumnGap);
                            }
                            // For a jump above 5, the preceding run's rows are kept but its
                            // columns become copies of the merged run's first column. For example,
                            // preceding columns 120, 121 in front of a merged run starting at
                            // column 100 both become 100, and their rows stay unchanged.
                            if ((int)(new HTuple(hv_ColumnGap.TupleGreater(5))) != 0)
                            {
                                HTuple end_val129 = hv_PrevLength - 1;
                                HTuple step_val129 = 1;
                                for (hv_l = 0; hv_l.Continue(end_val129, step_val129); hv_l = hv_l.TupleAdd(step_val129))
                                {
                                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                    {
                                        // Prepends the preceding run's rows one at a time from
                                        // last to first, which leaves them in their original order
                                        // in front of the merged rows.
                                        v_all_rows_EveryVec_tmp[hv_LongestIndex] = dh.Add(new HTupleVector(v_all_rows_EveryVec_tmp[hv_PrevIndex].T.TupleSelect(
                                            (hv_PrevLength - 1) - hv_l).TupleConcat(v_all_rows_EveryVec_tmp[hv_LongestIndex].T)));
                                    }
                                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                    {
                                        // Prepends a copy of the merged run's current first
                                        // column, so rows and columns each grow by one and stay
                                        // the same length.
                                        v_all_cols_EveryVec_tmp[hv_LongestIndex] = dh.Add(new HTupleVector(v_all_cols_EveryVec_tmp[hv_LongestIndex].T.TupleSelect(
                                            0).TupleConcat(v_all_cols_EveryVec_tmp[hv_LongestIndex].T)));
                                    }
                                }
                            }
                            else
                            {
                                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                {
                                    // For a jump of 5 or less, the preceding run is joined in
                                    // front unchanged, rows and columns alike.
                                    v_all_rows_EveryVec_tmp[hv_LongestIndex] = dh.Add(new HTupleVector(v_all_rows_EveryVec_tmp[hv_PrevIndex].T.TupleConcat(
                                        v_all_rows_EveryVec_tmp[hv_LongestIndex].T)));
                                }
                                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                {
                                    v_all_cols_EveryVec_tmp[hv_LongestIndex] = dh.Add(new HTupleVector(v_all_cols_EveryVec_tmp[hv_PrevIndex].T.TupleConcat(
                                        v_all_cols_EveryVec_tmp[hv_LongestIndex].T)));
                                }
                            }
                        }
                        else
                        {
                            hv_OriginalNumberPoints1.Dispose();
                            hv_OriginalNumberPoints1 = 1;
                        }
                        // An index equal to or past the run count means no run remains after the
                        // longest.
                        if ((int)(new HTuple(hv_NextIndex.TupleLess(new HTuple(((HTupleVector)v_all_cols_EveryVec_tmp).Length)))) != 0)
                        {
                            hv_NextLength.Dispose();
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                hv_NextLength = new HTuple(v_all_cols_EveryVec_tmp[hv_NextIndex].T.TupleLength()
                                    );
                            }
                            hv_MergedLength.Dispose();
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                // Current length of the merged run. It already includes anything
                                // prepended in this step, so MergedLength-1 is its current last
                                // point.
                                hv_MergedLength = new HTuple(v_all_cols_EveryVec_tmp[hv_LongestIndex].T.TupleLength()
                                    );
                            }
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                hv_ColumnGap.Dispose();
                                HOperatorSet.TupleAbs(v_all_cols_EveryVec_tmp[hv_NextIndex].T.TupleSelect(
                                    0) - v_all_cols_EveryVec_tmp[hv_LongestIndex].T.TupleSelect(hv_MergedLength - 1),
                                    out hv_ColumnGap);
                            }
                            // For a jump above 5, the following run's rows are appended one at a
                            // time, each paired with a copy of the merged run's last column. This
                            // keeps the jump out of the output columns.
                            if ((int)(new HTuple(hv_ColumnGap.TupleGreater(5))) != 0)
                            {
                                HTuple end_val162 = hv_NextLength - 1;
                                HTuple step_val162 = 1;
                                for (hv_l = 0; hv_l.Continue(end_val162, step_val162); hv_l = hv_l.TupleAdd(step_val162))
                                {
                                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                    {
                                        // Appends one row of the following run per pass, in its
                                        // original order.
                                        v_all_rows_EveryVec_tmp[hv_LongestIndex] = dh.Add(new HTupleVector(v_all_rows_EveryVec_tmp[hv_LongestIndex].T.TupleConcat(
                                            v_all_rows_EveryVec_tmp[hv_NextIndex].T.TupleSelect(hv_l))));
                                    }
                                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                    {
                                        // Appends the merged run's current last column again,
                                        // which is the column carried over from before the jump.
                                        v_all_cols_EveryVec_tmp[hv_LongestIndex] = dh.Add(new HTupleVector(v_all_cols_EveryVec_tmp[hv_LongestIndex].T.TupleConcat(
                                            v_all_cols_EveryVec_tmp[hv_LongestIndex].T.TupleSelect(
                                            new HTuple(v_all_cols_EveryVec_tmp[hv_LongestIndex].T.TupleLength()) - 1))));
                                    }
                                }
                            }
                            else
                            {
                                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                {
                                    // For a jump of 5 or less, the following run is appended
                                    // unchanged.
                                    v_all_rows_EveryVec_tmp[hv_LongestIndex] = dh.Add(new HTupleVector(v_all_rows_EveryVec_tmp[hv_LongestIndex].T.TupleConcat(
                                        v_all_rows_EveryVec_tmp[hv_NextIndex].T)));
                                }
                                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                {
                                    v_all_cols_EveryVec_tmp[hv_LongestIndex] = dh.Add(new HTupleVector(v_all_cols_EveryVec_tmp[hv_LongestIndex].T.TupleConcat(
                                        v_all_cols_EveryVec_tmp[hv_NextIndex].T)));
                                }
                            }
                        }
                        else
                        {
                            hv_OriginalNumberPoints2.Dispose();
                            hv_OriginalNumberPoints2 = 1;
                        }
                        // Stops once neither side has a run left. Without this check, the loop
                        // runs until m reaches NumberOfVectorLess.
                        if ((int)(hv_OriginalNumberPoints1.TupleAnd(hv_OriginalNumberPoints2)) != 0)
                        {
                            break;
                        }
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // The merged run now holds every run of the track in order, with some
                        // columns possibly replaced. It is appended to the outputs, so each middle
                        // track keeps its point count.
                        HTuple ExpTmpLocalVar_outRows = hv_outRows.TupleConcat(v_all_rows_EveryVec_tmp[hv_LongestIndex].T);
                        hv_outRows.Dispose();
                        hv_outRows = ExpTmpLocalVar_outRows;
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        HTuple ExpTmpLocalVar_outColumns = hv_outColumns.TupleConcat(v_all_cols_EveryVec_tmp[hv_LongestIndex].T);
                        hv_outColumns.Dispose();
                        hv_outColumns = ExpTmpLocalVar_outColumns;
                    }

                }
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Track 7 is appended as collected, like track 0.
                    HTuple ExpTmpLocalVar_outRows = hv_outRows.TupleConcat(v_all_rows_EveryVec[7].T);
                    hv_outRows.Dispose();
                    hv_outRows = ExpTmpLocalVar_outRows;
                }
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    HTuple ExpTmpLocalVar_outColumns = hv_outColumns.TupleConcat(v_all_cols_EveryVec[7].T);
                    hv_outColumns.Dispose();
                    hv_outColumns = ExpTmpLocalVar_outColumns;
                }
                hv_outVar.Dispose();
                hv_outVar = new HTuple();
                // Computes one spread value per track, in slot order 0 to 7. It reads the
                // collected columns in v_all_cols_EveryVec, not the regrouped ones, so column
                // replacements made during merging don't affect it.
                for (hv_i = 0; (int)hv_i <= 3; hv_i = (int)hv_i + 1)
                {
                    hv_EvenSlotCols.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // Even slot 2i holds the Next points of pair i.
                        hv_EvenSlotCols = new HTuple(v_all_cols_EveryVec[2 * hv_i].T);
                    }
                    hv_Mean.Dispose();
                    HOperatorSet.TupleMean(hv_EvenSlotCols, out hv_Mean);
                    hv_Tmp.Dispose();
                    HOperatorSet.TupleSub(hv_EvenSlotCols, hv_Mean, out hv_Tmp);
                    hv_Pow.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_Pow = hv_Tmp.TuplePow(2);
                    }
                    hv_Sum.Dispose();
                    HOperatorSet.TupleSum(hv_Pow, out hv_Sum);
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // The spread is the square root of the sum of squared deviations from the
                        // mean, with no division by the point count. Example: columns 10, 12, 14
                        // give mean 12, deviations -2, 0, 2, squares 4, 0, 4, sum 8 and a spread
                        // of about 2.83.
                        hv_outVar = hv_outVar.TupleConcat(hv_Sum.TupleSqrt());
                    }
                    hv_OddSlotCols.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // Odd slot 2i+1 holds the Last points of pair i. Its value follows the
                        // even slot's value, so hv_outVar ends with eight entries.
                        hv_OddSlotCols = new HTuple(v_all_cols_EveryVec[(2 * hv_i) + 1].T);
                    }
                    hv_Mean.Dispose();
                    HOperatorSet.TupleMean(hv_OddSlotCols, out hv_Mean);
                    hv_Tmp.Dispose();
                    HOperatorSet.TupleSub(hv_OddSlotCols, hv_Mean, out hv_Tmp);
                    hv_Pow.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_Pow = hv_Tmp.TuplePow(2);
                    }
                    hv_Sum.Dispose();
                    HOperatorSet.TupleSum(hv_Pow, out hv_Sum);
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_outVar = hv_outVar.TupleConcat(hv_Sum.TupleSqrt());
                    }
                }

                // Releases every local tuple and vector on the normal path.
                hv_LineNumber.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_NextIndex.Dispose();
                hv_OneLength.Dispose();
                hv_i.Dispose();
                hv_Rows1.Dispose();
                hv_Columns1.Dispose();
                hv_IsOverlapping1.Dispose();
                hv_Rows2.Dispose();
                hv_Columns2.Dispose();
                hv_IsOverlapping2.Dispose();
                hv_InfPointsLastX.Dispose();
                hv_InfPointsLastY.Dispose();
                hv_InfPointsNextX.Dispose();
                hv_InfPointsNextY.Dispose();
                hv_AllPoints.Dispose();
                hv_NewPointLast_X.Dispose();
                hv_NewPointLast_Y.Dispose();
                hv_NewPointNext_X.Dispose();
                hv_NewPointNext_Y.Dispose();
                hv_all_rows_everyseg1.Dispose();
                hv_j.Dispose();
                hv_all_cols_everyseg1_each.Dispose();
                hv_outputOnlyCols_each.Dispose();
                hv_LongestIndex.Dispose();
                hv_LongestLength.Dispose();
                hv_l.Dispose();
                hv_ColumnGap.Dispose();
                hv_NumberOfVector.Dispose();
                hv_NumberOfVectorLess.Dispose();
                hv_m.Dispose();
                hv_OriginalNumberPoints1.Dispose();
                hv_OriginalNumberPoints2.Dispose();
                hv_PrevIndex.Dispose();
                hv_PrevLength.Dispose();
                hv_NextLength.Dispose();
                hv_MergedLength.Dispose();
                hv_EvenSlotCols.Dispose();
                hv_OddSlotCols.Dispose();
                hv_Mean.Dispose();
                hv_Tmp.Dispose();
                hv_Pow.Dispose();
                hv_Sum.Dispose();
                v_all_rows_EveryVec.Dispose();
                v_all_cols_EveryVec.Dispose();
                v_all_rows_EveryVec_tmp.Dispose();
                v_all_cols_EveryVec_tmp.Dispose();
            }
            catch (HalconException HDevExpDefaultException5)
            {
                // Repeats the same releases on the error path, so no local HALCON handle is left
                // undisposed when an operator fails.
                hv_LineNumber.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_NextIndex.Dispose();
                hv_OneLength.Dispose();
                hv_i.Dispose();
                hv_Rows1.Dispose();
                hv_Columns1.Dispose();
                hv_IsOverlapping1.Dispose();
                hv_Rows2.Dispose();
                hv_Columns2.Dispose();
                hv_IsOverlapping2.Dispose();
                hv_InfPointsLastX.Dispose();
                hv_InfPointsLastY.Dispose();
                hv_InfPointsNextX.Dispose();
                hv_InfPointsNextY.Dispose();
                hv_AllPoints.Dispose();
                hv_NewPointLast_X.Dispose();
                hv_NewPointLast_Y.Dispose();
                hv_NewPointNext_X.Dispose();
                hv_NewPointNext_Y.Dispose();
                hv_all_rows_everyseg1.Dispose();
                hv_j.Dispose();
                hv_all_cols_everyseg1_each.Dispose();
                hv_outputOnlyCols_each.Dispose();
                hv_LongestIndex.Dispose();
                hv_LongestLength.Dispose();
                hv_l.Dispose();
                hv_ColumnGap.Dispose();
                hv_NumberOfVector.Dispose();
                hv_NumberOfVectorLess.Dispose();
                hv_m.Dispose();
                hv_OriginalNumberPoints1.Dispose();
                hv_OriginalNumberPoints2.Dispose();
                hv_PrevIndex.Dispose();
                hv_PrevLength.Dispose();
                hv_NextLength.Dispose();
                hv_MergedLength.Dispose();
                hv_EvenSlotCols.Dispose();
                hv_OddSlotCols.Dispose();
                hv_Mean.Dispose();
                hv_Tmp.Dispose();
                hv_Pow.Dispose();
                hv_Sum.Dispose();
                v_all_rows_EveryVec.Dispose();
                v_all_cols_EveryVec.Dispose();
                v_all_rows_EveryVec_tmp.Dispose();
                v_all_cols_EveryVec_tmp.Dispose();

                // Rethrows the caught exception object itself, so the caller sees the error from
                // whichever HALCON operator failed.
                throw HDevExpDefaultException5;
            }
        }
    }
}
