/*
 * Finds the edges of a bright vertical band in a camera image with HALCON operators and returns
 * sampled edge points together with a status code. Get_All_Edges converts the image to gray and
 * picks the leftmost bright region that spans nearly the full image height. At that region's
 * rightmost column it searches for an edge, and it searches again one belt width further right. It
 * then checks for an unwanted belt on the right and samples points between the two edges.
 * Find_OnePoint is a separate helper that returns a point a fixed distance along a given segment,
 * and Instance hands out one shared object.
 */
using HalconDotNet;

namespace RalroRex
{
    partial class XD_SeamSize
    {
        /// <summary>
        /// Lazily creates the shared object in the field xd on first access and returns that same
        /// object on every later access.
        /// </summary>
        public static XD_SeamSize Instance
        {
            get {
                if (xd == null)
                {
                    xd = new XD_SeamSize();
                }
                return xd;
            }
        }

        // Local procedures 
        private void Find_OnePoint(HObject ho_Image, HTuple hv_StartRow, HTuple hv_StartColumn, HTuple hv_EndRow, HTuple hv_EndColumn, out HTuple hv_outRow, out HTuple hv_outColumn)
        {

            // Local iconic variables 

            HObject ho_Cross, ho_RefEdgeRectangelContoure;

            // Local control variables 

            HTuple  hv_startRow = new HTuple(), hv_startColumn = new HTuple();
            HTuple  hv_endRow = new HTuple(), hv_endColumn = new HTuple();
            HTuple  hv_centerRow = new HTuple(), hv_centerColumn = new HTuple();
            HTuple  hv_y1 = new HTuple(), hv_x1 = new HTuple(), hv_Phi = new HTuple();
            HTuple  hv_Lenght = new HTuple(), hv_defectMeasureWidth = new HTuple();
            HTuple  hv_width = new HTuple(), hv_height = new HTuple();
            HTuple  hv_MeasureHandle = new HTuple(), hv_DefectProject = new HTuple();
            HTuple  hv_DefectSigma = new HTuple(), hv_BasicFunctionDefect = new HTuple();
            HTuple  hv_FirstDerivative = new HTuple(), hv_SecondDerivative = new HTuple();
            HTuple  hv_FirstMin = new HTuple(), hv_FirstMax = new HTuple();
            HTuple  hv_Row3 = new HTuple(), hv_Column3 = new HTuple();
            HTuple  hv_Row4 = new HTuple(), hv_Column4 = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_Cross);
            HOperatorSet.GenEmptyObj(out ho_RefEdgeRectangelContoure);
            hv_outRow = new HTuple();
            hv_outColumn = new HTuple();
            try
            {
                
                // The segment is shortened by 5 pixels at each end in column only; rows are kept
                // as given.
                hv_startRow = hv_StartRow.Clone();
                hv_startColumn = hv_StartColumn + 5;
                hv_endRow = hv_EndRow.Clone();
                hv_endColumn = hv_EndColumn - 5;
                hv_centerRow = 0.5 * (hv_startRow + hv_endRow);
                hv_centerColumn = 0.5 * (hv_startColumn + hv_endColumn);
                hv_y1 = hv_startRow - hv_endRow;
                hv_x1 = hv_endColumn - hv_startColumn;
                // The angle follows the image convention where rows grow downward, which is why
                // the row difference is start minus end. Example: start (100,10), end (100,210)
                // gives columns 15 and 205 after shifting, centre (100,110), Phi 0 and half-length
                // 95.
                hv_Phi = hv_y1.TupleAtan2(hv_x1);
                // The half-length is what GenMeasureRectangle2 expects, so the measure rectangle
                // covers the whole shortened segment with a half-width of 5 pixels across it.
                hv_Lenght = 0.5 * (hv_y1 * hv_y1 + hv_x1 * hv_x1).TupleSqrt();
                hv_defectMeasureWidth = (new HTuple(5)).Clone();
                HOperatorSet.GetImageSize(ho_Image, out hv_width, out hv_height);
                // A measure handle needs the image size, and it is disposed again before the
                // method returns.
                HOperatorSet.GenMeasureRectangle2(hv_centerRow, hv_centerColumn, hv_Phi, hv_Lenght, hv_defectMeasureWidth, hv_width, hv_height, "nearest_neighbor", out hv_MeasureHandle);
                HOperatorSet.MeasureProjection(ho_Image, hv_MeasureHandle, out hv_DefectProject);
                hv_DefectSigma = 2;
                HOperatorSet.CreateFunct1dArray(hv_DefectProject, out hv_BasicFunctionDefect);
                // The gray profile along the segment is smoothed with sigma 2 before it is
                // differentiated.
                HOperatorSet.SmoothFunct1dGauss(hv_BasicFunctionDefect, hv_DefectSigma, out hv_BasicFunctionDefect);
                HOperatorSet.DerivateFunct1d(hv_BasicFunctionDefect, "first", out hv_FirstDerivative);
                HOperatorSet.DerivateFunct1d(hv_BasicFunctionDefect, "second", out hv_SecondDerivative);
                HOperatorSet.YRangeFunct1d(hv_FirstDerivative, out hv_FirstMin, out hv_FirstMax);
                // Row3 and Column3 go back from the rounded centre by the floored half-length,
                // which lands on the shifted start point. In the example above this gives (100,
                // 110 - 95) = (100, 15).
                hv_Row3 = (hv_centerRow + 0.5).TupleFloor() + hv_Lenght.TupleFloor() * hv_Phi.TupleSin();
                hv_Column3 = (hv_centerColumn + 0.5).TupleFloor() - hv_Lenght.TupleFloor() * hv_Phi.TupleCos();
                // The point then moves 66 pixels from the start toward the end along Phi. In the
                // example this gives (100, 81).
                hv_Row4 = hv_Row3 - ((new HTuple(66)) * (hv_Phi.TupleSin()));
                hv_Column4 = hv_Column3 + ((new HTuple(66)) * (hv_Phi.TupleCos()));
                ho_Cross.Dispose();
                HOperatorSet.GenCrossContourXld(out ho_Cross, hv_Row4, hv_Column4, 6, 0.785398);
                ho_RefEdgeRectangelContoure.Dispose();
                HOperatorSet.GenRectangle2ContourXld(out ho_RefEdgeRectangelContoure, hv_centerRow, hv_centerColumn, hv_Phi, hv_Lenght, hv_defectMeasureWidth);

                // The cross and rectangle contours are never returned, so they are released here
                // together with the measure handle.
                ho_Cross.Dispose();
                ho_RefEdgeRectangelContoure.Dispose();
                hv_MeasureHandle.Dispose();

                // The outputs are the point 66 pixels along the line, Row4 and Column4. The
                // derivatives and their y-range are computed here but not used.
                hv_outRow = new HTuple(hv_Row4);
                hv_outColumn = new HTuple(hv_Column4);
                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                ho_Cross.Dispose();
                ho_RefEdgeRectangelContoure.Dispose();
                hv_MeasureHandle.Dispose();

                throw HDevExpDefaultException;
            }
        }

