/*
 * Finds seam edge points in an image with HALCON operators and returns them as row and column
 * tuples. The two Get_All_Points variants draw a horizontal line every 5 rows across the full
 * image width and intersect it with an XLD contour. They pass each intersection to the class's
 * Get_Right_Point and collect the rows and columns it returns in top-to-bottom order. They then
 * join the points into a polygon, smooth it, and return its coordinates with the first row pinned
 * to 0 and the last row pinned to the image height. The Get_Edge_Points pair builds a one-line
 * metrology model between two given points and returns the edge positions it measures. No state is
 * shared between methods: each one creates and releases its own HALCON objects.
 */
using HalconDotNet;

namespace RalroRex
{
    internal partial class XD_SeamSize
    {
        /// <summary>
        /// Returns a smoothed contour through the points that Get_Right_Point produces along
        /// horizontal scan lines, using the "positive" transition. Every intersection on a scan
        /// line is handed over at once, so one scan line may add zero, one or several points to the
        /// result.
        /// </summary>
        private void Get_All_Points_COPY_1(
     HObject ho_Image, HObject ho_Contour, HTuple hv_PointNumber,
     out HTuple hv_outRows, out HTuple hv_outColumns, out HTuple hv_errorMessage)
        {




            // Local iconic variables 

            HObject ho_Cross = null, ho_Polygon = null, ho_OutContour = null;

            // Local control variables 

            HTuple hv_Width = new HTuple(), hv_Height = new HTuple();
            HTuple hv_outRowsX = new HTuple(), hv_outColumnsX = new HTuple();
            HTuple hv_RowBegin = new HTuple(), hv_i = new HTuple();
            HTuple hv_ColBegin = new HTuple(), hv_IsOverlapping = new HTuple();
            HTuple hv_Number = new HTuple();
            HTuple hv_OutRow = new HTuple(), hv_OutColumn = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_Cross);
            HOperatorSet.GenEmptyObj(out ho_Polygon);
            HOperatorSet.GenEmptyObj(out ho_OutContour);
            hv_outRows = new HTuple();
            hv_outColumns = new HTuple();
            hv_errorMessage = new HTuple();

