/*
 * Finds a curved edge band inside a search region, fits a circle to it and unrolls the image
 * around that circle into a straight strip, so a curved test region can be examined as a
 * rectangular image. The search region is cut near both side ends, and the wide middle pieces that
 * remain supply the edge. The fitted circle's crossings with the left and right image borders set
 * the angular range of the polar transform. A line fitted to the unrolled edge sets a rotation
 * that levels the strip. The strip is then cropped to a rectangle bounded by the test region and
 * two edge contours, and the test region is moved so its coordinates start at that crop's top-left
 * corner.
 */
using HalconDotNet;

namespace RalroRex
{
    internal partial class XD_Wrinkle 
    {
        /// <summary>
        /// Takes the source image, the search region that holds the curved edge and the test region
        /// to unroll, and returns the cropped, levelled strip in ho_OutImage with the matching test
        /// region in ho_OutTestRegion. The search region must yield at least two wide middle
        /// pieces, because contours 1 and 2 are both picked later. Any HALCON failure releases
        /// every local object and tuple and is then rethrown to the caller.
        /// </summary>
        private void Get_PolarTransImage(HObject ho_Image, HObject ho_SearchRegion, HObject ho_TestRegion, out HObject ho_OutImage, out HObject ho_OutTestRegion)
        {
            // Local iconic variables 

            HObject ho_RegionLines, ho_RegionDifference, ho_ConnectedRegions;
            HObject ho_SelectedRegions, ho_SortedRegions, ho_ObjectSelected;
            HObject ho_Contour, ho_ContCircle, ho_Cross, ho_PolarTransImage;
            HObject ho_Contours, ho_PolarContours, ho_PolarTestRegion;
            HObject ho_SelectedXLD, ho_SortedContour, ho_LineContour;
            HObject ho_ImageAffineTrans, ho_ContoursAffineTrans, ho_RegionAffineTrans;
            HObject ho_ObjectSelected1, ho_ObjectSelected2, ho_RegionLine;
            HObject ho_RegionIntersection, ho_Rectangle, ho_RegionIntersection1;
            HObject ho_ImageReduced;

            // Local control variables 

            HTuple hv_Rows = new HTuple(), hv_Columns = new HTuple();
            HTuple hv_ColMin = new HTuple(), hv_ColMax = new HTuple();
            HTuple hv_Width = new HTuple(), hv_Height = new HTuple();
            HTuple hv_EdgeRows = new HTuple(), hv_EdgeColumns = new HTuple();
            HTuple hv_CircleRow = new HTuple(), hv_CircleColumn = new HTuple();
            HTuple hv_CircleRadius = new HTuple(), hv_StartPhi = new HTuple();
            HTuple hv_EndPhi = new HTuple(), hv_PointOrder = new HTuple();
            HTuple hv_RowLeft = new HTuple(), hv_ColLeft = new HTuple();
            HTuple hv_RowRight = new HTuple(), hv_ColRight = new HTuple();
            HTuple hv_IndicesLeft = new HTuple(), hv_IndicesRight = new HTuple();
            HTuple hv_RowLeft1 = new HTuple(), hv_ColLeft1 = new HTuple();
            HTuple hv_RowRight1 = new HTuple(), hv_ColRight1 = new HTuple();
            HTuple hv_AngleLeft = new HTuple(), hv_AngleRight = new HTuple();
            HTuple hv_CenterRow = new HTuple(), hv_CenterColumn = new HTuple();
            HTuple hv_AngleStart = new HTuple(), hv_AngleEnd = new HTuple();
            HTuple hv_RadiusStart = new HTuple(), hv_RadiusEnd = new HTuple();
            HTuple hv_PolarWidth = new HTuple(), hv_PolarHeight = new HTuple();
            HTuple hv_ContRows = new HTuple(), hv_ContCols = new HTuple();
            HTuple hv_SortIndices = new HTuple();
            HTuple hv_LineRowBegin = new HTuple(), hv_LineColBegin = new HTuple();
            HTuple hv_LineRowEnd = new HTuple(), hv_LineColEnd = new HTuple();
            HTuple hv_Nr = new HTuple(), hv_Nc = new HTuple(), hv_Dist = new HTuple();
            HTuple hv_TempRow = new HTuple(), hv_TempCol = new HTuple();
            HTuple hv_LineAngle = new HTuple();
            HTuple hv_ImageWidth = new HTuple(), hv_ImageHeight = new HTuple();
            HTuple hv_HomMat2DIdentity = new HTuple(), hv_HomMat2DRotate = new HTuple();
            HTuple hv_ContRows1 = new HTuple(), hv_ContCols1 = new HTuple();
            HTuple hv_MaxCol1 = new HTuple(), hv_MaxIndices = new HTuple();
            HTuple hv_ContRows2 = new HTuple(), hv_ContCols2 = new HTuple();
            HTuple hv_MinCol2 = new HTuple(), hv_MinIndices = new HTuple();
            HTuple hv_LineRows = new HTuple(), hv_LineCols = new HTuple();
            HTuple hv_MinRow = new HTuple();

            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_OutImage);
            HOperatorSet.GenEmptyObj(out ho_OutTestRegion);
            HOperatorSet.GenEmptyObj(out ho_RegionLines);
            HOperatorSet.GenEmptyObj(out ho_RegionDifference);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions);
            HOperatorSet.GenEmptyObj(out ho_SortedRegions);
            HOperatorSet.GenEmptyObj(out ho_ObjectSelected);
            HOperatorSet.GenEmptyObj(out ho_Contour);
            HOperatorSet.GenEmptyObj(out ho_ContCircle);
            HOperatorSet.GenEmptyObj(out ho_Cross);
            HOperatorSet.GenEmptyObj(out ho_PolarTransImage);
            HOperatorSet.GenEmptyObj(out ho_Contours);
            HOperatorSet.GenEmptyObj(out ho_PolarContours);
            HOperatorSet.GenEmptyObj(out ho_PolarTestRegion);
            HOperatorSet.GenEmptyObj(out ho_SelectedXLD);
            HOperatorSet.GenEmptyObj(out ho_SortedContour);
            HOperatorSet.GenEmptyObj(out ho_LineContour);
            HOperatorSet.GenEmptyObj(out ho_ImageAffineTrans);
            HOperatorSet.GenEmptyObj(out ho_ContoursAffineTrans);
            HOperatorSet.GenEmptyObj(out ho_RegionAffineTrans);
            HOperatorSet.GenEmptyObj(out ho_ObjectSelected1);
            HOperatorSet.GenEmptyObj(out ho_ObjectSelected2);
            HOperatorSet.GenEmptyObj(out ho_RegionLine);
            HOperatorSet.GenEmptyObj(out ho_RegionIntersection);
            HOperatorSet.GenEmptyObj(out ho_Rectangle);
            HOperatorSet.GenEmptyObj(out ho_RegionIntersection1);
            HOperatorSet.GenEmptyObj(out ho_ImageReduced);

