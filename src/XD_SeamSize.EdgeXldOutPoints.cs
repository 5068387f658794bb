/*
 * Both methods trace an edge along a path from a start point to an end point. Each splits the path
 * into five equal steps, measures edge points on each step's segment with Get_Edge_Points, and
 * joins all found points into a polygon contour smoothed over 19 points. Get_Edge_XLD_COPY_2
 * places each segment end on ho_UpContour shifted by hv_MeasureLength rows, and converts HALCON
 * errors raised while measuring into an error code instead of an exception. Get_Edge_XLD_OutPoints
 * walks the straight start-to-end line and retries measuring at lower thresholds. It then
 * stretches the contour vertically to rows 0 and hv_Height and samples it with horizontal lines
 * through the four inner step points.
 */
using HalconDotNet;
using PRLib;

namespace RalroRex
{
    partial class XD_SeamSize
    {
        /// <summary>
        /// Builds ho_ResultContour from edge points measured on five chained segments. Each segment
        /// end is taken from a vertical crossing with ho_UpContour, moved by hv_MeasureLength rows.
        /// A HalconException raised during measuring does not reach the caller; the method returns
        /// normally.
        /// </summary>
        private void Get_Edge_XLD_COPY_2(HObject ho_image, HObject ho_UpContour, out HObject ho_ResultContour, HTuple hv_StartRow, HTuple hv_StartColumn, HTuple hv_EndRow, HTuple hv_EndColumn, HTuple hv_MeasureTransition, HTuple hv_MeasureThreshold, HTuple hv_MeasureLength)
        {
            // Local iconic variables 

            HObject ho_Cross = null, ho_Cross2 = null;
            HObject ho_Contour2 = null;

            // Local control variables 

            HTuple hv_RowsWithOffsetT = new HTuple(), hv_ColsWithOffsetT = new HTuple();
            HTuple hv_Row = new HTuple(), hv_Column = new HTuple();
            HTuple hv_IsOverlapping = new HTuple(), hv_outRows = new HTuple();
            HTuple hv_outCols = new HTuple(), hv_Rows = new HTuple();
            HTuple hv_Cols = new HTuple(), hv_ContourRows = new HTuple();
            HTuple hv_ContourCols = new HTuple(), hv_Width = new HTuple();
            HTuple hv_Height = new HTuple(), hv_Dis = new HTuple();
            HTuple hv_Angle = new HTuple(), hv_i = new HTuple();
            HTuple hv_HomMat2DT = new HTuple(), hv_RowsWithOffsetB = new HTuple();
            HTuple hv_ColsWithOffsetB = new HTuple(), hv_MeasureRows = new HTuple();
            HTuple hv_MeasureCols = new HTuple(), hv_OutEdgeRows = new HTuple();
            HTuple hv_OutEdgeCols = new HTuple(), hv_ErrorCode = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_ResultContour);
            HOperatorSet.GenEmptyObj(out ho_Cross);
            HOperatorSet.GenEmptyObj(out ho_Cross2);
            HOperatorSet.GenEmptyObj(out ho_Contour2);
            try
            {
                // Errors inside this block are caught just below. Control then reaches the shared
                // cleanup and the normal return.
                try
                {
                    // These two tuples collect edge points across all five steps, so they must
                    // start empty.
                    hv_RowsWithOffsetT.Dispose();
                    hv_RowsWithOffsetT = new HTuple();
                    hv_ColsWithOffsetT.Dispose();
                    hv_ColsWithOffsetT = new HTuple();

                    //获取轮廓上的点
                    hv_Row.Dispose(); hv_Column.Dispose(); hv_IsOverlapping.Dispose();
                    // The vertical line at column StartColumn + 10 spans 20000 rows, so it crosses
                    // ho_UpContour wherever the contour lies in the image. Every crossing is
                    // returned, so hv_Row may hold several values or none.
                    HOperatorSet.IntersectionLineContourXld(ho_UpContour, hv_StartRow - 10000,
                        hv_StartColumn + 10, hv_StartRow + 10000, hv_StartColumn + 10, out hv_Row,
                        out hv_Column, out hv_IsOverlapping);
                    hv_outRows.Dispose();
                    // The first segment's start row is the crossing moved by hv_MeasureLength. For
                    // example, a crossing at row 120 with MeasureLength 30 gives row 150.
                    hv_outRows = hv_Row + hv_MeasureLength;
                    hv_outCols.Dispose();
                    // The start column is 0, not the crossing column, so the first step is
                    // measured out from the image's left border.
                    hv_outCols = 0;
                    hv_Rows.Dispose();
                    hv_Rows = 0;
                    hv_Cols.Dispose();
                    hv_Cols = 0;

                    //如果这条线与轮廓没有交点，则使用轮廓的第一个点
                    if ((int)(new HTuple((new HTuple(hv_outRows.TupleLength())).TupleLessEqual(
                        0))) != 0)
                    {
                        hv_ContourRows.Dispose(); hv_ContourCols.Dispose();
                        // Fallback: the row of the contour's first point, moved by
                        // hv_MeasureLength, replaces the missing crossing. The column again stays
                        // 0.
                        HOperatorSet.GetContourXld(ho_UpContour, out hv_ContourRows, out hv_ContourCols);
                        hv_outRows.Dispose();
                        hv_outRows = hv_ContourRows.TupleSelect(0) + hv_MeasureLength;
                        hv_outCols.Dispose();
                        hv_outCols = 0;
                    }

                    hv_Width.Dispose(); hv_Height.Dispose();
                    // hv_Width is used later as the right end of the last measure segment.
                    HOperatorSet.GetImageSize(ho_image, out hv_Width, out hv_Height);//找到图像大小

                    //起点到终点的距离缩短10个像素
                    hv_Dis.Dispose();
                    // Example: start (100,50) and end (100,550) give a distance of 500, reduced to
                    // 490. Each of the five steps then advances 98 pixels.
                    HOperatorSet.DistancePp(hv_StartRow, hv_StartColumn, hv_EndRow, hv_EndColumn,
                        out hv_Dis);
                    {
                        // The new value is built from the old tuple before the old one is
                        // disposed. Disposing first would make the subtraction read a released
                        // tuple. The same temp-variable pattern is used for every self-referencing
                        // update below.
                        HTuple ExpTmpOutVar_0;
                        ExpTmpOutVar_0 = hv_Dis - 10;
                        hv_Dis.Dispose();
                        hv_Dis = ExpTmpOutVar_0;
                    }
                    //计算起点到终点的方向角
                    hv_Angle.Dispose();
                    // AngleLx gives the start-to-end direction against the column axis; for the
                    // horizontal example it is 0. The rigid transform below uses it to turn a pure
                    // column offset into an offset along that direction.
                    HOperatorSet.AngleLx(hv_StartRow, hv_StartColumn, hv_EndRow, hv_EndColumn,
                        out hv_Angle);

                    //沿该方向平移5次，每次求与轮廓的交点，并在这些线上测量边缘点
                    hv_i = 0;
                    // Continue(4, 1) keeps looping while hv_i is at most 4. The body therefore
                    // runs for i = 0 to 4, five steps.
                    for (; hv_i.Continue(4, 1); hv_i = hv_i.TupleAdd(1))
                    {
                        {
                            HTuple ExpTmpOutVar_0;
                            // Source and target points are the same, so the matrix is a pure
                            // rotation by hv_Angle about the current segment start, with no
                            // translation.
                            HOperatorSet.VectorAngleToRigid(hv_outRows, hv_outCols, 0, hv_outRows,
                                hv_outCols, hv_Angle, out ExpTmpOutVar_0);
                            hv_HomMat2DT.Dispose();
                            hv_HomMat2DT = ExpTmpOutVar_0;
                        }

                        {
                            HTuple ExpTmpOutVar_0, ExpTmpOutVar_1;
                            // Rotating (outRows, outCols + Dis/5) about (outRows, outCols) gives
                            // the point one step further along the direction. With angle 0 and
                            // outCols 0 in the example, that is column 98. Only its column is
                            // used: a vertical line through it is intersected with the contour
                            // next.
                            HOperatorSet.AffineTransPoint2d(hv_HomMat2DT, hv_outRows, hv_outCols + hv_Dis / 5,
                                out ExpTmpOutVar_0, out ExpTmpOutVar_1);
                            hv_RowsWithOffsetB.Dispose();
                            hv_RowsWithOffsetB = ExpTmpOutVar_0;
                            hv_ColsWithOffsetB.Dispose();
                            hv_ColsWithOffsetB = ExpTmpOutVar_1;
                        }
                        hv_Row.Dispose(); hv_Column.Dispose(); hv_IsOverlapping.Dispose();
                        // The segment end's row comes from ho_UpContour again, so the segments
                        // follow the contour's shape rather than the straight start-end line.
                        HOperatorSet.IntersectionLineContourXld(ho_UpContour, hv_RowsWithOffsetB - 10000,
                            hv_ColsWithOffsetB, hv_RowsWithOffsetB + 10000, hv_ColsWithOffsetB, out hv_Row,
                            out hv_Column, out hv_IsOverlapping);
                        hv_Rows.Dispose();
                        // The same hv_MeasureLength shift as for the first point keeps all segment
                        // ends on one shifted copy of the contour. hv_Cols keeps the actual
                        // crossing column.
                        hv_Rows = hv_Row + hv_MeasureLength;
                        hv_Cols.Dispose();
                        hv_Cols = new HTuple(hv_Column);
                        // On the last step the end column is replaced by hv_Width, so the final
                        // segment reaches the image's right border instead of stopping at the
                        // fifth contour crossing.
                        if ((int)(new HTuple(hv_i.TupleEqual(4))) != 0)
                        {
                            {
                                HTuple ExpTmpOutVar_0;
                                ExpTmpOutVar_0 = new HTuple();
                                ExpTmpOutVar_0 = ExpTmpOutVar_0.TupleConcat(hv_outRows, hv_Rows);
                                hv_MeasureRows.Dispose();
                                hv_MeasureRows = ExpTmpOutVar_0;
                            }
                            {
                                HTuple ExpTmpOutVar_0;
                                ExpTmpOutVar_0 = new HTuple();
                                ExpTmpOutVar_0 = ExpTmpOutVar_0.TupleConcat(hv_outCols, hv_Width);
                                hv_MeasureCols.Dispose();
                                hv_MeasureCols = ExpTmpOutVar_0;
                            }
                        }
                        else
                        {
                            {
                                HTuple ExpTmpOutVar_0;
                                ExpTmpOutVar_0 = new HTuple();
                                ExpTmpOutVar_0 = ExpTmpOutVar_0.TupleConcat(hv_outRows, hv_Rows);
                                hv_MeasureRows.Dispose();
                                hv_MeasureRows = ExpTmpOutVar_0;
                            }
                            {
                                HTuple ExpTmpOutVar_0;
                                ExpTmpOutVar_0 = new HTuple();
                                ExpTmpOutVar_0 = ExpTmpOutVar_0.TupleConcat(hv_outCols, hv_Cols);
                                hv_MeasureCols.Dispose();
                                hv_MeasureCols = ExpTmpOutVar_0;
                            }
                        }
                        ho_Cross.Dispose();
                        HOperatorSet.GenCrossContourXld(out ho_Cross, hv_MeasureRows, hv_MeasureCols, 20,
                            0.6);
                        //测量这几条线上的边缘点
                        hv_OutEdgeRows.Dispose(); hv_OutEdgeCols.Dispose();
                        // Each call measures only the current segment, with the caller's threshold
                        // and transition and the "first" selection. Whatever it returns, possibly
                        // nothing, is appended below.
                        Get_Edge_Points(ho_image, hv_MeasureRows, hv_MeasureCols, 15, 5, 1, hv_MeasureThreshold,
                            "first", hv_MeasureTransition, out hv_OutEdgeRows, out hv_OutEdgeCols);
                        ho_Cross2.Dispose();
                        HOperatorSet.GenCrossContourXld(out ho_Cross2, hv_OutEdgeRows, hv_OutEdgeCols,
                            6, 0.785398);
                        //记录下边缘点的坐标
                        {
                            HTuple ExpTmpOutVar_0;
                            // Appending keeps the points in step order, and that order becomes the
                            // vertex order of the polygon built after the loop.
                            ExpTmpOutVar_0 = hv_RowsWithOffsetT.TupleConcat(hv_OutEdgeRows);
                            hv_RowsWithOffsetT.Dispose();
                            hv_RowsWithOffsetT = ExpTmpOutVar_0;
                        }
                        {
                            HTuple ExpTmpOutVar_0;
                            ExpTmpOutVar_0 = hv_ColsWithOffsetT.TupleConcat(hv_OutEdgeCols);
                            hv_ColsWithOffsetT.Dispose();
                            hv_ColsWithOffsetT = ExpTmpOutVar_0;
                        }
                        hv_outRows.Dispose();
                        // The end of this segment (the shifted contour crossing, not the measured
                        // edge) becomes the start of the next, so the segments chain without gaps.
                        hv_outRows = new HTuple(hv_Rows);
                        hv_outCols.Dispose();
                        hv_outCols = new HTuple(hv_Cols);
                    }
                    ho_Contour2.Dispose();
                    HOperatorSet.GenContourPolygonXld(out ho_Contour2, hv_RowsWithOffsetT, hv_ColsWithOffsetT);
                    //平滑
                    ho_ResultContour.Dispose();
                    // Smoothing over 19 points evens out jitter between neighboring edge points.
                    // ho_Contour2 keeps the raw polygon and is disposed in the cleanup.
                    HOperatorSet.SmoothContoursXld(ho_Contour2, out ho_ResultContour, 19);
                }
                catch (HalconException HDevExpDefaultException2)
                {
                    // The exception is only turned into hv_ErrorCode and is not rethrown.
                    // ho_ResultContour keeps whatever it held when the error occurred.
                    HDevExpDefaultException2.ToHTuple(out hv_ErrorCode);
                }
                // Common cleanup for the normal path and the swallowed-error path. Every local is
                // released once, just before the method returns.
                ho_Cross.Dispose();
                ho_Cross2.Dispose();
                ho_Contour2.Dispose();

                hv_RowsWithOffsetT.Dispose();
                hv_ColsWithOffsetT.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_IsOverlapping.Dispose();
                hv_outRows.Dispose();
                hv_outCols.Dispose();
                hv_Rows.Dispose();
                hv_Cols.Dispose();
                hv_ContourRows.Dispose();
                hv_ContourCols.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_Dis.Dispose();
                hv_Angle.Dispose();
                hv_i.Dispose();
                hv_HomMat2DT.Dispose();
                hv_RowsWithOffsetB.Dispose();
                hv_ColsWithOffsetB.Dispose();
                hv_MeasureRows.Dispose();
                hv_MeasureCols.Dispose();
                hv_OutEdgeRows.Dispose();
                hv_OutEdgeCols.Dispose();
                hv_ErrorCode.Dispose();


                return;
            }
            catch (HalconException HDevExpDefaultException1)
            {
                // This handler frees all locals and then rethrows the caught exception to the
                // caller.
                ho_Cross.Dispose();
                ho_Cross2.Dispose();
                ho_Contour2.Dispose();

                hv_RowsWithOffsetT.Dispose();
                hv_ColsWithOffsetT.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_IsOverlapping.Dispose();
                hv_outRows.Dispose();
                hv_outCols.Dispose();
                hv_Rows.Dispose();
                hv_Cols.Dispose();
                hv_ContourRows.Dispose();
                hv_ContourCols.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_Dis.Dispose();
                hv_Angle.Dispose();
                hv_i.Dispose();
                hv_HomMat2DT.Dispose();
                hv_RowsWithOffsetB.Dispose();
                hv_ColsWithOffsetB.Dispose();
                hv_MeasureRows.Dispose();
                hv_MeasureCols.Dispose();
                hv_OutEdgeRows.Dispose();
                hv_OutEdgeCols.Dispose();
                hv_ErrorCode.Dispose();

                throw HDevExpDefaultException1;
            }
        }
        /// <summary>
        /// Measures edges on five chained segments of the straight start-end line, smooths them
        /// into a contour, and extends that contour vertically to rows 0 and hv_Height.
        /// ho_ResultContour and hv_outPointRows/hv_outPointCols return the extended polygon and its
        /// vertices. hv_OutRows/hv_OutColumns return its crossings with horizontal lines through
        /// the four inner step points. HALCON errors are rethrown.
        /// </summary>
        private void Get_Edge_XLD_OutPoints(HObject ho_image, out HObject ho_ResultContour, HTuple hv_StartRow, HTuple hv_StartColumn, HTuple hv_EndRow, HTuple hv_EndColumn, HTuple hv_MeasureTransition, HTuple hv_MeasureThreshold, out HTuple hv_OutRows, out HTuple hv_OutColumns, out HTuple hv_outPointRows, out HTuple hv_outPointCols)
        {
            // Local iconic variables 

            HObject ho_Contour = null;

            // Local control variables 

            HTuple hv_OutEdgePointRows = new HTuple();
            HTuple hv_OutEdgePointCols = new HTuple(), hv_outRows = new HTuple();
            HTuple hv_outCols = new HTuple(), hv_RowsWithOffsetB = new HTuple();
            HTuple hv_ColsWithOffsetB = new HTuple(), hv_Rows = new HTuple();
            HTuple hv_Cols = new HTuple(), hv_Distance = new HTuple();
            HTuple hv_Angle = new HTuple(), hv_i = new HTuple();
            HTuple hv_HomMat2DT = new HTuple(), hv_MeasureRows = new HTuple();
            HTuple hv_MeasureCols = new HTuple(), hv_OutEdgeRows = new HTuple();
            HTuple hv_OutEdgeCols = new HTuple(), hv_Rows1 = new HTuple();
            HTuple hv_Cols1 = new HTuple(), hv_Width = new HTuple();
            HTuple hv_Height = new HTuple(), hv_i1 = new HTuple();
            HTuple hv_RowsIntersectionA = new HTuple(), hv_ColsIntersectionA = new HTuple();
            HTuple hv_IsOverlapping1 = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_ResultContour);
            HOperatorSet.GenEmptyObj(out ho_Contour);
            // The out tuples get empty values first so they are valid before the try block. Each
            // is disposed and replaced later.
            hv_OutRows = new HTuple();
            hv_OutColumns = new HTuple();
            hv_outPointRows = new HTuple();
            hv_outPointCols = new HTuple();
            try
            {
                hv_OutEdgePointRows.Dispose();
                hv_OutEdgePointRows = new HTuple();
                hv_OutEdgePointCols.Dispose();
                hv_OutEdgePointCols = new HTuple();
                hv_outRows.Dispose();
                // The first segment starts exactly at the given start point, not on another
                // contour.
                hv_outRows = new HTuple(hv_StartRow);
                hv_outCols.Dispose();
                hv_outCols = new HTuple(hv_StartColumn);
                hv_RowsWithOffsetB.Dispose();
                hv_RowsWithOffsetB = 0;
                hv_ColsWithOffsetB.Dispose();
                hv_ColsWithOffsetB = 0;
                // hv_Rows/hv_Cols collect the inner step points used for the horizontal sampling
                // at the end.
                hv_Rows.Dispose();
                hv_Rows = new HTuple();
                hv_Cols.Dispose();
                hv_Cols = new HTuple();


                hv_Distance.Dispose();
                // The full distance is used without shortening, so five steps of Distance/5 end at
                // the end point. Example: start (400,100) and end (100,500) give 500, so each step
                // is 100 pixels.
                HOperatorSet.DistancePp(hv_StartRow, hv_StartColumn, hv_EndRow, hv_EndColumn,
                    out hv_Distance);
                hv_Angle.Dispose();
                // In the example the angle is about 0.6435 rad, since the path rises 300 rows over
                // 400 columns. A 100-pixel column offset rotated by it becomes 60 rows up and 80
                // columns right.
                HOperatorSet.AngleLx(hv_StartRow, hv_StartColumn, hv_EndRow, hv_EndColumn,
                    out hv_Angle);

                //沿着焊缝搜索边缘
                hv_i = 0;
                // Runs for i = 0 to 4, giving five steps as in the method above.
                for (; hv_i.Continue(4, 1); hv_i = hv_i.TupleAdd(1))
                {
                    {
                        HTuple ExpTmpOutVar_0;
                        HOperatorSet.VectorAngleToRigid(hv_outRows, hv_outCols, 0, hv_outRows,
                            hv_outCols, hv_Angle, out ExpTmpOutVar_0);
                        hv_HomMat2DT.Dispose();
                        hv_HomMat2DT = ExpTmpOutVar_0;
                    }

                    hv_RowsWithOffsetB.Dispose(); hv_ColsWithOffsetB.Dispose();
                    // Next step point: in the example (340,180), then (280,260), (220,340),
                    // (160,420) and (100,500).
                    HOperatorSet.AffineTransPoint2d(hv_HomMat2DT, hv_outRows, hv_outCols + hv_Distance / 5,
                        out hv_RowsWithOffsetB, out hv_ColsWithOffsetB);
                    // On the last step the segment's end column is set to hv_EndColumn exactly,
                    // while its row stays the computed one.
                    if ((int)(new HTuple(hv_i.TupleEqual(4))) != 0)
                    {
                        {
                            HTuple ExpTmpOutVar_0;
                            ExpTmpOutVar_0 = new HTuple();
                            ExpTmpOutVar_0 = ExpTmpOutVar_0.TupleConcat(hv_outRows, hv_RowsWithOffsetB);
                            hv_MeasureRows.Dispose();
                            hv_MeasureRows = ExpTmpOutVar_0;
                        }
                        {
                            HTuple ExpTmpOutVar_0;
                            ExpTmpOutVar_0 = new HTuple();
                            ExpTmpOutVar_0 = ExpTmpOutVar_0.TupleConcat(hv_outCols, hv_EndColumn);
                            hv_MeasureCols.Dispose();
                            hv_MeasureCols = ExpTmpOutVar_0;
                        }
                    }
                    else
                    {
                        {
                            HTuple ExpTmpOutVar_0;
                            ExpTmpOutVar_0 = new HTuple();
                            ExpTmpOutVar_0 = ExpTmpOutVar_0.TupleConcat(hv_outRows, hv_RowsWithOffsetB);
                            hv_MeasureRows.Dispose();
                            hv_MeasureRows = ExpTmpOutVar_0;
                        }
                        {
                            HTuple ExpTmpOutVar_0;
                            ExpTmpOutVar_0 = new HTuple();
                            ExpTmpOutVar_0 = ExpTmpOutVar_0.TupleConcat(hv_outCols, hv_ColsWithOffsetB);
                            hv_MeasureCols.Dispose();
                            hv_MeasureCols = ExpTmpOutVar_0;
                        }
                    }
                    // StartRow greater than EndRow means the path runs upward in the image. In
                    // that case "first" is passed as the edge selection, otherwise "last"; both
                    // use the "negative" transition.
                    if ((int)(new HTuple(hv_StartRow.TupleGreater(hv_EndRow))) != 0)
                    {
                        hv_OutEdgeRows.Dispose(); hv_OutEdgeCols.Dispose();
                        // Threshold fallback: 10, then 8, then 5, each tried only when the
                        // previous call returned no points. If all three find nothing, this step
                        // adds no points.
                        Get_Edge_Points(ho_image, hv_MeasureRows, hv_MeasureCols, 50, 3, 1, 10, "first",
                            "negative", out hv_OutEdgeRows, out hv_OutEdgeCols);
                        if ((int)(new HTuple((new HTuple(hv_OutEdgeRows.TupleLength())).TupleLessEqual(
                            0))) != 0)
                        {
                            hv_OutEdgeRows.Dispose(); hv_OutEdgeCols.Dispose();
                            Get_Edge_Points(ho_image, hv_MeasureRows, hv_MeasureCols, 50, 3, 1, 8, "first",
                                "negative", out hv_OutEdgeRows, out hv_OutEdgeCols);
                            if ((int)(new HTuple((new HTuple(hv_OutEdgeRows.TupleLength())).TupleLessEqual(
                                0))) != 0)
                            {
                                hv_OutEdgeRows.Dispose(); hv_OutEdgeCols.Dispose();
                                Get_Edge_Points(ho_image, hv_MeasureRows, hv_MeasureCols, 50, 3, 1, 5, "first",
                                    "negative", out hv_OutEdgeRows, out hv_OutEdgeCols);
                            }
                        }
                    }
                    else
                    {
                        hv_OutEdgeRows.Dispose(); hv_OutEdgeCols.Dispose();
                        Get_Edge_Points(ho_image, hv_MeasureRows, hv_MeasureCols, 50, 3, 1, 10, "last",
                            "negative", out hv_OutEdgeRows, out hv_OutEdgeCols);
                        if ((int)(new HTuple((new HTuple(hv_OutEdgeRows.TupleLength())).TupleLessEqual(
                            0))) != 0)
                        {
                            hv_OutEdgeRows.Dispose(); hv_OutEdgeCols.Dispose();
                            Get_Edge_Points(ho_image, hv_MeasureRows, hv_MeasureCols, 50, 3, 1, 8, "last",
                                "negative", out hv_OutEdgeRows, out hv_OutEdgeCols);
                            if ((int)(new HTuple((new HTuple(hv_OutEdgeRows.TupleLength())).TupleLessEqual(
                                0))) != 0)
                            {
                                hv_OutEdgeRows.Dispose(); hv_OutEdgeCols.Dispose();
                                Get_Edge_Points(ho_image, hv_MeasureRows, hv_MeasureCols, 50, 3, 1, 5, "last",
                                    "negative", out hv_OutEdgeRows, out hv_OutEdgeCols);
                            }
                        }
                    }
                    {
                        HTuple ExpTmpOutVar_0;
                        // Points are appended in step order. A step without edges leaves a gap
                        // that the polygon bridges with a straight segment.
                        ExpTmpOutVar_0 = hv_OutEdgePointRows.TupleConcat(hv_OutEdgeRows);
                        hv_OutEdgePointRows.Dispose();
                        hv_OutEdgePointRows = ExpTmpOutVar_0;
                    }
                    {
                        HTuple ExpTmpOutVar_0;
                        ExpTmpOutVar_0 = hv_OutEdgePointCols.TupleConcat(hv_OutEdgeCols);
                        hv_OutEdgePointCols.Dispose();
                        hv_OutEdgePointCols = ExpTmpOutVar_0;
                    }

                    hv_outRows.Dispose();
                    // The computed step point becomes the pivot and start of the next segment,
                    // independent of where edges were found.
                    hv_outRows = new HTuple(hv_RowsWithOffsetB);
                    hv_outCols.Dispose();
                    hv_outCols = new HTuple(hv_ColsWithOffsetB);
                    // Only steps 0 to 3 store their point, giving exactly four inner points, e.g.
                    // (340,180) through (160,420) in the example. The fifth point is the end point
                    // itself.
                    if ((int)(new HTuple(hv_i.TupleNotEqual(4))) != 0)
                    {
                        {
                            HTuple ExpTmpOutVar_0;
                            ExpTmpOutVar_0 = hv_Rows.TupleConcat(hv_RowsWithOffsetB);
                            hv_Rows.Dispose();
                            hv_Rows = ExpTmpOutVar_0;
                        }
                        {
                            HTuple ExpTmpOutVar_0;
                            ExpTmpOutVar_0 = hv_Cols.TupleConcat(hv_ColsWithOffsetB);
                            hv_Cols.Dispose();
                            hv_Cols = ExpTmpOutVar_0;
                        }
                    }
                }
                ho_Contour.Dispose();
                HOperatorSet.GenContourPolygonXld(out ho_Contour, hv_OutEdgePointRows, hv_OutEdgePointCols);
                ho_ResultContour.Dispose();
                HOperatorSet.SmoothContoursXld(ho_Contour, out ho_ResultContour, 19);
                hv_Rows1.Dispose(); hv_Cols1.Dispose();
                // The smoothed contour's vertices are read back so end points can be added to
                // them.
                HOperatorSet.GetContourXld(ho_ResultContour, out hv_Rows1, out hv_Cols1);
                hv_Width.Dispose(); hv_Height.Dispose();
                HOperatorSet.GetImageSize(ho_image, out hv_Width, out hv_Height);
                // With no vertices the extension is skipped, and the vertex outputs stay empty.
                if ((int)(new HTuple((new HTuple(hv_Rows1.TupleLength())).TupleGreater(
                    0))) != 0)
                {
                    // Edge points were appended from start to end, so on an upward path the first
                    // vertex is the lowest one. It gets extended to row hv_Height and the last
                    // vertex to row 0. The else branch mirrors this for downward paths.
                    if ((int)(new HTuple(hv_StartRow.TupleGreater(hv_EndRow))) != 0)
                    {
                        // A vertex with the same column as the current first one is prepended,
                        // making the extension a vertical segment. Example: first vertex (395,103)
                        // with Height 480 gets (480,103) in front. Nothing is added if the row
                        // already equals hv_Height.
                        if ((int)(new HTuple(((hv_Rows1.TupleSelect(0))).TupleNotEqual(hv_Height))) != 0)
                        {
                            {
                                HTuple ExpTmpOutVar_0;
                                ExpTmpOutVar_0 = hv_Height.TupleConcat(hv_Rows1);
                                hv_Rows1.Dispose();
                                hv_Rows1 = ExpTmpOutVar_0;
                            }
                            {
                                HTuple ExpTmpOutVar_0;
                                ExpTmpOutVar_0 = ((hv_Cols1.TupleSelect(0))).TupleConcat(hv_Cols1);
                                hv_Cols1.Dispose();
                                hv_Cols1 = ExpTmpOutVar_0;
                            }
                        }
                        // Likewise the last vertex gets a follower at row 0 in its own column,
                        // unless it already lies on row 0.
                        if ((int)(new HTuple(((hv_Rows1.TupleSelect((new HTuple(hv_Rows1.TupleLength(
                            ))) - 1))).TupleNotEqual(0))) != 0)
                        {
                            {
                                HTuple ExpTmpOutVar_0;
                                ExpTmpOutVar_0 = hv_Rows1.TupleConcat(0);
                                hv_Rows1.Dispose();
                                hv_Rows1 = ExpTmpOutVar_0;
                            }
                            {
                                HTuple ExpTmpOutVar_0;
                                ExpTmpOutVar_0 = hv_Cols1.TupleConcat(hv_Cols1.TupleSelect(
                                    (new HTuple(hv_Cols1.TupleLength())) - 1));
                                hv_Cols1.Dispose();
                                hv_Cols1 = ExpTmpOutVar_0;
                            }
                        }
                    }
                    else
                    {
                        // Downward path: the first vertex is extended up to row 0 with an equal
                        // column, if not already there.
                        if ((int)(new HTuple(((hv_Rows1.TupleSelect(0))).TupleNotEqual(0))) != 0)
                        {
                            {
                                HTuple ExpTmpOutVar_0;
                                ExpTmpOutVar_0 = (new HTuple(0)).TupleConcat(hv_Rows1);
                                hv_Rows1.Dispose();
                                hv_Rows1 = ExpTmpOutVar_0;
                            }
                            {
                                HTuple ExpTmpOutVar_0;
                                ExpTmpOutVar_0 = ((hv_Cols1.TupleSelect(0))).TupleConcat(hv_Cols1);
                                hv_Cols1.Dispose();
                                hv_Cols1 = ExpTmpOutVar_0;
                            }
                        }
                        // The last vertex is extended down to row hv_Height with an equal column,
                        // if not already there.
                        if ((int)(new HTuple(((hv_Rows1.TupleSelect((new HTuple(hv_Rows1.TupleLength(
                            ))) - 1))).TupleNotEqual(hv_Height))) != 0)
                        {
                            {
                                HTuple ExpTmpOutVar_0;
                                ExpTmpOutVar_0 = hv_Rows1.TupleConcat(hv_Height);
                                hv_Rows1.Dispose();
                                hv_Rows1 = ExpTmpOutVar_0;
                            }
                            {
                                HTuple ExpTmpOutVar_0;
                                ExpTmpOutVar_0 = hv_Cols1.TupleConcat(hv_Cols1.TupleSelect(
                                    (new HTuple(hv_Cols1.TupleLength())) - 1));
                                hv_Cols1.Dispose();
                                hv_Cols1 = ExpTmpOutVar_0;
                            }
                        }
                    }
                }
                hv_outPointRows.Dispose();
                hv_outPointRows = new HTuple(hv_Rows1);
                hv_outPointCols.Dispose();
                hv_outPointCols = new HTuple(hv_Cols1);

                ho_ResultContour.Dispose();
                // The returned contour is rebuilt as a plain polygon through the smoothed vertices
                // plus any added end points, replacing the smoothed contour object.
                HOperatorSet.GenContourPolygonXld(out ho_ResultContour, hv_outPointRows, hv_outPointCols);
                hv_OutRows.Dispose();
                hv_OutRows = new HTuple();
                hv_OutColumns.Dispose();
                hv_OutColumns = new HTuple();
                //过每个平移点做一条水平线，求与结果轮廓的交点
                for (hv_i1 = 0; (int)hv_i1 <= (int)((new HTuple(hv_Rows.TupleLength()
                    )) - 1); hv_i1 = (int)hv_i1 + 1)
                {
                    hv_RowsIntersectionA.Dispose(); hv_ColsIntersectionA.Dispose(); hv_IsOverlapping1.Dispose();
                    HOperatorSet.IntersectionLineContourXld(ho_ResultContour, hv_Rows.TupleSelect(
                        hv_i1), (hv_Cols.TupleSelect(hv_i1)) - 1000, hv_Rows.TupleSelect(
                        hv_i1), (hv_Cols.TupleSelect(hv_i1)) + 1000, out hv_RowsIntersectionA,
                        out hv_ColsIntersectionA, out hv_IsOverlapping1);
                    {
                        HTuple ExpTmpOutVar_0;
                        ExpTmpOutVar_0 = hv_OutRows.TupleConcat(hv_RowsIntersectionA);
                        hv_OutRows.Dispose();
                        hv_OutRows = ExpTmpOutVar_0;
                    }
                    {
                        HTuple ExpTmpOutVar_0;
                        ExpTmpOutVar_0 = hv_OutColumns.TupleConcat(hv_ColsIntersectionA);
                        hv_OutColumns.Dispose();
                        hv_OutColumns = ExpTmpOutVar_0;
                    }
                }
                // Only the intermediate contour is released here; ho_ResultContour and the out
                // tuples go to the caller.
                ho_Contour.Dispose();

                hv_OutEdgePointRows.Dispose();
                hv_OutEdgePointCols.Dispose();
                hv_outRows.Dispose();
                hv_outCols.Dispose();
                hv_RowsWithOffsetB.Dispose();
                hv_ColsWithOffsetB.Dispose();
                hv_Rows.Dispose();
                hv_Cols.Dispose();
                hv_Distance.Dispose();
                hv_Angle.Dispose();
                hv_i.Dispose();
                hv_HomMat2DT.Dispose();
                hv_MeasureRows.Dispose();
                hv_MeasureCols.Dispose();
                hv_OutEdgeRows.Dispose();
                hv_OutEdgeCols.Dispose();
                hv_Rows1.Dispose();
                hv_Cols1.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_i1.Dispose();
                hv_RowsIntersectionA.Dispose();
                hv_ColsIntersectionA.Dispose();
                hv_IsOverlapping1.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException1)
            {
                // Error path: frees all locals, leaves the out parameters as they were, and
                // rethrows the caught exception.
                ho_Contour.Dispose();

                hv_OutEdgePointRows.Dispose();
                hv_OutEdgePointCols.Dispose();
                hv_outRows.Dispose();
                hv_outCols.Dispose();
                hv_RowsWithOffsetB.Dispose();
                hv_ColsWithOffsetB.Dispose();
                hv_Rows.Dispose();
                hv_Cols.Dispose();
                hv_Distance.Dispose();
                hv_Angle.Dispose();
                hv_i.Dispose();
                hv_HomMat2DT.Dispose();
                hv_MeasureRows.Dispose();
                hv_MeasureCols.Dispose();
                hv_OutEdgeRows.Dispose();
                hv_OutEdgeCols.Dispose();
                hv_Rows1.Dispose();
                hv_Cols1.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_i1.Dispose();
                hv_RowsIntersectionA.Dispose();
                hv_ColsIntersectionA.Dispose();
                hv_IsOverlapping1.Dispose();

                throw HDevExpDefaultException1;
            }
        }
    }
}