            try
            {

                hv_Width.Dispose(); hv_Height.Dispose();
                // The height sets how many scan lines are drawn, and the width sets how far each
                // line reaches to the right.
                HOperatorSet.GetImageSize(ho_Image, out hv_Width, out hv_Height);
                hv_outRowsX.Dispose();
                hv_outRowsX = new HTuple();
                hv_outColumnsX.Dispose();
                hv_outColumnsX = new HTuple();


                hv_Number.Dispose();

                // This is the spacing between scan lines in pixels. The height is also divided by
                // it to get the number of lines.
                hv_Number = 5;

                // Integer tuples divide with truncation, so Height 480 gives end 95 and Height 482
                // also gives 95. With a positive step, Continue runs while i <= end, so both cases
                // scan rows 0, 5, …, 475 (96 lines).
                HTuple end_val101 = hv_Height / hv_Number - 1;
                HTuple step_val101 = 1;
                hv_i = 0;
                for (; hv_i.Continue(end_val101, step_val101); hv_i = hv_i.TupleAdd(step_val101))
                {
                    {
                        HDevDisposeHelper dh = new HDevDisposeHelper();
                        hv_RowBegin.Dispose();
                        hv_ColBegin.Dispose();
                        hv_IsOverlapping.Dispose();
                        // The segment runs from (i*5, 0) to (i*5, Width). The helper scope
                        // disposes temporary tuples that expressions such as hv_i * hv_Number
                        // create.
                        HOperatorSet.IntersectionLineContourXld(ho_Contour, hv_i * hv_Number,
                            0, hv_i * hv_Number, hv_Width, out hv_RowBegin, out hv_ColBegin, out hv_IsOverlapping);
                        dh.Dispose();
                    }
                    hv_OutRow.Dispose(); hv_OutColumn.Dispose();
                    // Get_Right_Point receives the full tuples of intersection rows and columns.
                    // Whatever number of points it returns is appended as-is.
                    Get_Right_Point(ho_Image, hv_RowBegin, hv_ColBegin, "positive", out hv_OutRow,
                        out hv_OutColumn);

                    {
                        HDevDisposeHelper dh = new HDevDisposeHelper();
                        // Appending works by building the concatenated tuple, disposing the old
                        // one and keeping the new one. This keeps the points in scan order, which
                        // the polygon below relies on.
                        using (dh) { HTuple ExpTmpOutVar_0 = hv_outRowsX.TupleConcat(hv_OutRow); hv_outRowsX.Dispose(); hv_outRowsX = ExpTmpOutVar_0; }
                    }
                    {
                        HDevDisposeHelper dh = new HDevDisposeHelper();
                        using (dh) { HTuple ExpTmpOutVar_0 = hv_outColumnsX.TupleConcat(hv_OutColumn); hv_outColumnsX.Dispose(); hv_outColumnsX = ExpTmpOutVar_0; }
                    }
                }

                ho_Cross.Dispose();
                // Draws a size-2 cross marker at each collected point, rotated 0.785398 rad (about
                // 45 degrees).
                HOperatorSet.GenCrossContourXld(out ho_Cross, hv_outRowsX, hv_outColumnsX, 2, 0.785398);
                ho_Polygon.Dispose();
                // The polygon connects the points in the order they were collected, so the scan
                // order sets the shape of the path.
                HOperatorSet.GenContourPolygonXld(out ho_Polygon, hv_outRowsX, hv_outColumnsX);
                ho_OutContour.Dispose();
                // Smooths the polygon with 19 points per local fit. This evens out column jitter
                // between neighbouring scan lines before the coordinates are read back.
                HOperatorSet.SmoothContoursXld(ho_Polygon, out ho_OutContour, 19);

                hv_outRows.Dispose(); hv_outColumns.Dispose();
                // The outputs come from the smoothed contour, not from the raw points collected in
                // the loop.
                HOperatorSet.GetContourXld(ho_OutContour, out hv_outRows, out hv_outColumns);

                // The guard makes sure index 0 and the last index exist before they are
                // overwritten.
                if ((int)(new HTuple(((new HTuple(hv_outRows.TupleLength())).TupleGreater(0))))!=0)
                {
                    if (hv_outRows == null)
                        hv_outRows = new HTuple();
                    // Pins the top end of the path to image row 0, whatever row the smoothed
                    // contour starts at.
                    hv_outRows[0] = 0;
                    if (hv_outRows == null)
                        hv_outRows = new HTuple();
                    // Pins the bottom end to row Height. For a 480-row image, smoothed rows of 0.4
                    // … 474.8 become 0 … 480. Columns are left unchanged, so both ends keep their
                    // smoothed columns.
                    hv_outRows[(new HTuple(hv_outRows.TupleLength())) - 1] = hv_Height;
                }


                // On the success path, the iconic objects and local tuples are released before
                // returning. Only hv_outRows, hv_outColumns and hv_errorMessage stay alive for the
                // caller.
                ho_Cross.Dispose();
                ho_Polygon.Dispose();
                ho_OutContour.Dispose();


                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_outRowsX.Dispose();
                hv_outColumnsX.Dispose();
                hv_RowBegin.Dispose();
                hv_i.Dispose();
                hv_ColBegin.Dispose();
                hv_IsOverlapping.Dispose();
                hv_Number.Dispose();
                hv_OutRow.Dispose();
                hv_OutColumn.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // On a HALCON error, the same locals are released before the exception is rethrown
                // to the caller.
                ho_Cross.Dispose();
                ho_Polygon.Dispose();
                ho_OutContour.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_outRowsX.Dispose();
                hv_outColumnsX.Dispose();
                hv_RowBegin.Dispose();
                hv_i.Dispose();
                hv_ColBegin.Dispose();
                hv_IsOverlapping.Dispose();
                hv_Number.Dispose();
                hv_OutRow.Dispose();
                hv_OutColumn.Dispose();

                throw HDevExpDefaultException;
            }
        }

