/*
 * Traces the outer edge of a part row by row and measures edge points along a straight line with
 * HALCON. Get_All_Points_COPY_1 and Get_All_Points_COPY_2 cut the given contour with a horizontal
 * line every 5 pixels down the image and pass each cut to Get_Right_Point to get a refined edge
 * point. They then join the collected points into a polygon, smooth it and stretch its first and
 * last rows to the image top and bottom. COPY_2 also covers a missing first point and holds the
 * column steady across jumps of more than 5 pixels. Get_Edge_Points and Get_Edge_Points_COPY_1 run
 * the same steps: a temporary metrology model holds one line between two given points, split into
 * measure regions by the second half length, and the edge positions found on it are returned.
 * Every method disposes its HALCON temporaries on both the normal and the exception path and
 * rethrows the HalconException unchanged.
 */
using HalconDotNet;

namespace RalroRex
{
    partial class XD_SeamSizeSort : HBasic
    {
        /// <summary>
        /// 获取外部水平线上的交点
        /// </summary>
        /// <param name="ho_Image">待测图</param>
        /// <param name="ho_Contour">外部轮廓</param>
        /// <param name="hv_PointNumber">点数</param>
        /// <param name="hv_outRows"></param>
        /// <param name="hv_outColumns"></param>
        /// <param name="hv_errorMessage"></param>
        public void Get_All_Points_COPY_1(HObject ho_Image, HObject ho_Contour, HTuple hv_PointNumber,
               out HTuple hv_outRows, out HTuple hv_outColumns, out HTuple hv_errorMessage)
        {




            // Local iconic variables 

            HObject ho_Cross01;
            HObject ho_Contour02, ho_ContourSmooth;

            // Local control variables 

            HTuple hv_Width = new HTuple(), hv_Height = new HTuple();
            HTuple hv_Rows01 = new HTuple(), hv_Columns01 = new HTuple();
            HTuple hv_i = new HTuple(), hv_RowBegin = new HTuple(), hv_ColBegin = new HTuple(), hv_IsOverlapping = new HTuple();
            HTuple hv_inRows1 = new HTuple(), hv_inColumns1 = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_Cross01);
            HOperatorSet.GenEmptyObj(out ho_Contour02);
            HOperatorSet.GenEmptyObj(out ho_ContourSmooth);
            hv_outRows = new HTuple();
            hv_outColumns = new HTuple();
            hv_errorMessage = new HTuple();
            try
            {

                // GetImageSize returns width then height. Width is the right end of every scan
                // line, and Height both bounds the row loop and is written into the last output
                // row.
                hv_Width.Dispose(); hv_Height.Dispose();
                HOperatorSet.GetImageSize(ho_Image, out hv_Width, out hv_Height);

                // Both accumulators start empty so that every loop pass can append to them with
                // TupleConcat. Points therefore keep the top-to-bottom order of the scan.
                hv_Rows01.Dispose();
                hv_Rows01 = new HTuple();
                hv_Columns01.Dispose();
                hv_Columns01 = new HTuple();


                //获取外轮廓遍历点

                HTuple end_val22 = (hv_Height / 5) - 1;
                HTuple step_val22 = 1;
                for (hv_i = 0; hv_i.Continue(end_val22, step_val22); hv_i = hv_i.TupleAdd(step_val22))
                {
                    // The helper disposes the temporary tuples built inside its scope, such as the
                    // products i * 5 passed to the operator.
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_RowBegin.Dispose(); hv_ColBegin.Dispose(); hv_IsOverlapping.Dispose();
                        // The line spans the full image width at row i*5, and every crossing with
                        // the contour is returned. RowBegin and ColBegin can therefore hold zero,
                        // one or several values for one row.
                        HOperatorSet.IntersectionLineContourXld(ho_Contour, hv_i * 5, 0, hv_i * 5,
                            hv_Width, out hv_RowBegin, out hv_ColBegin, out hv_IsOverlapping);
                    }


                    hv_inRows1.Dispose(); hv_inColumns1.Dispose();
                    // All crossings of this row go to Get_Right_Point together with the fixed
                    // transition "positive". Whatever it returns, possibly nothing, is appended
                    // unchanged, so the number of points per row is not fixed.
                    Get_Right_Point(ho_Image, hv_RowBegin, hv_ColBegin, "positive", out hv_inRows1,
                        out hv_inColumns1);



                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        {
                            // The concatenated tuple is built before the old one is disposed,
                            // because TupleConcat still reads the old tuple. The name is then
                            // rebound to the new tuple.
                            HTuple ExpTmpLocalVar_Rows01 = hv_Rows01.TupleConcat(hv_inRows1);
                            hv_Rows01.Dispose();
                            hv_Rows01 = ExpTmpLocalVar_Rows01;
                        }
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        {
                            HTuple ExpTmpLocalVar_Columns01 = hv_Columns01.TupleConcat(hv_inColumns1);
                            hv_Columns01.Dispose();
                            hv_Columns01 = ExpTmpLocalVar_Columns01;
                        }
                    }
                }