            try {
                // Each tuple is disposed before an operator writes a new value into it, which
                // frees the native memory the old value held; the same pattern repeats before
                // every assignment below.
                hv_Rows.Dispose();
                hv_Columns.Dispose();
                HOperatorSet.GetRegionPoints(ho_SearchRegion, out hv_Rows, out hv_Columns);
                hv_ColMin.Dispose();
                // The leftmost and rightmost columns of the search region bound the cuts made next
                // and the width filter after them.
                HOperatorSet.TupleMin(hv_Columns, out hv_ColMin);
                hv_ColMax.Dispose();
                HOperatorSet.TupleMax(hv_Columns, out hv_ColMax);
                hv_Width.Dispose();
                hv_Height.Dispose();
                HOperatorSet.GetImageSize(ho_Image, out hv_Width, out hv_Height);
                using (HDevDisposeHelper dh = new HDevDisposeHelper()) {
                    ho_RegionLines.Dispose();
                    // Builds two vertical lines over the full image height, 10 pixels inside each
                    // side end of the search region. Removing them from the region splits off a
                    // thin strip at each end, so the middle parts become separate components.
                    HOperatorSet.GenRegionLine(out ho_RegionLines, new HTuple(0).TupleConcat(0), (hv_ColMin + 10).TupleConcat(hv_ColMax - 10), hv_Height.TupleConcat(hv_Height), (hv_ColMin + 10).TupleConcat(hv_ColMax - 10));
                }
                ho_RegionDifference.Dispose();
                HOperatorSet.Difference(ho_SearchRegion, ho_RegionLines, out ho_RegionDifference);
                ho_ConnectedRegions.Dispose();
                // Connection turns each piece left after the cut into its own region, so the side
                // strips and the middle pieces can be told apart by width.
                HOperatorSet.Connection(ho_RegionDifference, out ho_ConnectedRegions);
                using (HDevDisposeHelper dh = new HDevDisposeHelper()) {
                    ho_SelectedRegions.Dispose();
                    // Keeps only pieces almost as wide as the whole search region. With ColMin 100
                    // and ColMax 900 the cuts sit at columns 110 and 890, a middle piece is about
                    // 779 wide and passes the lower bound of 750, while the side strips, about 10
                    // wide, fail. The upper bound Width + 10 exceeds the image width.
                    HOperatorSet.SelectShape(ho_ConnectedRegions, out ho_SelectedRegions, "width", "and", hv_ColMax - hv_ColMin - 50, hv_Width + 10);
                }
                ho_SortedRegions.Dispose();
                // Sorting by first point row in ascending order puts the topmost piece first; that
                // piece alone supplies the points for the circle fit.
                HOperatorSet.SortRegion(ho_SelectedRegions, out ho_SortedRegions, "first_point", "true", "row");
                ho_ObjectSelected.Dispose();
                HOperatorSet.SelectObj(ho_SortedRegions, out ho_ObjectSelected, 1);
                hv_EdgeRows.Dispose();
                hv_EdgeColumns.Dispose();
                HOperatorSet.GetRegionPoints(ho_ObjectSelected, out hv_EdgeRows, out hv_EdgeColumns);
                ho_Contour.Dispose();
                // All pixel coordinates of the topmost piece become one polygon contour, which is
                // what the circle fit takes as input.
                HOperatorSet.GenContourPolygonXld(out ho_Contour, hv_EdgeRows, hv_EdgeColumns);
                hv_CircleRow.Dispose();
                hv_CircleColumn.Dispose();
                hv_CircleRadius.Dispose();
                hv_StartPhi.Dispose();
                hv_EndPhi.Dispose();
                hv_PointOrder.Dispose();
                // An algebraic fit over all points, with three clipping iterations at factor 2,
                // reduces the pull of points far from the circle. Only the centre and radius are
                // used afterwards.
                HOperatorSet.FitCircleContourXld(ho_Contour, "algebraic", -1, 0, 0, 3, 2, out hv_CircleRow, out hv_CircleColumn, out hv_CircleRadius, out hv_StartPhi, out hv_EndPhi, out hv_PointOrder);
                using (HDevDisposeHelper dh = new HDevDisposeHelper()) {
                    hv_RowLeft.Dispose();
                    hv_ColLeft.Dispose();
                    // Intersects the fitted circle with the left image border, column 0. A circle
                    // that reaches the border usually crosses it twice, so the result can hold two
                    // points.
                    HOperatorSet.IntersectionLineCircle(0, 0, hv_Height, 0, hv_CircleRow, hv_CircleColumn, hv_CircleRadius, 0, ((new HTuple(360)).TupleRad()), "positive", out hv_RowLeft, out hv_ColLeft);
                }
                using (HDevDisposeHelper dh = new HDevDisposeHelper()) {
                    hv_RowRight.Dispose();
                    hv_ColRight.Dispose();
                    // Does the same on the right border at column Width, giving where the circle
                    // leaves the image on that side.
                    HOperatorSet.IntersectionLineCircle(0, hv_Width, hv_Height, hv_Width, hv_CircleRow, hv_CircleColumn, hv_CircleRadius, 0, ((new HTuple(360)).TupleRad()), "positive", out hv_RowRight, out hv_ColRight);
                }
                hv_IndicesLeft.Dispose();
                // Sorting by row, with the column tuple reordered by the same indices, keeps each
                // row paired with its column. Element 0 is then the crossing with the smallest
                // row.
                HOperatorSet.TupleSortIndex(hv_RowLeft, out hv_IndicesLeft);
                using (HDevDisposeHelper dh = new HDevDisposeHelper()) {
                    {
                    // The reordered tuple is built from the old one before the old value is
                    // disposed, because the old value is the input of the selection.
                    HTuple ExpTmpLocalVar_RowLeft = hv_RowLeft.TupleSelect(hv_IndicesLeft);
                    hv_RowLeft.Dispose();
                    hv_RowLeft = ExpTmpLocalVar_RowLeft;
                    }
                }
                using (HDevDisposeHelper dh = new HDevDisposeHelper()) {
                    {
                    HTuple ExpTmpLocalVar_ColLeft = hv_ColLeft.TupleSelect(hv_IndicesLeft);
                    hv_ColLeft.Dispose();
                    hv_ColLeft = ExpTmpLocalVar_ColLeft;
                    }
                }
                hv_IndicesRight.Dispose();
                HOperatorSet.TupleSortIndex(hv_RowRight, out hv_IndicesRight);
                using (HDevDisposeHelper dh = new HDevDisposeHelper()) {
                    {
                    HTuple ExpTmpLocalVar_RowRight = hv_RowRight.TupleSelect(hv_IndicesRight);
                    hv_RowRight.Dispose();
                    hv_RowRight = ExpTmpLocalVar_RowRight;
                    }
                }
                using (HDevDisposeHelper dh = new HDevDisposeHelper()) {
                    {
                    HTuple ExpTmpLocalVar_ColRight = hv_ColRight.TupleSelect(hv_IndicesRight);
                    hv_ColRight.Dispose();
                    hv_ColRight = ExpTmpLocalVar_ColRight;
                    }
                }
                hv_RowLeft1.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper()) {
                    // Only the upper crossing on each border is kept. At least one crossing must
                    // exist on each side for index 0 to be valid.
                    hv_RowLeft1 = hv_RowLeft.TupleSelect(0);
                }
                hv_ColLeft1.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper()) {
                    hv_ColLeft1 = hv_ColLeft.TupleSelect(0);
                }
                hv_RowRight1.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper()) {
                    hv_RowRight1 = hv_RowRight.TupleSelect(0);
                }
                hv_ColRight1.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper()) {
                    hv_ColRight1 = hv_ColRight.TupleSelect(0);
                }
                hv_AngleLeft.Dispose();
                // The angles of the lines from the circle centre to the two upper crossings,
                // measured against the horizontal axis, bound the arc that lies inside the image.
                HOperatorSet.AngleLx(hv_CircleRow, hv_CircleColumn, hv_RowLeft1, hv_ColLeft1, out hv_AngleLeft);
                hv_AngleRight.Dispose();
                HOperatorSet.AngleLx(hv_CircleRow, hv_CircleColumn, hv_RowRight1, hv_ColRight1, out hv_AngleRight);
                using (HDevDisposeHelper dh = new HDevDisposeHelper()) {
                    ho_ContCircle.Dispose();
                    // A full circle contour and crosses at the two crossings are built here as
                    // display geometry; nothing below reads them.
                    HOperatorSet.GenCircleContourXld(out ho_ContCircle, hv_CircleRow, hv_CircleColumn, hv_CircleRadius, 0, ((new HTuple(360)).TupleRad()), "positive", 1);
                }
                using (HDevDisposeHelper dh = new HDevDisposeHelper()) {
                    ho_Cross.Dispose();
                    HOperatorSet.GenCrossContourXld(out ho_Cross, hv_RowLeft1.TupleConcat(hv_RowRight1), hv_ColLeft1.TupleConcat(hv_ColRight1), 60, 0);
                }
                hv_CenterRow.Dispose();
                hv_CenterRow = new HTuple(hv_CircleRow);
                hv_CenterColumn.Dispose();
                hv_CenterColumn = new HTuple(hv_CircleColumn);
                hv_AngleStart.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper()) {
                    // The arc runs from the right crossing to the left one, each widened by one
                    // degree so the strip does not stop exactly at the image borders.
                    hv_AngleStart = hv_AngleRight - new HTuple(1).TupleRad();
                }
                hv_AngleEnd.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper()) {
                    hv_AngleEnd = hv_AngleLeft + new HTuple(1).TupleRad();
                }
                hv_RadiusStart.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper()) {
                    // The radial band reaches 400 pixels inside the fitted circle and 100 pixels
                    // outside it. With radius 1000 it covers radii 600 to 1100.
                    hv_RadiusStart = hv_CircleRadius - 400;
                }
                hv_RadiusEnd.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper()) {
                    hv_RadiusEnd = hv_CircleRadius + 100;
                }
                hv_PolarWidth.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper()) {
                    // Arc length at the fitted radius, so one strip column covers about one pixel
                    // along the circle. For example, angles 0.80 and 2.30 rad become 0.7825 and
                    // 2.3175 after the margins, a span of 1.535 rad; at radius 1000 that gives a
                    // strip about 1535 columns wide.
                    hv_PolarWidth = (hv_AngleEnd - hv_AngleStart) * hv_CircleRadius;
                }
                hv_PolarHeight.Dispose();
                // 500 rows for a radial band 500 pixels deep gives about one row per pixel across
                // the circle.
                hv_PolarHeight = 500;
                //转换图像
                ho_PolarTransImage.Dispose();
                // Unrolls the annular sector: strip column 0 maps to AngleStart and row 0 to
                // RadiusStart. Nearest neighbour sampling copies pixel values without blending
                // them.
                HOperatorSet.PolarTransImageExt(ho_Image, out ho_PolarTransImage, hv_CenterRow, hv_CenterColumn, hv_AngleStart, hv_AngleEnd, hv_RadiusStart, hv_RadiusEnd, hv_PolarWidth, hv_PolarHeight, "nearest_neighbor");
                ho_Contours.Dispose();
                // Contours are taken from all selected middle pieces, not just the topmost one,
                // because two of them are needed later to bound the crop.
                HOperatorSet.GenContourRegionXld(ho_SortedRegions, out ho_Contours, "center");
                ho_PolarContours.Dispose();
                // The edge contours and the test region get the same polar parameters as the
                // image, so all three stay in the same strip coordinates.
                HOperatorSet.PolarTransContourXld(ho_Contours, out ho_PolarContours, hv_CenterRow, hv_CenterColumn, hv_AngleStart, hv_AngleEnd, hv_RadiusStart, hv_RadiusEnd, hv_PolarWidth, hv_PolarHeight);
                ho_PolarTestRegion.Dispose();
                HOperatorSet.PolarTransRegion(ho_TestRegion, out ho_PolarTestRegion, hv_CenterRow, hv_CenterColumn, hv_AngleStart, hv_AngleEnd, hv_RadiusStart, hv_RadiusEnd, hv_PolarWidth, hv_PolarHeight, "nearest_neighbor");
                using (HDevDisposeHelper dh = new HDevDisposeHelper()) {
                    ho_SelectedXLD.Dispose();
                    // Keeps contours whose bounding box starts no lower than row 300, which is
                    // PolarHeight minus 200; these are the contours used for the levelling line.
                    HOperatorSet.SelectShapeXld(ho_PolarContours, out ho_SelectedXLD, "row1", "and", 0, hv_PolarHeight - 200);
                }
                hv_ContRows.Dispose();
                hv_ContCols.Dispose();
                HOperatorSet.GetContourXld(ho_SelectedXLD, out hv_ContRows, out hv_ContCols);
                hv_SortIndices.Dispose();
                // Sorting the points by column turns the selected contour points into a polygon
                // that runs from left to right.
                HOperatorSet.TupleSortIndex(hv_ContCols, out hv_SortIndices);
                using (HDevDisposeHelper dh = new HDevDisposeHelper()) {
                    {
                    HTuple ExpTmpLocalVar_ContRows = hv_ContRows.TupleSelect(hv_SortIndices);
                    hv_ContRows.Dispose();
                    hv_ContRows = ExpTmpLocalVar_ContRows;
                    }
                }
                using (HDevDisposeHelper dh = new HDevDisposeHelper()) {
                    {
                    HTuple ExpTmpLocalVar_ContCols = hv_ContCols.TupleSelect(hv_SortIndices);
                    hv_ContCols.Dispose();
                    hv_ContCols = ExpTmpLocalVar_ContCols;
                    }
                }
                ho_SortedContour.Dispose();
                HOperatorSet.GenContourPolygonXld(out ho_SortedContour, hv_ContRows, hv_ContCols);
                hv_LineRowBegin.Dispose();
                hv_LineColBegin.Dispose();
                hv_LineRowEnd.Dispose();
                hv_LineColEnd.Dispose();
                hv_Nr.Dispose();
                hv_Nc.Dispose();
                hv_Dist.Dispose();
                // A Gauss-weighted line fit with five iterations and clipping factor 2 gives the
                // overall slope of the unrolled edge.
                HOperatorSet.FitLineContourXld(ho_SortedContour, "gauss", -1, 0, 5, 2, out hv_LineRowBegin, out hv_LineColBegin, out hv_LineRowEnd, out hv_LineColEnd, out hv_Nr, out hv_Nc, out hv_Dist);
                // Swaps the end points when the fit returns them from right to left. Begin then
                // always has the smaller column, so the angle measured next does not flip by half
                // a turn depending on point order.
                if ((int)(new HTuple(hv_LineColBegin.TupleGreater(hv_LineColEnd))) != 0)
                {
                    hv_TempRow.Dispose();
                    hv_TempRow = new HTuple(hv_LineRowBegin);
                    hv_TempCol.Dispose();
                    hv_TempCol = new HTuple(hv_LineColBegin);
                    hv_LineRowBegin.Dispose();
                    hv_LineRowBegin = new HTuple(hv_LineRowEnd);
                    hv_LineColBegin.Dispose();
                    hv_LineColBegin = new HTuple(hv_LineColEnd);
                    hv_LineRowEnd.Dispose();
                    hv_LineRowEnd = new HTuple(hv_TempRow);
                    hv_LineColEnd.Dispose();
                    hv_LineColEnd = new HTuple(hv_TempCol);
                }
                hv_LineAngle.Dispose();
                // The tilt of the fitted line against the horizontal axis is the angle the
                // rotation below works from.
                HOperatorSet.AngleLx(hv_LineRowBegin, hv_LineColBegin, hv_LineRowEnd, hv_LineColEnd, out hv_LineAngle);
                using (HDevDisposeHelper dh = new HDevDisposeHelper()) {
                    //绘制拟合的轮廓线
                    ho_LineContour.Dispose();
                    // The fitted segment is made a contour for display; nothing below reads it.
                    HOperatorSet.GenContourPolygonXld(out ho_LineContour, hv_LineRowBegin.TupleConcat(hv_LineRowEnd), hv_LineColBegin.TupleConcat(hv_LineColEnd));
                }
                hv_ImageWidth.Dispose();
                hv_ImageHeight.Dispose();
                HOperatorSet.GetImageSize(ho_PolarTransImage, out hv_ImageWidth, out hv_ImageHeight);
                hv_HomMat2DIdentity.Dispose();
                HOperatorSet.HomMat2dIdentity(out hv_HomMat2DIdentity);
                using (HDevDisposeHelper dh = new HDevDisposeHelper()) {
                    hv_HomMat2DRotate.Dispose();
                    // The rotation combines a half turn with the negative of the line's tilt and
                    // an extra half degree, about the strip centre, given as row then column. With
                    // a tilt of 0.02 rad the angle is π − 0.02 + 0.0087 rad.
                    HOperatorSet.HomMat2dRotate(hv_HomMat2DIdentity, ((new HTuple(180)).TupleRad()) - hv_LineAngle + ((new HTuple(0.5)).TupleRad()),
                        hv_ImageHeight / 2, hv_ImageWidth / 2, out hv_HomMat2DRotate);
                }
                //图像转换
                ho_ImageAffineTrans.Dispose();
                // Passing "false" keeps the rotated image the same size as the polar strip, so the
                // contour and region coordinates computed next refer to the same frame.
                HOperatorSet.AffineTransImage(ho_PolarTransImage, out ho_ImageAffineTrans, hv_HomMat2DRotate, "constant", "false");
                //轮廓转换
                ho_ContoursAffineTrans.Dispose();
                // The contours and the test region go through the same matrix so they stay aligned
                // with the rotated image.
                HOperatorSet.AffineTransContourXld(ho_PolarContours, out ho_ContoursAffineTrans, hv_HomMat2DRotate);
                //区域转换
                ho_RegionAffineTrans.Dispose();
                HOperatorSet.AffineTransRegion(ho_PolarTestRegion, out ho_RegionAffineTrans, hv_HomMat2DRotate, "nearest_neighbor");
                ho_ObjectSelected1.Dispose();
                // The first rotated contour supplies the right side of the crop through its
                // largest column.
                HOperatorSet.SelectObj(ho_ContoursAffineTrans, out ho_ObjectSelected1, 1);
                hv_ContRows1.Dispose();
                hv_ContCols1.Dispose();
                HOperatorSet.GetContourXld(ho_ObjectSelected1, out hv_ContRows1, out hv_ContCols1);
                hv_MaxCol1.Dispose();
                HOperatorSet.TupleMax(hv_ContCols1, out hv_MaxCol1);
                hv_MaxIndices.Dispose();
                // TupleFind returns the position of every point whose column equals that maximum;
                // these positions pick the matching values again when the rectangle is built.
                HOperatorSet.TupleFind(hv_ContCols1, hv_MaxCol1, out hv_MaxIndices);
                ho_ObjectSelected2.Dispose();
                // The second rotated contour supplies the left side of the crop through its
                // smallest column and the bottom limit through that point's row.
                HOperatorSet.SelectObj(ho_ContoursAffineTrans, out ho_ObjectSelected2, 2);
                hv_ContRows2.Dispose();
                hv_ContCols2.Dispose();
                HOperatorSet.GetContourXld(ho_ObjectSelected2, out hv_ContRows2, out hv_ContCols2);
                hv_MinCol2.Dispose();
                HOperatorSet.TupleMin(hv_ContCols2, out hv_MinCol2);
                hv_MinIndices.Dispose();
                HOperatorSet.TupleFind(hv_ContCols2, hv_MinCol2, out hv_MinIndices);
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    ho_RegionLine.Dispose();
                    // A vertical line at the left crop column, from row 0 to row 10000, probes
                    // where the rotated test region crosses that column.
                    HOperatorSet.GenRegionLine(out ho_RegionLine, 0, hv_ContCols2.TupleSelect(hv_MinIndices), 10000, hv_ContCols2.TupleSelect(hv_MinIndices));
                }
                ho_RegionIntersection.Dispose();
                HOperatorSet.Intersection(ho_RegionAffineTrans, ho_RegionLine, out ho_RegionIntersection);
                hv_LineRows.Dispose();
                hv_LineCols.Dispose();
                HOperatorSet.GetRegionPoints(ho_RegionIntersection, out hv_LineRows, out hv_LineCols);
                hv_MinRow.Dispose();
                // The smallest row of that crossing is the topmost test region pixel on the left
                // crop column; the crop starts 15 rows above it. The test region must cross this
                // column for the minimum to exist.
                HOperatorSet.TupleMin(hv_LineRows, out hv_MinRow);
                using (HDevDisposeHelper dh = new HDevDisposeHelper()) {
                    ho_Rectangle.Dispose();
                    // The rectangle spans rows from MinRow − 15 down to 10 rows above contour 2's
                    // leftmost point, and columns from that point to contour 1's rightmost point.
                    // For example, MinRow 120, leftmost point at row 420 and column 30, and
                    // rightmost column 980 give rows 105 to 410 and columns 30 to 980.
                    HOperatorSet.GenRectangle1(out ho_Rectangle, hv_MinRow - 15, hv_ContCols2.TupleSelect(hv_MinIndices), hv_ContRows2.TupleSelect(hv_MinIndices) - 10, hv_ContCols1.TupleSelect(hv_MaxIndices));
                }
                ho_RegionIntersection1.Dispose();
                // Clipping the test region to the rectangle keeps only the part that lies inside
                // the output strip.
                HOperatorSet.Intersection(ho_Rectangle, ho_RegionAffineTrans, out ho_RegionIntersection1);
                using (HDevDisposeHelper dh = new HDevDisposeHelper()) {
                    ho_OutTestRegion.Dispose();
                    // Shifts the clipped test region by the rectangle's top-left corner, which is
                    // 105 rows up and 30 columns left in the example above, so it lines up with
                    // the cropped image. The two stay aligned as long as that corner lies inside
                    // the rotated image, because the crop cannot begin outside it.
                    HOperatorSet.MoveRegion(ho_RegionIntersection1, out ho_OutTestRegion, -(hv_MinRow - 15), -hv_ContCols2.TupleSelect(hv_MinIndices));
                }
                ho_ImageReduced.Dispose();
                HOperatorSet.ReduceDomain(ho_ImageAffineTrans, ho_Rectangle, out ho_ImageReduced);
                ho_OutImage.Dispose();
                // Cropping to the reduced domain yields an image whose size matches the rectangle,
                // with its origin at the rectangle's top-left corner.
                HOperatorSet.CropDomain(ho_ImageReduced, out ho_OutImage);
                // When an HDevelop window is active, the result is drawn in outline mode; the
                // output region is shown in cropped image coordinates, matching the image drawn
                // with it.
                if (HDevWindowStack.IsOpen())
                {
                    HOperatorSet.SetDraw(HDevWindowStack.GetActive(), "margin");
                }
                if (HDevWindowStack.IsOpen())
                {
                    HOperatorSet.DispObj(ho_OutImage, HDevWindowStack.GetActive());
                }
                if (HDevWindowStack.IsOpen())
                {
                    HOperatorSet.DispObj(ho_OutTestRegion, HDevWindowStack.GetActive());
                }
                // On success every local object and tuple is released. The two outputs are not
                // released, so the caller owns them and must dispose them.
                ho_RegionLines.Dispose();
                ho_RegionDifference.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_SelectedRegions.Dispose();
                ho_SortedRegions.Dispose();
                ho_ObjectSelected.Dispose();
                ho_Contour.Dispose();
                ho_ContCircle.Dispose();
                ho_Cross.Dispose();
                ho_PolarTransImage.Dispose();
                ho_Contours.Dispose();
                ho_PolarContours.Dispose();
                ho_PolarTestRegion.Dispose();
                ho_SelectedXLD.Dispose();
                ho_SortedContour.Dispose();
                ho_LineContour.Dispose();
                ho_ImageAffineTrans.Dispose();
                ho_ContoursAffineTrans.Dispose();
                ho_RegionAffineTrans.Dispose();
                ho_ObjectSelected1.Dispose();
                ho_ObjectSelected2.Dispose();
                ho_RegionLine.Dispose();
                ho_RegionIntersection.Dispose();
                ho_Rectangle.Dispose();
                ho_RegionIntersection1.Dispose();
                ho_ImageReduced.Dispose();

                hv_Rows.Dispose();
                hv_Columns.Dispose();
                hv_ColMin.Dispose();
                hv_ColMax.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_EdgeRows.Dispose();
                hv_EdgeColumns.Dispose();
                hv_CircleRow.Dispose();
                hv_CircleColumn.Dispose();
                hv_CircleRadius.Dispose();
                hv_StartPhi.Dispose();
                hv_EndPhi.Dispose();
                hv_PointOrder.Dispose();
                hv_RowLeft.Dispose();
                hv_ColLeft.Dispose();
                hv_RowRight.Dispose();
                hv_ColRight.Dispose();
                hv_IndicesLeft.Dispose();
                hv_IndicesRight.Dispose();
                hv_RowLeft1.Dispose();
                hv_ColLeft1.Dispose();
                hv_RowRight1.Dispose();
                hv_ColRight1.Dispose();
                hv_AngleLeft.Dispose();
                hv_AngleRight.Dispose();
                hv_CenterRow.Dispose();
                hv_CenterColumn.Dispose();
                hv_AngleStart.Dispose();
                hv_AngleEnd.Dispose();
                hv_RadiusStart.Dispose();
                hv_RadiusEnd.Dispose();
                hv_PolarWidth.Dispose();
                hv_PolarHeight.Dispose();
                hv_ContRows.Dispose();
                hv_ContCols.Dispose();
                hv_SortIndices.Dispose();
                hv_LineRowBegin.Dispose();
                hv_LineColBegin.Dispose();
                hv_LineRowEnd.Dispose();
                hv_LineColEnd.Dispose();
                hv_Nr.Dispose();
                hv_Nc.Dispose();
                hv_Dist.Dispose();
                hv_TempRow.Dispose();
                hv_TempCol.Dispose();
                hv_LineAngle.Dispose();
                hv_ImageWidth.Dispose();
                hv_ImageHeight.Dispose();
                hv_HomMat2DIdentity.Dispose();
                hv_HomMat2DRotate.Dispose();
                hv_ContRows1.Dispose();
                hv_ContCols1.Dispose();
                hv_MaxCol1.Dispose();
                hv_MaxIndices.Dispose();
                hv_ContRows2.Dispose();
                hv_ContCols2.Dispose();
                hv_MinCol2.Dispose();
                hv_MinIndices.Dispose();
                hv_LineRows.Dispose();
                hv_LineCols.Dispose();
                hv_MinRow.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // The failure path releases the same locals as the success path so no native
                // memory stays held when an operator fails partway.
                ho_RegionLines.Dispose();
                ho_RegionDifference.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_SelectedRegions.Dispose();
                ho_SortedRegions.Dispose();
                ho_ObjectSelected.Dispose();
                ho_Contour.Dispose();
                ho_ContCircle.Dispose();
                ho_Cross.Dispose();
                ho_PolarTransImage.Dispose();
                ho_Contours.Dispose();
                ho_PolarContours.Dispose();
                ho_PolarTestRegion.Dispose();
                ho_SelectedXLD.Dispose();
                ho_SortedContour.Dispose();
                ho_LineContour.Dispose();
                ho_ImageAffineTrans.Dispose();
                ho_ContoursAffineTrans.Dispose();
                ho_RegionAffineTrans.Dispose();
                ho_ObjectSelected1.Dispose();
                ho_ObjectSelected2.Dispose();
                ho_RegionLine.Dispose();
                ho_RegionIntersection.Dispose();
                ho_Rectangle.Dispose();
                ho_RegionIntersection1.Dispose();
                ho_ImageReduced.Dispose();

                hv_Rows.Dispose();
                hv_Columns.Dispose();
                hv_ColMin.Dispose();
                hv_ColMax.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_EdgeRows.Dispose();
                hv_EdgeColumns.Dispose();
                hv_CircleRow.Dispose();
                hv_CircleColumn.Dispose();
                hv_CircleRadius.Dispose();
                hv_StartPhi.Dispose();
                hv_EndPhi.Dispose();
                hv_PointOrder.Dispose();
                hv_RowLeft.Dispose();
                hv_ColLeft.Dispose();
                hv_RowRight.Dispose();
                hv_ColRight.Dispose();
                hv_IndicesLeft.Dispose();
                hv_IndicesRight.Dispose();
                hv_RowLeft1.Dispose();
                hv_ColLeft1.Dispose();
                hv_RowRight1.Dispose();
                hv_ColRight1.Dispose();
                hv_AngleLeft.Dispose();
                hv_AngleRight.Dispose();
                hv_CenterRow.Dispose();
                hv_CenterColumn.Dispose();
                hv_AngleStart.Dispose();
                hv_AngleEnd.Dispose();
                hv_RadiusStart.Dispose();
                hv_RadiusEnd.Dispose();
                hv_PolarWidth.Dispose();
                hv_PolarHeight.Dispose();
                hv_ContRows.Dispose();
                hv_ContCols.Dispose();
                hv_SortIndices.Dispose();
                hv_LineRowBegin.Dispose();
                hv_LineColBegin.Dispose();
                hv_LineRowEnd.Dispose();
                hv_LineColEnd.Dispose();
                hv_Nr.Dispose();
                hv_Nc.Dispose();
                hv_Dist.Dispose();
                hv_TempRow.Dispose();
                hv_TempCol.Dispose();
                hv_LineAngle.Dispose();
                hv_ImageWidth.Dispose();
                hv_ImageHeight.Dispose();
                hv_HomMat2DIdentity.Dispose();
                hv_HomMat2DRotate.Dispose();
                hv_ContRows1.Dispose();
                hv_ContCols1.Dispose();
                hv_MaxCol1.Dispose();
                hv_MaxIndices.Dispose();
                hv_ContRows2.Dispose();
                hv_ContCols2.Dispose();
                hv_MinCol2.Dispose();
                hv_MinIndices.Dispose();
                hv_LineRows.Dispose();
                hv_LineCols.Dispose();
                hv_MinRow.Dispose();

                // The original HALCON exception is rethrown so the caller sees which operator
                // failed.
                throw HDevExpDefaultException;
            }

        }
    }
}