        /// <summary>
        /// Works like the first variant but keeps two point sets. The X set holds the per-line
        /// points as found, with gaps filled. The Y set is a corrected copy in which single-line
        /// column jumps larger than 5 pixels are replaced by the previous column. Only the Y set is
        /// smoothed and returned. MeasureTransition is passed straight to Get_Right_Point.
        /// </summary>
        private void Get_All_Points_COPY_2(
     HObject ho_Image, HObject ho_Contour, HTuple hv_PointNumber,
     HTuple hv_MeasureTransition, out HTuple hv_outRows, out HTuple hv_outColumns,
     out HTuple hv_errorMessage)
        {




            // Local iconic variables 

            HObject ho_Cross = null, ho_Edges = null, ho_Polygon = null;
            HObject ho_OutContour = null;

            // Local control variables 

            HTuple hv_Width = new HTuple(), hv_Height = new HTuple();
            // In the X set, column jumps are kept unchanged. A jump is always detected by
            // comparing raw X columns.
            HTuple hv_outRowsX = new HTuple(), hv_outColumnsX = new HTuple();
            // The Y set gets the same rows as the X set, but its columns may be overwritten by the
            // jump check. It alone feeds the returned contour.
            HTuple hv_outRowsY = new HTuple(), hv_outColumnsY = new HTuple();
            HTuple hv_RowBegin = new HTuple(), hv_i = new HTuple();
            HTuple hv_ColBegin = new HTuple(), hv_IsOverlapping = new HTuple();
            HTuple hv_Number = new HTuple(), hv_j = new HTuple();
            HTuple hv_OutRowY = new HTuple(), hv_OutColumnY = new HTuple();
            HTuple hv_Diff = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_Cross);
            HOperatorSet.GenEmptyObj(out ho_Edges);
            HOperatorSet.GenEmptyObj(out ho_Polygon);
            HOperatorSet.GenEmptyObj(out ho_OutContour);
            hv_outRows = new HTuple();
            hv_outColumns = new HTuple();
            hv_errorMessage = new HTuple();