                ho_Cross01.Dispose();
                HOperatorSet.GenCrossContourXld(out ho_Cross01, hv_Rows01, hv_Columns01, 2, 0.785398);


                ho_Contour02.Dispose();
                // The points are joined into one polygon in the order they were appended, that is
                // from top to bottom.
                HOperatorSet.GenContourPolygonXld(out ho_Contour02, hv_Rows01, hv_Columns01);
                ho_ContourSmooth.Dispose();
                // Each point is fitted against a window of 19 neighbouring contour points. This
                // evens out small row-to-row jitter, so the smoothed contour no longer passes
                // exactly through the measured points.
                HOperatorSet.SmoothContoursXld(ho_Contour02, out ho_ContourSmooth, 19);


                hv_outRows.Dispose(); hv_outColumns.Dispose();
                HOperatorSet.GetContourXld(ho_ContourSmooth, out hv_outRows, out hv_outColumns);

                // When the smoothed contour has points, its first row is forced to 0 and its last
                // row to Height, so the returned edge spans the full image height. Columns keep
                // their smoothed values. With no points, the empty tuples are returned unchanged.
                if ((int)(new HTuple(hv_outRows.TupleLength()).TupleGreater(0)) != 0)
                {
                    if (hv_outRows == null)
                        hv_outRows = new HTuple();
                    hv_outRows[0] = 0;
                    if (hv_outRows == null)
                        hv_outRows = new HTuple();
                    hv_outRows[(new HTuple(hv_outRows.TupleLength())) - 1] = hv_Height;
                }

                ho_Cross01.Dispose();
                ho_Contour02.Dispose();
                ho_ContourSmooth.Dispose();

                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_Rows01.Dispose();
                hv_Columns01.Dispose();
                hv_i.Dispose();
                hv_RowBegin.Dispose();
                hv_ColBegin.Dispose();
                hv_IsOverlapping.Dispose();
                hv_inRows1.Dispose();
                hv_inColumns1.Dispose();

