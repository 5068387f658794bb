/*
 * Finds and measures defects in an X-ray image using HALCON operators, and separately extracts
 * bright defect blobs from a single image. Get_Defect_By_XrayImage chains helper methods of this
 * class: it locates a test region and belt region, builds a polar-transformed image and region,
 * scales it, and hands the result to Get_Defect_Region_Mean. It then measures each defect it gets
 * back. Get_Defect_Region thresholds an image against its local mean and removes seam and dot
 * regions. Both methods create every iconic and control variable up front and dispose of their
 * locals on every exit path, normal or exceptional.
 */
using HalconDotNet;

namespace RalroRex
{
    internal partial class XD_Wrinkle
    {
        /// <summary>
        /// Returns the located contour, belt region, masked polar image, scaled image, result
        /// region and defect regions, plus parallel per-defect tuples. For each defect these tuples
        /// hold the center row and column, width and height, the convex hull's vertical extent at
        /// the center column, and the hull's extent down to the defect's lowest pixel. Objects
        /// handed back through out parameters are owned by the caller, who must dispose of them. If
        /// no defect area is found, the count and feature tuples stay empty.
        /// </summary>
        private void Get_Defect_By_XrayImage(HObject ho_Image,
  out HObject ho_LocationContour, out HObject ho_BeltRegion, out HObject ho_OutOriginalImage,
  out HObject ho_ChangeImage, out HObject ho_OutResultRegion, out HObject ho_OutDefectRegion,
  HTuple hv_StartLocation, HTuple hv_UpRetract, HTuple hv_DownRetract,
  HTuple hv_MaskWidth, HTuple hv_MaskHeight, HTuple hv_SeamsAutoThreshold,
  HTuple hv_DefectAutoThreshold, HTuple hv_DefectMinArea, HTuple hv_DefectUpDistance,
  out HTuple hv_DefectNumber, out HTuple hv_CenterRows, out HTuple hv_CenterColumns,
  out HTuple hv_DefectWidth, out HTuple hv_DefectHeight, out HTuple hv_DefeateLocateHeight,
  out HTuple hv_DefectH)
        {




            // Local iconic variables 

            HObject ho_TestRegion, ho_LargeTestRegion, ho_PolarRegion;
            HObject ho_DomainRegion, ho_TestRegionCenter, ho_ScaleImage;
            HObject ho_ConvexHullRegion, ho_DefectRegion, ho_LinesRegion;
            HObject ho_IntersectLinesRegion, ho_tempRegion1, ho_tempRegion2;

            // Local control variables 

            HTuple hv_IsOk = new HTuple(), hv_ErrorMessage = new HTuple();
            HTuple hv_MaxRow = new HTuple(), hv_Area = new HTuple();
            HTuple hv_Row = new HTuple(), hv_Column = new HTuple();
            HTuple hv_Index1 = new HTuple(), hv_Area1 = new HTuple();
            HTuple hv_Row1 = new HTuple(), hv_Column1 = new HTuple();
            HTuple hv_ConvexHullHeight = new HTuple(), hv_TestRow = new HTuple();
            HTuple hv_TestColumn = new HTuple(), hv_MaxRowIndices = new HTuple();
            HTuple hv_tempRegion2 = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_LocationContour);
            HOperatorSet.GenEmptyObj(out ho_BeltRegion);
            HOperatorSet.GenEmptyObj(out ho_OutOriginalImage);
            HOperatorSet.GenEmptyObj(out ho_ChangeImage);
            HOperatorSet.GenEmptyObj(out ho_OutResultRegion);
            HOperatorSet.GenEmptyObj(out ho_OutDefectRegion);
            HOperatorSet.GenEmptyObj(out ho_TestRegion);
            HOperatorSet.GenEmptyObj(out ho_LargeTestRegion);
            HOperatorSet.GenEmptyObj(out ho_PolarRegion);
            HOperatorSet.GenEmptyObj(out ho_DomainRegion);
            HOperatorSet.GenEmptyObj(out ho_TestRegionCenter);
            HOperatorSet.GenEmptyObj(out ho_ScaleImage);
            HOperatorSet.GenEmptyObj(out ho_ConvexHullRegion);
            HOperatorSet.GenEmptyObj(out ho_DefectRegion);
            HOperatorSet.GenEmptyObj(out ho_LinesRegion);
            HOperatorSet.GenEmptyObj(out ho_IntersectLinesRegion);
            HOperatorSet.GenEmptyObj(out ho_tempRegion1);
            HOperatorSet.GenEmptyObj(out ho_tempRegion2);