            try
            {


                hv_Width.Dispose(); hv_Height.Dispose();
                HOperatorSet.GetImageSize(ho_Image, out hv_Width, out hv_Height);
                hv_outRowsX.Dispose();
                hv_outRowsX = new HTuple();
                hv_outColumnsX.Dispose();
                hv_outColumnsX = new HTuple();
                hv_outRowsY.Dispose();
                hv_outRowsY = new HTuple();
                hv_outColumnsY.Dispose();
                hv_outColumnsY = new HTuple();


                hv_Number.Dispose();

                // As in the first variant, scan lines are 5 pixels apart, and this value is also
                // used as the row of a filled-in point (i * 5).
                hv_Number = 5;


                HTuple end_val120 = hv_Height / hv_Number - 1;
                HTuple step_val120 = 1;
                hv_i = 0;
                for (; hv_i.Continue(end_val120, step_val120); hv_i = hv_i.TupleAdd(step_val120))
                {
                    {
                        HDevDisposeHelper dh = new HDevDisposeHelper();
                        hv_RowBegin.Dispose();
                        hv_ColBegin.Dispose();
                        hv_IsOverlapping.Dispose();
                        // Horizontal line across the full width at row i * 5. The first output of
                        // IntersectionLineContourXld is the intersection rows, the second is the
                        // columns, and the third is the overlap flags.
                        HOperatorSet.IntersectionLineContourXld(ho_Contour, hv_i * hv_Number,
                            0, hv_i * hv_Number, hv_Width, out hv_RowBegin, out hv_ColBegin, out hv_IsOverlapping);
                        dh.Dispose();
                    }
                    {
                        HDevDisposeHelper dh = new HDevDisposeHelper();
                        hv_OutRowY.Dispose(); hv_OutColumnY.Dispose();
                        // Only the first intersection on the line is used. A contour that crosses
                        // a row several times therefore gives one seed point for that row.
                        Get_Right_Point(ho_Image, hv_RowBegin.TupleSelect(0), hv_ColBegin.TupleSelect(
                            0), hv_MeasureTransition, out hv_OutRowY, out hv_OutColumnY);
                        dh.Dispose();
                    }


                    // This handles the case where nothing is found on the very first scan line
                    // (row 0). That line must produce a point, because later lines copy from index
                    // i - 1.
                    if ((int)(new HTuple(hv_i.TupleEqual(0))).TupleAnd(new HTuple(((new HTuple(hv_OutRowY.TupleLength()
                        )).TupleLessEqual(0)))) != 0)
                    {


                        {
                            // Retries at rows 0, 5, …, 50 (j = 0 to 10, 11 attempts), keeping the
                            // first intersection's column, and stops at the first non-empty
                            // result.
                            for (hv_j = 0; (int)hv_j <= 10; hv_j = (int)hv_j + 1)
                            {
                                {
                                    HDevDisposeHelper dh = new HDevDisposeHelper();
                                    hv_OutRowY.Dispose(); hv_OutColumnY.Dispose();
                                    Get_Right_Point(ho_Image, 5 * hv_j, hv_ColBegin.TupleSelect(0), hv_MeasureTransition,
                                        out hv_OutRowY, out hv_OutColumnY);
                                    dh.Dispose();
                                }
                                if ((int)(new HTuple(((new HTuple(hv_OutRowY.TupleLength())).TupleGreater(0)))) != 0)
                                {
                                    hv_OutRowY.Dispose();
                                    hv_OutRowY = 0;

                                    break;
                                }
                            }
                            // Whatever the retries return, the first point is set to row 0 and
                            // column ColBegin[0] + 2. For example, an intersection at column 120.4
                            // gives the point (0, 122.4).
                            hv_OutRowY.Dispose();
                            hv_OutRowY = 0;
                            hv_OutColumnY.Dispose();
                            hv_OutColumnY = hv_ColBegin.TupleSelect(0) + 2;
                        }
                    }

                    // Because of the block above, i == 0 always reaches this branch. The else
                    // branch therefore runs only for i >= 1, where index i - 1 exists.
                    if ((int)(new HTuple(((new HTuple(hv_OutRowY.TupleLength())).TupleGreater(0)))) != 0)
                    {
                        {
                            HDevDisposeHelper dh = new HDevDisposeHelper();
                            using (dh) { HTuple ExpTmpOutVar_0 = hv_outRowsX.TupleConcat(hv_OutRowY); hv_outRowsX.Dispose(); hv_outRowsX = ExpTmpOutVar_0; }
                        }
                        {
                            HDevDisposeHelper dh = new HDevDisposeHelper();
                            using (dh) { HTuple ExpTmpOutVar_0 = hv_outColumnsX.TupleConcat(hv_OutColumnY); hv_outColumnsX.Dispose(); hv_outColumnsX = ExpTmpOutVar_0; }
                        }
                        {
                            HDevDisposeHelper dh = new HDevDisposeHelper();
                            using (dh) { HTuple ExpTmpOutVar_0 = hv_outRowsY.TupleConcat(hv_OutRowY); hv_outRowsY.Dispose(); hv_outRowsY = ExpTmpOutVar_0; }
                        }
                        {
                            HDevDisposeHelper dh = new HDevDisposeHelper();
                            using (dh) { HTuple ExpTmpOutVar_0 = hv_outColumnsY.TupleConcat(hv_OutColumnY); hv_outColumnsY.Dispose(); hv_outColumnsY = ExpTmpOutVar_0; }
                        }
                        // Reading index i as this line's point assumes each earlier scan line
                        // added exactly one value, so that position i matches scan line i. The
                        // length check skips i == 0, when there is only one entry.
                        if ((int)(new HTuple(((new HTuple(hv_outColumnsX.TupleLength())).TupleGreater(1)))) != 0)
                        {
                            {
                                HDevDisposeHelper dh = new HDevDisposeHelper();
                                hv_Diff.Dispose();
                                // The absolute column change between this line and the previous
                                // one is measured on raw X values.
                                HOperatorSet.TupleAbs(hv_outColumnsX.TupleSelect(hv_i) - hv_outColumnsX.TupleSelect(
                                    hv_i - 1), out hv_Diff);
                                dh.Dispose();
                            }
                            // 5 pixels is the largest column step accepted between neighbouring
                            // scan lines. For example, X[i-1] = 100 and X[i] = 108 gives a
                            // difference of 8, which counts as a jump.
                            if ((int)(new HTuple(hv_Diff.TupleGreater(5))) != 0)
                            {
                                if (hv_outColumnsY == null)
                                    hv_outColumnsY = new HTuple();
                                // Only the Y column is replaced, by the previous Y column. The row
                                // returned by Get_Right_Point is kept. If X then stays at 109, the
                                // next difference is 1, so a lasting shift is damped on its first
                                // line only.
                                hv_outColumnsY[hv_i] = hv_outColumnsY.TupleSelect(
                                    hv_i - 1);
                            }

                        }
                    }
                    else
                    {
                        {
                            HDevDisposeHelper dh = new HDevDisposeHelper();
                            // When no point is found, a filled-in point is placed on this scan
                            // line's row (i * 5) instead of a row from Get_Right_Point.
                            using (dh) { HTuple ExpTmpOutVar_0 = hv_outRowsX.TupleConcat(hv_i * hv_Number); hv_outRowsX.Dispose(); hv_outRowsX = ExpTmpOutVar_0; }
                        }
                        {
                            HDevDisposeHelper dh = new HDevDisposeHelper();
                            using (dh) { HTuple ExpTmpOutVar_0 = hv_outColumnsX.TupleConcat(hv_outColumnsX.TupleSelect(
                                hv_i - 1)); hv_outColumnsX.Dispose(); hv_outColumnsX = ExpTmpOutVar_0; }
                        }
                        {
                            HDevDisposeHelper dh = new HDevDisposeHelper();
                            using (dh) { HTuple ExpTmpOutVar_0 = hv_outRowsY.TupleConcat(hv_i * hv_Number); hv_outRowsY.Dispose(); hv_outRowsY = ExpTmpOutVar_0; }
                        }
                        {
                            HDevDisposeHelper dh = new HDevDisposeHelper();
                            using (dh) { HTuple ExpTmpOutVar_0 = hv_outColumnsY.TupleConcat(hv_outColumnsY.TupleSelect(
                                hv_i - 1)); hv_outColumnsY.Dispose(); hv_outColumnsY = ExpTmpOutVar_0; }
                        }
                    }
                }
                ho_Cross.Dispose();
                // Small crosses (size 2) mark the X points and larger crosses (size 6) mark the Y
                // points. Both use a 0.785398 rad rotation.
                HOperatorSet.GenCrossContourXld(out ho_Cross, hv_outRowsX, hv_outColumnsX, 2,
                    0.785398);
                ho_Edges.Dispose();
                HOperatorSet.GenCrossContourXld(out ho_Edges, hv_outRowsY, hv_outColumnsY, 6,
                    0.785398);
                ho_Polygon.Dispose();
                // The polygon is built from the corrected Y set only. The X set is used for jump
                // detection and markers.
                HOperatorSet.GenContourPolygonXld(out ho_Polygon, hv_outRowsY, hv_outColumnsY);
                ho_OutContour.Dispose();
                // As in the first variant, the polygon is smoothed with 19 points per local fit
                // before its coordinates are read back.
                HOperatorSet.SmoothContoursXld(ho_Polygon, out ho_OutContour, 19);

                hv_outRows.Dispose(); hv_outColumns.Dispose();
                HOperatorSet.GetContourXld(ho_OutContour, out hv_outRows, out hv_outColumns);

                // This applies the same end pinning as the first variant: the first row becomes 0
                // and the last becomes the image height.
                if ((int)(new HTuple(((new HTuple(hv_outRows.TupleLength())).TupleGreater(0))))!=0)
                {
                    if (hv_outRows == null)
                        hv_outRows = new HTuple();
                    hv_outRows[0] = 0;
                    if (hv_outRows == null)
                        hv_outRows = new HTuple();
                    hv_outRows[(new HTuple(hv_outRows.TupleLength())) - 1] = hv_Height;
                }


                ho_Cross.Dispose();
                ho_Edges.Dispose();
                ho_Polygon.Dispose();
                ho_OutContour.Dispose();


                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_outRowsX.Dispose();
                hv_outColumnsX.Dispose();
                hv_outRowsY.Dispose();
                hv_outColumnsY.Dispose();
                hv_RowBegin.Dispose();
                hv_i.Dispose();
                hv_ColBegin.Dispose();
                hv_IsOverlapping.Dispose();
                hv_Number.Dispose();
                hv_j.Dispose();
                hv_OutRowY.Dispose();
                hv_OutColumnY.Dispose();
                hv_Diff.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // On a HALCON error, every local tuple and iconic object is disposed, then the
                // exception goes to the caller.
                ho_Cross.Dispose();
                ho_Edges.Dispose();
                ho_Polygon.Dispose();
                ho_OutContour.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_outRowsX.Dispose();
                hv_outColumnsX.Dispose();
                hv_outRowsY.Dispose();
                hv_outColumnsY.Dispose();
                hv_RowBegin.Dispose();
                hv_i.Dispose();
                hv_ColBegin.Dispose();
                hv_IsOverlapping.Dispose();
                hv_Number.Dispose();
                hv_j.Dispose();
                hv_OutRowY.Dispose();
                hv_OutColumnY.Dispose();
                hv_Diff.Dispose();

                throw HDevExpDefaultException;
            }
        }

        /// <summary>
        /// Measures edges along one reference segment. The first two entries of hv_Rows and
        /// hv_Columns give its start and end points, and any further entries are ignored. The
        /// measure lengths, sigma, threshold, select mode and transition are passed to the
        /// metrology object unchanged.
        /// </summary>
        private void Get_Edge_Points(
        //存储点的一维数组
        HObject ho_image, HTuple hv_Rows, HTuple hv_Columns, HTuple hv_MeasureLength1, HTuple hv_MeasureLength2, HTuple hv_MeasureSigma, HTuple hv_MeasureThreshold, HTuple hv_MeasureSelect, HTuple hv_MeasureTransition, out HTuple hv_PointsRow, out HTuple hv_PointsColunm)
        {
            //单基准线边缘点获取



            // Local iconic variables 

            HObject ho_Cross1 = null;

            // Local control variables 

            HTuple hv_width = new HTuple(), hv_height = new HTuple();
            HTuple hv_MetrologyHandle = new HTuple(), hv_Index = new HTuple();
            HTuple hv_Length = new HTuple();
            HTuple hv_MeasureNum = new HTuple(), hv_Rows1 = new HTuple();
            HTuple hv_Columns1 = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_Cross1);
            hv_PointsRow = new HTuple();
            hv_PointsColunm = new HTuple();

            //边缘点获取
            try
            {
                hv_width.Dispose(); hv_height.Dispose();
                HOperatorSet.GetImageSize(ho_image, out hv_width, out hv_height);
                //Create the metrology model which manages all metrology objects.
                hv_MetrologyHandle.Dispose();
                // The metrology model created here belongs to this method and is cleared at the
                // end of the success path.
                HOperatorSet.CreateMetrologyModel(out hv_MetrologyHandle);
                //Align the metrology model acording to the image size.
                HOperatorSet.SetMetrologyModelImageSize(hv_MetrologyHandle, hv_width, hv_height);
                //Add a line measurement:
                {
                    HDevDisposeHelper dh = new HDevDisposeHelper();
                    hv_Index.Dispose();
                    // Adds a line from (Rows[0], Columns[0]) to (Rows[1], Columns[1]). Measure
                    // regions are sized by MeasureLength1 and MeasureLength2, and edges are
                    // extracted with MeasureSigma and MeasureThreshold. Both generic parameter
                    // tuples are empty.
                    HOperatorSet.AddMetrologyObjectLineMeasure(hv_MetrologyHandle, hv_Rows.TupleSelect(
                        0), hv_Columns.TupleSelect(0), hv_Rows.TupleSelect(1), hv_Columns.TupleSelect(
                        1), hv_MeasureLength1, hv_MeasureLength2, hv_MeasureSigma, hv_MeasureThreshold,
                        new HTuple(), new HTuple(), out hv_Index);
                    dh.Dispose();
                }

                //Set the measure transition
                HOperatorSet.SetMetrologyObjectParam(hv_MetrologyHandle, hv_Index, "measure_select",
                    hv_MeasureSelect);
                // The select mode and transition must be set before the model is applied, because
                // the measures use them when they run.
                HOperatorSet.SetMetrologyObjectParam(hv_MetrologyHandle, hv_Index, "measure_transition",
                    hv_MeasureTransition);

                {
                    HDevDisposeHelper dh = new HDevDisposeHelper();
                    hv_Length.Dispose();
                    // The Euclidean length of the segment sets how many measure regions to place.
                    HOperatorSet.DistancePp(hv_Rows.TupleSelect(0), hv_Columns.TupleSelect(0),
                        hv_Rows.TupleSelect(1), hv_Columns.TupleSelect(1), out hv_Length);
                    dh.Dispose();
                }
                hv_MeasureNum.Dispose();
                // num_measures = truncate(Length / MeasureLength2). For a segment from (100, 50)
                // to (100, 250), Length is 200, so MeasureLength2 = 5 gives 40 regions. A segment
                // shorter than MeasureLength2 gives 0.
                HOperatorSet.TupleInt(hv_Length / hv_MeasureLength2, out hv_MeasureNum);
                //Set measure_number
                HOperatorSet.SetMetrologyObjectParam(hv_MetrologyHandle, hv_Index, "num_measures",
                    hv_MeasureNum);
                //Apply the metrology model.
                HOperatorSet.ApplyMetrologyModel(ho_image, hv_MetrologyHandle);

                //Get the contour of measuring objects
                ho_Cross1.Dispose();
                hv_Rows1.Dispose(); hv_Columns1.Dispose();
                // Returns the measure-region contours in ho_Cross1 and the edge points that were
                // found. ho_Cross1 is disposed and not passed on. MeasureTransition is also given
                // here as the transition filter.
                HOperatorSet.GetMetrologyObjectMeasures(out ho_Cross1, hv_MetrologyHandle, hv_Index,
                    hv_MeasureTransition, out hv_Rows1, out hv_Columns1);
                //Return coordinates of the edges


                hv_PointsRow.Dispose();
                // New HTuple objects are built for the outputs, so they are separate objects from
                // hv_Rows1 and hv_Columns1, which are disposed further down.
                hv_PointsRow = new HTuple(hv_Rows1);
                hv_PointsColunm.Dispose();
                hv_PointsColunm = new HTuple(hv_Columns1);

                // The model is released once its results have been read back.
                HOperatorSet.ClearMetrologyModel(hv_MetrologyHandle);

                ho_Cross1.Dispose();

                hv_width.Dispose();
                hv_height.Dispose();
                hv_MetrologyHandle.Dispose();
                hv_Index.Dispose();
                hv_Length.Dispose();
                hv_MeasureNum.Dispose();
                hv_Rows1.Dispose();
                hv_Columns1.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // On failure, the local tuples and the cross contour are disposed and the
                // exception is rethrown.
                ho_Cross1.Dispose();
                hv_width.Dispose();
                hv_height.Dispose();
                hv_MetrologyHandle.Dispose();
                hv_Index.Dispose();
                hv_Length.Dispose();
                hv_MeasureNum.Dispose();
                hv_Rows1.Dispose();
                hv_Columns1.Dispose();

                throw HDevExpDefaultException;
            }
        }

        /// <summary>
        /// Runs the same sequence of operator calls with the same arguments as Get_Edge_Points. The
        /// segment again comes from the first two entries of hv_Rows and hv_Columns.
        /// </summary>
        private void Get_Edge_Points_COPY_1(
        //存储点的一维数组
        HObject ho_image, HTuple hv_Rows, HTuple hv_Columns, HTuple hv_MeasureLength1,
        HTuple hv_MeasureLength2, HTuple hv_MeasureSigma, HTuple hv_MeasureThreshold,
        HTuple hv_MeasureSelect, HTuple hv_MeasureTransition, out HTuple hv_PointsRow,
        out HTuple hv_PointsColunm)
        {
            //单基准线边缘点获取



            // Local iconic variables 

            HObject ho_Cross1 = null;

            // Local control variables 

            HTuple hv_width = new HTuple(), hv_height = new HTuple();
            HTuple hv_MetrologyHandle = new HTuple(), hv_Index = new HTuple();
            HTuple hv_Length = new HTuple();
            HTuple hv_MeasureNum = new HTuple(), hv_Rows1 = new HTuple();
            HTuple hv_Columns1 = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_Cross1);
            hv_PointsRow = new HTuple();
            hv_PointsColunm = new HTuple();

            //边缘点获取
            try
            {
                hv_width.Dispose(); hv_height.Dispose();
                HOperatorSet.GetImageSize(ho_image, out hv_width, out hv_height);
                //Create the metrology model which manages all metrology objects.
                hv_MetrologyHandle.Dispose();
                // This model handle is used only inside this method and is cleared on the success
                // path.
                HOperatorSet.CreateMetrologyModel(out hv_MetrologyHandle);
                //Align the metrology model acording to the image size.
                HOperatorSet.SetMetrologyModelImageSize(hv_MetrologyHandle, hv_width, hv_height);
                //Add a line measurement:
                {
                    HDevDisposeHelper dh = new HDevDisposeHelper();
                    hv_Index.Dispose();
                    // The reference line goes from the first point of the input tuples to the
                    // second. The generic parameter names and values are left empty.
                    HOperatorSet.AddMetrologyObjectLineMeasure(hv_MetrologyHandle, hv_Rows.TupleSelect(
                        0), hv_Columns.TupleSelect(0), hv_Rows.TupleSelect(1), hv_Columns.TupleSelect(
                        1), hv_MeasureLength1, hv_MeasureLength2, hv_MeasureSigma, hv_MeasureThreshold,
                        new HTuple(), new HTuple(), out hv_Index);
                    dh.Dispose();
                }

                //Set the measure transition
                HOperatorSet.SetMetrologyObjectParam(hv_MetrologyHandle, hv_Index, "measure_select",
                    hv_MeasureSelect);
                // The measure_select and measure_transition parameters are set on the object index
                // returned just above, before the model is applied.
                HOperatorSet.SetMetrologyObjectParam(hv_MetrologyHandle, hv_Index, "measure_transition",
                    hv_MeasureTransition);
                {
                    HDevDisposeHelper dh = new HDevDisposeHelper();
                    hv_Length.Dispose();
                    // The measure count is derived from this distance between the two input
                    // points.
                    HOperatorSet.DistancePp(hv_Rows.TupleSelect(0), hv_Columns.TupleSelect(0),
                        hv_Rows.TupleSelect(1), hv_Columns.TupleSelect(1), out hv_Length);
                    dh.Dispose();
                }
                hv_MeasureNum.Dispose();
                // The number of regions is the segment length divided by MeasureLength2, with the
                // fraction dropped. For example, 57 / 10 gives 5.
                HOperatorSet.TupleInt(hv_Length / hv_MeasureLength2, out hv_MeasureNum);
                //Set measure_number
                HOperatorSet.SetMetrologyObjectParam(hv_MetrologyHandle, hv_Index, "num_measures",
                    hv_MeasureNum);
                //Apply the metrology model.
                HOperatorSet.ApplyMetrologyModel(ho_image, hv_MetrologyHandle);

                //Get the contour of measuring objects
                ho_Cross1.Dispose();
                hv_Rows1.Dispose(); hv_Columns1.Dispose();
                // Only the edge rows and columns found here are returned. The contour output is
                // discarded.
                HOperatorSet.GetMetrologyObjectMeasures(out ho_Cross1, hv_MetrologyHandle, hv_Index,
                    hv_MeasureTransition, out hv_Rows1, out hv_Columns1);
                //Return coordinates of the edges


                hv_PointsRow.Dispose();
                // The outputs are new tuples built from the measured rows and columns, so they are
                // separate objects from the locals disposed below.
                hv_PointsRow = new HTuple(hv_Rows1);
                hv_PointsColunm.Dispose();
                hv_PointsColunm = new HTuple(hv_Columns1);

                // Clears the model after its measures have been collected.
                HOperatorSet.ClearMetrologyModel(hv_MetrologyHandle);

                ho_Cross1.Dispose();

                hv_width.Dispose();
                hv_height.Dispose();
                hv_MetrologyHandle.Dispose();
                hv_Index.Dispose();
                hv_Length.Dispose();
                hv_MeasureNum.Dispose();
                hv_Rows1.Dispose();
                hv_Columns1.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // The error path releases the locals and hands the HALCON exception to the caller.
                ho_Cross1.Dispose();
                hv_width.Dispose();
                hv_height.Dispose();
                hv_MetrologyHandle.Dispose();
                hv_Index.Dispose();
                hv_Length.Dispose();
                hv_MeasureNum.Dispose();
                hv_Rows1.Dispose();
                hv_Columns1.Dispose();

                throw HDevExpDefaultException;
            }
        }
    }
}