                return;

            }
            catch (HalconException HDevExpDefaultException)
            {
                // Locals are released before the HalconException is rethrown, so the native memory
                // held by these tuples is freed even when an operator fails.
                ho_Cross01.Dispose();
                ho_Contour02.Dispose();
                ho_ContourSmooth.Dispose();

                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_Rows01.Dispose();
                hv_Columns01.Dispose();
                hv_i.Dispose();
                hv_RowBegin.Dispose();
                hv_ColBegin.Dispose();
                hv_IsOverlapping.Dispose();
                hv_inRows1.Dispose();
                hv_inColumns1.Dispose();

                throw HDevExpDefaultException;
            }
        }
        /// <summary>
        /// 获取外部水平线上的交点
        /// </summary>
        /// <param name="ho_Image">待测图</param>
        /// <param name="ho_Contour">外部轮廓</param>
        /// <param name="hv_PointNumber">点数</param>
        /// <param name="hv_outRows"></param>
        /// <param name="hv_outColumns"></param>
        /// <param name="hv_errorMessage"></param>
        public void Get_All_Points_COPY_2(HObject ho_Image, HObject ho_Contour, HTuple hv_PointNumber,
            HTuple hv_MeasureTransition, out HTuple hv_outRows, out HTuple hv_outColumns,
            out HTuple hv_errorMessage)
        {




            // Local iconic variables 

            HObject ho_Cross01, ho_Cross02, ho_Contour02, ho_ContourSmooth;

            // Local control variables 

            HTuple hv_Width = new HTuple(), hv_Height = new HTuple();
            HTuple hv_Rows01 = new HTuple(), hv_Columns01 = new HTuple();
            HTuple hv_Rows02 = new HTuple(), hv_Columns02 = new HTuple(), hv_i = new HTuple();
            HTuple hv_RowBegin = new HTuple(), hv_ColBegin = new HTuple();
            HTuple hv_IsOverlapping = new HTuple(), hv_inRows1 = new HTuple(), hv_inColumns1 = new HTuple();
            // Rows01/Columns01 keep the raw point of each scan row, and Rows02/Columns02 hold the
            // same points with sudden column jumps held back. Only the second pair is turned into
            // the output contour.
            HTuple hv_ptPointRows = new HTuple(), hv_Diff = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_Cross01);
            HOperatorSet.GenEmptyObj(out ho_Cross02);
            HOperatorSet.GenEmptyObj(out ho_Contour02);
            HOperatorSet.GenEmptyObj(out ho_ContourSmooth);
            hv_outRows = new HTuple();
            hv_outColumns = new HTuple();
            hv_errorMessage = new HTuple();
            try
            {

                hv_Width.Dispose(); hv_Height.Dispose();
                HOperatorSet.GetImageSize(ho_Image, out hv_Width, out hv_Height);

                hv_Rows01.Dispose();
                hv_Rows01 = new HTuple();
                hv_Columns01.Dispose();
                hv_Columns01 = new HTuple();
                hv_Rows02.Dispose();
                hv_Rows02 = new HTuple();
                hv_Columns02.Dispose();
                hv_Columns02 = new HTuple();


                //获取外轮廓遍历点

                HTuple end_val32 = (hv_Height / 5) - 1;
                HTuple step_val32 = 1;
                for (hv_i = 0; hv_i.Continue(end_val32, step_val32); hv_i = hv_i.TupleAdd(step_val32))
                {
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_RowBegin.Dispose(); hv_ColBegin.Dispose(); hv_IsOverlapping.Dispose();
                        // Only the first crossing returned for each line is used below.
                        HOperatorSet.IntersectionLineContourXld(ho_Contour, hv_i * 5, 0, hv_i * 5,
                            hv_Width, out hv_RowBegin, out hv_ColBegin, out hv_IsOverlapping);
                    }



                    hv_inRows1.Dispose(); hv_inColumns1.Dispose();
                    // Unlike Get_All_Points_COPY_1, only the first crossing is refined, and the
                    // caller's transition is used instead of a fixed "positive".
                    Get_Right_Point(ho_Image, hv_RowBegin.TupleSelect(0), hv_ColBegin.TupleSelect(0),
                        hv_MeasureTransition, out hv_inRows1, out hv_inColumns1);

                    // The fallback runs only for the first scan row (i = 0) and only when
                    // Get_Right_Point returned nothing. Later rows can repeat the previous column,
                    // but row 0 has no previous entry.
                    if ((int)(new HTuple(hv_i.TupleEqual(0))).TupleAnd(new HTuple(new HTuple(hv_inRows1.TupleLength()
                        ).TupleLessEqual(0))) != 0)
                    {
                        // 这段专门为处理左上角的点   因一般是开始处理区域


                        {
                            HTuple end_val47 = 10;
                            HTuple step_val47 = 1;
                            // Retries move down rows 0, 5, ..., 50 (ptPointRows 0 to 10 inclusive)
                            // at the column of the first crossing on row 0. On the first hit the
                            // row is reset to 0 while the column found lower down is kept, so the
                            // track still starts at the top of the image.
                            for (hv_ptPointRows = 0; hv_ptPointRows.Continue(end_val47, step_val47); hv_ptPointRows = hv_ptPointRows.TupleAdd(step_val47))
                            {
                                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                {
                                    hv_inRows1.Dispose(); hv_inColumns1.Dispose();
                                    Get_Right_Point(ho_Image, (new HTuple(5)).TupleMult(hv_ptPointRows), hv_ColBegin.TupleSelect(0),
                                        hv_MeasureTransition, out hv_inRows1, out hv_inColumns1);
                                }
                                if ((int)(new HTuple(new HTuple(hv_inRows1.TupleLength()).TupleGreater(0))) != 0)
                                {
                                    hv_inRows1.Dispose();
                                    hv_inRows1 = 0;
                                    break;
                                }
                            }
                        }
                        // When no retry found a point, the first point is pinned at row 0 and
                        // column ColBegin + 2. This guarantees that index 0 exists before any
                        // later row copies the column of index i - 1.
                        if ((int)(new HTuple(new HTuple(hv_inRows1.TupleLength()).TupleLessEqual(0))) != 0)
                        {
                            hv_inRows1.Dispose();
                            hv_inRows1 = 0;
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                hv_inColumns1.Dispose();
                                hv_inColumns1 = hv_ColBegin.TupleSelect(0) + 2;
                            }
                        }


                    }
                    // A found point is appended to both tracks. Otherwise the else branch records
                    // row i*5 with the previous column.
                    if ((int)(new HTuple(new HTuple(hv_inRows1.TupleLength()).TupleGreater(0))) != 0)
                    {
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            {
                                HTuple ExpTmpLocalVar_Rows01 = hv_Rows01.TupleConcat(hv_inRows1);
                                hv_Rows01.Dispose();
                                hv_Rows01 = ExpTmpLocalVar_Rows01;
                            }
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            {
                                HTuple ExpTmpLocalVar_Columns01 = hv_Columns01.TupleConcat(hv_inColumns1);
                                hv_Columns01.Dispose();
                                hv_Columns01 = ExpTmpLocalVar_Columns01;
                            }
                        }


                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            {
                                HTuple ExpTmpLocalVar_Rows02 = hv_Rows02.TupleConcat(hv_inRows1);
                                hv_Rows02.Dispose();
                                hv_Rows02 = ExpTmpLocalVar_Rows02;
                            }
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            {
                                HTuple ExpTmpLocalVar_Columns02 = hv_Columns02.TupleConcat(hv_inColumns1);
                                hv_Columns02.Dispose();
                                hv_Columns02 = ExpTmpLocalVar_Columns02;
                            }
                        }



                        // When the raw column differs from the previous raw column by more than 5
                        // pixels, the filtered track repeats its own previous column. Because the
                        // test compares raw values, only the jumping sample is replaced: raw
                        // columns 100, 110, 111 give filtered 100, 100, 111. A lasting step thus
                        // passes through one row late.
                        if ((int)(new HTuple(new HTuple(hv_Columns01.TupleLength()).TupleGreater(1))) != 0)
                        {

                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                hv_Diff.Dispose();
                                HOperatorSet.TupleAbs(hv_Columns01.TupleSelect(hv_i) - hv_Columns01.TupleSelect(
                                    hv_i - 1), out hv_Diff);
                            }
                            if ((int)(new HTuple(hv_Diff.TupleGreater(5))) != 0)
                            {
                                if (hv_Columns02 == null)
                                    hv_Columns02 = new HTuple();
                                // Overwrites the entry just appended at index i, so the length of
                                // the filtered track does not change.
                                hv_Columns02[hv_i] = hv_Columns02.TupleSelect(hv_i - 1);

                            }


                        }



                    }
                    else
                    {


                        // No point on this row: the row is still recorded at i*5, and each track
                        // repeats its previous column. Both tracks keep one entry per scan row,
                        // and the contour runs straight down through the gap.
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            {
                                HTuple ExpTmpLocalVar_Rows01 = hv_Rows01.TupleConcat(hv_i * 5);
                                hv_Rows01.Dispose();
                                hv_Rows01 = ExpTmpLocalVar_Rows01;
                            }
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            {
                                HTuple ExpTmpLocalVar_Columns01 = hv_Columns01.TupleConcat(hv_Columns01.TupleSelect(
                                    hv_i - 1));
                                hv_Columns01.Dispose();
                                hv_Columns01 = ExpTmpLocalVar_Columns01;
                            }
                        }

                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            {
                                HTuple ExpTmpLocalVar_Rows02 = hv_Rows02.TupleConcat(hv_i * 5);
                                hv_Rows02.Dispose();
                                hv_Rows02 = ExpTmpLocalVar_Rows02;
                            }
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            {
                                // The filtered track repeats its own previous column, which
                                // differs from the raw one whenever the jump filter replaced that
                                // entry.
                                HTuple ExpTmpLocalVar_Columns02 = hv_Columns02.TupleConcat(hv_Columns02.TupleSelect(
                                    hv_i - 1));
                                hv_Columns02.Dispose();
                                hv_Columns02 = ExpTmpLocalVar_Columns02;
                            }
                        }
                    }



                }



                ho_Cross01.Dispose();
                HOperatorSet.GenCrossContourXld(out ho_Cross01, hv_Rows01, hv_Columns01, 2, 0.785398);


                ho_Cross02.Dispose();
                HOperatorSet.GenCrossContourXld(out ho_Cross02, hv_Rows02, hv_Columns02, 6, 0.785398);

                ho_Contour02.Dispose();
                // Only the jump-filtered track becomes the output polygon. The raw track stays
                // separate so that the jump test always compares measured columns.
                HOperatorSet.GenContourPolygonXld(out ho_Contour02, hv_Rows02, hv_Columns02);


                ho_ContourSmooth.Dispose();
                // Smoothed over 19 neighbouring points, as in Get_All_Points_COPY_1.
                HOperatorSet.SmoothContoursXld(ho_Contour02, out ho_ContourSmooth, 19);

                hv_outRows.Dispose(); hv_outColumns.Dispose();
                HOperatorSet.GetContourXld(ho_ContourSmooth, out hv_outRows, out hv_outColumns);

                // As in Get_All_Points_COPY_1, the first and last rows are pinned to 0 and Height
                // so the edge covers the whole image height.
                if ((int)(new HTuple(new HTuple(hv_outRows.TupleLength()).TupleGreater(0))) != 0)
                {
                    if (hv_outRows == null)
                        hv_outRows = new HTuple();
                    hv_outRows[0] = 0;
                    if (hv_outRows == null)
                        hv_outRows = new HTuple();
                    hv_outRows[(new HTuple(hv_outRows.TupleLength())) - 1] = hv_Height;
                }

                ho_Cross01.Dispose();
                ho_Cross02.Dispose();
                ho_Contour02.Dispose();
                ho_ContourSmooth.Dispose();

                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_Rows01.Dispose();
                hv_Columns01.Dispose();
                hv_Rows02.Dispose();
                hv_Columns02.Dispose();
                hv_i.Dispose();
                hv_RowBegin.Dispose();
                hv_ColBegin.Dispose();
                hv_IsOverlapping.Dispose();
                hv_inRows1.Dispose();
                hv_inColumns1.Dispose();
                hv_ptPointRows.Dispose();
                hv_Diff.Dispose();

                return;

            }
            catch (HalconException HDevExpDefaultException)
            {
                // Locals are released and the HalconException is passed on unchanged.
                ho_Cross01.Dispose();
                ho_Cross02.Dispose();
                ho_Contour02.Dispose();
                ho_ContourSmooth.Dispose();

                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_Rows01.Dispose();
                hv_Columns01.Dispose();
                hv_Rows02.Dispose();
                hv_Columns02.Dispose();
                hv_i.Dispose();
                hv_RowBegin.Dispose();
                hv_ColBegin.Dispose();
                hv_IsOverlapping.Dispose();
                hv_inRows1.Dispose();
                hv_inColumns1.Dispose();
                hv_ptPointRows.Dispose();
                hv_Diff.Dispose();

                throw HDevExpDefaultException;
            }
        }
        /// <summary>   
        /// 遍历寻找边缘
        /// </summary>
        /// <param name="ho_image"></param>
        /// <param name="hv_Rows"></param>
        /// <param name="hv_Columns"></param>
        /// <param name="hv_MeasureLength1"></param>
        /// <param name="hv_MeasureLength2"></param>
        /// <param name="hv_MeasureSigma"></param>
        /// <param name="hv_MeasureThreshold"></param>
        /// <param name="hv_MeasureSelect"></param>
        /// <param name="hv_MeasureTransition"></param>
        /// <param name="hv_PointsRow"></param>
        /// <param name="hv_PointsColunm"></param>
        public void Get_Edge_Points(HObject ho_image, HTuple hv_Rows, HTuple hv_Columns,
            HTuple hv_MeasureLength1, HTuple hv_MeasureLength2, HTuple hv_MeasureSigma,
            HTuple hv_MeasureThreshold, HTuple hv_MeasureSelect, HTuple hv_MeasureTransition,
            out HTuple hv_PointsRow, out HTuple hv_PointsColunm)
        {




            // Local iconic variables 

            HObject ho_RegionContour;

            // Local control variables 

            HTuple hv_Height = new HTuple(), hv_Width = new HTuple(), hv_MetrologyHandle = new HTuple();
            HTuple hv_Index = new HTuple(), hv_Index1 = new HTuple(), hv_Distance = new HTuple();
            HTuple hv_colrow_pos = new HTuple(), hv_rowcol_pos = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_RegionContour);
            hv_PointsRow = new HTuple();
            hv_PointsColunm = new HTuple();
            try
            {

                //寻找边缘
                hv_Height.Dispose(); hv_Width.Dispose();
                // GetImageSize returns the width first, so hv_Height receives the width and
                // hv_Width the height. They are passed on in that same order, which is the
                // width-then-height order SetMetrologyModelImageSize takes.
                HOperatorSet.GetImageSize(ho_image, out hv_Height, out hv_Width);

                hv_MetrologyHandle.Dispose();
                // A new metrology model is created for each call and cleared before the normal
                // return, so no model state carries over between calls.
                HOperatorSet.CreateMetrologyModel(out hv_MetrologyHandle);

                HOperatorSet.SetMetrologyModelImageSize(hv_MetrologyHandle, hv_Height, hv_Width);


                //创建直线测量对象
                hv_Index.Dispose();
                // Entries 0 and 1 of hv_Rows and hv_Columns are the start and end of the measured
                // line, and any further entries are ignored. MeasureLength1 is the half length of
                // each measure region across the line and MeasureLength2 its half length along it.
                // Sigma and Threshold control edge detection within each region.
                HOperatorSet.AddMetrologyObjectLineMeasure(hv_MetrologyHandle, hv_Rows.TupleSelect(
                    0), hv_Columns.TupleSelect(0), hv_Rows.TupleSelect(1), hv_Columns.TupleSelect(
                    1), hv_MeasureLength1, hv_MeasureLength2, hv_MeasureSigma, hv_MeasureThreshold,
                    new HTuple(), new HTuple(), out hv_Index);
                //设置测量对象参数：点数、阈值等

                HOperatorSet.SetMetrologyObjectParam(hv_MetrologyHandle, hv_Index, "measure_select",
                     hv_MeasureSelect);
                HOperatorSet.SetMetrologyObjectParam(hv_MetrologyHandle, hv_Index, "measure_transition",
                    hv_MeasureTransition);

                hv_Index1.Dispose();
                // The line length divided by MeasureLength2, truncated by TupleInt, sets the
                // number of measure regions. A 203-pixel line with MeasureLength2 = 5 gives 40.6,
                // so 40 regions.
                HOperatorSet.DistancePp(hv_Rows.TupleSelect(0), hv_Columns.TupleSelect(0), hv_Rows.TupleSelect(
                    1), hv_Columns.TupleSelect(1), out hv_Index1);
                hv_Distance.Dispose();
                HOperatorSet.TupleInt(hv_Index1 / hv_MeasureLength2, out hv_Distance);

                HOperatorSet.SetMetrologyObjectParam(hv_MetrologyHandle, hv_Index, "num_measures",
                    hv_Distance);

                // Edge detection runs here, and the results stay in the model until they are read
                // out below.
                HOperatorSet.ApplyMetrologyModel(ho_image, hv_MetrologyHandle);

                ho_RegionContour.Dispose();
                hv_colrow_pos.Dispose(); hv_rowcol_pos.Dispose();
                // Passing the transition again filters the returned edge points. colrow_pos
                // receives their rows and rowcol_pos their columns.
                HOperatorSet.GetMetrologyObjectMeasures(out ho_RegionContour, hv_MetrologyHandle,
                    hv_Index, hv_MeasureTransition, out hv_colrow_pos, out hv_rowcol_pos);

                hv_PointsRow.Dispose();
                hv_PointsRow = new HTuple(hv_colrow_pos);
                hv_PointsColunm.Dispose();
                hv_PointsColunm = new HTuple(hv_rowcol_pos);

                // Clearing the model frees its resources, and the handle tuple itself is disposed
                // afterwards.
                HOperatorSet.ClearMetrologyModel(hv_MetrologyHandle);
                ho_RegionContour.Dispose();


                hv_Height.Dispose();
                hv_Width.Dispose();
                hv_MetrologyHandle.Dispose();
                hv_Index.Dispose();
                hv_Index1.Dispose();
                hv_Distance.Dispose();
                hv_colrow_pos.Dispose();
                hv_rowcol_pos.Dispose();

                return;

            }
            catch (HalconException HDevExpDefaultException)
            {
                // Locals are released and the HalconException is rethrown to the caller.
                ho_RegionContour.Dispose();

                hv_Height.Dispose();
                hv_Width.Dispose();
                hv_MetrologyHandle.Dispose();
                hv_Index.Dispose();
                hv_Index1.Dispose();
                hv_Distance.Dispose();
                hv_colrow_pos.Dispose();
                hv_rowcol_pos.Dispose();

                throw HDevExpDefaultException;
            }
        }
        /// <summary>   
        /// 遍历寻找边缘
        /// </summary>
        /// <param name="ho_image"></param>
        /// <param name="hv_Rows"></param>
        /// <param name="hv_Columns"></param>
        /// <param name="hv_MeasureLength1"></param>
        /// <param name="hv_MeasureLength2"></param>
        /// <param name="hv_MeasureSigma"></param>
        /// <param name="hv_MeasureThreshold"></param>
        /// <param name="hv_MeasureSelect"></param>
        /// <param name="hv_MeasureTransition"></param>
        /// <param name="hv_PointsRow"></param>
        /// <param name="hv_PointsColunm"></param>
        public void Get_Edge_Points_COPY_1(HObject ho_image, HTuple hv_Rows, HTuple hv_Columns,
             HTuple hv_MeasureLength1, HTuple hv_MeasureLength2, HTuple hv_MeasureSigma,
            HTuple hv_MeasureThreshold, HTuple hv_MeasureSelect, HTuple hv_MeasureTransition,
            out HTuple hv_PointsRow, out HTuple hv_PointsColunm)
        {




            // Local iconic variables 

            HObject ho_RegionContour;

            // Local control variables 

            HTuple hv_Height = new HTuple(), hv_Width = new HTuple(), hv_MetrologyHandle = new HTuple();
            HTuple hv_Index = new HTuple(), hv_Index1 = new HTuple(), hv_Distance = new HTuple();
            HTuple hv_colrow_pos = new HTuple(), hv_rowcol_pos = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_RegionContour);
            hv_PointsRow = new HTuple();
            hv_PointsColunm = new HTuple();
            try
            {
                hv_Height.Dispose(); hv_Width.Dispose();
                // Same steps as Get_Edge_Points: the first size output is the width, and it is
                // passed first to the model.
                HOperatorSet.GetImageSize(ho_image, out hv_Height, out hv_Width);

                hv_MetrologyHandle.Dispose();
                HOperatorSet.CreateMetrologyModel(out hv_MetrologyHandle);

                HOperatorSet.SetMetrologyModelImageSize(hv_MetrologyHandle, hv_Height, hv_Width);



                hv_Index.Dispose();
                // One line from entry 0 to entry 1 of hv_Rows and hv_Columns, with the same
                // measure parameters, selection and transition as Get_Edge_Points.
                HOperatorSet.AddMetrologyObjectLineMeasure(hv_MetrologyHandle, hv_Rows.TupleSelect(
                    0), hv_Columns.TupleSelect(0), hv_Rows.TupleSelect(1), hv_Columns.TupleSelect(
                    1), hv_MeasureLength1, hv_MeasureLength2, hv_MeasureSigma, hv_MeasureThreshold,
                    new HTuple(), new HTuple(), out hv_Index);
                HOperatorSet.SetMetrologyObjectParam(hv_MetrologyHandle, hv_Index, "measure_select",
                     hv_MeasureSelect);
                HOperatorSet.SetMetrologyObjectParam(hv_MetrologyHandle, hv_Index, "measure_transition",
                    hv_MeasureTransition);

                hv_Index1.Dispose();
                HOperatorSet.DistancePp(hv_Rows.TupleSelect(0), hv_Columns.TupleSelect(0), hv_Rows.TupleSelect(
                    1), hv_Columns.TupleSelect(1), out hv_Index1);
                hv_Distance.Dispose();
                // The region count again truncates length / MeasureLength2. A 49-pixel line with
                // MeasureLength2 = 10 gives 4 regions.
                HOperatorSet.TupleInt(hv_Index1 / hv_MeasureLength2, out hv_Distance);

                HOperatorSet.SetMetrologyObjectParam(hv_MetrologyHandle, hv_Index, "num_measures",
                    hv_Distance);

                HOperatorSet.ApplyMetrologyModel(ho_image, hv_MetrologyHandle);

                ho_RegionContour.Dispose();
                hv_colrow_pos.Dispose(); hv_rowcol_pos.Dispose();
                // Rows land in colrow_pos and columns in rowcol_pos, and both then go to the
                // outputs.
                HOperatorSet.GetMetrologyObjectMeasures(out ho_RegionContour, hv_MetrologyHandle,
                    hv_Index, hv_MeasureTransition, out hv_colrow_pos, out hv_rowcol_pos);

                hv_PointsRow.Dispose();
                hv_PointsRow = new HTuple(hv_colrow_pos);
                hv_PointsColunm.Dispose();
                hv_PointsColunm = new HTuple(hv_rowcol_pos);

                // The model is cleared before returning, so each call starts from an empty model.
                HOperatorSet.ClearMetrologyModel(hv_MetrologyHandle);
                ho_RegionContour.Dispose();


                hv_Height.Dispose();
                hv_Width.Dispose();
                hv_MetrologyHandle.Dispose();
                hv_Index.Dispose();
                hv_Index1.Dispose();
                hv_Distance.Dispose();
                hv_colrow_pos.Dispose();
                hv_rowcol_pos.Dispose();

                return;

            }
            catch (HalconException HDevExpDefaultException)
            {
                ho_RegionContour.Dispose();

                hv_Height.Dispose();
                hv_Width.Dispose();
                hv_MetrologyHandle.Dispose();
                hv_Index.Dispose();
                hv_Index1.Dispose();
                hv_Distance.Dispose();
                hv_colrow_pos.Dispose();
                hv_rowcol_pos.Dispose();

                throw HDevExpDefaultException;
            }
        }
    }
}