            // Initialize output control variables 
            hv_DefectNumber = new HTuple();
            hv_CenterRows = new HTuple();
            hv_CenterColumns = new HTuple();
            hv_DefectWidth = new HTuple();
            hv_DefectHeight = new HTuple();
            hv_DefeateLocateHeight = new HTuple();
            hv_DefectH = new HTuple();
            try
            {
                /**找到胶带，截取耳子宽度测试窗口**/
                ho_LocationContour.Dispose();
                HOperatorSet.GenEmptyObj(out ho_LocationContour);
                ho_BeltRegion.Dispose();
                HOperatorSet.GenEmptyObj(out ho_BeltRegion);
                // HALCON out parameters overwrite the handle without releasing it, so each
                // variable is disposed right before the call that refills it. The empty objects
                // made just above would otherwise leak.
                ho_LocationContour.Dispose();ho_TestRegion.Dispose();ho_BeltRegion.Dispose();hv_IsOk.Dispose();hv_ErrorMessage.Dispose();
                // The literal 100 and 0 are passed through unchanged to Get_TestRegion. The test
                // region and belt region it produces drive the polar transform below.
                Get_TestRegion(ho_Image, out ho_LocationContour, out ho_TestRegion, out ho_BeltRegion,
                    100, hv_StartLocation, hv_UpRetract, hv_DownRetract, 0, out hv_IsOk,
                    out hv_ErrorMessage);



                /********* X光图像处理 *************/
                //胎面极坐标
                ho_LargeTestRegion.Dispose(); ho_PolarRegion.Dispose();
                // Get_PolarTransImage produces two results: the transformed tread image
                // (ho_LargeTestRegion) and the region (ho_PolarRegion). All later steps work on
                // these.
                Get_PolarTransImage(ho_Image, ho_TestRegion, ho_BeltRegion, out ho_LargeTestRegion,
                    out ho_PolarRegion);
                ho_ChangeImage.Dispose();
                // ho_ChangeImage is also an out parameter, so the image produced here is returned
                // to the caller as well as used below.
                ScaleImage_LR(ho_LargeTestRegion, ho_PolarRegion, out ho_ChangeImage);
                ho_DomainRegion.Dispose();
                HOperatorSet.GetDomain(ho_ChangeImage, out ho_DomainRegion);
                ho_TestRegionCenter.Dispose();
                // Subtracting the polar region from the image's domain leaves only the pixels that
                // lie outside the polar region.
                HOperatorSet.Difference(ho_DomainRegion, ho_PolarRegion, out ho_TestRegionCenter
                    );
               
                ho_OutOriginalImage.Dispose();
                // Painting those outside pixels with gray value 0 yields a copy of ho_ChangeImage
                // in which only the polar region keeps its content. The copy is returned as
                // ho_OutOriginalImage.
                HOperatorSet.PaintRegion(ho_TestRegionCenter, ho_ChangeImage, out ho_OutOriginalImage,
                    0, "fill");
                ho_ScaleImage.Dispose();
                // ScaleImageMax stretches the gray values of the polar image to the full range.
                // This stretched image is the first input of the mean-based defect search.
                HOperatorSet.ScaleImageMax(ho_LargeTestRegion, out ho_ScaleImage);
                /********* 查找胎踝部分非过冲缺陷 *************/
                ho_OutResultRegion.Dispose(); ho_OutDefectRegion.Dispose();
                // Both defect outputs come from this helper. Its result regions are the only
                // source of the per-defect measurements below.
                Get_Defect_Region_Mean(ho_ScaleImage, ho_ChangeImage, ho_PolarRegion, out ho_OutResultRegion,
                    out ho_OutDefectRegion, hv_MaskWidth, hv_MaskHeight, hv_SeamsAutoThreshold,
                    hv_DefectAutoThreshold, hv_DefectMinArea, hv_DefectUpDistance);

                hv_Area.Dispose(); hv_Row.Dispose(); hv_Column.Dispose();
                HOperatorSet.AreaCenter(ho_OutDefectRegion, out hv_Area, out hv_Row, out hv_Column);
                // AreaCenter gives one area per region in ho_OutDefectRegion. An area of 0, as for
                // an empty region, makes this test true and the method stops without measuring
                // anything.
                if ((int)(new HTuple(hv_Area.TupleLessEqual(0))) != 0)
                {
                    // The early return releases only locals. The out parameters already filled
                    // stay alive for the caller to use and dispose.
                    ho_TestRegion.Dispose();
                    ho_LargeTestRegion.Dispose();
                    ho_PolarRegion.Dispose();
                    ho_DomainRegion.Dispose();
                    ho_TestRegionCenter.Dispose();
                    ho_ScaleImage.Dispose();
                    ho_ConvexHullRegion.Dispose();
                    ho_DefectRegion.Dispose();
                    ho_LinesRegion.Dispose();
                    ho_IntersectLinesRegion.Dispose();
                    ho_tempRegion1.Dispose();
                    ho_tempRegion2.Dispose();

                    hv_IsOk.Dispose();
                    hv_ErrorMessage.Dispose();
                    hv_MaxRow.Dispose();
                    hv_Area.Dispose();
                    hv_Row.Dispose();
                    hv_Column.Dispose();
                    hv_Index1.Dispose();
                    hv_Area1.Dispose();
                    hv_Row1.Dispose();
                    hv_Column1.Dispose();
                    hv_ConvexHullHeight.Dispose();
                    hv_TestRow.Dispose();
                    hv_TestColumn.Dispose();
                    hv_MaxRowIndices.Dispose();
                    hv_tempRegion2.Dispose();

                    return;
                }
                /******** //查找胎踝部高度损伤缺陷 *********/
                hv_DefectNumber.Dispose();
                // The count sets both whether measurement runs and how many loop passes are made.
                HOperatorSet.CountObj(ho_OutDefectRegion, out hv_DefectNumber);
                if ((int)(new HTuple(hv_DefectNumber.TupleGreater(0))) != 0)
                {
                    hv_CenterRows.Dispose();
                    // RegionFeatures on an object tuple returns one value per region, in object
                    // order. As a result, element i-1 of each feature tuple belongs to region i,
                    // and the two tuples built in the loop follow the same order.
                    HOperatorSet.RegionFeatures(ho_OutDefectRegion, "row", out hv_CenterRows);
                    hv_CenterColumns.Dispose();
                    HOperatorSet.RegionFeatures(ho_OutDefectRegion, "column", out hv_CenterColumns);
                    hv_DefectWidth.Dispose();
                    HOperatorSet.RegionFeatures(ho_OutDefectRegion, "width", out hv_DefectWidth);
                    hv_DefectHeight.Dispose();
                    HOperatorSet.RegionFeatures(ho_OutDefectRegion, "height", out hv_DefectHeight);
                    hv_DefeateLocateHeight.Dispose();
                    // Both tuples are reset to empty here because the loop only appends to them.
                    hv_DefeateLocateHeight = new HTuple();
                    hv_DefectH.Dispose();
                    hv_DefectH = new HTuple();
                    ho_ConvexHullRegion.Dispose();
                    // The convex hull of the polar region is computed once and reused for every
                    // defect's vertical measurements.
                    HOperatorSet.ShapeTrans(ho_PolarRegion, out ho_ConvexHullRegion, "convex");
                    HTuple end_val212 = hv_DefectNumber;
                    HTuple step_val212 = 1;
                    // HALCON object indices are 1-based, and Continue includes the end value. With
                    // 3 defects, for example, the loop selects objects 1, 2 and 3.
                    for (hv_Index1 = 1; hv_Index1.Continue(end_val212, step_val212); hv_Index1 = hv_Index1.TupleAdd(step_val212))
                    {
                        ho_DefectRegion.Dispose();
                        HOperatorSet.SelectObj(ho_OutDefectRegion, out ho_DefectRegion, hv_Index1);
                        hv_Area1.Dispose(); hv_Row1.Dispose(); hv_Column1.Dispose();
                        HOperatorSet.AreaCenter(ho_DefectRegion, out hv_Area1, out hv_Row1, out hv_Column1);
                        ho_LinesRegion.Dispose();
                        // This builds a vertical line at the defect's center column, running from
                        // row 0 to row 15000.
                        HOperatorSet.GenRegionLine(out ho_LinesRegion, 0, hv_Column1, 15000, hv_Column1);
                        ho_IntersectLinesRegion.Dispose();
                        HOperatorSet.Intersection(ho_ConvexHullRegion, ho_LinesRegion, out ho_IntersectLinesRegion);
                        hv_ConvexHullHeight.Dispose();
                        // The height of the line's overlap with the hull is the hull's vertical
                        // extent at the defect's center column.
                        HOperatorSet.RegionFeatures(ho_IntersectLinesRegion, "height", out hv_ConvexHullHeight);
                        {
                            HTuple ExpTmpOutVar_0;
                            // Concatenation writes to a temporary tuple because the result cannot
                            // be written into its own input. The old tuple is disposed before the
                            // variable takes the new one.
                            HOperatorSet.TupleConcat(hv_DefeateLocateHeight, hv_ConvexHullHeight, out ExpTmpOutVar_0);
                            hv_DefeateLocateHeight.Dispose();
                            hv_DefeateLocateHeight = ExpTmpOutVar_0;
                        }
                        hv_TestRow.Dispose(); hv_TestColumn.Dispose();
                        // These are the row and column of every pixel in the defect. The largest
                        // row is the defect's lowest point in the image.
                        HOperatorSet.GetRegionPoints(ho_DefectRegion, out hv_TestRow, out hv_TestColumn);
                        hv_MaxRow.Dispose();
                        HOperatorSet.TupleMax(hv_TestRow, out hv_MaxRow);
                        hv_MaxRowIndices.Dispose();
                        // Several pixels can share the maximum row, so TupleFind may return more
                        // than one index. Only the first index is used below.
                        HOperatorSet.TupleFind(hv_TestRow, hv_MaxRow, out hv_MaxRowIndices);
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            ho_tempRegion1.Dispose();
                            // This line runs from row 0 straight down to the defect's lowest
                            // pixel, in that pixel's column.
                            HOperatorSet.GenRegionLine(out ho_tempRegion1, 0, hv_TestColumn.TupleSelect(hv_MaxRowIndices.TupleSelect(
                                0)), hv_TestRow.TupleSelect(hv_MaxRowIndices.TupleSelect(0)), hv_TestColumn.TupleSelect(
                                hv_MaxRowIndices.TupleSelect(0)));
                        }
                        ho_tempRegion2.Dispose();
                        HOperatorSet.Intersection(ho_ConvexHullRegion, ho_tempRegion1, out ho_tempRegion2);
                        hv_tempRegion2.Dispose();
                        // For example, suppose the hull covers rows 40 to 300 at that column and
                        // the defect's lowest pixel is at row 180. The overlap then spans rows 40
                        // to 180, and its height of 141 is appended to ho_DefectH.
                        HOperatorSet.RegionFeatures(ho_tempRegion2, "height", out hv_tempRegion2);
                        {
                            HTuple ExpTmpOutVar_0;
                            HOperatorSet.TupleConcat(hv_DefectH, hv_tempRegion2, out ExpTmpOutVar_0);
                            hv_DefectH.Dispose();
                            hv_DefectH = ExpTmpOutVar_0;
                        }
                    }
                }

