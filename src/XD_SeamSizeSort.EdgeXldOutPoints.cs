/*
 * Traces a seam edge as an XLD contour by taking five equal steps along a start-to-end line and
 * running an edge measurement on each step's probe segment. Get_Edge_XLD_COPY_2 follows a given
 * upper contour, placing each probe hv_MeasureLength rows below it, and returns a smoothed polygon
 * through the found edge points. It catches HALCON errors instead of throwing them.
 * Get_Edge_XLD_OutPoints steps straight from start to end and retries the measurement at lower
 * thresholds when nothing is found. It then extends the smoothed contour to the top and bottom
 * image rows and intersects it with horizontal lines at the four inner step points. Both methods
 * call Get_Edge_Points of this class for each segment, and both release all their tuples and
 * objects on the normal exit and on the error exit.
 */
using HalconDotNet;

namespace RalroRex
{
    internal partial class XD_SeamSizeSort : HBasic
    {
        /// <summary>
        /// Builds a chain of five probe segments that run hv_MeasureLength rows below ho_UpContour
        /// and measures edges on each one. The first probe's row comes from where ho_UpContour
        /// crosses the column hv_StartColumn + 10. The start and end points set only the step
        /// direction (their angle) and the step length (their distance less 10).
        /// </summary>
        public void Get_Edge_XLD_COPY_2(HObject ho_image, HObject ho_UpContour, out HObject ho_ResultContour, HTuple hv_StartRow, HTuple hv_StartColumn, HTuple hv_EndRow, HTuple hv_EndColumn, HTuple hv_MeasureTransition, HTuple hv_MeasureThreshold, HTuple hv_MeasureLength)
        {



            // Local iconic variables 

            HObject ho_out = null, ho_out2 = null;
            HObject ho_out4 = null;

            // Local control variables 

            HTuple hv_Rows = new HTuple();
            HTuple hv_Columns = new HTuple();
            HTuple hv_i = new HTuple();
            HTuple hv_Row = new HTuple(), hv_Column = new HTuple();
            HTuple hv_UpRows = new HTuple(), hv_UpColumns = new HTuple();
            HTuple hv_ImageWidth = new HTuple(), hv_ImageHeight = new HTuple();
            HTuple hv_Distance = new HTuple(), hv_Angle = new HTuple();
            HTuple hv_Index = new HTuple(), hv_HomMat2D001 = new HTuple();
            HTuple hv_Row2 = new HTuple(), hv_Column2 = new HTuple();
            HTuple hv_x = new HTuple(), hv_y = new HTuple(), hv_NextX = new HTuple();
            HTuple hv_NextY = new HTuple(), hv_ProbeRows = new HTuple();
            HTuple hv_ProbeCols = new HTuple();
            HTuple hv_ContourRows = new HTuple(), hv_ContourCols = new HTuple();
            HTuple hv_Exception = new HTuple();

            // Every object starts as an empty object, so each Dispose before a reassignment, and
            // each Dispose in the cleanup, acts on a valid object even if an operator fails at
            // once.
            HOperatorSet.GenEmptyObj(out ho_ResultContour);
            HOperatorSet.GenEmptyObj(out ho_out);
            HOperatorSet.GenEmptyObj(out ho_out2);
            HOperatorSet.GenEmptyObj(out ho_out4);
            try
            {
                // Any HalconException in the measurement is caught below and stored, so the method
                // returns normally. ho_ResultContour keeps whatever it held when the error
                // occurred.
                try
                {
                    // hv_Row and hv_Column collect the edge points of all five steps, in walk
                    // order.
                    hv_Row.Dispose();
                    hv_Row = new HTuple();
                    hv_Column.Dispose();
                    hv_Column = new HTuple();
                    // Each HDevDisposeHelper block releases the temporary tuples that the operator
                    // expressions inside it create.
                    HDevDisposeHelper dh1 = new HDevDisposeHelper();
                    try
                    {
                        hv_UpRows.Dispose(); hv_UpColumns.Dispose(); hv_Index.Dispose();
                        // Intersects ho_UpContour with a vertical line at column hv_StartColumn +
                        // 10 that spans 10000 rows above and below hv_StartRow. A contour within
                        // that span is hit wherever it lies. Several crossings give several rows
                        // in hv_UpRows.
                        HOperatorSet.IntersectionLineContourXld(ho_UpContour, hv_StartRow - 10000, hv_StartColumn + 10, hv_StartRow + 10000, hv_StartColumn + 10, out hv_UpRows, out hv_UpColumns, out hv_Index);
                    }
                    finally { if (dh1 != null) dh1.Dispose(); }

                    hv_x.Dispose();
                    HDevDisposeHelper dh2 = new HDevDisposeHelper();
                    try
                    {
                        // The first probe's start row is the contour crossing shifted
                        // hv_MeasureLength rows. For example, a crossing at row 120 with a length
                        // of 30 gives 150. The start column hv_y is set to 0 below, so the first
                        // probe begins at column 0, not at the crossing column.
                        hv_x = hv_UpRows + hv_MeasureLength;
                    }
                    finally { if (dh2 != null) dh2.Dispose(); }
                    hv_y.Dispose();
                    hv_y = 0;
                    hv_NextX.Dispose();
                    hv_NextX = 0;
                    hv_NextY.Dispose();
                    hv_NextY = 0;
                    // If the vertical line misses the contour, the start row falls back to the row
                    // of the contour's first point plus the measure length. The start column is
                    // still 0.
                    if ((int)(new HTuple(((hv_x.TupleLength())).TupleLessEqual(0))) != 0)
                    {
                        HDevDisposeHelper dh3 = new HDevDisposeHelper();
                        try
                        {
                            hv_ContourRows.Dispose(); hv_ContourCols.Dispose();
                            HOperatorSet.GetContourXld(ho_UpContour, out hv_ContourRows, out hv_ContourCols);
                        }
                        finally { if (dh3 != null) dh3.Dispose(); }
                        hv_x.Dispose();
                        HDevDisposeHelper dh4 = new HDevDisposeHelper();
                        try
                        {
                            hv_x = (hv_ContourRows.TupleSelect(0)) + hv_MeasureLength;
                        }
                        finally { if (dh4 != null) dh4.Dispose(); }
                        hv_y.Dispose();
                        hv_y = 0;
                    }
                    HDevDisposeHelper dh5 = new HDevDisposeHelper();
                    try
                    {
                        hv_ImageWidth.Dispose(); hv_ImageHeight.Dispose();
                        // Only the width is used further on: it becomes the end column of the
                        // fifth probe.
                        HOperatorSet.GetImageSize(ho_image, out hv_ImageWidth, out hv_ImageHeight);
                    }
                    finally { if (dh5 != null) dh5.Dispose(); }
                    hv_Distance.Dispose();
                    HDevDisposeHelper dh6 = new HDevDisposeHelper();
                    try
                    {
                        // The start-to-end distance is the basis for the step length.
                        HOperatorSet.DistancePp(hv_StartRow, hv_StartColumn, hv_EndRow, hv_EndColumn, out hv_Distance);
                    }
                    finally { if (dh6 != null) dh6.Dispose(); }
                    HDevDisposeHelper dh7 = new HDevDisposeHelper();
                    try
                    {
                        // The distance is reduced by 10 before it is split into five steps. For
                        // example, start (100,0) and end (100,1010) give 1010 - 10 = 1000, which
                        // is five steps of 200.
                        hv_Distance = hv_Distance - 10;
                    }
                    finally { if (dh7 != null) dh7.Dispose(); }
                    hv_Angle.Dispose();
                    // Direction of the start-to-end line against the column axis, in radians. A
                    // line running toward larger columns gives 0.
                    HOperatorSet.AngleLx(hv_StartRow, hv_StartColumn, hv_EndRow, hv_EndColumn, out hv_Angle);
                    hv_i.Dispose();
                    hv_i = 0;
                    // Five steps, i = 0 to 4. Each probe starts where the previous probe ended.
                    for (; (int)(hv_i.TupleLessEqual(4)) != 0; hv_i = (hv_i.TupleAdd(1)))
                    {
                        hv_HomMat2D001.Dispose();
                        // Builds a pure rotation by hv_Angle about the current probe start. The
                        // same point on both sides with angles 0 and hv_Angle means there is no
                        // translation.
                        HOperatorSet.VectorAngleToRigid(hv_x, hv_y, 0, hv_x, hv_y, hv_Angle,
                            out hv_HomMat2D001);
                        HDevDisposeHelper dh9 = new HDevDisposeHelper();
                        try
                        {
                            hv_Row2.Dispose(); hv_Column2.Dispose();
                            // The step endpoint is the point Distance/5 columns past (x, y),
                            // rotated about (x, y) by the line angle. With angle 0 and the numbers
                            // above, (150, 0) maps to (150, 200).
                            HOperatorSet.AffineTransPoint2d(hv_HomMat2D001, hv_x, hv_y + (hv_Distance / 5),
                                out hv_Row2, out hv_Column2);
                        }
                        finally { if (dh9 != null) dh9.Dispose(); }
                        HDevDisposeHelper dh10 = new HDevDisposeHelper();
                        try
                        {
                            hv_UpRows.Dispose(); hv_UpColumns.Dispose(); hv_Index.Dispose();
                            // Snaps back to the upper contour: a vertical line through the step
                            // endpoint's column finds the contour row at that column. This makes
                            // the probes follow the contour's shape rather than the straight
                            // start-to-end line.
                            HOperatorSet.IntersectionLineContourXld(ho_UpContour, hv_Row2 - 10000, hv_Column2,
                                hv_Row2 + 10000, hv_Column2, out hv_UpRows, out hv_UpColumns, out hv_Index);
                        }
                        finally { if (dh10 != null) dh10.Dispose(); }

                        hv_NextX.Dispose();
                        HDevDisposeHelper dh11 = new HDevDisposeHelper();
                        try
                        {
                            // The next probe end is the contour row plus the measure length, at
                            // the crossing column. If the line misses the contour, both values are
                            // empty, and the probe tuples below hold only their start point.
                            hv_NextX = hv_UpRows + hv_MeasureLength;
                        }
                        finally { if (dh11 != null) dh11.Dispose(); }
                        hv_NextY.Dispose();
                        hv_NextY = new HTuple(hv_UpColumns);
                        // On the fifth step the probe ends at the image-width column, so the chain
                        // runs out to the right image border, at the row of the last contour
                        // crossing.
                        if ((int)(new HTuple(hv_i.TupleEqual(4))) != 0)
                        {
                            hv_ProbeRows.Dispose();
                            HDevDisposeHelper dh12 = new HDevDisposeHelper();
                            try
                            {
                                hv_ProbeRows = new HTuple();
                                hv_ProbeRows = hv_ProbeRows.TupleConcat(hv_x, hv_NextX);
                            }
                            finally { if (dh12 != null) dh12.Dispose(); }
                            hv_ProbeCols.Dispose();
                            HDevDisposeHelper dh13 = new HDevDisposeHelper();
                            try
                            {
                                hv_ProbeCols = new HTuple();
                                hv_ProbeCols = hv_ProbeCols.TupleConcat(hv_y, hv_ImageWidth);
                            }
                            finally { if (dh13 != null) dh13.Dispose(); }
                        }
                        else
                        {
                            hv_ProbeRows.Dispose();
                            HDevDisposeHelper dh14 = new HDevDisposeHelper();
                            try
                            {
                                hv_ProbeRows = new HTuple();
                                hv_ProbeRows = hv_ProbeRows.TupleConcat(hv_x, hv_NextX);
                            }
                            finally { if (dh14 != null) dh14.Dispose(); }
                            hv_ProbeCols.Dispose();
                            HDevDisposeHelper dh15 = new HDevDisposeHelper();
                            try
                            {
                                hv_ProbeCols = new HTuple();
                                hv_ProbeCols = hv_ProbeCols.TupleConcat(hv_y, hv_NextY);
                            }
                            finally { if (dh15 != null) dh15.Dispose(); }
                        }
                        ho_out.Dispose();
                        // Marker crosses of size 20 at both probe ends.
                        HOperatorSet.GenCrossContourXld(out ho_out, hv_ProbeRows, hv_ProbeCols,
                            20, 0.6);

                        hv_Rows.Dispose(); hv_Columns.Dispose();
                        // Edge points found on this probe, using the caller's threshold and
                        // transition. The number found can differ from step to step, so the
                        // collected tuples have no fixed length.
                        Get_Edge_Points(ho_image, hv_ProbeRows, hv_ProbeCols, 15, 5, 1, hv_MeasureThreshold,
                            "first", hv_MeasureTransition, out hv_Rows, out hv_Columns);
                        ho_out2.Dispose();
                        // Marker crosses of size 6, turned 0.785398 rad (45 degrees), on each
                        // found point.
                        HOperatorSet.GenCrossContourXld(out ho_out2, hv_Rows, hv_Columns, 6, 0.785398);
                        HDevDisposeHelper dh16 = new HDevDisposeHelper();
                        try
                        {
                            // The concatenation is built before the old tuple is disposed, because
                            // the old tuple is an input to it.
                            HTuple hv_NewRow = hv_Row.TupleConcat(hv_Rows);
                            hv_Row.Dispose();
                            hv_Row = hv_NewRow;
                        }
                        finally { if (dh16 != null) dh16.Dispose(); }
                        HDevDisposeHelper dh17 = new HDevDisposeHelper();
                        try
                        {
                            HTuple hv_NewColumn = hv_Column.TupleConcat(hv_Columns);
                            hv_Column.Dispose();
                            hv_Column = hv_NewColumn;
                        }
                        finally { if (dh17 != null) dh17.Dispose(); }
                        // The next probe starts at this probe's end, which links the five segments
                        // into one chain from column 0 to the image width.
                        hv_x.Dispose();
                        hv_x = new HTuple(hv_NextX);
                        hv_y.Dispose();
                        hv_y = new HTuple(hv_NextY);
                    }
                    ho_out4.Dispose();
                    // Polygon through all collected edge points, in the order the steps found
                    // them.
                    HOperatorSet.GenContourPolygonXld(out ho_out4, hv_Row, hv_Column);
                    ho_ResultContour.Dispose();
                    // Smooths over 19 contour points to damp the jitter between separately
                    // measured edge points.
                    HOperatorSet.SmoothContoursXld(ho_out4, out ho_ResultContour, 19);
                }
                catch (HalconException HDevException1)
                {
                    // The error is converted and kept in hv_Exception; it is not rethrown.
                    HDevException1.ToHTuple(out hv_Exception);
                }

                // The normal path and the caught-error path both reach this point, which releases
                // every local object and tuple before returning.
                ho_out.Dispose();
                ho_out2.Dispose();
                ho_out4.Dispose();

                hv_Rows.Dispose();
                hv_Columns.Dispose();
                hv_i.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_UpRows.Dispose();
                hv_UpColumns.Dispose();
                hv_ImageWidth.Dispose();
                hv_ImageHeight.Dispose();
                hv_Distance.Dispose();
                hv_Angle.Dispose();
                hv_Index.Dispose();
                hv_HomMat2D001.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_x.Dispose();
                hv_y.Dispose();
                hv_NextX.Dispose();
                hv_NextY.Dispose();
                hv_ProbeRows.Dispose();
                hv_ProbeCols.Dispose();
                hv_ContourRows.Dispose();
                hv_ContourCols.Dispose();
                hv_Exception.Dispose();
                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // Only errors raised outside the inner try land here. The locals are released the
                // same way, and the exception is rethrown to the caller.
                ho_out.Dispose();
                ho_out2.Dispose();
                ho_out4.Dispose();

                hv_Rows.Dispose();
                hv_Columns.Dispose();
                hv_i.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_UpRows.Dispose();
                hv_UpColumns.Dispose();
                hv_ImageWidth.Dispose();
                hv_ImageHeight.Dispose();
                hv_Distance.Dispose();
                hv_Angle.Dispose();
                hv_Index.Dispose();
                hv_HomMat2D001.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_x.Dispose();
                hv_y.Dispose();
                hv_NextX.Dispose();
                hv_NextY.Dispose();
                hv_ProbeRows.Dispose();
                hv_ProbeCols.Dispose();
                hv_ContourRows.Dispose();
                hv_ContourCols.Dispose();
                hv_Exception.Dispose();

                throw HDevExpDefaultException;
            }
        }