        /// <summary>
        /// Status is returned in hv_IsOk: 1 on success, 0 when a locating step finds nothing, and
        /// -1 when JudgeRightBelt flags the image. hv_errorMessage carries the matching text.
        /// hv_Contours collects the edge contours from both searches, so it can hold partial
        /// results even after a failure.
        /// </summary>
        public void Get_All_Edges(HObject ho_image, out HObject ho_Contours, HTuple hv_PointNumber, HTuple hv_BeltWidths, out HTuple hv_IsOk, out HTuple hv_errorMessage, out HTuple hv_outRows, out HTuple hv_outColumns)
        {



            // Local iconic variables 

            HObject ho_Image, ho_Region, ho_Regions;
            HObject ho_ConnectedRegions, ho_SelectedRegions, ho_SortedRegions;
            HObject ho_BackgroundSelect;
            HObject ho_BeltContours, ho_ObjectSelected;

            // Local control variables 

            HTuple  hv_width = new HTuple(), hv_height = new HTuple();
            HTuple  hv_Min2 = new HTuple(), hv_Max2 = new HTuple(), hv_Range = new HTuple();
            HTuple  hv_Number = new HTuple(), hv_Row1 = new HTuple();
            HTuple  hv_Column1 = new HTuple(), hv_Row2 = new HTuple();
            HTuple  hv_Column2 = new HTuple(), hv_Max = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_Contours);
            // ho_Image is the working image that this method disposes; the caller's ho_image
            // itself is never disposed here.
            ho_Image = new HObject(ho_image);
            HOperatorSet.GenEmptyObj(out ho_Region);
            HOperatorSet.GenEmptyObj(out ho_Regions);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions);
            HOperatorSet.GenEmptyObj(out ho_SortedRegions);
            HOperatorSet.GenEmptyObj(out ho_BackgroundSelect);
            HOperatorSet.GenEmptyObj(out ho_BeltContours);
            HOperatorSet.GenEmptyObj(out ho_ObjectSelected);
            // Initialize local and output control variables 
            hv_IsOk = new HTuple();
            hv_errorMessage = new HTuple();
            hv_outRows = new HTuple();
            hv_outColumns = new HTuple();
            try
            {
                
                ///***图像转灰度
                {
                    HObject ExpTmpOutVar_0;
                    // The converted gray image replaces the working image, and the old one is
                    // released first so that only one image is held.
                    HOperatorSet.Rgb1ToGray(ho_Image, out ExpTmpOutVar_0);
                    ho_Image.Dispose();
                    ho_Image = ExpTmpOutVar_0;
                }
                
                // Success is assumed at first; every failure branch below overwrites both outputs
                // before it returns early.
                hv_IsOk = 1;
                hv_errorMessage = "OK";
                ho_Contours.Dispose();
                HOperatorSet.GenEmptyObj(out ho_Contours);
                HOperatorSet.GetImageSize(ho_Image, out hv_width, out hv_height);
                {
                    HDevDisposeHelper ddDisp = new HDevDisposeHelper();
                    ho_Region.Dispose();
                    // The 10-pixel inset keeps the image border out of the gray-value statistics.
                    HOperatorSet.GenRectangle1(out ho_Region, 10, 10, hv_height - 10, hv_width - 10);
                }
                // A percentage of 2 makes MinMaxGray ignore the brightest and darkest 2 percent of
                // pixels, so a few saturated pixels do not set Max2.
                HOperatorSet.MinMaxGray(ho_Region, ho_Image, 2, out hv_Min2, out hv_Max2, out hv_Range);
                {
                    HDevDisposeHelper ddDisp = new HDevDisposeHelper();
                    ho_Regions.Dispose();
                    // Only pixels within 30 gray levels of the robust maximum are kept. For
                    // example, Max2 = 240 keeps the range 210 to 255.
                    HOperatorSet.Threshold(ho_Image, out ho_Regions, hv_Max2 - 30, 255);
                }
                ho_ConnectedRegions.Dispose();
                HOperatorSet.Connection(ho_Regions, out ho_ConnectedRegions);
                {
                    HDevDisposeHelper ddDisp = new HDevDisposeHelper();
                    ho_SelectedRegions.Dispose();
                    // Only regions whose height is within 50 pixels of the image height survive.
                    // For a 1000-pixel-high image that means heights from 950 to 1050, that is,
                    // bands that run through almost the whole image.
                    HOperatorSet.SelectShape(ho_ConnectedRegions, out ho_SelectedRegions, "height",
                        "and", hv_height - 50, hv_height + 50);
                }
                ho_SortedRegions.Dispose();
                // Sorting by column of the first point in ascending order puts the leftmost
                // qualifying region at index 1, which is the region picked below.
                HOperatorSet.SortRegion(ho_SelectedRegions, out ho_SortedRegions, "first_point",
                    "true", "column");
                HOperatorSet.CountObj(ho_SortedRegions, out hv_Number);
                // No band that spans the full height was found, so the method reports failure and
                // releases every local object.
                if ((int)(new HTuple(hv_Number.TupleLess(1))) != 0)
                {
                    hv_IsOk = 0;
                    hv_errorMessage = "定位图像左边白色区域失败.";
                    ho_Image.Dispose();
                    ho_Region.Dispose();
                    ho_Regions.Dispose();
                    ho_ConnectedRegions.Dispose();
                    ho_SelectedRegions.Dispose();
                    ho_SortedRegions.Dispose();
                    ho_BackgroundSelect.Dispose();
                    ho_BeltContours.Dispose();
                    ho_ObjectSelected.Dispose();

                    return;
                }

                ho_BackgroundSelect.Dispose();
                HOperatorSet.SelectObj(ho_SortedRegions, out ho_BackgroundSelect, 1);
                HOperatorSet.GetRegionPoints(ho_BackgroundSelect, out hv_Row1, out hv_Column1);
                if ((int)(new HTuple(((new HTuple(hv_Row1.TupleLength())).TupleLessEqual(0)))) != 0)
                {
                    hv_IsOk = 0;
                    hv_errorMessage = "找起始定位坐标失败.";
                    ho_Image.Dispose();
                    ho_Region.Dispose();
                    ho_Regions.Dispose();
                    ho_ConnectedRegions.Dispose();
                    ho_SelectedRegions.Dispose();
                    ho_SortedRegions.Dispose();
                    ho_BackgroundSelect.Dispose();
                    ho_BeltContours.Dispose();
                    ho_ObjectSelected.Dispose();

                    return;
                }
                // The rightmost column of the leftmost bright region becomes the vertical search
                // line. It runs from the bottom row (image height) up to row 0.
                HOperatorSet.TupleMax(hv_Column1, out hv_Max);
                hv_Row1 = hv_height.Clone();
                hv_Column1 = hv_Max.Clone();
                hv_Row2 = 0;
                hv_Column2 = hv_Max.Clone();


                //通过控制轮廓取最外边界
                ho_ObjectSelected.Dispose();
                HTuple startOutRows, startOutColumns, startPointRows, startPointCols;
                // Search for the band's outer edge along that vertical line. An empty startOutRows
                // means no edge was found.
                Get_Edge_XLD_OutPoints(ho_Image, out ho_ObjectSelected, hv_Row1, hv_Column1, hv_Row2, hv_Column2, "negative", 10, out startOutRows, out startOutColumns, out startPointRows, out startPointCols);
                {
                    HObject ExpTmpOutVar_0;
                    // The first edge contour is added to the output before the result is checked,
                    // so it is returned even on the failure path below.
                    HOperatorSet.ConcatObj(ho_Contours, ho_ObjectSelected, out ExpTmpOutVar_0);
                    ho_Contours.Dispose();
                    ho_Contours = ExpTmpOutVar_0;
                }
                // Get_Edge_XLD_OutPoints returned no points, so the first edge is treated as not
                // found.
                if ((int)(new HTuple(((new HTuple(startOutRows.TupleLength())).TupleLessEqual(0)))) != 0)
                {
                    hv_IsOk = 0;
                    hv_errorMessage = "找起始线失败.";
                    ho_Image.Dispose();
                    ho_Region.Dispose();
                    ho_Regions.Dispose();
                    ho_ConnectedRegions.Dispose();
                    ho_SelectedRegions.Dispose();
                    ho_SortedRegions.Dispose();
                    ho_BackgroundSelect.Dispose();
                    ho_BeltContours.Dispose();
                    ho_ObjectSelected.Dispose();

                    return;
                }


                ho_BeltContours.Dispose();
                HTuple lastOutRows, lastOutColumns, lastPointRows, lastPointCols;
                {
                    HDevDisposeHelper ddDisp = new HDevDisposeHelper();
                    // The second search uses a line shifted right by hv_BeltWidths and runs top to
                    // bottom, the opposite direction of the first search. Example: height 1000,
                    // Max 300 and BeltWidths 200 give a first line from (1000,300) to (0,300) and
                    // a second line from (0,500) to (1000,500).
                    Get_Edge_XLD_OutPoints(ho_Image, out ho_BeltContours, hv_Row2, hv_Column2 + hv_BeltWidths,
                        hv_Row1, hv_Column1 + hv_BeltWidths, "negative", 10, out lastOutRows, out lastOutColumns, out lastPointRows, out lastPointCols);
                }
                {
                    HObject ExpTmpOutVar_0;
                    HOperatorSet.ConcatObj(ho_Contours, ho_BeltContours, out ExpTmpOutVar_0);
                    ho_Contours.Dispose();
                    ho_Contours = ExpTmpOutVar_0;
                }

                // The second edge contour was already concatenated; an empty point result still
                // makes the method fail here.
                if ((int)(new HTuple(((new HTuple(lastOutRows.TupleLength())).TupleLessEqual(0)))) != 0)
                {
                    hv_IsOk = 0;
                    hv_errorMessage = "找最后一条轮廓线失败.";
                    ho_Image.Dispose();
                    ho_Region.Dispose();
                    ho_Regions.Dispose();
                    ho_ConnectedRegions.Dispose();
                    ho_SelectedRegions.Dispose();
                    ho_SortedRegions.Dispose();
                    ho_BackgroundSelect.Dispose();
                    ho_BeltContours.Dispose();
                    ho_ObjectSelected.Dispose();

                    return;
                }

                //要求不能出现右边带子
                HTuple rightBeltIsNg;
                // JudgeRightBelt receives both edge contours and the belt width, and any nonzero
                // flag it returns rejects the image.
                JudgeRightBelt(ho_Image, ho_ObjectSelected, ho_BeltContours, hv_BeltWidths, out rightBeltIsNg);
                if ((int)rightBeltIsNg != 0)
                {
                    // -1 separates this rejection from the 0 used for the locating failures above.
                    hv_IsOk = -1;
                    hv_errorMessage = "右边拉环占位.";
                    ho_Image.Dispose();
                    ho_Region.Dispose();
                    ho_Regions.Dispose();
                    ho_ConnectedRegions.Dispose();
                    ho_SelectedRegions.Dispose();
                    ho_SortedRegions.Dispose();
                    ho_BackgroundSelect.Dispose();
                    ho_BeltContours.Dispose();
                    ho_ObjectSelected.Dispose();

                    return;
                }

                //-----------等分点分割图像并且找白带与背景的交点-------------
                HTuple outRows, outColumns, pointsMessage;
                // The returned points come only from this step. The message output is discarded.
                Get_All_Points(ho_Image, ho_ObjectSelected, ho_BeltContours, hv_PointNumber, hv_BeltWidths, out outRows, out outColumns, out pointsMessage);
                // The sampled points are copied into the outputs, and the status set at the start
                // (1 and "OK") is kept unchanged.
                hv_outRows = outRows.Clone();
                hv_outColumns = outColumns.Clone();

                ho_Image.Dispose();
                ho_Region.Dispose();
                ho_Regions.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_SelectedRegions.Dispose();
                ho_SortedRegions.Dispose();
                ho_BackgroundSelect.Dispose();
                ho_BeltContours.Dispose();
                ho_ObjectSelected.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // On a HALCON error every local iconic object is released and the exception is
                // rethrown. hv_Contours is left to the caller.
                ho_Image.Dispose();
                ho_Region.Dispose();
                ho_Regions.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_SelectedRegions.Dispose();
                ho_SortedRegions.Dispose();
                ho_BackgroundSelect.Dispose();
                ho_BeltContours.Dispose();
                ho_ObjectSelected.Dispose();

                throw HDevExpDefaultException;
            }
        }


    }
}
