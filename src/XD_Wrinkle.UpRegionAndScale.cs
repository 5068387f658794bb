/*
 * Straightens and levels the gray values of a band-shaped region in an image using HALCON
 * operators. Get_UpRegion picks the top strip of a region's contour. RegionChange_to_Image copies
 * each column of a region into one column of a rectangular uint2 image, then removes a per-row fit
 * from that image. ScaleImage_LR removes a per-row fit inside and outside a region and adds a
 * different constant to each part. Scale_Test samples mean gray values just below a region's outer
 * contour and smooths them, and the fitted values used by the two rewriting methods come from
 * Get_Fit_Gray4, defined elsewhere in the class.
 */
using HalconDotNet;
namespace RalroRex
{
    partial class XD_Wrinkle
    {
        /// <summary>
        /// Returns in ho_OutRegion the topmost long piece of ho_InRegion's inner contour. Two
        /// vertical lines at columns 5 and Width-5 cut the contour, so an outline that spans the
        /// image splits into an upper strip, a lower strip and short end pieces. Only pieces whose
        /// width lies within 100 pixels of the image width are kept, and the one whose first point
        /// has the smallest row is returned.
        /// </summary>
        private void Get_UpRegion(HObject ho_Image, HObject ho_InRegion, out HObject ho_OutRegion)
        {
            HObject ho_Boudry, ho_Line, ho_Difference;

            HObject ho_Connection;

            HObject ho_SelectedRegions;

            HObject ho_SortedRegions;

            HTuple hv_Width = new HTuple(), hv_Height = new HTuple();

            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_OutRegion);
            // Creating empty objects up front gives the Dispose calls before each operator and in
            // the catch block an object to release, even if an earlier step throws.
            HOperatorSet.GenEmptyObj(out ho_Boudry);
            HOperatorSet.GenEmptyObj(out ho_Line);
            HOperatorSet.GenEmptyObj(out ho_Difference);
            HOperatorSet.GenEmptyObj(out ho_Connection);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions);
            HOperatorSet.GenEmptyObj(out ho_SortedRegions);
            