        /// <summary>
        /// Takes five straight steps from the start point to the end point and measures a
        /// light-to-dark ("negative") edge on each step's segment. It returns the smoothed edge
        /// contour extended to the top and bottom image rows in hv_outPointRows/Cols, and its
        /// crossings with horizontal lines at the four inner step points in hv_OutRows/Columns.
        /// HALCON errors propagate to the caller.
        /// </summary>
        public void Get_Edge_XLD_OutPoints(HObject ho_image, out HObject ho_ResultContour, HTuple hv_StartRow, HTuple hv_StartColumn, HTuple hv_EndRow, HTuple hv_EndColumn, HTuple hv_MeasureTransition, HTuple hv_MeasureThreshold, out HTuple hv_OutRows, out HTuple hv_OutColumns, out HTuple hv_outPointRows, out HTuple hv_outPointCols)
        {



            // Local iconic variables 

            HObject ho_out = null;

            // Local control variables 

            HTuple hv_Rows = new HTuple();
            HTuple hv_Columns = new HTuple();
            HTuple hv_Row = new HTuple(), hv_Column = new HTuple();
            HTuple hv_Row2 = new HTuple(), hv_Column2 = new HTuple();
            HTuple hv_x = new HTuple(), hv_y = new HTuple();
            HTuple hv_Distance = new HTuple(), hv_Angle = new HTuple();
            HTuple hv_i = new HTuple(), hv_HomMat2D001 = new HTuple();
            HTuple hv_ProbeRows = new HTuple(), hv_ProbeCols = new HTuple();
            HTuple hv_Rows1 = new HTuple(), hv_Columns1 = new HTuple();
            HTuple hv_UpRows = new HTuple(), hv_UpColumns = new HTuple();
            HTuple hv_ImageWidth = new HTuple(), hv_ImageHeight = new HTuple();
            HTuple hv_j = new HTuple();
            HTuple hv_tmpRows = new HTuple(), hv_tmpColumns = new HTuple();
            HTuple hv_Index2 = new HTuple();

            HOperatorSet.GenEmptyObj(out ho_ResultContour);
            HOperatorSet.GenEmptyObj(out ho_out);
            // The out tuples get values at the start, so the Dispose calls made before each later
            // reassignment act on valid tuples.
            hv_OutRows = new HTuple();
            hv_OutColumns = new HTuple();
            hv_outPointRows = new HTuple();
            hv_outPointCols = new HTuple();
            try
            {

                // hv_Rows and hv_Columns collect the edge points of every step. hv_Row and
                // hv_Column hold the current probe start, beginning at the start point.
                hv_Rows.Dispose();
                hv_Rows = new HTuple();
                hv_Columns.Dispose();
                hv_Columns = new HTuple();
                hv_Row.Dispose();
                hv_Row = new HTuple(hv_StartRow);
                hv_Column.Dispose();
                hv_Column = new HTuple(hv_StartColumn);

                hv_Row2.Dispose();
                hv_Row2 = 0;
                hv_Column2.Dispose();
                hv_Column2 = 0;
                // hv_x and hv_y collect the endpoints of the first four steps; these later define
                // the horizontal intersection lines.
                hv_x.Dispose();
                hv_x = new HTuple();
                hv_y.Dispose();
                hv_y = new HTuple();
                hv_Distance.Dispose();
                // The full start-to-end distance is split into five steps with nothing subtracted,
                // so the step endpoints fall on the start-to-end line. For example, start
                // (500,100) and end (100,100) give 400 and steps of 80.
                HOperatorSet.DistancePp(hv_StartRow, hv_StartColumn, hv_EndRow, hv_EndColumn, out hv_Distance);
                hv_Angle.Dispose();
                // In the example above the line runs toward smaller rows, which gives an angle of
                // pi/2.
                HOperatorSet.AngleLx(hv_StartRow, hv_StartColumn, hv_EndRow, hv_EndColumn, out hv_Angle);
                hv_i.Dispose();
                hv_i = 0;
                for (; (int)(hv_i.TupleLessEqual(4)) != 0; hv_i = (hv_i.TupleAdd(1)))
                {
                    hv_HomMat2D001.Dispose();
                    // Builds a pure rotation by the line angle about the current probe start.
                    HOperatorSet.VectorAngleToRigid(hv_Row, hv_Column, 0, hv_Row,
                        hv_Column, hv_Angle, out hv_HomMat2D001);
                    HDevDisposeHelper dh1 = new HDevDisposeHelper();
                    try
                    {
                        hv_Row2.Dispose(); hv_Column2.Dispose();
                        // The step endpoint lies Distance/5 along the line. In the example the
                        // endpoints fall at rows 420, 340, 260, 180 and 100, all at column 100.
                        HOperatorSet.AffineTransPoint2d(hv_HomMat2D001, hv_Row, hv_Column + (hv_Distance / 5),
                            out hv_Row2, out hv_Column2);
                    }
                    finally { if (dh1 != null) dh1.Dispose(); }
                    // On the fifth step the probe's end column is set to hv_EndColumn while the
                    // row stays Row2. This pins the last segment's end column exactly to the end
                    // point.
                    if ((int)(new HTuple(hv_i.TupleEqual(4))) != 0)
                    {
                        hv_ProbeRows.Dispose();
                        HDevDisposeHelper dh2 = new HDevDisposeHelper();
                        try
                        {
                            hv_ProbeRows = new HTuple();
                            hv_ProbeRows = hv_ProbeRows.TupleConcat(hv_Row, hv_Row2);
                        }
                        finally { if (dh2 != null) dh2.Dispose(); }
                        hv_ProbeCols.Dispose();
                        HDevDisposeHelper dh3 = new HDevDisposeHelper();
                        try
                        {
                            hv_ProbeCols = new HTuple();
                            hv_ProbeCols = hv_ProbeCols.TupleConcat(hv_Column, hv_EndColumn);
                        }
                        finally { if (dh3 != null) dh3.Dispose(); }
                    }
                    else
                    {
                        hv_ProbeRows.Dispose();
                        HDevDisposeHelper dh4 = new HDevDisposeHelper();
                        try
                        {
                            hv_ProbeRows = new HTuple();
                            hv_ProbeRows = hv_ProbeRows.TupleConcat(hv_Row, hv_Row2);
                        }
                        finally { if (dh4 != null) dh4.Dispose(); }
                        hv_ProbeCols.Dispose();
                        HDevDisposeHelper dh5 = new HDevDisposeHelper();
                        try
                        {
                            hv_ProbeCols = new HTuple();
                            hv_ProbeCols = hv_ProbeCols.TupleConcat(hv_Column, hv_Column2);
                        }
                        finally { if (dh5 != null) dh5.Dispose(); }
                    }

                    // The walk direction decides which edge is kept. When the walk moves toward
                    // smaller rows, the first light-to-dark edge on the segment is kept; otherwise
                    // the last one is kept. Both branches try thresholds 10, 8 and 5 in turn and
                    // stop at the first threshold that finds any edge. Weaker edges are therefore
                    // accepted only when no stronger edge is found. If all three tries fail, this
                    // step adds no points.
                    if ((int)((hv_StartRow.TupleGreater(hv_EndRow))) != 0)
                    {
                        hv_Rows1.Dispose(); hv_Columns1.Dispose();
                        Get_Edge_Points(ho_image, hv_ProbeRows, hv_ProbeCols, 50, 3, 1, 10, "first",
                            "negative", out hv_Rows1, out hv_Columns1);
                        if ((int)(new HTuple(((hv_Rows1.TupleLength())).TupleLessEqual(0))) != 0)
                        {
                            hv_Rows1.Dispose(); hv_Columns1.Dispose();
                            Get_Edge_Points(ho_image, hv_ProbeRows, hv_ProbeCols, 50, 3, 1, 8, "first",
                                "negative", out hv_Rows1, out hv_Columns1);
                            if ((int)(new HTuple(((hv_Rows1.TupleLength())).TupleLessEqual(0))) != 0)
                            {
                                hv_Rows1.Dispose(); hv_Columns1.Dispose();
                                Get_Edge_Points(ho_image, hv_ProbeRows, hv_ProbeCols, 50, 3, 1, 5, "first",
                                    "negative", out hv_Rows1, out hv_Columns1);
                            }
                        }
                    }
                    else
                    {
                        hv_Rows1.Dispose(); hv_Columns1.Dispose();
                        Get_Edge_Points(ho_image, hv_ProbeRows, hv_ProbeCols, 50, 3, 1, 10, "last",
                            "negative", out hv_Rows1, out hv_Columns1);
                        if ((int)(new HTuple(((hv_Rows1.TupleLength())).TupleLessEqual(0))) != 0)
                        {
                            hv_Rows1.Dispose(); hv_Columns1.Dispose();
                            Get_Edge_Points(ho_image, hv_ProbeRows, hv_ProbeCols, 50, 3, 1, 8, "last",
                                "negative", out hv_Rows1, out hv_Columns1);
                            if ((int)(new HTuple(((hv_Rows1.TupleLength())).TupleLessEqual(0))) != 0)
                            {
                                hv_Rows1.Dispose(); hv_Columns1.Dispose();
                                Get_Edge_Points(ho_image, hv_ProbeRows, hv_ProbeCols, 50, 3, 1, 5, "last",
                                    "negative", out hv_Rows1, out hv_Columns1);
                            }
                        }
                    }
                    HDevDisposeHelper dh6 = new HDevDisposeHelper();
                    try
                    {
                        // The concatenation is built before the old tuple is disposed, because the
                        // old tuple is an input to it.
                        HTuple hv_NewRows = hv_Rows.TupleConcat(hv_Rows1);
                        hv_Rows.Dispose();
                        hv_Rows = hv_NewRows;
                    }
                    finally { if (dh6 != null) dh6.Dispose(); }
                    HDevDisposeHelper dh7 = new HDevDisposeHelper();
                    try
                    {
                        HTuple hv_NewColumns = hv_Columns.TupleConcat(hv_Columns1);
                        hv_Columns.Dispose();
                        hv_Columns = hv_NewColumns;
                    }
                    finally { if (dh7 != null) dh7.Dispose(); }
                    // The next probe starts at this step's endpoint, not at the found edge. The
                    // walk therefore stays on the straight line whatever was measured.
                    hv_Row.Dispose();
                    hv_Row = new HTuple(hv_Row2);
                    hv_Column.Dispose();
                    hv_Column = new HTuple(hv_Column2);

                    // Only steps 0 to 3 record their endpoints, so hv_x and hv_y end with four
                    // entries; in the example these are rows 420, 340, 260 and 180.
                    if ((int)(new HTuple(hv_i.TupleNotEqual(4))) != 0)
                    {
                        HDevDisposeHelper dh8 = new HDevDisposeHelper();
                        try
                        {
                            HTuple hv_NewX = hv_x.TupleConcat(hv_Row2);
                            hv_x.Dispose();
                            hv_x = hv_NewX;
                        }
                        finally { if (dh8 != null) dh8.Dispose(); }
                        HDevDisposeHelper dh9 = new HDevDisposeHelper();
                        try
                        {
                            HTuple hv_NewY = hv_y.TupleConcat(hv_Column2);
                            hv_y.Dispose();
                            hv_y = hv_NewY;
                        }
                        finally { if (dh9 != null) dh9.Dispose(); }
                    }
                }
                ho_out.Dispose();
                // Polygon through the collected edge points, smoothed over 19 points.
                HOperatorSet.GenContourPolygonXld(out ho_out, hv_Rows, hv_Columns);
                ho_ResultContour.Dispose();
                HOperatorSet.SmoothContoursXld(ho_out, out ho_ResultContour, 19);
                hv_UpRows.Dispose(); hv_UpColumns.Dispose();
                // Reads back the smoothed contour's points so its two ends can be extended. If
                // there are no points, the extension below is skipped.
                HOperatorSet.GetContourXld(ho_ResultContour, out hv_UpRows, out hv_UpColumns);
                HDevDisposeHelper dh14 = new HDevDisposeHelper();
                try
                {
                    hv_ImageWidth.Dispose(); hv_ImageHeight.Dispose();
                    HOperatorSet.GetImageSize(ho_image, out hv_ImageWidth, out hv_ImageHeight);
                }
                finally { if (dh14 != null) dh14.Dispose(); }
                if ((int)(new HTuple(((hv_UpRows.TupleLength())).TupleGreater(0))) != 0)
                {
                    //*最后一个点可能会超出图像需处理
                    if ((int)(hv_StartRow.TupleGreater(hv_EndRow)) != 0)
                    {
                        // When the walk moves toward smaller rows, the first point is the bottom
                        // end. If that point is not already at row hv_ImageHeight, a point at that
                        // row is placed in front of it.
                        if ((int)(new HTuple(((hv_UpRows.TupleSelect(0))).TupleNotEqual(hv_ImageHeight))) != 0)
                        {
                            HDevDisposeHelper dh15 = new HDevDisposeHelper();
                            try
                            {
                                HTuple hv_NewUpRows = hv_ImageHeight.TupleConcat(hv_UpRows);
                                hv_UpRows.Dispose();
                                hv_UpRows = hv_NewUpRows;
                            }
                            finally { if (dh15 != null) dh15.Dispose(); }
                            HDevDisposeHelper dh16 = new HDevDisposeHelper();
                            try
                            {
                                // The added point copies the first column, so the added piece runs
                                // straight down. This reads hv_UpColumns before it is replaced.
                                HTuple hv_NewUpColumns = (hv_UpColumns.TupleSelect(0)).TupleConcat(hv_UpColumns);
                                hv_UpColumns.Dispose();
                                hv_UpColumns = hv_NewUpColumns;
                            }
                            finally { if (dh16 != null) dh16.Dispose(); }
                        }
                        // The last point is the top end. A point at row 0 with the last column is
                        // appended unless the contour already ends on row 0.
                        if ((int)(new HTuple(((hv_UpRows.TupleSelect((new HTuple(hv_UpRows.TupleLength())) - 1))).TupleNotEqual(0))) != 0)
                        {
                            HDevDisposeHelper dh17 = new HDevDisposeHelper();
                            try
                            {
                                HTuple hv_NewUpRows = hv_UpRows.TupleConcat(0);
                                hv_UpRows.Dispose();
                                hv_UpRows = hv_NewUpRows;
                            }
                            finally { if (dh17 != null) dh17.Dispose(); }
                            HDevDisposeHelper dh18 = new HDevDisposeHelper();
                            try
                            {
                                HTuple hv_NewUpColumns = hv_UpColumns.TupleConcat(hv_UpColumns.TupleSelect((new HTuple(hv_UpColumns.TupleLength())) - 1));
                                hv_UpColumns.Dispose();
                                hv_UpColumns = hv_NewUpColumns;
                            }
                            finally { if (dh18 != null) dh18.Dispose(); }
                        }
                    }
                    else
                    {
                        // When the walk moves toward larger rows, the ends swap roles. If the
                        // first point is not on row 0, a point at row 0 with the first column is
                        // placed in front of it. For example, contour rows running from 12 to 480
                        // in a 512-row image gain (0, first column) at the front and (512, last
                        // column) at the end.
                        if ((int)(new HTuple(((hv_UpRows.TupleSelect(0))).TupleNotEqual(0))) != 0)
                        {
                            HDevDisposeHelper dh19 = new HDevDisposeHelper();
                            try
                            {
                                HTuple hv_NewUpRows = new HTuple(0).TupleConcat(hv_UpRows);
                                hv_UpRows.Dispose();
                                hv_UpRows = hv_NewUpRows;
                            }
                            finally { if (dh19 != null) dh19.Dispose(); }
                            HDevDisposeHelper dh20 = new HDevDisposeHelper();
                            try
                            {
                                HTuple hv_NewUpColumns = (hv_UpColumns.TupleSelect(0)).TupleConcat(hv_UpColumns);
                                hv_UpColumns.Dispose();
                                hv_UpColumns = hv_NewUpColumns;
                            }
                            finally { if (dh20 != null) dh20.Dispose(); }
                        }
                        // The last point is the bottom end, so a point at row hv_ImageHeight with
                        // the last column is appended unless the contour already ends there.
                        if ((int)(new HTuple(((hv_UpRows.TupleSelect((new HTuple(hv_UpRows.TupleLength())) - 1))).TupleNotEqual(hv_ImageHeight))) != 0)
                        {
                            HDevDisposeHelper dh21 = new HDevDisposeHelper();
                            try
                            {
                                HTuple hv_NewUpRows = hv_UpRows.TupleConcat(hv_ImageHeight);
                                hv_UpRows.Dispose();
                                hv_UpRows = hv_NewUpRows;
                            }
                            finally { if (dh21 != null) dh21.Dispose(); }
                            HDevDisposeHelper dh22 = new HDevDisposeHelper();
                            try
                            {
                                HTuple hv_NewUpColumns = hv_UpColumns.TupleConcat(hv_UpColumns.TupleSelect((new HTuple(hv_UpColumns.TupleLength())) - 1));
                                hv_UpColumns.Dispose();
                                hv_UpColumns = hv_NewUpColumns;
                            }
                            finally { if (dh22 != null) dh22.Dispose(); }
                        }
                    }
                }

                hv_outPointRows.Dispose();
                hv_outPointRows = new HTuple(hv_UpRows);
                hv_outPointCols.Dispose();
                hv_outPointCols = new HTuple(hv_UpColumns);
                ho_ResultContour.Dispose();
                // The result contour is rebuilt as a plain polygon through the smoothed points
                // plus the added end points, replacing the smoothed contour. The intersections
                // below use this rebuilt contour.
                HOperatorSet.GenContourPolygonXld(out ho_ResultContour, hv_outPointRows,
                    hv_outPointCols);
                //*求交点*

                hv_OutRows.Dispose();
                hv_OutRows = new HTuple();
                hv_OutColumns.Dispose();
                hv_OutColumns = new HTuple();
                hv_j.Dispose();
                hv_j = 0;
                // One pass for each recorded step endpoint, which is four passes after a complete
                // walk.
                for (; (int)(hv_j.TupleLessEqual((new HTuple(hv_x.TupleLength())) - 1)) != 0; hv_j = (hv_j.TupleAdd(1)))
                {
                    HDevDisposeHelper dh23 = new HDevDisposeHelper();
                    try
                    {
                        hv_tmpRows.Dispose(); hv_tmpColumns.Dispose(); hv_Index2.Dispose();
                        // Intersects the contour with a horizontal line at row x[j] that spans
                        // 1000 columns on each side of y[j]. For x = 420 and y = 100 that is
                        // columns -900 to 1100 on row 420. Every crossing is appended, so one line
                        // can add zero, one or several points, and hv_OutRows need not have
                        // exactly four entries.
                        HOperatorSet.IntersectionLineContourXld(ho_ResultContour, hv_x.TupleSelect(
                            hv_j), (hv_y.TupleSelect(hv_j)) - 1000, hv_x.TupleSelect(hv_j), (hv_y.TupleSelect(
                            hv_j)) + 1000, out hv_tmpRows, out hv_tmpColumns, out hv_Index2);
                    }
                    finally { if (dh23 != null) dh23.Dispose(); }
                    HDevDisposeHelper dh24 = new HDevDisposeHelper();
                    try
                    {
                        HTuple hv_NewOutRows = hv_OutRows.TupleConcat(hv_tmpRows);
                        hv_OutRows.Dispose();
                        hv_OutRows = hv_NewOutRows;
                    }
                    finally { if (dh24 != null) dh24.Dispose(); }
                    HDevDisposeHelper dh25 = new HDevDisposeHelper();
                    try
                    {
                        HTuple hv_NewOutColumns = hv_OutColumns.TupleConcat(hv_tmpColumns);
                        hv_OutColumns.Dispose();
                        hv_OutColumns = hv_NewOutColumns;
                    }
                    finally { if (dh25 != null) dh25.Dispose(); }
                }

                // Releases all locals on the normal path. The out tuples are not disposed here, so
                // they stay valid for the caller.
                ho_out.Dispose();

                hv_Rows.Dispose();
                hv_Columns.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_x.Dispose();
                hv_y.Dispose();
                hv_Distance.Dispose();
                hv_Angle.Dispose();
                hv_i.Dispose();
                hv_HomMat2D001.Dispose();
                hv_ProbeRows.Dispose();
                hv_ProbeCols.Dispose();
                hv_Rows1.Dispose();
                hv_Columns1.Dispose();
                hv_UpRows.Dispose();
                hv_UpColumns.Dispose();
                hv_ImageWidth.Dispose();
                hv_ImageHeight.Dispose();
                hv_j.Dispose();
                hv_tmpRows.Dispose();
                hv_tmpColumns.Dispose();
                hv_Index2.Dispose();
                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // On a HALCON error all locals are released and the exception is rethrown. The out
                // tuples keep whatever values they had when the failure occurred.
                ho_out.Dispose();

                hv_Rows.Dispose();
                hv_Columns.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_x.Dispose();
                hv_y.Dispose();
                hv_Distance.Dispose();
                hv_Angle.Dispose();
                hv_i.Dispose();
                hv_HomMat2D001.Dispose();
                hv_ProbeRows.Dispose();
                hv_ProbeCols.Dispose();
                hv_Rows1.Dispose();
                hv_Columns1.Dispose();
                hv_UpRows.Dispose();
                hv_UpColumns.Dispose();
                hv_ImageWidth.Dispose();
                hv_ImageHeight.Dispose();
                hv_j.Dispose();
                hv_tmpRows.Dispose();
                hv_tmpColumns.Dispose();
                hv_Index2.Dispose();

                throw HDevExpDefaultException;
            }
        }
    }
}
