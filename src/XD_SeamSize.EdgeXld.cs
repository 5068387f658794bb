/*
 * Traces a seam edge as an XLD contour by walking from a start point toward an end point in five
 * equal steps, re-anchoring each step on a reference contour and measuring edge points along each
 * step's segment with Get_Edge_Points. Get_Edge_XLD anchors its steps with horizontal lines
 * through the reference contour. It then smooths the collected points, stretches the result
 * vertically to the image's bottom and top rows, and returns both the contour and its point
 * tuples. Get_Edge_XLD_COPY_1 anchors its steps with vertical lines instead, ends its last segment
 * at the image width, returns only the smoothed contour and absorbs measurement errors. Both
 * follow the HDevDisposeHelper pattern, disposing locals before they are reassigned and again on
 * exit.
 */
using HalconDotNet;
namespace RalroRex
{
    partial class XD_SeamSize
    {

        /// <summary>
        /// The start→end segment sets both the step direction and the step length (its length minus
        /// 10, split into fifths). Each step's anchor comes from ho_UpContour with its column
        /// shifted by hv_MeasureLength. Returns the smoothed edge contour extended to rows Height
        /// and 0, plus its rows and columns; a HalconException is rethrown after the locals are
        /// released.
        /// </summary>
        void Get_Edge_XLD(HObject ho_image, HObject ho_UpContour, out HObject ho_ResultContour,
            HTuple hv_StartRow, HTuple hv_StartColumn, HTuple hv_EndRow, HTuple hv_EndColumn,
            HTuple hv_MeasureTransition, HTuple hv_MeasureThreshold, HTuple hv_MeasureLength,
            out HTuple hv_outPointRows, out HTuple hv_outPointCols)
        {
            // Local iconic variables 

            HObject ho_outContour;

            // Local control variables 

            HTuple hv_rows = new HTuple(), hv_cols = new HTuple();
            HTuple hv_Row = new HTuple(), hv_Col = new HTuple();
            HTuple hv_IsOverlapping = new HTuple(), hv_Px = new HTuple();
            HTuple hv_Py = new HTuple(), hv_Qx = new HTuple(), hv_Qy = new HTuple();
            HTuple hv_UpRows = new HTuple(), hv_UpCols = new HTuple();
            HTuple hv_Distance = new HTuple(), hv_Angle = new HTuple();
            HTuple hv_i = new HTuple(), hv_HomMat2D = new HTuple();
            HTuple hv_Rows1 = new HTuple(), hv_Cols1 = new HTuple();
            HTuple hv_LineRows = new HTuple(), hv_LineCols = new HTuple();
            HTuple hv_ContourRows = new HTuple(), hv_ContourCols = new HTuple();
            HTuple hv_ResultRows = new HTuple(), hv_ResultCols = new HTuple();
            HTuple hv_Width = new HTuple(), hv_Height = new HTuple();
            // The outputs are created before the try so they hold a value even if the body throws;
            // the catch does not dispose them.
            HOperatorSet.GenEmptyObj(out ho_ResultContour);
            HOperatorSet.GenEmptyObj(out ho_outContour);
            hv_outPointRows = new HTuple();
            hv_outPointCols = new HTuple();
            try
            {
                // rows/cols collect the edge points of all five segments in pass order, so they
                // must start empty.
                hv_rows.Dispose();
                hv_rows = new HTuple();
                hv_cols.Dispose();
                hv_cols = new HTuple();

                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_Row.Dispose(); hv_Col.Dispose(); hv_IsOverlapping.Dispose();
                    // Horizontal probe at row StartRow-10, reaching 10000 columns either side of
                    // the start, so it crosses ho_UpContour anywhere within that span; Col can
                    // hold more than one intersection.
                    HOperatorSet.IntersectionLineContourXld(ho_UpContour, hv_StartRow - 10, hv_StartColumn - 10000,
                        hv_StartRow - 10, hv_StartColumn + 10000, out hv_Row, out hv_Col,
                        out hv_IsOverlapping);
                }
                hv_Px.Dispose();
                // Px holds a row and Py a column: the walk starts at row StartRow and at the
                // intersection column shifted by MeasureLength. For example, StartRow 200, Col 340
                // and MeasureLength 15 give P = (200, 355).
                hv_Px = new HTuple(hv_StartRow);
                hv_Py.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_Py = hv_Col + hv_MeasureLength;
                }
                hv_Qx.Dispose();
                // Q is only a placeholder until the first loop pass overwrites it.
                hv_Qx = 0;
                hv_Qy.Dispose();
                hv_Qy = 0;

