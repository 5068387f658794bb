/*
 * Traces an edge along a straight line in five segments and turns the edge points into contours,
 * and builds a closed band polygon from a contour sampled column by column. Get_Edge_XLD_OutPoints
 * splits the start-to-end line into five equal steps and collects edge points from Get_Edge_Points
 * for each step, lowering the threshold when nothing is found. It then smooths the points into a
 * contour, stretches that contour to the top and bottom image rows, and cuts it with horizontal
 * lines at the four inner breakpoints. Get_First_Belt cuts a given contour with 49 vertical lines,
 * calls Get_Max_Min_Point twice on each line, and joins the two resulting point chains into one
 * polygon. The two methods share no state, and each disposes its own HALCON locals both on return
 * and before rethrowing a HalconException.
 */
using HalconDotNet;

namespace RalroRex
{
    partial class XD_Wrinkle
    {
        
        /// <summary>
        /// Walks from (StartRow, StartColumn) towards (EndRow, EndColumn) and gathers edge points
        /// segment by segment. ho_ResultContour receives a polygon through the smoothed and
        /// extended edge points, and hv_outPointRows/hv_outPointCols receive those same points.
        /// hv_OutRows/hv_OutColumns receive every crossing of that polygon with the horizontal
        /// lines through the inner breakpoints. The caller owns ho_ResultContour and must dispose
        /// it.
        /// </summary>
        private void Get_Edge_XLD_OutPoints(HObject ho_image, out HObject ho_ResultContour, HTuple hv_StartRow,
          HTuple hv_StartColumn, HTuple hv_EndRow, HTuple hv_EndColumn, HTuple hv_MeasureTransition,
          HTuple hv_MeasureThreshold, out HTuple hv_OutRows, out HTuple hv_OutColumns,
          out HTuple hv_outPointRows, out HTuple hv_outPointCols)
        {




            // Local iconic variables 

            HObject ho_Contour;

            // Local control variables 

            HTuple hv_EdgeRows = new HTuple(), hv_EdgeCols = new HTuple();
            // Qr/Qc mark the start of the current segment. They begin at the start point and move
            // to each new breakpoint after every step.
            HTuple hv_Qr = new HTuple(), hv_Qc = new HTuple();
            // Pr/Pc hold the breakpoint that ends the current segment. It is recomputed on each
            // loop pass.
            HTuple hv_Pr = new HTuple(), hv_Pc = new HTuple();
            // xCoords collects breakpoint rows and yCoords the matching breakpoint columns. These
            // pairs are the anchors for the horizontal intersection lines at the end.
            HTuple hv_xCoords = new HTuple(), hv_yCoords = new HTuple();
            HTuple hv_Distance = new HTuple(), hv_angle = new HTuple();
            HTuple hv_Index = new HTuple(), hv_Hom = new HTuple();
            HTuple hv_regionLineP2Rows = new HTuple(), hv_regionLineP2Cols = new HTuple();
            HTuple hv_TmpEdgeRow = new HTuple(), hv_TmpEdgeCol = new HTuple();
            HTuple hv_ContourRows = new HTuple(), hv_ContourCols = new HTuple();
            HTuple hv_Width = new HTuple(), hv_Height = new HTuple();
            HTuple hv_PointIndex = new HTuple(), hv_Row = new HTuple();
            HTuple hv_Column = new HTuple(), hv_Dist = new HTuple();
            //Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_ResultContour);
            HOperatorSet.GenEmptyObj(out ho_Contour);
            hv_OutRows = new HTuple();
            hv_OutColumns = new HTuple();
            hv_outPointRows = new HTuple();
            hv_outPointCols = new HTuple();
            // Any HalconException inside this block goes to the catch below, which disposes every
            // local tuple and rethrows. On that path the out parameters are not disposed.
            try
            {
                // The accumulators are reset at the start of each call, so edges from an earlier
                // call never leak into this one.
                hv_EdgeRows.Dispose();
                hv_EdgeRows = new HTuple();
                hv_EdgeCols.Dispose();
                hv_EdgeCols = new HTuple();
                hv_Qr.Dispose();
                hv_Qr = new HTuple(hv_StartRow);
                hv_Qc.Dispose();
                hv_Qc = new HTuple(hv_StartColumn);
                hv_Pr.Dispose();
                hv_Pr = 0;
                hv_Pc.Dispose();
                hv_Pc = 0;
                hv_xCoords.Dispose();
                hv_xCoords = new HTuple();
                hv_yCoords.Dispose();
                hv_yCoords = new HTuple();

                hv_Distance.Dispose();
                // The full start-to-end length is cut into five steps of Distance/5. For example, a
                // length of 500 gives steps of 100 pixels, and the fifth step ends on the end
                // point.
                HOperatorSet.DistancePp(hv_StartRow, hv_StartColumn, hv_EndRow, hv_EndColumn,
                    out hv_Distance);
                // AngleLx gives the direction of the start-to-end line against the horizontal
                // axis. That single angle is reused for all five steps, so every breakpoint lies
                // on the same straight line.
                hv_angle.Dispose();
                HOperatorSet.AngleLx(hv_StartRow, hv_StartColumn, hv_EndRow, hv_EndColumn,
                    out hv_angle);

                // Index runs 0 to 4, giving exactly five segments.
                for (hv_Index = 0; (int)hv_Index <= 4; hv_Index = (int)hv_Index + 1)
                {
                    hv_Hom.Dispose();
                    // The rigid transform rotates about the current segment start (Qr, Qc). The
                    // point Distance/5 columns to its right therefore becomes the next breakpoint
                    // (Pr, Pc), one step along the traced direction.
                    HOperatorSet.VectorAngleToRigid(hv_Qr, hv_Qc, 0, hv_Qr, hv_Qc, hv_angle,
                        out hv_Hom);
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_Pr.Dispose(); hv_Pc.Dispose();
                        // Worked case: start (100,100), end (100,600) gives Distance 500 and angle
                        // 0. The rigid transform is then the identity, so P becomes (100,200),
                        // then (100,300), and so on up to (100,600).
                        HOperatorSet.AffineTransPoint2d(hv_Hom, hv_Qr, hv_Qc + (hv_Distance / 5),
                            out hv_Pr, out hv_Pc);
                    }

                    // On the fifth segment the column end is pinned to EndColumn while the row end
                    // stays Pr. The last search line therefore always finishes on the requested
                    // end column.
                    if ((int)(new HTuple(hv_Index.TupleEqual(4))) != 0)
                    {
                        hv_regionLineP2Rows.Dispose();
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_regionLineP2Rows = new HTuple();
                            HTuple[] hv_tmp_concat_0 = new HTuple[2] { hv_Qr, hv_Pr };
                            hv_regionLineP2Rows = hv_regionLineP2Rows.TupleConcat(hv_tmp_concat_0);
                        }
                        hv_regionLineP2Cols.Dispose();
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_regionLineP2Cols = new HTuple();
                            HTuple[] hv_tmp_concat_0 = new HTuple[2] { hv_Qc, hv_EndColumn };
                            hv_regionLineP2Cols = hv_regionLineP2Cols.TupleConcat(hv_tmp_concat_0);
                        }
                    }
                    else
                    {
                        // The first four segments run exactly from the current start Q to the
                        // computed breakpoint P.
                        hv_regionLineP2Rows.Dispose();
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_regionLineP2Rows = new HTuple();
                            HTuple[] hv_tmp_concat_0 = new HTuple[2] { hv_Qr, hv_Pr };
                            hv_regionLineP2Rows = hv_regionLineP2Rows.TupleConcat(hv_tmp_concat_0);
                        }
                        hv_regionLineP2Cols.Dispose();
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_regionLineP2Cols = new HTuple();
                            HTuple[] hv_tmp_concat_0 = new HTuple[2] { hv_Qc, hv_Pc };
                            hv_regionLineP2Cols = hv_regionLineP2Cols.TupleConcat(hv_tmp_concat_0);
                        }
                    }

                    //*** if too few points were found, reset the detection threshold
                    if ((int)(new HTuple(hv_StartRow.TupleGreater(hv_EndRow))) != 0)
                    {
                        hv_TmpEdgeRow.Dispose(); hv_TmpEdgeCol.Dispose();
                        // Across the cascade, only the fourth numeric argument changes, from 10 to
                        // 8 to 5. The values 50, 3 and 1 and the selection strings stay the same.
                        Get_Edge_Points(ho_image, hv_regionLineP2Rows, hv_regionLineP2Cols,
                            50, 3, 1, 10, "first", "negative", out hv_TmpEdgeRow, out hv_TmpEdgeCol);
                        // A retry runs only when the previous call returned no rows. If the
                        // threshold-5 call also finds nothing, TmpEdgeRow stays empty and this
                        // segment adds no points.
                        if ((int)(new HTuple((new HTuple(hv_TmpEdgeRow.TupleLength()
                            )).TupleLessEqual(0))) != 0)
                        {
                            hv_TmpEdgeRow.Dispose(); hv_TmpEdgeCol.Dispose();
                            Get_Edge_Points(ho_image, hv_regionLineP2Rows, hv_regionLineP2Cols,
                                50, 3, 1, 8, "first", "negative", out hv_TmpEdgeRow, out hv_TmpEdgeCol);
                            if ((int)(new HTuple((new HTuple(hv_TmpEdgeRow.TupleLength()
                                )).TupleLessEqual(0))) != 0)
                            {
                                hv_TmpEdgeRow.Dispose(); hv_TmpEdgeCol.Dispose();
                                Get_Edge_Points(ho_image, hv_regionLineP2Rows, hv_regionLineP2Cols,
                                    50, 3, 1, 5, "first", "negative", out hv_TmpEdgeRow, out hv_TmpEdgeCol);
                            }
                        }
                    }
                    else
                    {
                        // This is the same three-step cascade (10, 8, 5) for traces running
                        // downward or level, but it asks for the "last" edge.
                        hv_TmpEdgeRow.Dispose(); hv_TmpEdgeCol.Dispose();
                        Get_Edge_Points(ho_image, hv_regionLineP2Rows, hv_regionLineP2Cols,
                            50, 3, 1, 10, "last", "negative", out hv_TmpEdgeRow, out hv_TmpEdgeCol);
                        if ((int)(new HTuple((new HTuple(hv_TmpEdgeRow.TupleLength()
                            )).TupleLessEqual(0))) != 0)
                        {
                            hv_TmpEdgeRow.Dispose(); hv_TmpEdgeCol.Dispose();
                            Get_Edge_Points(ho_image, hv_regionLineP2Rows, hv_regionLineP2Cols,
                                50, 3, 1, 8, "last", "negative", out hv_TmpEdgeRow, out hv_TmpEdgeCol);
                            if ((int)(new HTuple((new HTuple(hv_TmpEdgeRow.TupleLength()
                                )).TupleLessEqual(0))) != 0)
                            {
                                hv_TmpEdgeRow.Dispose(); hv_TmpEdgeCol.Dispose();
                                Get_Edge_Points(ho_image, hv_regionLineP2Rows, hv_regionLineP2Cols,
                                    50, 3, 1, 5, "last", "negative", out hv_TmpEdgeRow, out hv_TmpEdgeCol);
                            }
                        }
                    }

                    //* use tuple_concact () to constructure corodinate list 
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        {
                            // Edge points are appended in segment order. The polygon built later
                            // therefore follows the trace from start to end.
                            HTuple ExpTmpLocalVar_EdgeRows = hv_EdgeRows.TupleConcat(hv_TmpEdgeRow);
                            hv_EdgeRows.Dispose();
                            hv_EdgeRows = ExpTmpLocalVar_EdgeRows;
                        }
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        {
                            HTuple ExpTmpLocalVar_EdgeCols = hv_EdgeCols.TupleConcat(hv_TmpEdgeCol);
                            hv_EdgeCols.Dispose();
                            hv_EdgeCols = ExpTmpLocalVar_EdgeCols;
                        }
                    }

                    //*重新定义qr和qc的值
                    hv_Qr.Dispose();
                    hv_Qr = new HTuple(hv_Pr);
                    hv_Qc.Dispose();
                    hv_Qc = new HTuple(hv_Pc);

                    // Only the breakpoints from Index 0 to 3 are recorded. The fifth breakpoint,
                    // which closes the trace, gets no intersection line.
                    if ((int)(new HTuple(hv_Index.TupleNotEqual(4))) != 0)
                    {
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            {
                                HTuple ExpTmpLocalVar_xCoords = hv_xCoords.TupleConcat(hv_Pr);
                                hv_xCoords.Dispose();
                                hv_xCoords = ExpTmpLocalVar_xCoords;
                            }
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            {
                                HTuple ExpTmpLocalVar_yCoords = hv_yCoords.TupleConcat(hv_Pc);
                                hv_yCoords.Dispose();
                                hv_yCoords = ExpTmpLocalVar_yCoords;
                            }
                        }
                    }
                }

                ho_Contour.Dispose();
                // A polygon through all collected edge points is the input for smoothing. With no
                // points at all, the contour and the later point lists are empty.
                HOperatorSet.GenContourPolygonXld(out ho_Contour, hv_EdgeRows, hv_EdgeCols);
                ho_ResultContour.Dispose();
                // The polygon is smoothed with a 19-point window. It is then read back as plain
                // row and column tuples so that end points can be added.
                HOperatorSet.SmoothContoursXld(ho_Contour, out ho_ResultContour, 19);
                hv_ContourRows.Dispose(); hv_ContourCols.Dispose();
                HOperatorSet.GetContourXld(ho_ResultContour, out hv_ContourRows, out hv_ContourCols);
                hv_Width.Dispose(); hv_Height.Dispose();
                // Only the image height is used below. It is the row coordinate given to the
                // bottom end of the contour.
                HOperatorSet.GetImageSize(ho_image, out hv_Width, out hv_Height);
                // The contour is stretched to the image border only when smoothing left at least
                // one point. Otherwise the outputs stay empty.
                if ((int)(new HTuple((new HTuple(hv_ContourRows.TupleLength())).TupleGreater(
                    0))) != 0)
                {
                    // For an upward trace the contour starts near the bottom, so a point at row
                    // Height goes in front and a point at row 0 goes at the back. Example: in a
                    // 1000-row image, first point (950,320) gains (1000,320) before it.
                    if ((int)(new HTuple(hv_StartRow.TupleGreater(hv_EndRow))) != 0)
                    {
                        if ((int)(new HTuple(((hv_ContourRows.TupleSelect(0))).TupleNotEqual(
                            hv_Height))) != 0)
                        {
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                {
                                    HTuple ExpTmpLocalVar_ContourRows = hv_Height.TupleConcat(hv_ContourRows);
                                    hv_ContourRows.Dispose();
                                    hv_ContourRows = ExpTmpLocalVar_ContourRows;
                                }
                            }
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                {
                                    // The added point copies the first column, so the extra leg
                                    // runs straight up or down from the contour's first point.
                                    HTuple ExpTmpLocalVar_ContourCols = ((hv_ContourCols.TupleSelect(
                                        0))).TupleConcat(hv_ContourCols);
                                    hv_ContourCols.Dispose();
                                    hv_ContourCols = ExpTmpLocalVar_ContourCols;
                                }
                            }
                        }
                        // The last point is compared with row 0. If it is already there, nothing
                        // is appended and no duplicate point is added.
                        if ((int)(new HTuple(((hv_ContourRows.TupleSelect((new HTuple(hv_ContourRows.TupleLength()
                            )) - 1))).TupleNotEqual(0))) != 0)
                        {
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                {
                                    HTuple ExpTmpLocalVar_ContourRows = hv_ContourRows.TupleConcat(0);
                                    hv_ContourRows.Dispose();
                                    hv_ContourRows = ExpTmpLocalVar_ContourRows;
                                }
                            }
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                {
                                    // The appended row-0 point reuses the last column, so the
                                    // contour ends with a vertical leg to the top border.
                                    HTuple ExpTmpLocalVar_ContourCols = hv_ContourCols.TupleConcat(
                                        hv_ContourCols.TupleSelect((new HTuple(hv_ContourCols.TupleLength()
                                        )) - 1));
                                    hv_ContourCols.Dispose();
                                    hv_ContourCols = ExpTmpLocalVar_ContourCols;
                                }
                            }
                        }
                    }
                    else
                    {
                        // For a downward or level trace the order is reversed. Example: a contour
                        // from (12,300) to (980,340) in a 1000-row image becomes (0,300), (12,300)
                        // … (980,340), (1000,340).
                        if ((int)(new HTuple(((hv_ContourRows.TupleSelect(0))).TupleNotEqual(
                            0))) != 0)
                        {
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                {
                                    HTuple ExpTmpLocalVar_ContourRows = new HTuple(0).TupleConcat(hv_ContourRows);
                                    hv_ContourRows.Dispose();
                                    hv_ContourRows = ExpTmpLocalVar_ContourRows;
                                }
                            }
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                {
                                    HTuple ExpTmpLocalVar_ContourCols = ((hv_ContourCols.TupleSelect(
                                        0))).TupleConcat(hv_ContourCols);
                                    hv_ContourCols.Dispose();
                                    hv_ContourCols = ExpTmpLocalVar_ContourCols;
                                }
                            }
                        }
                        // The final point is extended to row Height unless it already sits there.
                        // This keeps the ends from being duplicated.
                        if ((int)(new HTuple(((hv_ContourRows.TupleSelect((new HTuple(hv_ContourRows.TupleLength()
                            )) - 1))).TupleNotEqual(hv_Height))) != 0)
                        {
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                {
                                    HTuple ExpTmpLocalVar_ContourRows = hv_ContourRows.TupleConcat(hv_Height);
                                    hv_ContourRows.Dispose();
                                    hv_ContourRows = ExpTmpLocalVar_ContourRows;
                                }
                            }
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                {
                                    HTuple ExpTmpLocalVar_ContourCols = hv_ContourCols.TupleConcat(
                                        hv_ContourCols.TupleSelect((new HTuple(hv_ContourCols.TupleLength()
                                        )) - 1));
                                    hv_ContourCols.Dispose();
                                    hv_ContourCols = ExpTmpLocalVar_ContourCols;
                                }
                            }
                        }
                    }
                }

                hv_outPointRows.Dispose();
                // The out point tuples are copies of the extended lists, so later disposals of
                // ContourRows/ContourCols do not affect them.
                hv_outPointRows = new HTuple(hv_ContourRows);
                hv_outPointCols.Dispose();
                hv_outPointCols = new HTuple(hv_ContourCols);
                // The smoothed contour is replaced by a polygon through the extended points. Both
                // the returned contour and the intersections below use the border-reaching shape.
                ho_ResultContour.Dispose();
                HOperatorSet.GenContourPolygonXld(out ho_ResultContour, hv_outPointRows,
                    hv_outPointCols);

                hv_OutRows.Dispose();
                hv_OutRows = new HTuple();
                hv_OutColumns.Dispose();
                hv_OutColumns = new HTuple();
                // Each of the four inner breakpoints gets a horizontal line at its row, spanning
                // 1000 columns to either side. A line can cross the polygon zero, one or several
                // times, and every crossing is appended. OutRows can therefore hold a number of
                // entries other than four and cannot be matched to breakpoints by index.
                for (hv_PointIndex = 0; (int)hv_PointIndex <= (int)((new HTuple(hv_xCoords.TupleLength()
                    )) - 1); hv_PointIndex = (int)hv_PointIndex + 1)
                {
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_Row.Dispose(); hv_Column.Dispose(); hv_Dist.Dispose();
                        HOperatorSet.IntersectionLineContourXld(ho_ResultContour, hv_xCoords.TupleSelect(
                            hv_PointIndex), hv_yCoords.TupleSelect(hv_PointIndex) - 1000, hv_xCoords.TupleSelect(
                            hv_PointIndex), hv_yCoords.TupleSelect(hv_PointIndex) + 1000, out hv_Row,
                            out hv_Column, out hv_Dist);
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        {
                            HTuple ExpTmpLocalVar_OutRows;
                            ExpTmpLocalVar_OutRows = hv_OutRows.TupleConcat(hv_Row);
                            hv_OutRows.Dispose();
                            hv_OutRows = ExpTmpLocalVar_OutRows;
                        }
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        {
                            HTuple ExpTmpLocalVar_OutColumns;
                            ExpTmpLocalVar_OutColumns = hv_OutColumns.TupleConcat(hv_Column);
                            hv_OutColumns.Dispose();
                            hv_OutColumns = ExpTmpLocalVar_OutColumns;
                        }
                    }
                }
                // Drawing happens only when an HDevelop window is open. The image is drawn first
                // so that the contour shows on top of it.
                if (HDevWindowStack.IsOpen())
                {
                    HOperatorSet.DispObj(ho_image, HDevWindowStack.GetActive());
                }
                if (HDevWindowStack.IsOpen())
                {
                    HOperatorSet.DispObj(ho_ResultContour, HDevWindowStack.GetActive());
                }

                // ho_ResultContour is left alive because it is an output owned by the caller. Only
                // internal objects are released here.
                ho_Contour.Dispose();

                hv_EdgeRows.Dispose();
                hv_EdgeCols.Dispose();
                hv_Qr.Dispose();
                hv_Qc.Dispose();
                hv_Pr.Dispose();
                hv_Pc.Dispose();
                hv_xCoords.Dispose();
                hv_yCoords.Dispose();
                hv_Distance.Dispose();
                hv_angle.Dispose();
                hv_Index.Dispose();
                hv_Hom.Dispose();
                hv_regionLineP2Rows.Dispose();
                hv_regionLineP2Cols.Dispose();
                hv_TmpEdgeRow.Dispose();
                hv_TmpEdgeCol.Dispose();
                hv_ContourRows.Dispose();
                hv_ContourCols.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_PointIndex.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Dist.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // The same locals as on the success path are released before the exception is
                // rethrown. The out parameters are not disposed on this path.
                ho_Contour.Dispose();

                hv_EdgeRows.Dispose();
                hv_EdgeCols.Dispose();
                hv_Qr.Dispose();
                hv_Qc.Dispose();
                hv_Pr.Dispose();
                hv_Pc.Dispose();
                hv_xCoords.Dispose();
                hv_yCoords.Dispose();
                hv_Distance.Dispose();
                hv_angle.Dispose();
                hv_Index.Dispose();
                hv_Hom.Dispose();
                hv_regionLineP2Rows.Dispose();
                hv_regionLineP2Cols.Dispose();
                hv_TmpEdgeRow.Dispose();
                hv_TmpEdgeCol.Dispose();
                hv_ContourRows.Dispose();
                hv_ContourCols.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_PointIndex.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Dist.Dispose();

                throw HDevExpDefaultException;
            }
        }


        /// <summary>
        /// Cuts ho_Contour with vertical lines at 49 evenly spaced columns and gets two points per
        /// line from Get_Max_Min_Point. ho_OutContour receives a closed polygon that runs along the
        /// "Max" points from left to right and back along the "Min" points from right to left. The
        /// caller owns ho_OutContour.
        /// </summary>
        private void Get_First_Belt(HObject ho_Image, HObject ho_Contour, out HObject ho_OutContour)
        {




            // Local iconic variables 

            HObject ho_RegionLine1;

            // Local control variables 

            HTuple hv_ImageXSize = new HTuple(), hv_ImageYSize = new HTuple();
            HTuple hv_ImageContourX = new HTuple(), hv_ImageContourY = new HTuple();
            HTuple hv_MaxY = new HTuple(), hv_MarginTop_X = new HTuple();
            HTuple hv_MarginTop_Y = new HTuple(), hv_MarginCenter_X = new HTuple();
            HTuple hv_MarginCenter_Y = new HTuple(), hv_Step = new HTuple();
            HTuple hv_Index = new HTuple(), hv_Row = new HTuple();
            HTuple hv_Column = new HTuple(), hv_Dist = new HTuple();
            HTuple hv_SortIndex = new HTuple(), hv_MinPointRow = new HTuple();
            HTuple hv_MinPointCol = new HTuple(), hv_MaxPointRow = new HTuple();
            HTuple hv_MaxPointCol = new HTuple(), hv_X_inverse = new HTuple();
            HTuple hv_Y_inverse = new HTuple();
            //Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_OutContour);
            HOperatorSet.GenEmptyObj(out ho_RegionLine1);
            try
            {
                hv_ImageXSize.Dispose(); hv_ImageYSize.Dispose();
                // GetImageSize returns width first and then height. ImageYSize is therefore the
                // image height, which is used as the bottom end of each vertical line.
                HOperatorSet.GetImageSize(ho_Image, out hv_ImageXSize, out hv_ImageYSize);
                hv_ImageContourX.Dispose(); hv_ImageContourY.Dispose();
                // GetContourXld returns rows first and then columns. ImageContourX therefore holds
                // rows, and MaxY is the largest column on the contour.
                HOperatorSet.GetContourXld(ho_Contour, out hv_ImageContourX, out hv_ImageContourY);
                hv_MaxY.Dispose();
                HOperatorSet.TupleMax(hv_ImageContourY, out hv_MaxY);
                hv_MarginTop_X.Dispose();
                hv_MarginTop_X = new HTuple();
                hv_MarginTop_Y.Dispose();
                hv_MarginTop_Y = new HTuple();
                hv_MarginCenter_X.Dispose();
                hv_MarginCenter_X = new HTuple();
                hv_MarginCenter_Y.Dispose();
                hv_MarginCenter_Y = new HTuple();

                hv_Step.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Multiplying by 1.0 forces real division. Example: MaxY 1000 gives Step 20,
                    // so lines are placed at columns 20, 40 … 980. Column 0 and MaxY itself are
                    // never sampled.
                    hv_Step = hv_MaxY * 1.0 / 50;
                }
                // Index runs from 1 to 49. Every margin tuple therefore ends with 49 entries,
                // ordered by increasing column.
                for (hv_Index = 1; (int)hv_Index <= 49; hv_Index = (int)hv_Index + 1)
                {
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        ho_RegionLine1.Dispose();
                        // The region line is rebuilt on every pass at the same column as the
                        // intersection line, and it is released after the loop.
                        HOperatorSet.GenRegionLine(out ho_RegionLine1, 0, hv_Index * hv_Step, hv_ImageYSize,
                            hv_Index * hv_Step);
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_Row.Dispose(); hv_Column.Dispose(); hv_Dist.Dispose();
                        // Each line runs from row 0 to the image height at column Index*Step and
                        // returns every point where it crosses the contour.
                        HOperatorSet.IntersectionLineContourXld(ho_Contour, 0, hv_Index * hv_Step,
                            hv_ImageYSize, hv_Index * hv_Step, out hv_Row, out hv_Column, out hv_Dist);
                    }
                    hv_SortIndex.Dispose();
                    // Sorting by row puts the topmost crossing at index 0 and the bottommost at
                    // the end. The columns are reordered with the same index, so the row and
                    // column pairs stay matched.
                    HOperatorSet.TupleSortIndex(hv_Row, out hv_SortIndex);
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        {
                            HTuple ExpTmpLocalVar_Row;
                            ExpTmpLocalVar_Row = hv_Row.TupleSelect(hv_SortIndex);
                            hv_Row.Dispose();
                            hv_Row = ExpTmpLocalVar_Row;
                        }
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        {
                            HTuple ExpTmpLocalVar_Column;
                            ExpTmpLocalVar_Column = hv_Column.TupleSelect(hv_SortIndex);
                            hv_Column.Dispose();
                            hv_Column = ExpTmpLocalVar_Column;
                        }
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_MinPointRow.Dispose(); hv_MinPointCol.Dispose();
                        // The "Min" search receives the bottommost crossing first and the topmost
                        // second. If a line misses the contour, selecting from the empty Row tuple
                        // raises a HalconException, which the catch rethrows.
                        Get_Max_Min_Point(ho_Image, hv_Row.TupleSelect((new HTuple(hv_Row.TupleLength()
                            )) - 1), hv_Column.TupleSelect((new HTuple(hv_Row.TupleLength()
                            )) - 1), hv_Row.TupleSelect(0), hv_Column.TupleSelect(0), 10, 1, "Min",
                            out hv_MinPointRow, out hv_MinPointCol);
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_MaxPointRow.Dispose(); hv_MaxPointCol.Dispose();
                        // The "Max" search starts from the point the "Min" search returned and
                        // reuses the topmost crossing. It must therefore run after the "Min" call.
                        Get_Max_Min_Point(ho_Image, hv_MinPointRow, hv_MinPointCol, hv_Row.TupleSelect(
                            0), hv_Column.TupleSelect(0), 10, 1, "Max", out hv_MaxPointRow, out hv_MaxPointCol);
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        {
                            HTuple ExpTmpLocalVar_MarginTop_X;
                            // "Max" results build the upper chain (MarginTop) and "Min" results
                            // the lower chain (MarginCenter), with one point per vertical line.
                            ExpTmpLocalVar_MarginTop_X = hv_MarginTop_X.TupleConcat(hv_MaxPointRow);
                            hv_MarginTop_X.Dispose();
                            hv_MarginTop_X = ExpTmpLocalVar_MarginTop_X;
                        }
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        {
                            HTuple ExpTmpLocalVar_MarginTop_Y;
                            ExpTmpLocalVar_MarginTop_Y = hv_MarginTop_Y.TupleConcat(hv_MaxPointCol);
                            hv_MarginTop_Y.Dispose();
                            hv_MarginTop_Y = ExpTmpLocalVar_MarginTop_Y;
                        }
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        {
                            HTuple ExpTmpLocalVar_MarginCenter_X;
                            ExpTmpLocalVar_MarginCenter_X = hv_MarginCenter_X.TupleConcat(hv_MinPointRow);
                            hv_MarginCenter_X.Dispose();
                            hv_MarginCenter_X = ExpTmpLocalVar_MarginCenter_X;
                        }
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        {
                            HTuple ExpTmpLocalVar_MarginCenter_Y;
                            ExpTmpLocalVar_MarginCenter_Y = hv_MarginCenter_Y.TupleConcat(hv_MinPointCol);
                            hv_MarginCenter_Y.Dispose();
                            hv_MarginCenter_Y = ExpTmpLocalVar_MarginCenter_Y;
                        }
                    }
                }
                hv_X_inverse.Dispose();
                // TupleInverse reverses the order, so the MarginCenter chain runs from the
                // rightmost column back to the leftmost.
                HOperatorSet.TupleInverse(hv_MarginCenter_X, out hv_X_inverse);
                hv_Y_inverse.Dispose();
                HOperatorSet.TupleInverse(hv_MarginCenter_Y, out hv_Y_inverse);
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    ho_OutContour.Dispose();
                    // Both tuples hold 101 entries. The rows are Top[0], 49 top rows, 49 reversed
                    // center rows, Center[0] and Top[0]. The columns are 0, 49 top columns, 49
                    // reversed center columns, 0 and 0. The path starts at column 0, runs right
                    // along the top chain and back left along the center chain, then drops to
                    // column 0 and closes where it began.
                    HOperatorSet.GenContourPolygonXld(out ho_OutContour, ((((((hv_MarginTop_X.TupleSelect(
                        0))).TupleConcat(hv_MarginTop_X)).TupleConcat(hv_X_inverse)).TupleConcat(
                        hv_MarginCenter_X.TupleSelect(0))).TupleConcat(hv_MarginTop_X.TupleSelect(
                        0))), ((new HTuple(0)).TupleConcat(hv_MarginTop_Y)).TupleConcat(hv_Y_inverse).TupleConcat(
                        (new HTuple(0)).TupleConcat(0)));
                }

                // Only internal objects are released here. ho_OutContour goes back to the caller.
                ho_RegionLine1.Dispose();

                hv_ImageXSize.Dispose();
                hv_ImageYSize.Dispose();
                hv_ImageContourX.Dispose();
                hv_ImageContourY.Dispose();
                hv_MaxY.Dispose();
                hv_MarginTop_X.Dispose();
                hv_MarginTop_Y.Dispose();
                hv_MarginCenter_X.Dispose();
                hv_MarginCenter_Y.Dispose();
                hv_Step.Dispose();
                hv_Index.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Dist.Dispose();
                hv_SortIndex.Dispose();
                hv_MinPointRow.Dispose();
                hv_MinPointCol.Dispose();
                hv_MaxPointRow.Dispose();
                hv_MaxPointCol.Dispose();
                hv_X_inverse.Dispose();
                hv_Y_inverse.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // Locals are released before the exception is passed on unchanged. ho_OutContour
                // is not disposed on this path.
                ho_RegionLine1.Dispose();

                hv_ImageXSize.Dispose();
                hv_ImageYSize.Dispose();
                hv_ImageContourX.Dispose();
                hv_ImageContourY.Dispose();
                hv_MaxY.Dispose();
                hv_MarginTop_X.Dispose();
                hv_MarginTop_Y.Dispose();
                hv_MarginCenter_X.Dispose();
                hv_MarginCenter_Y.Dispose();
                hv_Step.Dispose();
                hv_Index.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Dist.Dispose();
                hv_SortIndex.Dispose();
                hv_MinPointRow.Dispose();
                hv_MinPointCol.Dispose();
                hv_MaxPointRow.Dispose();
                hv_MaxPointCol.Dispose();
                hv_X_inverse.Dispose();
                hv_Y_inverse.Dispose();

                throw HDevExpDefaultException;
            }
        }
    }
}
