/*
 * Traces an edge through an image in five steps from a start point toward an end point, and
 * returns it as an XLD contour. A reference contour places each search segment. Get_Edge_XLD
 * probes the reference contour with horizontal lines and offsets the segment columns by
 * MeasureLength. It collects the points Get_Edge_Points returns for each segment, smooths the
 * resulting polyline, and stretches its ends to the bottom and top image rows. Get_Edge_XLD_COPY_1
 * does the same walk with vertical probe lines and row offsets, and returns only the smoothed
 * contour. In both, each step's segment end becomes the next step's start, so the five steps
 * depend on running in order.
 */
using HalconDotNet;
namespace RalroRex
{
    internal partial class XD_SeamSizeSort : HBasic
    {
        /// <summary>
        /// Returns the traced edge both as ResultContour and as the point tuples outPointRows and
        /// outPointCols, which hold the same points. Throughout, tuples named with X hold rows and
        /// those named with Y hold columns, because HALCON's intersection and contour operators
        /// return rows first. UpContour has to cross horizontal lines near StartRow and near each
        /// step point for the segments to be placed.
        /// </summary>
        public void Get_Edge_XLD(HObject ho_image, HObject ho_UpContour, out HObject ho_ResultContour,
            HTuple hv_StartRow, HTuple hv_StartColumn, HTuple hv_EndRow, HTuple hv_EndColumn, HTuple hv_MeasureTransition,
            HTuple hv_MeasureThreshold, HTuple hv_MeasureLength, out HTuple hv_outPointRows, out HTuple hv_outPointCols)
        {
            HObject ho_LineContour;
            HTuple hv_PointX = new HTuple();
            HTuple hv_PointY = new HTuple();
            HTuple hv_PointXload = new HTuple();
            HTuple hv_PointYload = new HTuple();
            HTuple hv_ResultPoint = new HTuple();

            HTuple hv_Row1 = new HTuple(), hv_Column1 = new HTuple();
            HTuple hv_Row2 = new HTuple(), hv_Column2 = new HTuple();
            HTuple hv_Index = new HTuple();
            HTuple hv_TmpPointX = new HTuple();
            HTuple hv_TmpPointY = new HTuple(), hv_TmpUpPointX = new HTuple();
            HTuple hv_TmpUpPointY = new HTuple();
            HTuple hv_Distance = new HTuple(), hv_TmpRows = new HTuple();
            HTuple hv_TmpColumns = new HTuple(), hv_T_Angle = new HTuple();
            HTuple hv_HomMat2D = new HTuple(), hv_TransRow = new HTuple(), hv_TransCol = new HTuple();
            HTuple hv_RowsXLD = new HTuple();
            HTuple hv_ColsXLD = new HTuple(), hv_Width = new HTuple(), hv_Height = new HTuple();
            // Both objects start empty so that every Dispose call below, including those in the
            // catch block, acts on an existing object.
            HOperatorSet.GenEmptyObj(out ho_ResultContour);
            HOperatorSet.GenEmptyObj(out ho_LineContour);

            // The outputs start as empty tuples and are only replaced once the whole trace has
            // finished.
            hv_outPointRows = new HTuple();
            hv_outPointCols = new HTuple();

            try
            {
                // PointX and PointY accumulate the edge rows and columns from all five steps, so
                // they are reset before the loop.
                hv_PointX.Dispose();
                hv_PointX = new HTuple();
                hv_PointY.Dispose();
                hv_PointY = new HTuple();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_PointXload.Dispose(); hv_PointYload.Dispose(); hv_ResultPoint.Dispose();
                    HOperatorSet.IntersectionLineContourXld(ho_UpContour, hv_StartRow - 10, hv_StartColumn - 10000, hv_StartRow - 10, hv_StartColumn + 10000, out hv_PointXload, out hv_PointYload, out hv_ResultPoint);
                }

                hv_Row1.Dispose();
                // The first segment starts at StartRow itself, not on the probe line, so it begins
                // 10 rows further down than the crossing.
                hv_Row1 = new HTuple(hv_StartRow);
                hv_Column1.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // The crossing column shifted by MeasureLength. With several crossings this
                    // holds several values, and only the first is used later through
                    // TupleSelect(0). With no crossing, arithmetic on the empty tuple leaves it
                    // empty, which the check below catches.
                    hv_Column1 = hv_PointYload + hv_MeasureLength;
                }
                hv_Row2.Dispose();
                // Placeholders, overwritten by the first loop pass.
                hv_Row2 = 0;
                hv_Column2.Dispose();
                hv_Column2 = 0;
                // Fallback when the probe line misses UpContour: the column of the contour's first
                // point is taken instead, with the same MeasureLength offset. For example, a first
                // contour point at column 240 and MeasureLength 30 give Column1 = 270.
                if ((int)(new HTuple(((new HTuple(hv_Column1.TupleLength())).TupleLessEqual(0))
                    )) != 0)
                {
                    hv_TmpUpPointX.Dispose();
                    hv_TmpUpPointY.Dispose();
                    HOperatorSet.GetContourXld(ho_UpContour, out hv_TmpUpPointX, out hv_TmpUpPointY);
                    hv_Column1.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_Column1 = ((hv_TmpUpPointY.TupleSelect(0))) + hv_MeasureLength;
                    }
                }
                // Distance is the start-to-end distance minus 10,
                // split into five steps below. For example, a distance of 510 gives 500, so each
                // step is 100 pixels.
                hv_Distance.Dispose(); HOperatorSet.DistancePp(hv_StartRow, hv_StartColumn, hv_EndRow, hv_EndColumn, out hv_Distance);
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    {
                        HTuple ExpTmpOutVar_0;
                        ExpTmpOutVar_0 = hv_Distance - 10;
                        hv_Distance.Dispose();
                        hv_Distance = ExpTmpOutVar_0;
                    }
                }
                // The angle in radians of the start-to-end direction against the column axis. It
                // turns every step from a pure column shift into a move along that direction.
                hv_T_Angle.Dispose(); HOperatorSet.AngleLx(hv_StartRow, hv_StartColumn, hv_EndRow, hv_EndColumn, out hv_T_Angle);
                // Runs five passes for five steps of Distance/5. Each pass searches one segment
                // and then moves the start point to that segment's end.
                for (hv_Index = 0; (int)hv_Index <= 4; hv_Index = (int)hv_Index + 1)
                {
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_HomMat2D.Dispose();
                        // The source and target points are the same, so this matrix is a pure
                        // rotation by T_Angle about the current start point, with no translation.
                        HOperatorSet.VectorAngleToRigid(hv_Row1.TupleSelect(0), hv_Column1.TupleSelect(0), 0,
                            hv_Row1.TupleSelect(0), hv_Column1.TupleSelect(0), hv_T_Angle, out hv_HomMat2D);
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_TransRow.Dispose(); hv_TransCol.Dispose();
                        // Shifts the current point one fifth of Distance along the columns and then
                        // rotates it. The result is the next nominal position on the start-to-end
                        // line.
                        HOperatorSet.AffineTransPoint2d(hv_HomMat2D, hv_Row1.TupleSelect(0), hv_Column1.TupleSelect(0) + (hv_Distance / 5), out hv_TransRow, out hv_TransCol);
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_PointXload.Dispose(); hv_PointYload.Dispose(); hv_ResultPoint.Dispose();
                        HOperatorSet.IntersectionLineContourXld(ho_UpContour, hv_TransRow + 10, hv_TransCol - 10000, hv_TransRow + 10, hv_TransCol + 10000, out hv_PointXload, out hv_PointYload, out hv_ResultPoint);
                    }
                    hv_Row2.Dispose();
                    // Every crossing of a horizontal line lies on that line, so Row2 equals
                    // TransRow + 10 once per crossing. With no crossing, Row2 and Column2 are
                    // empty.
                    hv_Row2 = new HTuple(hv_PointXload);
                    hv_Column2.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // Applies the same MeasureLength column offset as the start point, so the
                        // segment end stays the same distance from the contour.
                        hv_Column2 = hv_PointYload + hv_MeasureLength;
                    }
                    // On the last step the segment ends at EndRow instead of at the crossing row,
                    // so the trace reaches the requested end row. Its column still comes from the
                    // contour crossing.
                    if ((int)(new HTuple(hv_Index.TupleEqual(4))) != 0)
                    {
                        hv_TmpPointX.Dispose();
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_TmpPointX = new HTuple();
                            hv_TmpPointX = hv_TmpPointX.TupleConcat(hv_Row1, hv_EndRow);
                        }
                        hv_TmpPointY.Dispose();
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_TmpPointY = new HTuple();
                            hv_TmpPointY = hv_TmpPointY.TupleConcat(hv_Column1, hv_Column2);
                        }
                    }
                    else
                    {
                        // Earlier steps run from the current start to the crossing found for this
                        // step.
                        hv_TmpPointX.Dispose();
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_TmpPointX = new HTuple();
                            hv_TmpPointX = hv_TmpPointX.TupleConcat(hv_Row1, hv_Row2);
                        }
                        hv_TmpPointY.Dispose();
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_TmpPointY = new HTuple();
                            hv_TmpPointY = hv_TmpPointY.TupleConcat(hv_Column1, hv_Column2);
                        }
                    }
                    hv_TmpRows.Dispose();
                    hv_TmpColumns.Dispose();
                    // Passes this segment to Get_Edge_Points with the fixed values 15, 3 and 1,
                    // the caller's threshold and transition, and "first". Whatever rows and
                    // columns it returns are appended below in step order.
                    Get_Edge_Points(ho_image, hv_TmpPointX, hv_TmpPointY, 15, 3, 1, hv_MeasureThreshold,
                        "first", hv_MeasureTransition, out hv_TmpRows, out hv_TmpColumns);
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        {
                            HTuple ExpTmpOutVar_0;
                            // Appending keeps the points of step 0 before those of step 4, so the
                            // polyline built after the loop follows the walk direction.
                            ExpTmpOutVar_0 = hv_PointX.TupleConcat(hv_TmpRows);
                            hv_PointX.Dispose();
                            hv_PointX = ExpTmpOutVar_0;
                        }
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        {
                            HTuple ExpTmpOutVar_0;
                            ExpTmpOutVar_0 = hv_PointY.TupleConcat(hv_TmpColumns);
                            hv_PointY.Dispose();
                            hv_PointY = ExpTmpOutVar_0;
                        }
                    }
                    hv_Row1.Dispose();
                    // The end of this segment becomes the start of the next, so the next rotation
                    // centre and probe are based on this crossing.
                    hv_Row1 = new HTuple(hv_Row2);
                    hv_Column1.Dispose();
                    hv_Column1 = new HTuple(hv_Column2);
                }
                ho_LineContour.Dispose();
                // Joins all collected edge points into one polyline in the order they were found.
                // It is then smoothed over 19 points, which evens out jitter between the
                // separately measured segments.
                HOperatorSet.GenContourPolygonXld(out ho_LineContour, hv_PointX, hv_PointY);
                ho_ResultContour.Dispose();
                HOperatorSet.SmoothContoursXld(ho_LineContour, out ho_ResultContour, 19);
                hv_RowsXLD.Dispose();
                hv_ColsXLD.Dispose();
                // The smoothed points are read back so that the border extension below can work on
                // plain tuples.
                HOperatorSet.GetContourXld(ho_ResultContour, out hv_RowsXLD, out hv_ColsXLD);
                hv_Width.Dispose();
                hv_Height.Dispose();
                // Height is the row used as the bottom border below. It is one row past the last
                // pixel row.
                HOperatorSet.GetImageSize(ho_image, out hv_Width, out hv_Height);
                // Only a contour with points is extended. With no points, the outputs stay empty
                // tuples.
                if ((int)(new HTuple(((new HTuple(hv_RowsXLD.TupleLength())).TupleGreater(0))
                    )) != 0)
                {
                    // If the contour does not start on row Height, a point on row Height with the
                    // first point's column is put in front, so the edge drops straight to the
                    // bottom border. For example, with Height 1024 and a first point at (350,
                    // 412), the point (1024, 412) is prepended.
                    if ((int)(new HTuple(((hv_RowsXLD.TupleSelect(0)).TupleNotEqual(hv_Height))
                        )) != 0)
                    {
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            {
                                HTuple ExpTmpOutVar_0;
                                // Rows and columns are extended together so that both tuples keep
                                // the same length and stay paired point by point.
                                ExpTmpOutVar_0 = hv_Height.TupleConcat(hv_RowsXLD);
                                hv_RowsXLD.Dispose();
                                hv_RowsXLD = ExpTmpOutVar_0;
                            }
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            {
                                HTuple ExpTmpOutVar_0;
                                ExpTmpOutVar_0 = hv_ColsXLD.TupleSelect(0).TupleConcat(hv_ColsXLD);
                                hv_ColsXLD.Dispose();
                                hv_ColsXLD = ExpTmpOutVar_0;
                            }
                        }
                    }
                    // Likewise, if the last point is not on row 0, a point on row 0 with the last
                    // point's column is appended, so the edge reaches the top border. A last point
                    // at (20, 455) adds (0, 455).
                    if ((int)(new HTuple(((hv_RowsXLD.TupleSelect(new HTuple(hv_RowsXLD.TupleLength()) - 1)).TupleNotEqual(0))
                        )) != 0)
                    {
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            {
                                HTuple ExpTmpOutVar_0;
                                ExpTmpOutVar_0 = hv_RowsXLD.TupleConcat(0);
                                hv_RowsXLD.Dispose();
                                hv_RowsXLD = ExpTmpOutVar_0;
                            }
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            {
                                HTuple ExpTmpOutVar_0;
                                ExpTmpOutVar_0 = hv_ColsXLD.TupleConcat(hv_ColsXLD.TupleSelect(new HTuple(hv_ColsXLD.TupleLength()) - 1));
                                hv_ColsXLD.Dispose();
                                hv_ColsXLD = ExpTmpOutVar_0;
                            }
                        }
                    }
                }

                hv_outPointRows.Dispose();
                // The extended points are returned. ResultContour is then rebuilt from them as a
                // plain polygon, replacing the smoothed contour so that the contour and the point
                // outputs match exactly.
                hv_outPointRows = new HTuple(hv_RowsXLD);
                hv_outPointCols.Dispose();
                hv_outPointCols = new HTuple(hv_ColsXLD);
                ho_ResultContour.Dispose();
                HOperatorSet.GenContourPolygonXld(out ho_ResultContour, hv_outPointRows, hv_outPointCols);

                // All 26 local tuples and objects are released here on success. The outputs are
                // left to the caller.
                ho_LineContour.Dispose();
                hv_PointX.Dispose();
                hv_PointY.Dispose();
                hv_PointXload.Dispose();
                hv_PointYload.Dispose();
                hv_ResultPoint.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_TmpUpPointX.Dispose();
                hv_TmpUpPointY.Dispose();
                hv_Distance.Dispose();
                hv_T_Angle.Dispose();
                hv_Index.Dispose();
                hv_HomMat2D.Dispose();
                hv_TransRow.Dispose();
                hv_TransCol.Dispose();
                hv_TmpPointX.Dispose();
                hv_TmpPointY.Dispose();
                hv_TmpRows.Dispose();
                hv_TmpColumns.Dispose();
                hv_RowsXLD.Dispose();
                hv_ColsXLD.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
            }
            catch (HalconException HDevExpDefaultException)
            {
                // On a HALCON error the same 26 locals are released and the original exception is
                // rethrown, so the caller sees the failure. The outputs are not disposed here.
                ho_LineContour.Dispose();
                hv_PointX.Dispose();
                hv_PointY.Dispose();
                hv_PointXload.Dispose();
                hv_PointYload.Dispose();
                hv_ResultPoint.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_TmpUpPointX.Dispose();
                hv_TmpUpPointY.Dispose();
                hv_Distance.Dispose();
                hv_T_Angle.Dispose();
                hv_Index.Dispose();
                hv_HomMat2D.Dispose();
                hv_TransRow.Dispose();
                hv_TransCol.Dispose();
                hv_TmpPointX.Dispose();
                hv_TmpPointY.Dispose();
                hv_TmpRows.Dispose();
                hv_TmpColumns.Dispose();
                hv_RowsXLD.Dispose();
                hv_ColsXLD.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();

                throw HDevExpDefaultException;
            }
        }

        /// <summary>
        /// Vertical counterpart of Get_Edge_XLD. It probes UpContour with vertical lines, shifts
        /// rows by MeasureLength, ends the last segment at column Width, and returns the smoothed
        /// contour without a border extension or point outputs. HALCON errors inside the walk are
        /// stored in hv_Exception and not rethrown. In that case the caller gets whatever
        /// ResultContour held at the time, which is the empty object if the error came before
        /// smoothing.
        /// </summary>
        public void Get_Edge_XLD_COPY_1(HObject ho_image, HObject ho_UpContour, out HObject ho_ResultContour,
            HTuple hv_StartRow, HTuple hv_StartColumn, HTuple hv_EndRow, HTuple hv_EndColumn,
            HTuple hv_MeasureTransition, HTuple hv_MeasureThreshold, HTuple hv_MeasureLength)
        {
            HObject ho_TmpCross, ho_Cross, ho_LineContour;
            HTuple hv_OriRow = new HTuple(), hv_OriCol = new HTuple();
            HTuple hv_PointX = new HTuple(), hv_PointY = new HTuple();
            HTuple hv_ResultPoint = new HTuple();
            HTuple hv_Row1 = new HTuple(), hv_Column1 = new HTuple();
            HTuple hv_Row2 = new HTuple(), hv_Column2 = new HTuple();
            HTuple hv_Width = new HTuple(),
                hv_Height = new HTuple(), hv_Distance = new HTuple();
            HTuple hv_T_Angle = new HTuple(), hv_Index = new HTuple();
            HTuple hv_HomMat2D = new HTuple();
            HTuple hv_PointXload = new HTuple(), hv_PointYload = new HTuple();
            HTuple hv_TmpPointX = new HTuple(), hv_TmpPointY = new HTuple();
            HTuple hv_PointXs = new HTuple(), hv_PointYs = new HTuple();
            HTuple hv_Exception = new HTuple();
            // All output and local objects start empty so that the Dispose calls on every path act
            // on existing objects.
            HOperatorSet.GenEmptyObj(out ho_ResultContour);
            HOperatorSet.GenEmptyObj(out ho_TmpCross);
            HOperatorSet.GenEmptyObj(out ho_Cross);
            HOperatorSet.GenEmptyObj(out ho_LineContour);

            try
            {
                try
                {
                    // OriRow and OriCol collect the edge rows and columns from the five steps.
                    hv_OriRow.Dispose();
                    hv_OriRow = new HTuple();
                    hv_OriCol.Dispose();
                    hv_OriCol = new HTuple();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_PointX.Dispose(); hv_PointY.Dispose(); hv_ResultPoint.Dispose();
                        // A vertical probe at column StartColumn + 10, reaching 1000 rows above
                        // and below StartRow. The crossing rows, shifted by MeasureLength, give
                        // the first segment's start row.
                        HOperatorSet.IntersectionLineContourXld(ho_UpContour, hv_StartRow - 1000, hv_StartColumn + 10, hv_StartRow + 1000, hv_StartColumn + 10, out hv_PointX, out hv_PointY, out hv_ResultPoint);
                    }

                    hv_Row1.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_Row1 = hv_PointX + hv_MeasureLength;
                    }
                    hv_Column1.Dispose();
                    // The walk starts at column 0, not at the probe column, so the first rotation
                    // centre and segment start lie on column 0.
                    hv_Column1 = 0;
                    hv_Row2.Dispose();
                    hv_Row2 = 0;
                    hv_Column2.Dispose();
                    hv_Column2 = 0;
                    hv_Width.Dispose();
                    hv_Height.Dispose();
                    // Width gives the column where the last segment ends.
                    HOperatorSet.GetImageSize(ho_image, out hv_Width, out hv_Height);
                    hv_Distance.Dispose();
                    // As in Get_Edge_XLD, the start-to-end distance minus 10 is split into five
                    // equal steps.
                    HOperatorSet.DistancePp(hv_StartRow, hv_StartColumn, hv_EndRow, hv_EndColumn, out hv_Distance);
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        {
                            HTuple ExpTmpOutVar_0;
                            ExpTmpOutVar_0 = hv_Distance - 10;
                            hv_Distance.Dispose();
                            hv_Distance = ExpTmpOutVar_0;
                        }
                    }
                    hv_T_Angle.Dispose(); HOperatorSet.AngleLx(hv_StartRow, hv_StartColumn, hv_EndRow, hv_EndColumn, out hv_T_Angle);
                    for (hv_Index = 0; (int)hv_Index <= 4; hv_Index = (int)hv_Index + 1)
                    {
                        hv_HomMat2D.Dispose();
                        // A pure rotation by T_Angle about (Row1, Column1), because the source and
                        // target points are the same.
                        HOperatorSet.VectorAngleToRigid(hv_Row1, hv_Column1, 0, hv_Row1, hv_Column1, hv_T_Angle, out hv_HomMat2D);
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_PointXload.Dispose(); hv_PointYload.Dispose();
                            // The step point is one fifth of Distance along the column axis,
                            // turned into the start-to-end direction by the rotation.
                            HOperatorSet.AffineTransPoint2d(hv_HomMat2D, hv_Row1, hv_Column1 + (hv_Distance / 5), out hv_PointXload, out hv_PointYload);
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_PointX.Dispose(); hv_PointY.Dispose(); hv_ResultPoint.Dispose();
                            // A vertical line through the step point, 1000 rows each way. Its
                            // crossings with UpContour mark this segment's end, and their column
                            // equals PointYload because they lie on that line.
                            HOperatorSet.IntersectionLineContourXld(ho_UpContour, hv_PointXload - 1000, hv_PointYload, hv_PointXload + 1000, hv_PointYload, out hv_PointX, out hv_PointY, out hv_ResultPoint);
                        }
                        hv_Row2.Dispose();
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            // The row is offset by MeasureLength, while the column is kept from
                            // the crossing, mirroring the column offset in Get_Edge_XLD.
                            hv_Row2 = hv_PointX + hv_MeasureLength;
                        }
                        hv_Column2.Dispose();
                        hv_Column2 = new HTuple(hv_PointY);
                        // The last segment keeps the crossing row but runs to column Width, the
                        // column just past the right image border, instead of to the crossing
                        // column.
                        if ((int)(new HTuple(hv_Index.TupleEqual(4))) != 0)
                        {
                            hv_TmpPointX.Dispose();
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                hv_TmpPointX = new HTuple();
                                hv_TmpPointX = hv_TmpPointX.TupleConcat(hv_Row1, hv_Row2);
                            }
                            hv_TmpPointY.Dispose();
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                hv_TmpPointY = new HTuple();
                                hv_TmpPointY = hv_TmpPointY.TupleConcat(hv_Column1, hv_Width);
                            }
                        }
                        else
                        {
                            hv_TmpPointX.Dispose();
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                hv_TmpPointX = new HTuple();
                                hv_TmpPointX = hv_TmpPointX.TupleConcat(hv_Row1, hv_Row2);
                            }
                            hv_TmpPointY.Dispose();
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                hv_TmpPointY = new HTuple();
                                hv_TmpPointY = hv_TmpPointY.TupleConcat(hv_Column1, hv_Column2);
                            }
                        }
                        ho_TmpCross.Dispose();
                        HOperatorSet.GenCrossContourXld(out ho_TmpCross, hv_TmpPointX, hv_TmpPointY, 20,
                            hv_T_Angle);
                        // Get_Edge_Points gets 5 here where Get_Edge_XLD passes 3. The other fixed
                        // values and the caller's parameters are the same, and the returned points
                        // are appended in step order.
                        hv_PointXs.Dispose(); hv_PointYs.Dispose(); Get_Edge_Points(ho_image, hv_TmpPointX,
                            hv_TmpPointY, 15, 5, 1, hv_MeasureThreshold, "first", hv_MeasureTransition, out hv_PointXs, out hv_PointYs);
                        ho_Cross.Dispose();
                        HOperatorSet.GenCrossContourXld(out ho_Cross, hv_PointXs, hv_PointYs, 6, 0.785398);
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            {
                                HTuple ExpTmpOutVar_0;
                                ExpTmpOutVar_0 = hv_OriRow.TupleConcat(hv_PointXs);
                                hv_OriRow.Dispose();
                                hv_OriRow = ExpTmpOutVar_0;
                            }
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            {
                                HTuple ExpTmpOutVar_0;
                                ExpTmpOutVar_0 = hv_OriCol.TupleConcat(hv_PointYs);
                                hv_OriCol.Dispose();
                                hv_OriCol = ExpTmpOutVar_0;
                            }
                        }
                        // The end of this segment is carried over as the next segment's start.
                        hv_Row1.Dispose();
                        hv_Row1 = new HTuple(hv_Row2);
                        hv_Column1.Dispose();
                        hv_Column1 = new HTuple(hv_Column2);
                    }
                    ho_LineContour.Dispose();
                    // Builds the collected points into a polyline in step order and smooths it
                    // over 19 points. The result is the returned contour.
                    HOperatorSet.GenContourPolygonXld(out ho_LineContour, hv_OriRow, hv_OriCol);
                    ho_ResultContour.Dispose();
                    HOperatorSet.SmoothContoursXld(ho_LineContour, out ho_ResultContour, 19);
                }
                catch (HalconException HDevExpDefaultException1)
                {
                    // Any HALCON error in the walk is turned into a tuple and kept, and execution
                    // continues with the disposals and a normal return.
                    HDevExpDefaultException1.ToHTuple(out hv_Exception);
                }
                // All 25 locals are released once the inner block ends, whether or not it failed.
                ho_TmpCross.Dispose();
                ho_Cross.Dispose();
                ho_LineContour.Dispose();
                hv_OriRow.Dispose();
                hv_OriCol.Dispose();
                hv_PointX.Dispose();
                hv_PointY.Dispose();
                hv_ResultPoint.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_Distance.Dispose();
                hv_T_Angle.Dispose();
                hv_Index.Dispose();
                hv_HomMat2D.Dispose();
                hv_PointXload.Dispose();
                hv_PointYload.Dispose();
                hv_TmpPointX.Dispose();
                hv_TmpPointY.Dispose();
                hv_PointXs.Dispose();
                hv_PointYs.Dispose();
                hv_Exception.Dispose();
            }
            catch (HalconException HDevExpDefaultException)
            {
                // Reached only when the disposals or the exception conversion above raise a HALCON
                // error. It releases the locals and rethrows that error.
                ho_TmpCross.Dispose();
                ho_Cross.Dispose();
                ho_LineContour.Dispose();
                hv_OriRow.Dispose();
                hv_OriCol.Dispose();
                hv_PointX.Dispose();
                hv_PointY.Dispose();
                hv_ResultPoint.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_Distance.Dispose();
                hv_T_Angle.Dispose();
                hv_Index.Dispose();
                hv_HomMat2D.Dispose();
                hv_PointXload.Dispose();
                hv_PointYload.Dispose();
                hv_TmpPointX.Dispose();
                hv_TmpPointY.Dispose();
                hv_PointXs.Dispose();
                hv_PointYs.Dispose();
                hv_Exception.Dispose();

                throw HDevExpDefaultException;
            }
        }
    }
}