                //若水平线与轮廓无交点，则取轮廓的第一个点
                if ((int)(new HTuple(((new HTuple(hv_Py.TupleLength())).TupleLessEqual(0)))) != 0)
                {
                    hv_UpRows.Dispose(); hv_UpCols.Dispose();
                    HOperatorSet.GetContourXld(ho_UpContour, out hv_UpRows, out hv_UpCols);
                    hv_Py.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_Py = (hv_UpCols.TupleSelect(0)) + hv_MeasureLength;
                    }
                }

                hv_Distance.Dispose();
                // Step length is the start→end distance minus 10, divided by 5 inside the loop.
                // For example, a 510-pixel segment gives Distance 500 and steps of 100 pixels.
                HOperatorSet.DistancePp(hv_StartRow, hv_StartColumn, hv_EndRow, hv_EndColumn, out hv_Distance);
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    HTuple ExpTmpLocalVar_Distance = hv_Distance - 10;
                    hv_Distance.Dispose();
                    hv_Distance = ExpTmpLocalVar_Distance;
                }
                hv_Angle.Dispose();
                // Every step is rotated by this start→end line angle, measured against the
                // horizontal axis.
                HOperatorSet.AngleLx(hv_StartRow, hv_StartColumn, hv_EndRow, hv_EndColumn, out hv_Angle);
                //先找后半段缝隙的边缘
                for (hv_i = 0; (int)hv_i <= 4; hv_i = (int)hv_i + 1)
                {
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_HomMat2D.Dispose();
                        // Source and target point are both P with source angle 0, so the transform
                        // is a pure rotation by Angle about P. It turns the column-only offset
                        // below into a step along the start→end direction.
                        HOperatorSet.VectorAngleToRigid(hv_Px.TupleSelect(0), hv_Py.TupleSelect(0), 0,
                            hv_Px.TupleSelect(0), hv_Py.TupleSelect(0), hv_Angle, out hv_HomMat2D);
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_Rows1.Dispose(); hv_Cols1.Dispose();
                        // This point lies Distance/5 columns from P, rotated about P. For example,
                        // P = (200, 355), a step of 100 and Angle 0 give (200, 455).
                        HOperatorSet.AffineTransPoint2d(hv_HomMat2D, hv_Px.TupleSelect(0), (hv_Py.TupleSelect(0)) + (hv_Distance / 5),
                            out hv_Rows1, out hv_Cols1);
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_Row.Dispose(); hv_Col.Dispose(); hv_IsOverlapping.Dispose();
                        HOperatorSet.IntersectionLineContourXld(ho_UpContour, hv_Rows1 + 10, hv_Cols1 - 10000, hv_Rows1 + 10,
                            hv_Cols1 + 10000, out hv_Row, out hv_Col, out hv_IsOverlapping);
                    }
                    hv_Qx.Dispose();
                    // Q keeps the intersection row and shifts the column by MeasureLength, the
                    // same offset given to the starting P.
                    hv_Qx = new HTuple(hv_Row);

                    hv_Qy.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_Qy = hv_Col + hv_MeasureLength;
                    }

                    //最后一段的终点取测量终点的行
                    if ((int)(new HTuple(hv_i.TupleEqual(4))) != 0)
                    {
                        hv_LineRows.Dispose();
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_LineRows = new HTuple();
                            hv_LineRows = hv_LineRows.TupleConcat(hv_Px, hv_EndRow);
                        }
                        hv_LineCols.Dispose();
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_LineCols = new HTuple();
                            hv_LineCols = hv_LineCols.TupleConcat(hv_Py, hv_Qy);
                        }
                    }
                    else
                    {
                        hv_LineRows.Dispose();
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_LineRows = new HTuple();
                            hv_LineRows = hv_LineRows.TupleConcat(hv_Px, hv_Qx);
                        }
                        hv_LineCols.Dispose();
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_LineCols = new HTuple();
                            hv_LineCols = hv_LineCols.TupleConcat(hv_Py, hv_Qy);
                        }
                    }

                    hv_ContourRows.Dispose();
                    hv_ContourCols.Dispose();
                    // Measures along the two-point line in LineRows/LineCols with the fixed
                    // arguments 15, 3, 1 and "first" plus the caller's threshold and transition.
                    // Its points are appended in pass order, so rows/cols run from the start
                    // toward the end.
                    Get_Edge_Points(ho_image, hv_LineRows, hv_LineCols, 15, 3, 1, hv_MeasureThreshold, "first",
                        hv_MeasureTransition, out hv_ContourRows, out hv_ContourCols);
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        HTuple ExpTmpLocalVar_rows = hv_rows.TupleConcat(hv_ContourRows);
                        hv_rows.Dispose();
                        hv_rows = ExpTmpLocalVar_rows;
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        HTuple ExpTmpLocalVar_cols = hv_cols.TupleConcat(hv_ContourCols);
                        hv_cols.Dispose();
                        hv_cols = ExpTmpLocalVar_cols;
                    }
                    // The next pass starts where this segment ended; after the last pass P is no
                    // longer read.
                    hv_Px.Dispose();
                    hv_Px = new HTuple(hv_Qx);
                    hv_Py.Dispose();
                    hv_Py = new HTuple(hv_Qy);
                }

                ho_outContour.Dispose();
                // The collected points, kept in measurement order, form an open polygon.
                // SmoothContoursXld then smooths it with 19 points per regression.
                HOperatorSet.GenContourPolygonXld(out ho_outContour, hv_rows, hv_cols);
                ho_ResultContour.Dispose();
                HOperatorSet.SmoothContoursXld(ho_outContour, out ho_ResultContour, 19);

                hv_ResultRows.Dispose(); hv_ResultCols.Dispose();
                // The smoothed points are read back so that both ends can be extended before the
                // final contour is rebuilt.
                HOperatorSet.GetContourXld(ho_ResultContour, out hv_ResultRows, out hv_ResultCols);
                hv_Width.Dispose();  hv_Height.Dispose();
                HOperatorSet.GetImageSize(ho_image, out hv_Width, out hv_Height);
                // Only a non-empty result is extended; an empty one flows through unchanged to
                // empty output tuples.
                if ((int)(new HTuple(((new HTuple(hv_ResultRows.TupleLength()))).TupleGreater(0))) != 0)
                {
                    //如果第一个点不在图像底边，则把图像底边加入
                    if (
                        (int)
                            (new HTuple(((hv_ResultRows.TupleSelect(0))).TupleNotEqual(
                                hv_Height))) != 0)
                    {
                        // Prepends (Height, first column), which extends the first point straight
                        // down to row Height. For example, a first point (480.5, 312) with Height
                        // 500 gets (500, 312) placed before it.
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            HTuple ExpTmpLocalVar_ResultRows = hv_Height.TupleConcat(hv_ResultRows);
                            hv_ResultRows.Dispose();
                            hv_ResultRows = ExpTmpLocalVar_ResultRows;
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            HTuple ExpTmpLocalVar_ResultCols = (hv_ResultCols.TupleSelect(0)).TupleConcat(hv_ResultCols);
                            hv_ResultCols.Dispose();
                            hv_ResultCols = ExpTmpLocalVar_ResultCols;
                        }
                    }
                    //如果最后一个点不在图像顶边，则把图像顶边加入
                    if (
                        (int)
                            (new HTuple(
                                ((hv_ResultRows.TupleSelect(
                                    (new HTuple(hv_ResultRows.TupleLength()
                                        )) -
                                    1))).TupleNotEqual(0))) != 0)
                    {
                        // Appends (0, last column) so the contour reaches row 0 straight up.
                        // Continuing the example above, the rows become [500, 480.5, …, 0].
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            HTuple ExpTmpLocalVar_ResultRows = hv_ResultRows.TupleConcat(0);
                            hv_ResultRows.Dispose();
                            hv_ResultRows = ExpTmpLocalVar_ResultRows;
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            HTuple ExpTmpLocalVar_ResultCols = hv_ResultCols.TupleConcat(hv_ResultCols.TupleSelect(new HTuple(hv_ResultCols.TupleLength())-1
                                ));
                            hv_ResultCols.Dispose();
                            hv_ResultCols = ExpTmpLocalVar_ResultCols;
                        }
                    }
                }
                // A separate HTuple is built for each output because hv_ResultRows and
                // hv_ResultCols are disposed before returning.
                hv_outPointRows.Dispose();
                hv_outPointRows = new HTuple(hv_ResultRows);

                hv_outPointCols.Dispose();
                hv_outPointCols = new HTuple(hv_ResultCols);
                ho_ResultContour.Dispose();
                // The returned contour is rebuilt from the extended points without smoothing
                // again, so the added end points stay exactly on rows Height and 0.
                HOperatorSet.GenContourPolygonXld(out ho_ResultContour, hv_outPointRows, hv_outPointCols);
                ho_outContour.Dispose();

                hv_rows.Dispose();
                hv_cols.Dispose();
                hv_Row.Dispose();
                hv_Col.Dispose();
                hv_IsOverlapping.Dispose();
                hv_Px.Dispose();
                hv_Py.Dispose();
                hv_Qx.Dispose();
                hv_Qy.Dispose();
                hv_UpRows.Dispose();
                hv_UpCols.Dispose();
                hv_Distance.Dispose();
                hv_Angle.Dispose();
                hv_i.Dispose();
                hv_HomMat2D.Dispose();
                hv_Rows1.Dispose();
                hv_Cols1.Dispose();
                hv_LineRows.Dispose();
                hv_LineCols.Dispose();
                hv_ContourRows.Dispose();
                hv_ContourCols.Dispose();
                hv_ResultRows.Dispose();
                hv_ResultCols.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // Only locals are released here. ho_ResultContour and the output tuples keep
                // whatever they held when the exception occurred, and the exception goes on to the
                // caller.
                ho_outContour.Dispose();

                hv_rows.Dispose();
                hv_cols.Dispose();
                hv_Row.Dispose();
                hv_Col.Dispose();
                hv_IsOverlapping.Dispose();
                hv_Px.Dispose();
                hv_Py.Dispose();
                hv_Qx.Dispose();
                hv_Qy.Dispose();
                hv_UpRows.Dispose();
                hv_UpCols.Dispose();
                hv_Distance.Dispose();
                hv_Angle.Dispose();
                hv_i.Dispose();
                hv_HomMat2D.Dispose();
                hv_Rows1.Dispose();
                hv_Cols1.Dispose();
                hv_LineRows.Dispose();
                hv_LineCols.Dispose();
                hv_ContourRows.Dispose();
                hv_ContourCols.Dispose();
                hv_ResultRows.Dispose();
                hv_ResultCols.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();

                throw HDevExpDefaultException;
            }
        }


        /// <summary>
        /// Uses the same five-step walk with vertical anchoring. The first anchor comes from a
        /// vertical line at column StartColumn+10, and each Q takes the intersection column with
        /// its row shifted by MeasureLength. The last segment runs to column Width, and only the
        /// smoothed contour is returned, with no end extension and no point tuples.
        /// </summary>
        void Get_Edge_XLD_COPY_1(HObject ho_image, HObject ho_UpContour, out HObject ho_ResultContour,
    HTuple hv_StartRow, HTuple hv_StartColumn, HTuple hv_EndRow, HTuple hv_EndColumn,
    HTuple hv_MeasureTransition, HTuple hv_MeasureThreshold, HTuple hv_MeasureLength)
        {
            // Local iconic variables 

            HObject ho_CrossContours, ho_outContour;
            HObject ho_PolygonPoints;

            // Local control variables 

            HTuple hv_rows = new HTuple(), hv_cols = new HTuple();
            HTuple hv_Row = new HTuple(), hv_Col = new HTuple();
            HTuple hv_IsOverlapping = new HTuple(), hv_Px = new HTuple();
            HTuple hv_Py = new HTuple(), hv_Qx = new HTuple(), hv_Qy = new HTuple();
            HTuple hv_Width = new HTuple(), hv_Height = new HTuple();
            HTuple hv_Distance = new HTuple(), hv_Angle = new HTuple();
            HTuple hv_i = new HTuple(), hv_HomMat2D = new HTuple();
            HTuple hv_Rows1 = new HTuple(), hv_Cols1 = new HTuple();
            HTuple hv_LineRows = new HTuple(), hv_LineCols = new HTuple();
            HTuple hv_ContourRows = new HTuple(), hv_ContourCols = new HTuple();
            HTuple hv_Exception = new HTuple();
            HOperatorSet.GenEmptyObj(out ho_ResultContour);
            HOperatorSet.GenEmptyObj(out ho_CrossContours);
            HOperatorSet.GenEmptyObj(out ho_PolygonPoints);
            HOperatorSet.GenEmptyObj(out ho_outContour);
            try
            {
                try
                {
                    hv_rows.Dispose();
                    hv_rows = new HTuple();
                    hv_cols.Dispose();
                    hv_cols = new HTuple();

                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_Row.Dispose(); hv_Col.Dispose(); hv_IsOverlapping.Dispose();
                        // Vertical probe 10 columns right of the start point, reaching 1000 rows
                        // up and down; its intersection row plus MeasureLength becomes the row of
                        // P.
                        HOperatorSet.IntersectionLineContourXld(ho_UpContour, hv_StartRow - 1000, hv_StartColumn + 10,
                            hv_StartRow + 1000, hv_StartColumn + 10, out hv_Row, out hv_Col, out hv_IsOverlapping);
                    }
                    hv_Px.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_Px = hv_Row + hv_MeasureLength;
                    }
                    hv_Py.Dispose();
                    // The walk starts at column 0, not at the intersection column; Py takes the
                    // value of Qy after the first pass.
                    hv_Py = 0;
                    hv_Qx.Dispose();
                    hv_Qx = 0;
                    hv_Qy.Dispose();
                    hv_Qy = 0;
                    hv_Width.Dispose(); hv_Height.Dispose();
                    // Width is needed as the end column of the last segment.
                    HOperatorSet.GetImageSize(ho_image, out hv_Width, out hv_Height);
                    hv_Distance.Dispose();
                    HOperatorSet.DistancePp(hv_StartRow, hv_StartColumn, hv_EndRow, hv_EndColumn, out hv_Distance);
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // Same step rule as Get_Edge_XLD: the start→end distance minus 10, split
                        // into five steps.
                        HTuple ExpTmpLocalVar_Distance = hv_Distance - 10;
                        hv_Distance.Dispose();
                        hv_Distance = ExpTmpLocalVar_Distance;
                    }
                    hv_Angle.Dispose();
                    HOperatorSet.AngleLx(hv_StartRow, hv_StartColumn, hv_EndRow, hv_EndColumn, out hv_Angle);
                    //先找后半段缝隙的边缘
                    for (hv_i = 0; (int)hv_i <= 4; hv_i = (int)hv_i + 1)
                    {
                        hv_HomMat2D.Dispose();
                        // Same rotation about P by Angle followed by a Distance/5 column step as
                        // in Get_Edge_XLD, but Px and Py are passed whole, without TupleSelect(0).
                        HOperatorSet.VectorAngleToRigid(hv_Px, hv_Py, 0, hv_Px, hv_Py,
                            hv_Angle, out hv_HomMat2D);
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_Rows1.Dispose(); hv_Cols1.Dispose();
                            HOperatorSet.AffineTransPoint2d(hv_HomMat2D, hv_Px, hv_Py + (hv_Distance / 5),
                                out hv_Rows1, out hv_Cols1);
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_Row.Dispose(); hv_Col.Dispose(); hv_IsOverlapping.Dispose();
                            // Re-anchors on ho_UpContour with a vertical line through the rotated
                            // point's column, 1000 rows either side. Q is the intersection shifted
                            // by MeasureLength rows, keeping its column.
                            HOperatorSet.IntersectionLineContourXld(ho_UpContour, hv_Rows1 - 1000, hv_Cols1, hv_Rows1 + 1000,
                                hv_Cols1, out hv_Row, out hv_Col, out hv_IsOverlapping);
                        }
                        hv_Qx.Dispose();
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_Qx = hv_Row + hv_MeasureLength;
                        }
                        hv_Qy.Dispose();
                        hv_Qy = new HTuple(hv_Col);

                        //最后一段的终点取图像宽度
                        if ((int)(new HTuple(hv_i.TupleEqual(4))) != 0)
                        {
                            hv_LineRows.Dispose();
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                hv_LineRows = new HTuple();
                                hv_LineRows = hv_LineRows.TupleConcat(hv_Px, hv_Qx);
                            }
                            hv_LineCols.Dispose();
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                hv_LineCols = new HTuple();
                                hv_LineCols = hv_LineCols.TupleConcat(hv_Py, hv_Width);
                            }
                        }
                        else
                        {
                            hv_LineRows.Dispose();
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                hv_LineRows = new HTuple();
                                hv_LineRows = hv_LineRows.TupleConcat(hv_Px, hv_Qx);
                            }
                            hv_LineCols.Dispose();
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                hv_LineCols = new HTuple();
                                hv_LineCols = hv_LineCols.TupleConcat(hv_Py, hv_Qy);
                            }
                        }
                        ho_CrossContours.Dispose();
                        HOperatorSet.GenCrossContourXld(out ho_CrossContours, hv_LineRows, hv_LineCols,
                        20, hv_Angle);

                        hv_ContourRows.Dispose(); hv_ContourCols.Dispose();
                        // Same measurement as in Get_Edge_XLD, except that the fifth argument is 5
                        // instead of 3; the points are appended in pass order.
                        Get_Edge_Points(ho_image, hv_LineRows, hv_LineCols, 15, 5, 1, hv_MeasureThreshold, "first",
                            hv_MeasureTransition, out hv_ContourRows, out hv_ContourCols);
                        ho_PolygonPoints.Dispose();
                        HOperatorSet.GenCrossContourXld(out ho_PolygonPoints, hv_ContourRows, hv_ContourCols, 6, 0.785398);
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            HTuple ExpTmpLocalVar_rows = hv_rows.TupleConcat(hv_ContourRows);
                            hv_rows.Dispose();
                            hv_rows = ExpTmpLocalVar_rows;
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            HTuple ExpTmpLocalVar_cols = hv_cols.TupleConcat(hv_ContourCols);
                            hv_cols.Dispose();
                            hv_cols = ExpTmpLocalVar_cols;
                        }
                        hv_Px.Dispose();
                        hv_Px = new HTuple(hv_Qx);
                        hv_Py.Dispose();
                        hv_Py = new HTuple(hv_Qy);
                    }

                    ho_outContour.Dispose();
                    // The polygon of all collected points is smoothed with 19 regression points.
                    // This contour is the only result, with no extension to the image's top or
                    // bottom rows.
                    HOperatorSet.GenContourPolygonXld(out ho_outContour, hv_rows, hv_cols);
                    ho_ResultContour.Dispose();
                    HOperatorSet.SmoothContoursXld(ho_outContour, out ho_ResultContour, 19);
                }
                catch (HalconException HDevException1)
                {
                    // Any HalconException in the block above is stored in hv_Exception and not
                    // rethrown, so the method returns normally. If the failure happened during the
                    // walk, ho_ResultContour still holds the empty object from GenEmptyObj.
                    HDevException1.ToHTuple(out hv_Exception);
                }
                ho_CrossContours.Dispose();
                ho_PolygonPoints.Dispose();
                ho_outContour.Dispose();

                hv_rows.Dispose();
                hv_cols.Dispose();
                hv_Row.Dispose();
                hv_Col.Dispose();
                hv_IsOverlapping.Dispose();
                hv_Px.Dispose();
                hv_Py.Dispose();
                hv_Qx.Dispose();
                hv_Qy.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_Distance.Dispose();
                hv_Angle.Dispose();
                hv_i.Dispose();
                hv_HomMat2D.Dispose();
                hv_Rows1.Dispose();
                hv_Cols1.Dispose();
                hv_LineRows.Dispose();
                hv_LineCols.Dispose();
                hv_ContourRows.Dispose();
                hv_ContourCols.Dispose();
                hv_Exception.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // Reached only by HalconExceptions that escape the inner handler; the locals are
                // released and the exception is rethrown.
                ho_CrossContours.Dispose();
                ho_PolygonPoints.Dispose();
                ho_outContour.Dispose();

                hv_rows.Dispose();
                hv_cols.Dispose();
                hv_Row.Dispose();
                hv_Col.Dispose();
                hv_IsOverlapping.Dispose();
                hv_Px.Dispose();
                hv_Py.Dispose();
                hv_Qx.Dispose();
                hv_Qy.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_Distance.Dispose();
                hv_Angle.Dispose();
                hv_i.Dispose();
                hv_HomMat2D.Dispose();
                hv_Rows1.Dispose();
                hv_Cols1.Dispose();
                hv_LineRows.Dispose();
                hv_LineCols.Dispose();
                hv_ContourRows.Dispose();
                hv_ContourCols.Dispose();
                hv_Exception.Dispose();

                throw HDevExpDefaultException;
            }
        }
    }
}