                // On the normal path, only locals are disposed. Every out parameter is left for
                // the caller.
                ho_TestRegion.Dispose();
                ho_LargeTestRegion.Dispose();
                ho_PolarRegion.Dispose();
                ho_DomainRegion.Dispose();
                ho_TestRegionCenter.Dispose();
                ho_ScaleImage.Dispose();
                ho_ConvexHullRegion.Dispose();
                ho_DefectRegion.Dispose();
                ho_LinesRegion.Dispose();
                ho_IntersectLinesRegion.Dispose();
                ho_tempRegion1.Dispose();
                ho_tempRegion2.Dispose();

                hv_IsOk.Dispose();
                hv_ErrorMessage.Dispose();
                hv_MaxRow.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Index1.Dispose();
                hv_Area1.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_ConvexHullHeight.Dispose();
                hv_TestRow.Dispose();
                hv_TestColumn.Dispose();
                hv_MaxRowIndices.Dispose();
                hv_tempRegion2.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // On a HALCON error, the locals are released first so nothing leaks.
                ho_TestRegion.Dispose();
                ho_LargeTestRegion.Dispose();
                ho_PolarRegion.Dispose();
                ho_DomainRegion.Dispose();
                ho_TestRegionCenter.Dispose();
                ho_ScaleImage.Dispose();
                ho_ConvexHullRegion.Dispose();
                ho_DefectRegion.Dispose();
                ho_LinesRegion.Dispose();
                ho_IntersectLinesRegion.Dispose();
                ho_tempRegion1.Dispose();
                ho_tempRegion2.Dispose();

