// HDevelop export version: 17.02

using HalconDotNet;


namespace RalroRex
{
    /// <summary>
    /// XD_Wrinkle - Wrinkle量测
    /// </summary>
    partial class XD_Wrinkle
    {
        /// <summary>
        /// Finds a bright reference region near the top of the image, searches the area below it
        /// for the widest light band, and takes that band's upper edge as a location contour.
        /// Unless in test mode, it then hands that contour to Get_First_Belt and Get_Center_Points
        /// and closes the returned centre points into OutRegion. IsOk/errorMessage report the two
        /// checked failures; HALCON errors are rethrown. The three iconic outputs are never
        /// disposed here, so the caller owns them even after an early return.
        /// </summary>
        private void Get_TestRegion(HObject ho_Image, out HObject ho_LocationContour,
                                            out HObject ho_OutStartRegion, out HObject ho_OutRegion,
                                            HTuple hv_PointNumber, HTuple hv_StartLocation, HTuple hv_UpRetract,
                                            HTuple hv_DownRetract, HTuple hv_IsTestPara, out HTuple hv_IsOk,
                                            out HTuple hv_errorMessage)
        {
            // Local iconic variables 

            HObject ho_Rectangle, ho_Rectangle1, ho_ImageReduced, ho_Regions;
            HObject ho_ConnectedRegions, ho_RegionTrans, ho_SelectedRegions;
            HObject ho_RegionClosing, ho_RegionLines, ho_RegionIntersection;
            HObject ho_StartPolygon, ho_StartRegion, ho_ImageReduced1, ho_VarThreshold;
            HObject ho_RegionClosing1, ho_ConnectedRegions1, ho_SelectedRegions1;
            HObject ho_SelectedRegions2, ho_RegionBoundary, ho_RegionLines1;
            HObject ho_RegionDifference, ho_ConnectedRegions2, ho_SelectedRegions3;
            HObject ho_SortedRegions, ho_ObjectSelected, ho_FirstBelt;
            HObject ho_BeltRegion, ho_ImageReduced2, ho_ImageScaleMax;
            HObject ho_ImageScaled, ho_CenterContour;

            // Local control variables 

            HTuple hv_Offset = new HTuple(), hv_ImageWidth = new HTuple();
            // All control tuples are created up front, so every exit path can call Dispose on each
            // of them without null checks.
            HTuple hv_ImageHeight = new HTuple(), hv_MinValue = new HTuple();
            HTuple hv_MaxValue = new HTuple(), hv_Range = new HTuple();
            HTuple hv_Row = new HTuple(), hv_Column = new HTuple();
            HTuple hv_RegionPointsRows = new HTuple(), hv_RegionPointsCols = new HTuple();
            HTuple hv_MaxRow = new HTuple(), hv_MaxRegionRow = new HTuple();
            HTuple hv_StartRows = new HTuple(), hv_StartCols = new HTuple();
            HTuple hv_EndRows = new HTuple(), hv_EndCols = new HTuple();
            HTuple hv_Widths = new HTuple(), hv_MaxWidth = new HTuple();
            HTuple hv_WidestIndices = new HTuple(), hv_BoundaryRows = new HTuple();
            HTuple hv_BoundaryCols = new HTuple(), hv_MinCol = new HTuple();
            HTuple hv_MaxCol = new HTuple(), hv_LocationRows = new HTuple();
            HTuple hv_LocationCols = new HTuple(), hv_MaxLocationCol = new HTuple();
            HTuple hv_MaxLocationRow = new HTuple(), hv_MinLocationRow = new HTuple();
            HTuple hv_ContourRows = new HTuple(), hv_ContourCols = new HTuple();
            HTuple hv_CenterRows = new HTuple(), hv_CenterCols = new HTuple();

            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_LocationContour);
            // Every iconic local starts as an empty object, so the Dispose-before-reassign calls
            // and the cleanup blocks on each exit path are valid even for objects that step never
            // reached.
            HOperatorSet.GenEmptyObj(out ho_OutStartRegion);
            HOperatorSet.GenEmptyObj(out ho_OutRegion);
            HOperatorSet.GenEmptyObj(out ho_Rectangle);
            HOperatorSet.GenEmptyObj(out ho_Rectangle1);
            HOperatorSet.GenEmptyObj(out ho_ImageReduced);
            HOperatorSet.GenEmptyObj(out ho_Regions);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
            HOperatorSet.GenEmptyObj(out ho_RegionTrans);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions);
            HOperatorSet.GenEmptyObj(out ho_RegionClosing);
            HOperatorSet.GenEmptyObj(out ho_RegionLines);
            HOperatorSet.GenEmptyObj(out ho_RegionIntersection);
            HOperatorSet.GenEmptyObj(out ho_StartPolygon);
            HOperatorSet.GenEmptyObj(out ho_StartRegion);
            HOperatorSet.GenEmptyObj(out ho_ImageReduced1);
            HOperatorSet.GenEmptyObj(out ho_VarThreshold);
            HOperatorSet.GenEmptyObj(out ho_RegionClosing1);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions1);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions1);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions2);
            HOperatorSet.GenEmptyObj(out ho_RegionBoundary);
            HOperatorSet.GenEmptyObj(out ho_RegionLines1);
            HOperatorSet.GenEmptyObj(out ho_RegionDifference);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions2);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions3);
            HOperatorSet.GenEmptyObj(out ho_SortedRegions);
            HOperatorSet.GenEmptyObj(out ho_ObjectSelected);
            HOperatorSet.GenEmptyObj(out ho_FirstBelt);
            HOperatorSet.GenEmptyObj(out ho_BeltRegion);
            HOperatorSet.GenEmptyObj(out ho_ImageReduced2);
            HOperatorSet.GenEmptyObj(out ho_ImageScaleMax);
            HOperatorSet.GenEmptyObj(out ho_ImageScaled);
            HOperatorSet.GenEmptyObj(out ho_CenterContour);

            hv_IsOk = new HTuple();
            hv_errorMessage = new HTuple();

            try
            {
                hv_IsOk.Dispose();
                // Success is the default; only the empty-region check and the centre-point count
                // check below set IsOk to 0.
                hv_IsOk = 1;
                hv_errorMessage.Dispose();
                hv_errorMessage = "OK";
                // OutRegion is recreated empty here, so any early return hands back an empty
                // region rather than a stale one.
                ho_OutRegion.Dispose();
                HOperatorSet.GenEmptyObj(out ho_OutRegion);

                hv_Offset.Dispose();
                // With Offset at 0, Rectangle1 and the first search polygon reach the full image
                // width; a positive value would trim that many columns from the right edge.
                hv_Offset = 0;
                hv_ImageWidth.Dispose(); hv_ImageHeight.Dispose();
                HOperatorSet.GetImageSize(ho_Image, out hv_ImageWidth, out hv_ImageHeight);

                //===============================================================
                //确定阈值分割模板
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    ho_Rectangle.Dispose();
                    // Reference strip covering rows 10 to 110, inset 10 pixels from the left and
                    // right borders; the HDevDisposeHelper frees the temporary tuple that
                    // hv_ImageWidth - 10 creates.
                    HOperatorSet.GenRectangle1(out ho_Rectangle, 10, 10, 110, hv_ImageWidth - 10);
                }
                hv_MinValue.Dispose(); hv_MaxValue.Dispose(); hv_Range.Dispose();
                // Percent 2 ignores the darkest and brightest 2% of the strip's pixels, so a few
                // hot pixels cannot raise MaxValue, the only value used below.
                HOperatorSet.MinMaxGray(ho_Rectangle, ho_Image, 2, out hv_MinValue, out hv_MaxValue,
                    out hv_Range);

                //--模板取整张图像
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    ho_Rectangle1.Dispose();
                    // Rectangle1 spans the whole image here because Offset is 0.
                    HOperatorSet.GenRectangle1(out ho_Rectangle1, 0, 0, hv_ImageHeight, hv_ImageWidth - hv_Offset);
                }
                ho_ImageReduced.Dispose();
                HOperatorSet.ReduceDomain(ho_Image, ho_Rectangle1, out ho_ImageReduced);
                //===============================================================
                //图像阈值分割;
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    ho_Regions.Dispose();
                    // The band is asymmetric around the strip's robust maximum: with MaxValue 3000
                    // it keeps gray values from 2000 to 5000.
                    HOperatorSet.Threshold(ho_ImageReduced, out ho_Regions, hv_MaxValue - 1000, hv_MaxValue + 2000);
                }
                //进行连通性分析
                ho_ConnectedRegions.Dispose();
                // Split the thresholded pixels into components so that each one gets its own
                // convex hull in the next step.
                HOperatorSet.Connection(ho_Regions, out ho_ConnectedRegions);
                //只保留面积最大区域—保留定位边与玻璃边界--此处区域为定位边区域
                ho_RegionTrans.Dispose();
                // Each component is replaced by its convex hull, filling notches so that the area
                // comparison below favours the most extended shape.
                HOperatorSet.ShapeTrans(ho_ConnectedRegions, out ho_RegionTrans, "convex");
                ho_SelectedRegions.Dispose();
                // Only the hull with the largest area is kept as the reference region.
                HOperatorSet.SelectShapeStd(ho_RegionTrans, out ho_SelectedRegions, "max_area", 70);

                //===============================================================
                //找起始定位坐标
                ho_RegionClosing.Dispose();
                // A circular closing with radius 10 bridges small gaps in the hull; every row and
                // column value below derives from this closed region.
                HOperatorSet.ClosingCircle(ho_SelectedRegions, out ho_RegionClosing, 10);
                hv_Row.Dispose(); hv_Column.Dispose();
                HOperatorSet.GetRegionPoints(ho_RegionClosing, out hv_Row, out hv_Column);
                // An empty region means no reference was found. The method then reports failure
                // and returns with LocationContour and OutStartRegion still empty.
                if ((int)(new HTuple((new HTuple(hv_Row.TupleLength())).TupleLessEqual(0))) != 0)
                {
                    hv_IsOk.Dispose();
                    hv_IsOk = 0;
                    hv_errorMessage.Dispose();
                    hv_errorMessage = "找起始定位坐标失败.";
                    // There is no finally block, so each exit path disposes every local itself; a
                    // new local must be added to all four of these lists.
                    ho_Rectangle.Dispose();
                    ho_Rectangle1.Dispose();
                    ho_ImageReduced.Dispose();
                    ho_Regions.Dispose();
                    ho_ConnectedRegions.Dispose();
                    ho_RegionTrans.Dispose();
                    ho_SelectedRegions.Dispose();
                    ho_RegionClosing.Dispose();
                    ho_RegionLines.Dispose();
                    ho_RegionIntersection.Dispose();
                    ho_StartPolygon.Dispose();
                    ho_StartRegion.Dispose();
                    ho_ImageReduced1.Dispose();
                    ho_VarThreshold.Dispose();
                    ho_RegionClosing1.Dispose();
                    ho_ConnectedRegions1.Dispose();
                    ho_SelectedRegions1.Dispose();
                    ho_SelectedRegions2.Dispose();
                    ho_RegionBoundary.Dispose();
                    ho_RegionLines1.Dispose();
                    ho_RegionDifference.Dispose();
                    ho_ConnectedRegions2.Dispose();
                    ho_SelectedRegions3.Dispose();
                    ho_SortedRegions.Dispose();
                    ho_ObjectSelected.Dispose();
                    ho_FirstBelt.Dispose();
                    ho_BeltRegion.Dispose();
                    ho_ImageReduced2.Dispose();
                    ho_ImageScaleMax.Dispose();
                    ho_ImageScaled.Dispose();
                    ho_CenterContour.Dispose();

                    hv_Offset.Dispose();
                    hv_ImageWidth.Dispose();
                    hv_ImageHeight.Dispose();
                    hv_MinValue.Dispose();
                    hv_MaxValue.Dispose();
                    hv_Range.Dispose();
                    hv_Row.Dispose();
                    hv_Column.Dispose();
                    hv_RegionPointsRows.Dispose();
                    hv_RegionPointsCols.Dispose();
                    hv_MaxRow.Dispose();
                    hv_MaxRegionRow.Dispose();
                    hv_StartRows.Dispose();
                    hv_StartCols.Dispose();
                    hv_EndRows.Dispose();
                    hv_EndCols.Dispose();
                    hv_Widths.Dispose();
                    hv_MaxWidth.Dispose();
                    hv_WidestIndices.Dispose();
                    hv_BoundaryRows.Dispose();
                    hv_BoundaryCols.Dispose();
                    hv_MinCol.Dispose();
                    hv_MaxCol.Dispose();
                    hv_LocationRows.Dispose();
                    hv_LocationCols.Dispose();
                    hv_MaxLocationCol.Dispose();
                    hv_MaxLocationRow.Dispose();
                    hv_MinLocationRow.Dispose();
                    hv_ContourRows.Dispose();
                    hv_ContourCols.Dispose();
                    hv_CenterRows.Dispose();
                    hv_CenterCols.Dispose();
                    return;
                }

                ho_RegionLines.Dispose();
                // A one-pixel vertical line at column 60 spanning the full image height, used to
                // sample the reference region's extent at that column.
                HOperatorSet.GenRegionLine(out ho_RegionLines, 0, 60, hv_ImageHeight, 60);
                ho_RegionIntersection.Dispose();
                // Rows where column 60 passes through the closed region; the largest of them marks
                // the region's lower edge near the left border.
                HOperatorSet.Intersection(ho_RegionLines, ho_RegionClosing, out ho_RegionIntersection);
                hv_RegionPointsRows.Dispose(); hv_RegionPointsCols.Dispose();
                HOperatorSet.GetRegionPoints(ho_RegionIntersection, out hv_RegionPointsRows, out hv_RegionPointsCols);

                //===============================================================
                //轮廓搜索区域，生成矩形轮廓缩小搜索范围，提高速度
                hv_MaxRow.Dispose();
                // MaxRow is the lowest row of the whole region, while MaxRegionRow is only the
                // lowest row at column 60; the two can differ when the region's lower edge is
                // slanted.
                HOperatorSet.TupleMax(hv_Row, out hv_MaxRow);
                hv_MaxRegionRow.Dispose();
                HOperatorSet.TupleMax(hv_RegionPointsRows, out hv_MaxRegionRow);
                hv_StartRows.Dispose();
                // Corner values for the search polygon: the left side starts at the region's
                // bottom at column 60, and the right side starts at the region's overall bottom.
                hv_StartRows = new HTuple(hv_MaxRegionRow);
                hv_StartCols.Dispose();
                hv_StartCols = 0;
                hv_EndRows.Dispose();
                hv_EndRows = new HTuple(hv_MaxRow);
                hv_EndCols.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_EndCols = hv_ImageWidth - hv_Offset;
                }

                //创建搜素轮廓(矩形)
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    ho_StartPolygon.Dispose();
                    // Points in order: (MaxRegionRow,0), (MaxRow,EndCols), (Height,EndCols),
                    // (Height,0), back to the start. With height 2000, width 4000, MaxRegionRow
                    // 400 and MaxRow 450 this gives (400,0)-(450,4000)-(2000,4000)-(2000,0), which
                    // is everything below the reference region.
                    HOperatorSet.GenContourPolygonXld(out ho_StartPolygon, ((((hv_StartRows.TupleConcat(
                        hv_EndRows)).TupleConcat(hv_ImageHeight)).TupleConcat(hv_ImageHeight)).TupleConcat(
                        hv_StartRows)), ((((hv_StartCols.TupleConcat(hv_EndCols)).TupleConcat(
                        hv_EndCols)).TupleConcat(hv_StartCols)).TupleConcat(hv_StartCols)));
                }
                ho_StartRegion.Dispose();
                // "filled" turns the closed polygon into a solid area rather than just its
                // outline.
                HOperatorSet.GenRegionContourXld(ho_StartPolygon, out ho_StartRegion, "filled");
                ho_ImageReduced1.Dispose();
                // Restricting the domain keeps the reference region and everything above it out of
                // the local threshold.
                HOperatorSet.ReduceDomain(ho_Image, ho_StartRegion, out ho_ImageReduced1);

                //===============================================================
                //动态阈值分割
                ho_VarThreshold.Dispose();
                // A pixel is kept when it is at least max(0.2 × local std dev, 2) brighter than
                // the mean of its 100×100 neighbourhood. With mean 120 and std dev 20 the margin
                // is max(4,2)=4, so the pixel needs 124 or more.
                HOperatorSet.VarThreshold(ho_ImageReduced1, out ho_VarThreshold, 100, 100, 0.2,
                    2, "light");
                ho_RegionClosing1.Dispose();
                // A wide, flat 30×5 closing joins fragments separated by horizontal gaps but
                // barely merges separate bands stacked vertically.
                HOperatorSet.ClosingRectangle1(ho_VarThreshold, out ho_RegionClosing1, 30, 5);
                ho_ConnectedRegions1.Dispose();
                HOperatorSet.Connection(ho_RegionClosing1, out ho_ConnectedRegions1);

                hv_Widths.Dispose();
                // Width (bounding-box column extent) of each component, in the same order as
                // ConnectedRegions1.
                HOperatorSet.RegionFeatures(ho_ConnectedRegions1, "width", out hv_Widths);
                hv_MaxWidth.Dispose();
                HOperatorSet.TupleMax(hv_Widths, out hv_MaxWidth);
                hv_WidestIndices.Dispose();
                // TupleFind returns every 0-based index that holds the maximum, so ties yield more
                // than one index.
                HOperatorSet.TupleFind(hv_Widths, hv_MaxWidth, out hv_WidestIndices);
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    ho_SelectedRegions1.Dispose();
                    // Adding 1 converts those indices to SelectObj's 1-based numbering.
                    HOperatorSet.SelectObj(ho_ConnectedRegions1, out ho_SelectedRegions1, hv_WidestIndices + 
                        1);
                }

                ho_SelectedRegions2.Dispose();
                // When several components tie for width, this keeps only the one with the largest
                // area, leaving a single band.
                HOperatorSet.SelectShapeStd(ho_SelectedRegions1, out ho_SelectedRegions2, "max_area",
                    70);

                ho_RegionBoundary.Dispose();
                // "inner" takes the band's own border pixels, a one-pixel outline of the band.
                HOperatorSet.Boundary(ho_SelectedRegions2, out ho_RegionBoundary, "inner");

                hv_BoundaryRows.Dispose(); hv_BoundaryCols.Dispose();
                HOperatorSet.GetRegionPoints(ho_RegionBoundary, out hv_BoundaryRows, out hv_BoundaryCols);
                hv_MinCol.Dispose();
                // Leftmost and rightmost outline columns, used to place the two cuts below.
                HOperatorSet.TupleMin(hv_BoundaryCols, out hv_MinCol);
                hv_MaxCol.Dispose();
                HOperatorSet.TupleMax(hv_BoundaryCols, out hv_MaxCol);

                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    ho_RegionLines1.Dispose();
                    // Two full-height vertical lines at MinCol+5 and MaxCol-5. With MinCol 100 and
                    // MaxCol 3900 they sit at columns 105 and 3895.
                    HOperatorSet.GenRegionLine(out ho_RegionLines1, (new HTuple(0)).TupleConcat(0),
                        (hv_MinCol + 5).TupleConcat(hv_MaxCol - 5), hv_ImageHeight.TupleConcat(hv_ImageHeight),
                        (hv_MinCol + 5).TupleConcat(hv_MaxCol - 5));
                }
                ho_RegionDifference.Dispose();
                // Removing those two columns cuts the closed outline into separate pieces: a short
                // cap at each end and the long runs along the top and bottom.
                HOperatorSet.Difference(ho_RegionBoundary, ho_RegionLines1, out ho_RegionDifference);
                ho_ConnectedRegions2.Dispose();
                HOperatorSet.Connection(ho_RegionDifference, out ho_ConnectedRegions2);
                ho_SelectedRegions3.Dispose();
                // The end caps are only about 5 pixels wide, so a minimum width of 300 drops them
                // and keeps the long horizontal runs.
                HOperatorSet.SelectShape(ho_ConnectedRegions2, out ho_SelectedRegions3, "width",
                    "and", 300, 999999999);
                ho_SortedRegions.Dispose();
                // The runs are sorted by the row of each one's first point, ascending, so the
                // upper edge of the band comes first.
                HOperatorSet.SortRegion(ho_SelectedRegions3, out ho_SortedRegions, "first_point",
                    "true", "row");
                ho_ObjectSelected.Dispose();
                // Only the topmost run is used as the location edge.
                HOperatorSet.SelectObj(ho_SortedRegions, out ho_ObjectSelected, 1);
                hv_LocationRows.Dispose(); hv_LocationCols.Dispose();
                HOperatorSet.GetRegionPoints(ho_ObjectSelected, out hv_LocationRows, out hv_LocationCols);
                hv_MaxLocationCol.Dispose();
                // The edge's column extent and row range give the corner values of the location
                // contour.
                HOperatorSet.TupleMax(hv_LocationCols, out hv_MaxLocationCol);
                hv_MaxLocationRow.Dispose();
                HOperatorSet.TupleMax(hv_LocationRows, out hv_MaxLocationRow);
                hv_MinLocationRow.Dispose();
                HOperatorSet.TupleMin(hv_LocationRows, out hv_MinLocationRow);

                // Start and end values are reset to the same rows as before, but the right-hand
                // column is now the edge's last column instead of the image width.
                hv_StartRows.Dispose();
                hv_StartRows = new HTuple(hv_MaxRegionRow);
                hv_StartCols.Dispose();
                hv_StartCols = 0;
                hv_EndRows.Dispose();
                hv_EndRows = new HTuple(hv_MaxRow);
                hv_EndCols.Dispose();
                hv_EndCols = new HTuple(hv_MaxLocationCol);
                hv_ContourRows.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_ContourRows = new HTuple();
                    // Rows of the location contour: 70 above the region bottom at the left, 100
                    // above the region bottom at the right, then 10 below the edge's largest and
                    // smallest rows. With MaxRegionRow 400, MaxRow 450 and edge rows 600 to 620
                    // this gives 330, 350, 630, 610, 330.
                    hv_ContourRows = hv_ContourRows.TupleConcat(hv_StartRows - 70);
                    hv_ContourRows = hv_ContourRows.TupleConcat(hv_EndRows - 100);
                    hv_ContourRows = hv_ContourRows.TupleConcat(hv_MaxLocationRow + 10);
                    hv_ContourRows = hv_ContourRows.TupleConcat(hv_MinLocationRow + 10);
                    hv_ContourRows = hv_ContourRows.TupleConcat(hv_StartRows - 70);
                }
                hv_ContourCols.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_ContourCols = new HTuple();
                    // Columns pair with the rows above: 0, MaxLocationCol, MaxLocationCol, 0, 0.
                    // The edge's largest row goes with the right side and its smallest with the
                    // left, and the repeated first point closes the polygon.
                    hv_ContourCols = hv_ContourCols.TupleConcat(hv_StartCols, hv_EndCols, hv_EndCols,
                        hv_StartCols, hv_StartCols);
                }
                ho_LocationContour.Dispose();
                // LocationContour is an output and is kept alive past the cleanup below.
                HOperatorSet.GenContourPolygonXld(out ho_LocationContour, hv_ContourRows, hv_ContourCols);
                // In test mode the method stops after the location contour, returning IsOk 1 with
                // OutStartRegion and OutRegion still empty.
                if ((int)(hv_IsTestPara) != 0)
                {
                    ho_Rectangle.Dispose();
                    ho_Rectangle1.Dispose();
                    ho_ImageReduced.Dispose();
                    ho_Regions.Dispose();
                    ho_ConnectedRegions.Dispose();
                    ho_RegionTrans.Dispose();
                    ho_SelectedRegions.Dispose();
                    ho_RegionClosing.Dispose();
                    ho_RegionLines.Dispose();
                    ho_RegionIntersection.Dispose();
                    ho_StartPolygon.Dispose();
                    ho_StartRegion.Dispose();
                    ho_ImageReduced1.Dispose();
                    ho_VarThreshold.Dispose();
                    ho_RegionClosing1.Dispose();
                    ho_ConnectedRegions1.Dispose();
                    ho_SelectedRegions1.Dispose();
                    ho_SelectedRegions2.Dispose();
                    ho_RegionBoundary.Dispose();
                    ho_RegionLines1.Dispose();
                    ho_RegionDifference.Dispose();
                    ho_ConnectedRegions2.Dispose();
                    ho_SelectedRegions3.Dispose();
                    ho_SortedRegions.Dispose();
                    ho_ObjectSelected.Dispose();
                    ho_FirstBelt.Dispose();
                    ho_BeltRegion.Dispose();
                    ho_ImageReduced2.Dispose();
                    ho_ImageScaleMax.Dispose();
                    ho_ImageScaled.Dispose();
                    ho_CenterContour.Dispose();

                    hv_Offset.Dispose();
                    hv_ImageWidth.Dispose();
                    hv_ImageHeight.Dispose();
                    hv_MinValue.Dispose();
                    hv_MaxValue.Dispose();
                    hv_Range.Dispose();
                    hv_Row.Dispose();
                    hv_Column.Dispose();
                    hv_RegionPointsRows.Dispose();
                    hv_RegionPointsCols.Dispose();
                    hv_MaxRow.Dispose();
                    hv_MaxRegionRow.Dispose();
                    hv_StartRows.Dispose();
                    hv_StartCols.Dispose();
                    hv_EndRows.Dispose();
                    hv_EndCols.Dispose();
                    hv_Widths.Dispose();
                    hv_MaxWidth.Dispose();
                    hv_WidestIndices.Dispose();
                    hv_BoundaryRows.Dispose();
                    hv_BoundaryCols.Dispose();
                    hv_MinCol.Dispose();
                    hv_MaxCol.Dispose();
                    hv_LocationRows.Dispose();
                    hv_LocationCols.Dispose();
                    hv_MaxLocationCol.Dispose();
                    hv_MaxLocationRow.Dispose();
                    hv_MinLocationRow.Dispose();
                    hv_ContourRows.Dispose();
                    hv_ContourCols.Dispose();
                    hv_CenterRows.Dispose();
                    hv_CenterCols.Dispose();
                    return;
                }

                ho_FirstBelt.Dispose();
                // The located contour is passed to Get_First_Belt, which returns the belt contour
                // that the steps below measure.
                Get_First_Belt(ho_Image, ho_LocationContour, out ho_FirstBelt);
                ho_OutStartRegion.Dispose();
                // "margin" gives only the belt's outline as OutStartRegion, while "filled" below
                // gives its full area for the domain.
                HOperatorSet.GenRegionContourXld(ho_FirstBelt, out ho_OutStartRegion, "margin");
                ho_BeltRegion.Dispose();
                HOperatorSet.GenRegionContourXld(ho_FirstBelt, out ho_BeltRegion, "filled");
                ho_ImageReduced2.Dispose();
                // Limit the image to the belt area so that the contrast stretch only sees belt
                // pixels.
                HOperatorSet.ReduceDomain(ho_Image, ho_BeltRegion, out ho_ImageReduced2);
                ho_ImageScaleMax.Dispose();
                // Stretches the gray values inside the belt domain so that its darkest and
                // brightest pixels span 0 to 255.
                HOperatorSet.ScaleImageMax(ho_ImageReduced2, out ho_ImageScaleMax);
                ho_ImageScaled.Dispose();
                // Multiplying by 1.5 raises contrast further; on a byte image values above 255
                // saturate, so 100 becomes 150 while 200 caps at 255.
                HOperatorSet.ScaleImage(ho_ImageScaleMax, out ho_ImageScaled, 1.5, 0);
                hv_CenterRows.Dispose(); hv_CenterCols.Dispose();
                // Get_Center_Points receives the enhanced belt image, the belt contour,
                // PointNumber and the two retract values, and returns the centre point
                // coordinates.
                Get_Center_Points(ho_ImageScaled, ho_FirstBelt, hv_PointNumber, hv_UpRetract,
                    hv_DownRetract, out hv_CenterRows, out hv_CenterCols);
                // Too few centre points counts as failure: with PointNumber 50 the limit is 70, so
                // 69 points fail and 70 pass. LocationContour and OutStartRegion stay set even
                // then.
                if ((int)(new HTuple((new HTuple(hv_CenterRows.TupleLength())).TupleLess((hv_PointNumber * 2) - 30))) != 0)
                {
                    hv_IsOk.Dispose();
                    hv_IsOk = 0;
                    hv_errorMessage.Dispose();
                    hv_errorMessage = "找目标轮廓失败.";
                    ho_Rectangle.Dispose();
                    ho_Rectangle1.Dispose();
                    ho_ImageReduced.Dispose();
                    ho_Regions.Dispose();
                    ho_ConnectedRegions.Dispose();
                    ho_RegionTrans.Dispose();
                    ho_SelectedRegions.Dispose();
                    ho_RegionClosing.Dispose();
                    ho_RegionLines.Dispose();
                    ho_RegionIntersection.Dispose();
                    ho_StartPolygon.Dispose();
                    ho_StartRegion.Dispose();
                    ho_ImageReduced1.Dispose();
                    ho_VarThreshold.Dispose();
                    ho_RegionClosing1.Dispose();
                    ho_ConnectedRegions1.Dispose();
                    ho_SelectedRegions1.Dispose();
                    ho_SelectedRegions2.Dispose();
                    ho_RegionBoundary.Dispose();
                    ho_RegionLines1.Dispose();
                    ho_RegionDifference.Dispose();
                    ho_ConnectedRegions2.Dispose();
                    ho_SelectedRegions3.Dispose();
                    ho_SortedRegions.Dispose();
                    ho_ObjectSelected.Dispose();
                    ho_FirstBelt.Dispose();
                    ho_BeltRegion.Dispose();
                    ho_ImageReduced2.Dispose();
                    ho_ImageScaleMax.Dispose();
                    ho_ImageScaled.Dispose();
                    ho_CenterContour.Dispose();

                    hv_Offset.Dispose();
                    hv_ImageWidth.Dispose();
                    hv_ImageHeight.Dispose();
                    hv_MinValue.Dispose();
                    hv_MaxValue.Dispose();
                    hv_Range.Dispose();
                    hv_Row.Dispose();
                    hv_Column.Dispose();
                    hv_RegionPointsRows.Dispose();
                    hv_RegionPointsCols.Dispose();
                    hv_MaxRow.Dispose();
                    hv_MaxRegionRow.Dispose();
                    hv_StartRows.Dispose();
                    hv_StartCols.Dispose();
                    hv_EndRows.Dispose();
                    hv_EndCols.Dispose();
                    hv_Widths.Dispose();
                    hv_MaxWidth.Dispose();
                    hv_WidestIndices.Dispose();
                    hv_BoundaryRows.Dispose();
                    hv_BoundaryCols.Dispose();
                    hv_MinCol.Dispose();
                    hv_MaxCol.Dispose();
                    hv_LocationRows.Dispose();
                    hv_LocationCols.Dispose();
                    hv_MaxLocationCol.Dispose();
                    hv_MaxLocationRow.Dispose();
                    hv_MinLocationRow.Dispose();
                    hv_ContourRows.Dispose();
                    hv_ContourCols.Dispose();
                    hv_CenterRows.Dispose();
                    hv_CenterCols.Dispose();
                    return;
                }
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    ho_CenterContour.Dispose();
                    // Appending the first point again closes the centre-point polygon before it is
                    // filled.
                    HOperatorSet.GenContourPolygonXld(out ho_CenterContour, hv_CenterRows.TupleConcat(
                        hv_CenterRows.TupleSelect(0)), hv_CenterCols.TupleConcat(hv_CenterCols.TupleSelect(
                        0)));
                }
                ho_OutRegion.Dispose();
                // OutRegion is the filled area enclosed by the centre points, the method's main
                // result.
                HOperatorSet.GenRegionContourXld(ho_CenterContour, out ho_OutRegion, "filled");

                // Normal exit: all locals are released, but the three iconic outputs and the
                // IsOk/errorMessage tuples are not, because they belong to the caller.
                ho_Rectangle.Dispose();
                ho_Rectangle1.Dispose();
                ho_ImageReduced.Dispose();
                ho_Regions.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_RegionTrans.Dispose();
                ho_SelectedRegions.Dispose();
                ho_RegionClosing.Dispose();
                ho_RegionLines.Dispose();
                ho_RegionIntersection.Dispose();
                ho_StartPolygon.Dispose();
                ho_StartRegion.Dispose();
                ho_ImageReduced1.Dispose();
                ho_VarThreshold.Dispose();
                ho_RegionClosing1.Dispose();
                ho_ConnectedRegions1.Dispose();
                ho_SelectedRegions1.Dispose();
                ho_SelectedRegions2.Dispose();
                ho_RegionBoundary.Dispose();
                ho_RegionLines1.Dispose();
                ho_RegionDifference.Dispose();
                ho_ConnectedRegions2.Dispose();
                ho_SelectedRegions3.Dispose();
                ho_SortedRegions.Dispose();
                ho_ObjectSelected.Dispose();
                ho_FirstBelt.Dispose();
                ho_BeltRegion.Dispose();
                ho_ImageReduced2.Dispose();
                ho_ImageScaleMax.Dispose();
                ho_ImageScaled.Dispose();
                ho_CenterContour.Dispose();

                hv_Offset.Dispose();
                hv_ImageWidth.Dispose();
                hv_ImageHeight.Dispose();
                hv_MinValue.Dispose();
                hv_MaxValue.Dispose();
                hv_Range.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_RegionPointsRows.Dispose();
                hv_RegionPointsCols.Dispose();
                hv_MaxRow.Dispose();
                hv_MaxRegionRow.Dispose();
                hv_StartRows.Dispose();
                hv_StartCols.Dispose();
                hv_EndRows.Dispose();
                hv_EndCols.Dispose();
                hv_Widths.Dispose();
                hv_MaxWidth.Dispose();
                hv_WidestIndices.Dispose();
                hv_BoundaryRows.Dispose();
                hv_BoundaryCols.Dispose();
                hv_MinCol.Dispose();
                hv_MaxCol.Dispose();
                hv_LocationRows.Dispose();
                hv_LocationCols.Dispose();
                hv_MaxLocationCol.Dispose();
                hv_MaxLocationRow.Dispose();
                hv_MinLocationRow.Dispose();
                hv_ContourRows.Dispose();
                hv_ContourCols.Dispose();
                hv_CenterRows.Dispose();
                hv_CenterCols.Dispose();
            }
            catch (HalconException ex)
            {
                // On a HALCON error the locals are released before the exception leaves the
                // method; IsOk is not changed on this path.
                ho_Rectangle.Dispose();
                ho_Rectangle1.Dispose();
                ho_ImageReduced.Dispose();
                ho_Regions.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_RegionTrans.Dispose();
                ho_SelectedRegions.Dispose();
                ho_RegionClosing.Dispose();
                ho_RegionLines.Dispose();
                ho_RegionIntersection.Dispose();
                ho_StartPolygon.Dispose();
                ho_StartRegion.Dispose();
                ho_ImageReduced1.Dispose();
                ho_VarThreshold.Dispose();
                ho_RegionClosing1.Dispose();
                ho_ConnectedRegions1.Dispose();
                ho_SelectedRegions1.Dispose();
                ho_SelectedRegions2.Dispose();
                ho_RegionBoundary.Dispose();
                ho_RegionLines1.Dispose();
                ho_RegionDifference.Dispose();
                ho_ConnectedRegions2.Dispose();
                ho_SelectedRegions3.Dispose();
                ho_SortedRegions.Dispose();
                ho_ObjectSelected.Dispose();
                ho_FirstBelt.Dispose();
                ho_BeltRegion.Dispose();
                ho_ImageReduced2.Dispose();
                ho_ImageScaleMax.Dispose();
                ho_ImageScaled.Dispose();
                ho_CenterContour.Dispose();

                hv_Offset.Dispose();
                hv_ImageWidth.Dispose();
                hv_ImageHeight.Dispose();
                hv_MinValue.Dispose();
                hv_MaxValue.Dispose();
                hv_Range.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_RegionPointsRows.Dispose();
                hv_RegionPointsCols.Dispose();
                hv_MaxRow.Dispose();
                hv_MaxRegionRow.Dispose();
                hv_StartRows.Dispose();
                hv_StartCols.Dispose();
                hv_EndRows.Dispose();
                hv_EndCols.Dispose();
                hv_Widths.Dispose();
                hv_MaxWidth.Dispose();
                hv_WidestIndices.Dispose();
                hv_BoundaryRows.Dispose();
                hv_BoundaryCols.Dispose();
                hv_MinCol.Dispose();
                hv_MaxCol.Dispose();
                hv_LocationRows.Dispose();
                hv_LocationCols.Dispose();
                hv_MaxLocationCol.Dispose();
                hv_MaxLocationRow.Dispose();
                hv_MinLocationRow.Dispose();
                hv_ContourRows.Dispose();
                hv_ContourCols.Dispose();
                hv_CenterRows.Dispose();
                hv_CenterCols.Dispose();

                // The HALCON exception is passed on, so the caller sees the operator error instead
                // of an IsOk value.
                throw ex;
            }

        }
    }
}