            try
            {

                hv_Width.Dispose(); hv_Height.Dispose();
                // Width sets both the cut-line columns and the width window used to pick contour
                // pieces, and Height sets how far the cut lines reach.
                HOperatorSet.GetImageSize(ho_Image, out hv_Width, out hv_Height);


                ho_Boudry.Dispose();
                // "inner" keeps contour pixels that belong to the region itself, so the returned
                // strip lies on the region's own top rows.
                HOperatorSet.Boundary(ho_InRegion, out ho_Boudry, "inner");

                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    ho_Line.Dispose();
                    // GenRegionLine accepts tuples, so this builds two lines at once: (0,5) to
                    // (Height,5) and (0,Width-5) to (Height,Width-5), each crossing the full image
                    // height.
                    HOperatorSet.GenRegionLine(out ho_Line, (new HTuple(0)).TupleConcat(
                        0), (new HTuple(5)).TupleConcat(hv_Width - 5), (hv_Height.TupleConcat(
                        hv_Height)), (new HTuple(5)).TupleConcat(hv_Width - 5));
                }
                ho_Difference.Dispose();
                // Removing the cut lines breaks the closed contour at those two columns. Without
                // this the outline stays one connected piece, and its top and bottom could not be
                // told apart.
                HOperatorSet.Difference(ho_Boudry, ho_Line, out ho_Difference);
                ho_Connection.Dispose();
                // Connection makes each separate stretch of contour its own region, so the width
                // filter judges the stretches one by one.
                HOperatorSet.Connection(ho_Difference, out ho_Connection);
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    ho_SelectedRegions.Dispose();
                    // Keeps pieces with a width from Width-100 to Width+100. For a 2048-pixel
                    // image that range is 1948 to 2148, so a strip running between the cuts at
                    // columns 5 and 2043 passes and the few-pixel end pieces near the borders are
                    // dropped.
                    HOperatorSet.SelectShape(ho_Connection, out ho_SelectedRegions, "width", "and",
                        hv_Width - 100, hv_Width + 100);
                }
                ho_SortedRegions.Dispose();
                // "first_point" with "true" sorts ascending by the row of each region's first
                // point, so the piece highest in the image comes first.
                HOperatorSet.SortRegion(ho_SelectedRegions, out ho_SortedRegions, "first_point",
                    "true", "row");
                ho_OutRegion.Dispose();
                // HALCON object indices start at 1, so this takes the topmost kept piece.
                HOperatorSet.SelectObj(ho_SortedRegions, out ho_OutRegion, 1);
                // Only intermediates are freed here; ho_OutRegion stays alive for the caller.
                ho_Boudry.Dispose();
                ho_Line.Dispose();
                ho_Difference.Dispose();
                ho_Connection.Dispose();
                ho_SelectedRegions.Dispose();
                ho_SortedRegions.Dispose();

                hv_Width.Dispose();
                hv_Height.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // On a HALCON error the same locals are freed, then the exception is rethrown
                // unchanged so the caller sees the original error.
                ho_Boudry.Dispose();
                ho_Line.Dispose();
                ho_Difference.Dispose();
                ho_Connection.Dispose();
                ho_SelectedRegions.Dispose();
                ho_SortedRegions.Dispose();

                hv_Width.Dispose();
                hv_Height.Dispose();

                throw HDevExpDefaultException;
            }
        }

        /// <summary>
        /// Builds ho_OutOriginalImage, a uint2 image with one column per region column, and
        /// ho_OutChangeImage, the same data with a fit removed from each row. The size is the
        /// region's width by the row extent of its leftmost column. Region column c is written top
        /// to bottom into output column c-ColMin. All pixels are moved through GetGrayval and
        /// SetGrayval, so run time grows with width times that height.
        /// </summary>
        private void RegionChange_to_Image(HObject ho_Image, HObject ho_Region, out HObject ho_OutOriginalImage, out HObject ho_OutChangeImage)
        {
            // Local iconic variables 

            HObject ho_Line = null, ho_Line1 = null, ho_Line2 = null, ho_SubRegion = null;
            HObject ho_ImagePart = null, ho_ImagePart1 = null, ho_ImagePart2 = null;
            HObject ho_OriginalImage = null, ho_ChangeImage = null;

            // Local control variables 

            HTuple hv_Width = new HTuple(), hv_Height = new HTuple();
            HTuple hv_Rows = new HTuple(), hv_Cols = new HTuple();
            HTuple hv_ColMin = new HTuple(), hv_ColMax = new HTuple();
            HTuple hv_Height1 = new HTuple(), hv_Width1 = new HTuple();
            HTuple hv_Index = new HTuple(), hv_Row = new HTuple();
            HTuple hv_Grayval = new HTuple(), hv_Height2 = new HTuple();
            HTuple hv_Row1 = new HTuple(), hv_Col1 = new HTuple();
            HTuple hv_Row2 = new HTuple(), hv_Col2 = new HTuple();
            HTuple hv_offset = new HTuple(), hv_fungray = new HTuple();
            HTuple hv_Sub = new HTuple(), hv_NewGray = new HTuple();
            // Initialize local and output iconic variables 

            HOperatorSet.GenEmptyObj(out ho_OutOriginalImage);
            HOperatorSet.GenEmptyObj(out ho_OutChangeImage);
            HOperatorSet.GenEmptyObj(out ho_Line);
            HOperatorSet.GenEmptyObj(out ho_Line1);
            HOperatorSet.GenEmptyObj(out ho_OriginalImage);
            HOperatorSet.GenEmptyObj(out ho_Line2);
            HOperatorSet.GenEmptyObj(out ho_SubRegion);
            HOperatorSet.GenEmptyObj(out ho_ImagePart);
            HOperatorSet.GenEmptyObj(out ho_ImagePart1);
            HOperatorSet.GenEmptyObj(out ho_ImagePart2);
            HOperatorSet.GenEmptyObj(out ho_ChangeImage);

            try
            {

                hv_Width.Dispose(); hv_Height.Dispose();
                // Height sets the length of the vertical lines used to slice the region into
                // columns.
                HOperatorSet.GetImageSize(ho_Image, out hv_Width, out hv_Height);

                hv_Rows.Dispose(); hv_Cols.Dispose();
                // Only the columns are needed here; hv_Rows is overwritten later because it is
                // reused as a loop counter.
                HOperatorSet.GetRegionPoints(ho_Region, out hv_Rows, out hv_Cols);
                hv_ColMin.Dispose();
                // hv_ColMin and hv_ColMax hold the smallest and largest column of the region, and
                // they are used as column indices below.
                HOperatorSet.TupleMin(hv_Cols, out hv_ColMin);
                hv_ColMax.Dispose();
                HOperatorSet.TupleMax(hv_Cols, out hv_ColMax);

                ho_Line.Dispose();
                // A vertical line at the leftmost column, intersected with the region, measures
                // how many rows the region covers there. That row extent, Height1, becomes the
                // height of both output images; if column ColMin covers rows 200 to 259, Height1
                // is 60.
                HOperatorSet.GenRegionLine(out ho_Line, 0, hv_ColMin, hv_Height, hv_ColMin);

                ho_Line1.Dispose();
                HOperatorSet.Intersection(ho_Line, ho_Region, out ho_Line1);
                hv_Height1.Dispose();
                HOperatorSet.RegionFeatures(ho_Line1, "height", out hv_Height1);
                hv_Width1.Dispose();
                // The region's width is its column span, e.g. ColMin 100 and ColMax 1099 give
                // Width1 = 1000 output columns.
                HOperatorSet.RegionFeatures(ho_Region, "width", out hv_Width1);


                ho_OriginalImage.Dispose();
                // GenImageConst takes the width before the height.
                HOperatorSet.GenImageConst(out ho_OriginalImage, "uint2", hv_Width1, hv_Height1);
                hv_Index.Dispose();
                hv_Index = new HTuple();
                // Rows 0 to Height1-1 are the destination rows for every column copied in the loop
                // below.
                hv_Index = hv_Index.TupleConcat(HTuple.TupleGenSequence(0, hv_Height1 - 1, 1));
                HTuple end_val30 = hv_ColMax;
                HTuple step_val30 = 1;
                // The counter is named hv_Rows but runs over columns ColMin to ColMax inclusive,
                // producing one output column per pass.
                for (hv_Rows = hv_ColMin; hv_Rows.Continue(end_val30, step_val30); hv_Rows = hv_Rows.TupleAdd(step_val30))
                {
                    ho_Line2.Dispose();
                    // A full-height vertical line at the current column, intersected with the
                    // region, isolates the region's pixels in that column.
                    HOperatorSet.GenRegionLine(out ho_Line2, 0, hv_Rows, hv_Height, hv_Rows);
                    ho_SubRegion.Dispose();
                    HOperatorSet.Intersection(ho_Line2, ho_Region, out ho_SubRegion);
                    hv_Height2.Dispose();
                    HOperatorSet.RegionFeatures(ho_SubRegion, "height", out hv_Height2);
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_Col1.Dispose();
                        // Col1 repeats the destination column Height1 times to pair with each row
                        // in hv_Index, so column ColMin+250 lands in output column 250.
                        HOperatorSet.TupleGenConst(hv_Height1, hv_Rows - hv_ColMin, out hv_Col1);
                    }
                    // A column whose row extent differs from Height1 is resampled to that height,
                    // and an equal one is copied pixel for pixel.
                    if ((int)(new HTuple(hv_Height2.TupleNotEqual(hv_Height1))) != 0)
                    {
                        ho_ImagePart.Dispose();
                        // ReduceDomain followed by CropDomain cuts the column out as an image one
                        // pixel wide, as tall as that column's row extent.
                        HOperatorSet.ReduceDomain(ho_Image, ho_SubRegion, out ho_ImagePart);
                        ho_ImagePart1.Dispose();
                        HOperatorSet.CropDomain(ho_ImagePart, out ho_ImagePart1);
                        ho_ImagePart2.Dispose();
                        // The strip is scaled to width 1 and height Height1 with "constant"
                        // interpolation, so a 50-row column becomes 60 rows when Height1 is 60 and
                        // every column fills the output height.
                        HOperatorSet.ZoomImageSize(ho_ImagePart1, out ho_ImagePart2,1, hv_Height1,
                            "constant");
                        hv_Row1.Dispose();
                        // Despite its name, Row1 holds column coordinate 0 for each read, since
                        // the scaled strip has only that column; hv_Index supplies the rows.
                        HOperatorSet.TupleGenConst(hv_Height1, 0, out hv_Row1);
                        hv_Grayval.Dispose();
                        HOperatorSet.GetGrayval(ho_ImagePart2, hv_Index, hv_Row1, out hv_Grayval);
                        HOperatorSet.SetGrayval(ho_OriginalImage, hv_Index, hv_Col1,
                            hv_Grayval);
                    }
                    else
                    {
                        hv_Row2.Dispose(); hv_Col2.Dispose();
                        // Region points come back ordered by row, so gray values fill output rows
                        // from the top of the region column downward.
                        HOperatorSet.GetRegionPoints(ho_SubRegion, out hv_Row2, out hv_Col2);
                        hv_Grayval.Dispose();
                        HOperatorSet.GetGrayval(ho_Image, hv_Row2, hv_Col2, out hv_Grayval);
                        HOperatorSet.SetGrayval(ho_OriginalImage, hv_Index, hv_Col1,
                            hv_Grayval);
                    }
                }
                ho_ChangeImage.Dispose();
                // The second output has the same size and receives the rows with their fit
                // removed.
                HOperatorSet.GenImageConst(out ho_ChangeImage, "uint2", hv_Width1, hv_Height1);

               


                hv_Index.Dispose();
                hv_Index = new HTuple();
                // Columns 0 to Width1-1 address one full row of the straightened image.
                hv_Index = hv_Index.TupleConcat(HTuple.TupleGenSequence(0, hv_Width1 - 1, 1));

                HTuple end_val54 = hv_Height1 - 1;
                HTuple step_val54 = 1;
                // hv_Rows is reused again, now as the row counter from 0 to Height1-1.
                for (hv_Rows = 0; hv_Rows.Continue(end_val54, step_val54); hv_Rows = hv_Rows.TupleAdd(step_val54))
                {
                    hv_Row.Dispose();
                    // Row repeats the current row number Width1 times to pair with each column in
                    // hv_Index.
                    HOperatorSet.TupleGenConst(hv_Width1, hv_Rows, out hv_Row);
                    hv_Grayval.Dispose();
                    HOperatorSet.GetGrayval(ho_OriginalImage, hv_Row, hv_Index, out hv_Grayval);
                   

                    hv_offset.Dispose();
                    hv_offset = new HTuple(hv_Grayval);
                    hv_fungray.Dispose();
                    // The row's gray values go to Get_Fit_Gray4, and its result is subtracted
                    // element-wise by TupleSub below.
                    Get_Fit_Gray4(hv_offset, out hv_fungray);
                    hv_Sub.Dispose();
                    HOperatorSet.TupleSub(hv_offset, hv_fungray, out hv_Sub);
                    hv_NewGray.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // Adding 12000 lifts the difference into the unsigned uint2 range, so
                        // residuals down to -12000 become non-negative. A pixel 35 above its fit
                        // is stored as 12035, and one 35 below it as 11965.
                        hv_NewGray = hv_Sub + 12000;
                    }

                    HOperatorSet.SetGrayval(ho_ChangeImage, hv_Row, hv_Index, hv_NewGray);
                }
                ho_OutOriginalImage.Dispose();
                // The outputs are copies, so the local images can be disposed right after without
                // touching what the caller receives.
                HOperatorSet.CopyImage(ho_OriginalImage, out ho_OutOriginalImage);
                ho_OutChangeImage.Dispose();
                HOperatorSet.CopyImage(ho_ChangeImage, out ho_OutChangeImage);
                ho_Line.Dispose();
                ho_Line1.Dispose();
                ho_OriginalImage.Dispose();
                ho_Line2.Dispose();
                ho_SubRegion.Dispose();
                ho_ImagePart.Dispose();
                ho_ImagePart1.Dispose();
                ho_ImagePart2.Dispose();
                ho_ChangeImage.Dispose();

                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_Rows.Dispose();
                hv_Cols.Dispose();
                hv_ColMin.Dispose();
                hv_ColMax.Dispose();
                hv_Height1.Dispose();
                hv_Width1.Dispose();
                hv_Index.Dispose();
                hv_Row.Dispose();
                hv_Grayval.Dispose();
                hv_Height2.Dispose();
                hv_Row1.Dispose();
                hv_Col1.Dispose();
                hv_Row2.Dispose();
                hv_Col2.Dispose();
                hv_offset.Dispose();
                hv_fungray.Dispose();
                hv_Sub.Dispose();
                hv_NewGray.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // On error every local is freed and the original exception is rethrown.
                ho_Line.Dispose();
                ho_Line1.Dispose();
                ho_OriginalImage.Dispose();
                ho_Line2.Dispose();
                ho_SubRegion.Dispose();
                ho_ImagePart.Dispose();
                ho_ImagePart1.Dispose();
                ho_ImagePart2.Dispose();
                ho_ChangeImage.Dispose();

                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_Rows.Dispose();
                hv_Cols.Dispose();
                hv_ColMin.Dispose();
                hv_ColMax.Dispose();
                hv_Height1.Dispose();
                hv_Width1.Dispose();
                hv_Index.Dispose();
                hv_Row.Dispose();
                hv_Grayval.Dispose();
                hv_Height2.Dispose();
                hv_Row1.Dispose();
                hv_Col1.Dispose();
                hv_Row2.Dispose();
                hv_Col2.Dispose();
                hv_offset.Dispose();
                hv_fungray.Dispose();
                hv_Sub.Dispose();
                hv_NewGray.Dispose();

                throw HDevExpDefaultException;
            }
        }

        /// <summary>
        /// Samples mean gray values just ten rows below a region's outer contour and smooths them
        /// with two window sizes. The contour is cut at ColMin+5 and ColMax-5 of its own column
        /// range, pieces 1200 to 5000 pixels wide are kept, and only the first of these in
        /// Connection's order is sampled. Nothing is returned; the image and the sampling
        /// rectangles are shown when a display window is open.
        /// </summary>
        private void Scale_Test(HObject ho_Image, HObject ho_Region)
        {
            HObject ho_Boudry, ho_Line, ho_Line1, ho_Difference;

            HObject ho_Difference1, ho_Connection, ho_SelectedRegions;

            HObject ho_ObjectSelected, ho_RegionLine = null;

            HTuple hv_Rows = new HTuple(), hv_Cols = new HTuple();

            HTuple hv_ColMin = new HTuple(), hv_ColMax = new HTuple();

            HTuple hv_Width = new HTuple(), hv_Height = new HTuple();

            HTuple hv_Rows1 = new HTuple(), hv_Cols1 = new HTuple();

            HTuple hv_Row = new HTuple(), hv_Row1 = new HTuple();

            HTuple hv_I = new HTuple();

            HTuple hv_Mean = new HTuple(), hv_Deviation = new HTuple();

            HTuple hv_Function = new HTuple(), hv_SmoothedFunction = new HTuple();

            HTuple hv_SmoothedFunction1 = new HTuple();

            // Initialize local and output iconic variables 

            HOperatorSet.GenEmptyObj(out ho_Boudry);
            HOperatorSet.GenEmptyObj(out ho_Line);
            HOperatorSet.GenEmptyObj(out ho_Line1);
            HOperatorSet.GenEmptyObj(out ho_Difference);
            HOperatorSet.GenEmptyObj(out ho_Difference1);
            HOperatorSet.GenEmptyObj(out ho_Connection);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions);
            HOperatorSet.GenEmptyObj(out ho_ObjectSelected);
            HOperatorSet.GenEmptyObj(out ho_RegionLine);
            try
            {
                ho_Boudry.Dispose();
                // "outer" takes the pixels just outside the region rather than the region's own
                // edge pixels.
                HOperatorSet.Boundary(ho_Region, out ho_Boudry, "outer");
                hv_Rows.Dispose(); hv_Cols.Dispose();
                HOperatorSet.GetRegionPoints(ho_Boudry, out hv_Rows, out hv_Cols);
                hv_ColMin.Dispose();
                HOperatorSet.TupleMin(hv_Cols, out hv_ColMin);
                hv_ColMax.Dispose();
                HOperatorSet.TupleMax(hv_Cols, out hv_ColMax);
                hv_Width.Dispose(); hv_Height.Dispose();
                HOperatorSet.GetImageSize(ho_Image, out hv_Width, out hv_Height);
                ho_Line.Dispose();
                // Here the cut lines sit 5 pixels inside the contour's own leftmost and rightmost
                // columns rather than near the image borders, so the contour splits into strips
                // between them.
                HOperatorSet.GenRegionLine(out ho_Line, 0, hv_ColMin + 5, hv_Height, hv_ColMin + 5);
                ho_Line1.Dispose();
                HOperatorSet.GenRegionLine(out ho_Line1, 0, hv_ColMax - 5, hv_Height, hv_ColMax - 5);
                ho_Difference.Dispose();
                HOperatorSet.Difference(ho_Boudry, ho_Line, out ho_Difference);
                ho_Difference1.Dispose();
                HOperatorSet.Difference(ho_Difference, ho_Line1, out ho_Difference1);
                ho_Connection.Dispose();
                HOperatorSet.Connection(ho_Difference1, out ho_Connection);
                ho_SelectedRegions.Dispose();
                // Fixed limits of 1200 to 5000 pixels drop the end pieces outside the cuts, which
                // are only a few pixels wide.
                HOperatorSet.SelectShape(ho_Connection, out ho_SelectedRegions, "width", "and",
                    1200, 5000);
                ho_ObjectSelected.Dispose();
                // Nothing sorts the pieces first, so which strip is used depends on the order
                // Connection produced.
                HOperatorSet.SelectObj(ho_SelectedRegions, out ho_ObjectSelected, 1);
                hv_Rows1.Dispose(); hv_Cols1.Dispose();

                HOperatorSet.GetRegionPoints(ho_ObjectSelected, out hv_Rows1, out hv_Cols1);
                hv_Row.Dispose();
                // Row holds zeros and Row1 holds 0.1, one entry per contour point, used as the
                // angle and half-lengths of the rectangles below.
                HOperatorSet.TupleGenConst(new HTuple(hv_Cols1.TupleLength()), 0, out hv_Row);
                hv_Row1.Dispose();
                HOperatorSet.TupleGenConst(new HTuple(hv_Cols1.TupleLength()), 0.1, out hv_Row1
                    );
                // The loop runs a single pass, for hv_I equal to 0.
                for (hv_I = 0; (int)hv_I <= 0; hv_I = (int)hv_I + 1)
                {
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        ho_RegionLine.Dispose();
                        // Builds one axis-parallel rectangle with half-lengths 0.1 per contour
                        // point, shifted 10 rows down, so each covers about one pixel and
                        // Intensity yields one mean per point in contour order.
                        HOperatorSet.GenRectangle2(out ho_RegionLine, hv_Rows1 + 10, hv_Cols1, 
                            hv_Row, hv_Row1, hv_Row1);
                    }
                    hv_Mean.Dispose(); hv_Deviation.Dispose();
                    HOperatorSet.Intensity(ho_RegionLine, ho_Image, out hv_Mean, out hv_Deviation);
                    hv_Function.Dispose();
                    // The means become a 1D function indexed by the point's position along the
                    // contour.
                    HOperatorSet.CreateFunct1dArray(hv_Mean, out hv_Function);
                    hv_SmoothedFunction.Dispose();
                    // Two mean smoothings of 3 iterations each: a 9-sample window follows short
                    // changes along the contour, while a 200-sample window follows only the broad
                    // trend.
                    HOperatorSet.SmoothFunct1dMean(hv_Function, 9, 3, out hv_SmoothedFunction);
                    hv_SmoothedFunction1.Dispose();
                    HOperatorSet.SmoothFunct1dMean(hv_Function, 200, 3, out hv_SmoothedFunction1);
                }
                // Display happens only if a window is open on HDevWindowStack; ho_RegionLine holds
                // the rectangles from the last loop pass.
                if (HDevWindowStack.IsOpen())
                    HOperatorSet.DispObj(ho_Image, HDevWindowStack.GetActive());
                if (HDevWindowStack.IsOpen())
                    HOperatorSet.DispObj(ho_RegionLine, HDevWindowStack.GetActive());


                ho_Boudry.Dispose();
                ho_Line.Dispose();
                ho_Line1.Dispose();
                ho_Difference.Dispose();
                ho_Difference1.Dispose();
                ho_Connection.Dispose();
                ho_SelectedRegions.Dispose();
                ho_ObjectSelected.Dispose();
                ho_RegionLine.Dispose();

                hv_Rows.Dispose();
                hv_Cols.Dispose();
                hv_ColMin.Dispose();
                hv_ColMax.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_Rows1.Dispose();
                hv_Cols1.Dispose();
                hv_Row.Dispose();
                hv_Row1.Dispose();
                hv_I.Dispose();
                hv_Mean.Dispose();
                hv_Deviation.Dispose();
                hv_Function.Dispose();
                hv_SmoothedFunction.Dispose();
                hv_SmoothedFunction1.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                ho_Boudry.Dispose();
                ho_Line.Dispose();
                ho_Line1.Dispose();
                ho_Difference.Dispose();
                ho_Difference1.Dispose();
                ho_Connection.Dispose();
                ho_SelectedRegions.Dispose();
                ho_ObjectSelected.Dispose();
                ho_RegionLine.Dispose();

                hv_Rows.Dispose();
                hv_Cols.Dispose();
                hv_ColMin.Dispose();
                hv_ColMax.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_Rows1.Dispose();
                hv_Cols1.Dispose();
                hv_Row.Dispose();
                hv_Row1.Dispose();
                hv_I.Dispose();
                hv_Mean.Dispose();
                hv_Deviation.Dispose();
                hv_Function.Dispose();
                hv_SmoothedFunction.Dispose();
                hv_SmoothedFunction1.Dispose();

                throw HDevExpDefaultException;
            }
        }

        private void Scale_Test1(HObject ho_Image, HObject ho_Region)
        {
        }

        /// <summary>
        /// Writes to ho_OutImage a copy of ho_Image in which, row by row, the gray values inside
        /// ho_Region and those outside it each have a fit from Get_Fit_Gray4 removed. Inside pixels
        /// are stored as residual + 3000 and outside pixels as residual + 4000, which keeps the two
        /// parts 1000 levels apart. Where a part of a row has 10 or fewer pixels, that part keeps
        /// its input values.
        /// </summary>
        private void ScaleImage_LR(HObject ho_Image, HObject ho_Region, out HObject ho_OutImage)
        {


            // Local iconic variables 

            HObject ho_Line = null, ho_RegionIntersection = null;
            HObject ho_RegionDifference = null;

            // Local control variables 

            HTuple hv_Width = new HTuple(), hv_Height = new HTuple();
            HTuple hv_Intensity = new HTuple(), hv_Deviation = new HTuple();
            HTuple hv_Y = new HTuple(), hv_Index = new HTuple();
            HTuple hv_Area = new HTuple();
            HTuple hv_Row = new HTuple(), hv_Column = new HTuple();
            HTuple hv_Rows = new HTuple(), hv_Columns = new HTuple();
            HTuple hv_Grayval = new HTuple(), hv_Grayval4sj = new HTuple();
            HTuple hv_Grayval4jg = new HTuple(), hv_Area1 = new HTuple();
            HTuple hv_Row1 = new HTuple(), hv_Column1 = new HTuple();
            HTuple hv_Rows1 = new HTuple(), hv_Columns1 = new HTuple();
            HTuple hv_Grayval1 = new HTuple(), hv_Grayval4sj1 = new HTuple();
            HTuple hv_Grayval4jg1 = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_OutImage);

            HOperatorSet.GenEmptyObj(out ho_Line);
            HOperatorSet.GenEmptyObj(out ho_RegionIntersection);
            HOperatorSet.GenEmptyObj(out ho_RegionDifference);
            try
            {
                hv_Width.Dispose(); hv_Height.Dispose();
                HOperatorSet.GetImageSize(ho_Image, out hv_Width, out hv_Height);
                ho_OutImage.Dispose();
                // Starting from a copy means any pixel not rewritten below keeps its input value.
                HOperatorSet.CopyImage(ho_Image, out ho_OutImage);
                hv_Intensity.Dispose(); hv_Deviation.Dispose();
                HOperatorSet.Intensity(ho_Image, ho_Image, out hv_Intensity, out hv_Deviation);
                {
                    HTuple ExpTmpLocalVar_Y;
                    ExpTmpLocalVar_Y = new HTuple();
                    // hv_Y is the base offset of 3000 added to every residual.
                    ExpTmpLocalVar_Y = ExpTmpLocalVar_Y.TupleConcat(3000);

                    hv_Y.Dispose();
                    hv_Y = ExpTmpLocalVar_Y;
                }
                HTuple end_val24 = hv_Height - 1;

                HTuple step_val24 = 1;

                // Each image row is processed on its own, from 0 to Height-1.
                for (hv_Index = 0; hv_Index.Continue(end_val24, step_val24); hv_Index = hv_Index.TupleAdd(step_val24))
                {
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        ho_Line.Dispose();
                        // A horizontal line across the full image width at the current row.
                        HOperatorSet.GenRegionLine(out ho_Line, hv_Index, 0, hv_Index, hv_Width - 1);
                    }
                    ho_RegionIntersection.Dispose();
                    HOperatorSet.Intersection(ho_Line, ho_Region, out ho_RegionIntersection);
                    hv_Area.Dispose(); hv_Row.Dispose(); hv_Column.Dispose();
                    HOperatorSet.AreaCenter(ho_RegionIntersection, out hv_Area, out hv_Row, out hv_Column);
                    // Parts of 10 pixels or fewer are skipped, e.g. a row touching the region at 8
                    // pixels keeps its original values there.
                    if ((int)(new HTuple(hv_Area.TupleGreater(10))) != 0)
                    {
                        hv_Rows.Dispose(); hv_Columns.Dispose();
                        HOperatorSet.GetRegionPoints(ho_RegionIntersection, out hv_Rows, out hv_Columns);
                        hv_Grayval.Dispose();
                        HOperatorSet.GetGrayval(ho_Image, hv_Rows, hv_Columns, out hv_Grayval);

                        hv_Grayval4sj.Dispose();
                        // The fit is computed from this row's in-region values only, and
                        // subtracting it leaves one residual per pixel.
                        Get_Fit_Gray4(hv_Grayval, out hv_Grayval4sj);
                        hv_Grayval4jg.Dispose();
                        HOperatorSet.TupleSub(hv_Grayval, hv_Grayval4sj, out hv_Grayval4jg);
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            // A pixel 20 below its fit becomes -20 + 3000 = 2980.
                            HTuple ExpTmpLocalVar_Grayval4jg = hv_Grayval4jg + hv_Y;
                            hv_Grayval4jg.Dispose();
                            hv_Grayval4jg = ExpTmpLocalVar_Grayval4jg;
                        }
                        HOperatorSet.SetGrayval(ho_OutImage, hv_Rows, hv_Columns, hv_Grayval4jg);
                    }

                    ho_RegionDifference.Dispose();
                    // The rest of the row lies outside the region. On either side of the region it
                    // can form two separate runs, which are fitted together as one tuple ordered
                    // by column.
                    HOperatorSet.Difference(ho_Line, ho_RegionIntersection, out ho_RegionDifference);
                    hv_Area1.Dispose(); hv_Row1.Dispose(); hv_Column1.Dispose();
                    HOperatorSet.AreaCenter(ho_RegionDifference, out hv_Area1, out hv_Row1, out hv_Column1);
                    
                        if ((int)(new HTuple(hv_Area1.TupleGreater(10))) != 0)
                        {
                            hv_Rows1.Dispose(); hv_Columns1.Dispose();
                            HOperatorSet.GetRegionPoints(ho_RegionDifference, out hv_Rows1, out hv_Columns1);
                            hv_Grayval1.Dispose();
                            HOperatorSet.GetGrayval(ho_Image, hv_Rows1, hv_Columns1, out hv_Grayval1);
                            hv_Grayval4sj1.Dispose();
                            Get_Fit_Gray4(hv_Grayval1, out hv_Grayval4sj1);
                            hv_Grayval4jg1.Dispose();
                            HOperatorSet.TupleSub(hv_Grayval1, hv_Grayval4sj1, out hv_Grayval4jg1);
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                // Outside pixels get an extra 1000, so a pixel 20 below its fit
                                // becomes 3980 here, against 2980 inside the region.
                                HTuple ExpTmpLocalVar_Grayval4jg1 = (hv_Grayval4jg1 + hv_Y) + 1000;
                                hv_Grayval4jg1.Dispose();
                                hv_Grayval4jg1 = ExpTmpLocalVar_Grayval4jg1;
                            }
                            HOperatorSet.SetGrayval(ho_OutImage, hv_Rows1, hv_Columns1, hv_Grayval4jg1);

                        }



                    
                }
                // Intermediates are freed on success; ho_OutImage stays alive for the caller.
                ho_Line.Dispose();
                ho_RegionIntersection.Dispose();
                ho_RegionDifference.Dispose();

                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_Intensity.Dispose();
                hv_Deviation.Dispose();
                hv_Y.Dispose();
                hv_Index.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Rows.Dispose();
                hv_Columns.Dispose();
                hv_Grayval.Dispose();
                hv_Grayval4sj.Dispose();
                hv_Grayval4jg.Dispose();
                hv_Area1.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_Rows1.Dispose();
                hv_Columns1.Dispose();
                hv_Grayval1.Dispose();
                hv_Grayval4sj1.Dispose();
                hv_Grayval4jg1.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // On error the locals are freed and the original HALCON exception is rethrown.
                ho_Line.Dispose();
                ho_RegionIntersection.Dispose();
                ho_RegionDifference.Dispose();

                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_Intensity.Dispose();
                hv_Deviation.Dispose();
                hv_Y.Dispose();
                hv_Index.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Rows.Dispose();
                hv_Columns.Dispose();
                hv_Grayval.Dispose();
                hv_Grayval4sj.Dispose();
                hv_Grayval4jg.Dispose();
                hv_Area1.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_Rows1.Dispose();
                hv_Columns1.Dispose();
                hv_Grayval1.Dispose();
                hv_Grayval4sj1.Dispose();
                hv_Grayval4jg1.Dispose();

                throw HDevExpDefaultException;
            }
        }
    }
}