                hv_IsOk.Dispose();
                hv_ErrorMessage.Dispose();
                hv_MaxRow.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Index1.Dispose();
                hv_Area1.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_ConvexHullHeight.Dispose();
                hv_TestRow.Dispose();
                hv_TestColumn.Dispose();
                hv_MaxRowIndices.Dispose();
                hv_tempRegion2.Dispose();

                // Rethrowing the caught exception passes the HALCON error on to the caller.
                throw HDevExpDefaultException;
            }
        }

        /// <summary>
        /// Returns the raw connected bright regions in ho_OutSelectRegion. Separately, it returns
        /// the filtered defects in ho_DefectRegion: bright blobs at least ho_DefectMinArea in size
        /// that reach the top rows of the image, with the regions from Get_Seams_Region removed.
        /// </summary>
        private void Get_Defect_Region(HObject ho_Image, out HObject ho_OutSelectRegion,
  out HObject ho_DefectRegion, HTuple hv_MaskWidth, HTuple hv_MaskHeight, HTuple hv_SeamsAutoThreshold,
  HTuple hv_DefectAutoThreshold, HTuple hv_DefectMinArea)
        {




            // Local iconic variables 

            HObject ho_MeanImage2, ho_MeanImage, ho_SeamsRegion;
            HObject ho_ThresholdRegion, ho_ConnectedDefectsRegion, ho_FilledDefectsRegion;
            HObject ho_ClosingRegion, ho_DefectDilaRegion, ho_UnionRegion;
            HObject ho_MergedDefectsRegion, ho_InspectRegion, ho_DotsRegion;
            HObject ho_SelectRegion, ho_RemoveSeamsRegion, ho_RemoveDotsRegion;
            HObject ho_ConnectedResultRegion, ho_SelectResultRegion;

            // Local control variables 

            HTuple hv_Number = new HTuple(), hv_Index = new HTuple();
            HTuple hv_Row = new HTuple(), hv_Column = new HTuple(), hv_Min = new HTuple();
            HTuple hv_Number2 = new HTuple(), hv_Number3 = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_OutSelectRegion);
            HOperatorSet.GenEmptyObj(out ho_DefectRegion);
            HOperatorSet.GenEmptyObj(out ho_MeanImage2);
            HOperatorSet.GenEmptyObj(out ho_MeanImage);
            HOperatorSet.GenEmptyObj(out ho_SeamsRegion);
            HOperatorSet.GenEmptyObj(out ho_ThresholdRegion);
            HOperatorSet.GenEmptyObj(out ho_ConnectedDefectsRegion);
            HOperatorSet.GenEmptyObj(out ho_FilledDefectsRegion);
            HOperatorSet.GenEmptyObj(out ho_ClosingRegion);
            HOperatorSet.GenEmptyObj(out ho_DefectDilaRegion);
            HOperatorSet.GenEmptyObj(out ho_UnionRegion);
            HOperatorSet.GenEmptyObj(out ho_MergedDefectsRegion);
            HOperatorSet.GenEmptyObj(out ho_InspectRegion);
            HOperatorSet.GenEmptyObj(out ho_DotsRegion);
            HOperatorSet.GenEmptyObj(out ho_SelectRegion);
            HOperatorSet.GenEmptyObj(out ho_RemoveSeamsRegion);
            HOperatorSet.GenEmptyObj(out ho_RemoveDotsRegion);
            HOperatorSet.GenEmptyObj(out ho_ConnectedResultRegion);
            HOperatorSet.GenEmptyObj(out ho_SelectResultRegion);
            try
            {

                // ho_DefectRegion is cleared at the start so that it is always a valid object,
                // whichever path later refills it.
                ho_DefectRegion.Dispose();
                HOperatorSet.GenEmptyObj(out ho_DefectRegion);
                /********* 3.1 图像处理 加强灰度 获得缺陷 *************/
                //加强灰度
                ho_MeanImage2.Dispose();
                // MeanSp smooths with a 10×10 mask and only averages gray values between 50 and
                // 200. This gives a denoised image for thresholding.
                HOperatorSet.MeanSp(ho_Image, out ho_MeanImage2, 10, 10, 50, 200);
                ho_MeanImage.Dispose();
                // A second, larger mean of size MaskWidth×MaskHeight gives the local background
                // level. Each smoothed pixel is compared against this level.
                HOperatorSet.MeanImage(ho_MeanImage2, out ho_MeanImage, hv_MaskWidth, hv_MaskHeight);
                ho_SeamsRegion.Dispose();
                // Get_Seams_Region receives the same image pair and its own threshold. The region
                // it returns is subtracted from the defects later on.
                Get_Seams_Region(ho_MeanImage2, ho_MeanImage, out ho_SeamsRegion, hv_SeamsAutoThreshold);
                ho_ThresholdRegion.Dispose();
                // DynThreshold in "light" mode keeps pixels that are at least
                // ho_DefectAutoThreshold brighter than the local mean. For example, with a
                // background of 120 and an offset of 15, pixels of 135 or more are kept.
                HOperatorSet.DynThreshold(ho_MeanImage2, ho_MeanImage, out ho_ThresholdRegion,
                    hv_DefectAutoThreshold, "light");
                ho_ConnectedDefectsRegion.Dispose();
                HOperatorSet.Connection(ho_ThresholdRegion, out ho_ConnectedDefectsRegion);
                ho_FilledDefectsRegion.Dispose();
                // Holes are filled in each blob separately, before closing and dilation smooth the
                // blobs and make them grow.
                HOperatorSet.FillUp(ho_ConnectedDefectsRegion, out ho_FilledDefectsRegion);
                ho_ClosingRegion.Dispose();
                HOperatorSet.ClosingCircle(ho_FilledDefectsRegion, out ho_ClosingRegion, 5);
                ho_DefectDilaRegion.Dispose();
                HOperatorSet.DilationRectangle1(ho_ClosingRegion, out ho_DefectDilaRegion, 2,
                    2);
                ho_UnionRegion.Dispose();
                // Union followed by Connection re-splits the result. Blobs that touch after the
                // 2×2 dilation become a single region.
                HOperatorSet.Union1(ho_DefectDilaRegion, out ho_UnionRegion);
                ho_MergedDefectsRegion.Dispose();
                HOperatorSet.Connection(ho_UnionRegion, out ho_MergedDefectsRegion);
                ho_InspectRegion.Dispose();
                // Only merged regions with an area from ho_DefectMinArea up to 99999999 pixels
                // move on to the dot check.
                HOperatorSet.SelectShape(ho_MergedDefectsRegion, out ho_InspectRegion,
                    "area", "and", hv_DefectMinArea, 99999999);
                hv_Number.Dispose();
                HOperatorSet.CountObj(ho_InspectRegion, out hv_Number);
                ho_DotsRegion.Dispose();
                HOperatorSet.GenEmptyObj(out ho_DotsRegion);
                // This loop collects into ho_DotsRegion every candidate that does not reach the
                // top of the image.
                HTuple end_val22 = hv_Number;
                HTuple step_val22 = 1;
                for (hv_Index = 1; hv_Index.Continue(end_val22, step_val22); hv_Index = hv_Index.TupleAdd(step_val22))
                {
                    ho_SelectRegion.Dispose();
                    HOperatorSet.SelectObj(ho_InspectRegion, out ho_SelectRegion, hv_Index);
                    hv_Row.Dispose(); hv_Column.Dispose();
                    HOperatorSet.GetRegionPoints(ho_SelectRegion, out hv_Row, out hv_Column);
                    hv_Min.Dispose();
                    HOperatorSet.TupleMin(hv_Row, out hv_Min);
                    // A region whose topmost pixel row is greater than 10 counts as a dot. For
                    // example, a region starting at row 25 is collected and later removed, while
                    // one starting at row 4 is kept.
                    if ((int)(new HTuple(hv_Min.TupleGreater(10))) != 0)
                    {
                        {
                            HObject ExpTmpOutVar_0;
                            // ConcatObj gathers the dots as separate objects. Difference later
                            // subtracts them all at once.
                            HOperatorSet.ConcatObj(ho_DotsRegion, ho_SelectRegion, out ExpTmpOutVar_0
                                );
                            ho_DotsRegion.Dispose();
                            ho_DotsRegion = ExpTmpOutVar_0;
                        }
                    }
                }
                ho_RemoveSeamsRegion.Dispose();
                // The seam region is subtracted first and then every dot, leaving only the
                // candidates that touch the top rows and lie outside the seams.
                HOperatorSet.Difference(ho_InspectRegion, ho_SeamsRegion, out ho_RemoveSeamsRegion
                    );
                ho_RemoveDotsRegion.Dispose();
                HOperatorSet.Difference(ho_RemoveSeamsRegion, ho_DotsRegion, out ho_RemoveDotsRegion
                    );
                ho_ConnectedResultRegion.Dispose();
                // Subtraction can cut a region into pieces, so the result is split again and the
                // area limit applied a second time.
                HOperatorSet.Connection(ho_RemoveDotsRegion, out ho_ConnectedResultRegion);
                ho_SelectResultRegion.Dispose();
                HOperatorSet.SelectShape(ho_ConnectedResultRegion, out ho_SelectResultRegion, "area", "and",
                    hv_DefectMinArea, 99999999);
                hv_Number2.Dispose();
                HOperatorSet.CountObj(ho_SelectResultRegion, out hv_Number2);
                ho_DefectRegion.Dispose();
                // All remaining regions are copied into ho_DefectRegion. This copy lets the local
                // be disposed below without affecting the output.
                HOperatorSet.CopyObj(ho_SelectResultRegion, out ho_DefectRegion, 1, hv_Number2);
                hv_Number3.Dispose();
                HOperatorSet.CountObj(ho_ConnectedDefectsRegion, out hv_Number3);
                ho_OutSelectRegion.Dispose();
                // ho_OutSelectRegion receives the connected threshold blobs as they were before
                // fill-up, closing, merging or any filtering.
                HOperatorSet.CopyObj(ho_ConnectedDefectsRegion, out ho_OutSelectRegion, 1, hv_Number3);
                // Only locals are released here. The two out regions are copies owned by the
                // caller.
                ho_MeanImage2.Dispose();
                ho_MeanImage.Dispose();
                ho_SeamsRegion.Dispose();
                ho_ThresholdRegion.Dispose();
                ho_ConnectedDefectsRegion.Dispose();
                ho_FilledDefectsRegion.Dispose();
                ho_ClosingRegion.Dispose();
                ho_DefectDilaRegion.Dispose();
                ho_UnionRegion.Dispose();
                ho_MergedDefectsRegion.Dispose();
                ho_InspectRegion.Dispose();
                ho_DotsRegion.Dispose();
                ho_SelectRegion.Dispose();
                ho_RemoveSeamsRegion.Dispose();
                ho_RemoveDotsRegion.Dispose();
                ho_ConnectedResultRegion.Dispose();
                ho_SelectResultRegion.Dispose();

                hv_Number.Dispose();
                hv_Index.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Min.Dispose();
                hv_Number2.Dispose();
                hv_Number3.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                ho_MeanImage2.Dispose();
                ho_MeanImage.Dispose();
                ho_SeamsRegion.Dispose();
                ho_ThresholdRegion.Dispose();
                ho_ConnectedDefectsRegion.Dispose();
                ho_FilledDefectsRegion.Dispose();
                ho_ClosingRegion.Dispose();
                ho_DefectDilaRegion.Dispose();
                ho_UnionRegion.Dispose();
                ho_MergedDefectsRegion.Dispose();
                ho_InspectRegion.Dispose();
                ho_DotsRegion.Dispose();
                ho_SelectRegion.Dispose();
                ho_RemoveSeamsRegion.Dispose();
                ho_RemoveDotsRegion.Dispose();
                ho_ConnectedResultRegion.Dispose();
                ho_SelectResultRegion.Dispose();

                hv_Number.Dispose();
                hv_Index.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Min.Dispose();
                hv_Number2.Dispose();
                hv_Number3.Dispose();

                // Locals are released before the original HALCON exception is rethrown to the
                // caller.
                throw HDevExpDefaultException;
            }
        }
    }
}
