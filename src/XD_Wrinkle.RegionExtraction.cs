/*
 * Region-extraction helpers for wrinkle inspection, built on HALCON operators. One method
 * thresholds a gray image into separate target regions plus one-pixel rings around them. Three
 * methods find dark seam regions by comparing an image with a smoothed copy, then widen the
 * accepted blobs into boxes. The last splits a set of sub-defect regions into those near concave
 * pockets of a constraint region and the remaining independent parts. Each method disposes every
 * intermediate iconic and control object before overwriting it, on the normal return path and
 * before rethrowing a HalconException, and creates its outputs as empty objects first, so a normal
 * return always yields valid objects the caller must dispose.
 */
using HalconDotNet;
using System.Collections.Generic; // 用于 List<>

namespace RalroRex
{
    internal partial class XD_Wrinkle
    {
        #region 区域提取
        /// <summary>
        /// 灰度阈值模式获取东冠皱缺陷的目标区域 和 侧边区域
        /// </summary>
        /// <param name="ho_Image">输入图像:灰度图像,未经平滑滤波处理</param>
        /// <param name="ho_TargetRegions">皱缺陷区域</param>
        /// <param name="ho_SideRegions">侧边区域</param>
        /// <param name="hv_MinGray">最小灰度值阈值</param>
        /// <param name="hv_MaxGray">最大灰度值阈值</param>
        private void Get_Regions_Gray(HObject ho_Image, out HObject ho_TargetRegions,
            out HObject ho_SideRegions, HTuple hv_MinGray, HTuple hv_MaxGray)
        {
            // Local iconic variables 

            HObject ho_Region = null, ho_RegionDilation = null;

            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_TargetRegions);
            HOperatorSet.GenEmptyObj(out ho_SideRegions);
            HOperatorSet.GenEmptyObj(out ho_Region);
            HOperatorSet.GenEmptyObj(out ho_RegionDilation);

            // The outputs already hold empty objects here, so each output can be disposed and
            // replaced below without a null check.
            try
            {
                //根据灰度值阈值等提取目标区域
                //***步骤1（灰度阈值）***
                {
                    // The operator writes into a temporary so the old ho_Region can be disposed
                    // before the variable is repointed; writing straight into ho_Region would leak
                    // the object it held.
                    HObject ExpTmpOutVar_0;
                    // Keeps pixels whose gray value lies in the inclusive range [MinGray,
                    // MaxGray], e.g. MinGray 0 and MaxGray 60 selects every pixel of value 0 to 60
                    // as one region, however scattered.
                    HOperatorSet.Threshold(ho_Image, out ExpTmpOutVar_0, hv_MinGray, hv_MaxGray);
                    ho_Region.Dispose();
                    ho_Region = ExpTmpOutVar_0;
                }

                ho_TargetRegions.Dispose();
                // Splits the thresholded region into one object per connected component, so every
                // target is handled individually by the dilation and difference below.
                HOperatorSet.Connection(ho_Region, out ho_TargetRegions);


                //膨胀获取相应的侧边区域
                ho_RegionDilation.Dispose();
                // Each component is grown by a circle of radius 1 on its own, giving one dilated
                // region per target.
                HOperatorSet.DilationCircle(ho_TargetRegions, out ho_RegionDilation, 1);
                ho_SideRegions.Dispose();
                // HALCON subtracts the union of all targets from each dilated region, so every
                // side region is the thin ring just outside its target, with any pixels belonging
                // to a neighbouring target removed; the side list has the same count and order as
                // the target list.
                HOperatorSet.Difference(ho_RegionDilation, ho_TargetRegions, out ho_SideRegions);

                // Only the intermediates are released; the two outputs now belong to the caller.
                ho_Region.Dispose();
                ho_RegionDilation.Dispose();
                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // Frees the intermediates before the exception is passed on; the outputs are not
                // reachable by the caller in this case.
                ho_Region.Dispose();
                ho_RegionDilation.Dispose();

                throw HDevExpDefaultException;
            }
        }

        /// <summary>
        /// 获取缝隙区域 (传入的图像为格雷码1标准化后进行平滑滤波后的图像,平滑后图像Image)
        /// </summary>
        /// <param name="ho_Image">格雷码1标准化后进行平滑滤波后的图像</param>
        /// <param name="ho_ImageMean">平滑滤波后图像</param>
        /// <param name="ho_NoRegion">缝隙区域</param>
        /// <param name="hv_SeamsAutoThreshold">缝隙尺寸阈值</param>
        private void Get_Seams_Region(HObject ho_Image, HObject ho_ImageMean, out HObject ho_NoRegion,
            HTuple hv_SeamsAutoThreshold)
        {
            // Local iconic variables 

            HObject ho_Region = null, ho_ConnectedRegions = null;
            HObject ho_RegionFillUp = null, ho_SelectedRegions = null;
            HObject ho_SelectedRegions1 = null, ho_Rectangle = null;
            HObject ho_RegionDilation1 = null;

            // Local control variables 

            HTuple hv_Width = new HTuple(), hv_Height = new HTuple();
            HTuple hv_Area = new HTuple(), hv_Row = new HTuple();
            HTuple hv_Column = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_NoRegion);
            HOperatorSet.GenEmptyObj(out ho_Region);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
            HOperatorSet.GenEmptyObj(out ho_RegionFillUp);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions1);
            HOperatorSet.GenEmptyObj(out ho_Rectangle);
            HOperatorSet.GenEmptyObj(out ho_RegionDilation1);
            try
            {
                // NoRegion is recreated empty so that, when no seam passes the test below, the
                // caller gets an empty object rather than nothing.
                ho_NoRegion.Dispose();
                HOperatorSet.GenEmptyObj(out ho_NoRegion);
                //常规的缝隙区域获取
                ho_Region.Dispose();
                // Marks pixels at least SeamsAutoThreshold darker than the smoothed image at the
                // same position, e.g. a pixel of 80 against a local mean of 100 passes with
                // threshold 15 but not with 25.
                HOperatorSet.DynThreshold(ho_Image, ho_ImageMean, out ho_Region, hv_SeamsAutoThreshold,
                    "dark");

                ho_ConnectedRegions.Dispose();
                HOperatorSet.Connection(ho_Region, out ho_ConnectedRegions);
                ho_RegionFillUp.Dispose();
                // Holes inside each component are filled so the area used by the max_area
                // selection counts the whole blob and not only its dark outline.
                HOperatorSet.FillUp(ho_ConnectedRegions, out ho_RegionFillUp);
                hv_Width.Dispose(); hv_Height.Dispose();
                HOperatorSet.GetImageSize(ho_Image, out hv_Width, out hv_Height);
                ho_SelectedRegions.Dispose();
                // Only components at least 70 rows tall remain, discarding short dark specks
                // before the largest one is chosen.
                HOperatorSet.SelectShape(ho_RegionFillUp, out ho_SelectedRegions, "height",
                    "and", 70, 9999999);

                ho_SelectedRegions1.Dispose();
                // With max_area only the single largest component survives, so at most one seam is
                // reported per call.
                HOperatorSet.SelectShapeStd(ho_SelectedRegions, out ho_SelectedRegions1, "max_area",
                    70);
                hv_Area.Dispose(); hv_Row.Dispose(); hv_Column.Dispose();
                HOperatorSet.AreaCenter(ho_SelectedRegions1, out hv_Area, out hv_Row, out hv_Column);
                // Area is empty when no component survived and a single value otherwise; in both
                // the empty case and the case of 10 pixels or fewer the test fails and NoRegion
                // stays empty.
                if ((int)(new HTuple(hv_Area.TupleGreater(10))) != 0)
                {
                    ho_Rectangle.Dispose();
                    // Replaces the seam blob by its axis-parallel bounding box, so the excluded
                    // area is a clean rectangle even for a ragged seam.
                    HOperatorSet.ShapeTrans(ho_SelectedRegions1, out ho_Rectangle, "rectangle1");
                    ho_RegionDilation1.Dispose();
                    // Grows the box with a 50-wide, 20-high rectangle, roughly 49 columns and 19
                    // rows in total; a 10 x 100 box becomes about 59 x 119, giving a margin around
                    // the seam.
                    HOperatorSet.DilationRectangle1(ho_Rectangle, out ho_RegionDilation1, 50,
                        20);
                    {
                        HObject ExpTmpOutVar_0;
                        // Appending to the empty NoRegion leaves it holding exactly this one
                        // region.
                        HOperatorSet.ConcatObj(ho_NoRegion, ho_RegionDilation1, out ExpTmpOutVar_0
                            );
                        ho_NoRegion.Dispose();
                        ho_NoRegion = ExpTmpOutVar_0;
                    }
                }

                // All intermediates are freed here; NoRegion is left for the caller to dispose.
                ho_Region.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_RegionFillUp.Dispose();
                ho_SelectedRegions.Dispose();
                ho_SelectedRegions1.Dispose();
                ho_Rectangle.Dispose();
                ho_RegionDilation1.Dispose();

                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                ho_Region.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_RegionFillUp.Dispose();
                ho_SelectedRegions.Dispose();
                ho_SelectedRegions1.Dispose();
                ho_Rectangle.Dispose();
                ho_RegionDilation1.Dispose();

                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();

                throw HDevExpDefaultException;
            }
        }

        /// <summary>
        /// 获取侧面缝隙区域
        /// </summary>
        /// <param name="ho_Image">格雷码1标准化后进行平滑滤波后的图像</param>
        /// <param name="ho_ImageMean">平滑滤波后图像</param>
        /// <param name="ho_NoRegion">缝隙</param>
        /// <param name="hv_SeamsAutoThreshold">阈值</param>
        private void Get_Seams_Region_COPY_1(HObject ho_Image, HObject ho_ImageMean, out HObject ho_NoRegion,
            HTuple hv_SeamsAutoThreshold)
        {
            // Local iconic variables 

            HObject ho_Region = null, ho_ConnectedRegions = null;
            HObject ho_RegionFillUp = null;
            HObject ho_SelectedRegions1 = null, ho_Rectangle = null;
            HObject ho_RegionDilation1 = null;

            // Local control variables 

            HTuple hv_Feature = new HTuple();
            HTuple hv_Width = new HTuple(), hv_Height = new HTuple();

            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_NoRegion);
            HOperatorSet.GenEmptyObj(out ho_Region);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
            HOperatorSet.GenEmptyObj(out ho_RegionFillUp);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions1);
            HOperatorSet.GenEmptyObj(out ho_Rectangle);
            HOperatorSet.GenEmptyObj(out ho_RegionDilation1);
            try
            {
                ho_NoRegion.Dispose();
                HOperatorSet.GenEmptyObj(out ho_NoRegion);
                //常规的缝隙区域获取
                ho_Region.Dispose();
                // Same dark-pixel comparison as Get_Seams_Region: a pixel counts when it is at
                // least SeamsAutoThreshold below the smoothed image.
                HOperatorSet.DynThreshold(ho_Image, ho_ImageMean, out ho_Region, hv_SeamsAutoThreshold,
                    "dark");
                ho_ConnectedRegions.Dispose();
                HOperatorSet.Connection(ho_Region, out ho_ConnectedRegions);
                ho_RegionFillUp.Dispose();
                HOperatorSet.FillUp(ho_ConnectedRegions, out ho_RegionFillUp);
                ho_SelectedRegions1.Dispose();
                // Unlike Get_Seams_Region there is no minimum-height filter first; the largest
                // filled component is taken directly, whatever its shape.
                HOperatorSet.SelectShapeStd(ho_RegionFillUp, out ho_SelectedRegions1, "max_area",
                    70);

                hv_Feature.Dispose();
                // Height is the row extent of the chosen component; it is empty when no component
                // exists, which makes the test below fail.
                HOperatorSet.RegionFeatures(ho_SelectedRegions1, "height", out hv_Feature);
                hv_Width.Dispose(); hv_Height.Dispose();
                HOperatorSet.GetImageSize(ho_Image, out hv_Width, out hv_Height);
                // The seam must run almost the full image height, e.g. with a 1024-row image only
                // a component taller than 1014 rows is accepted.
                if ((int)(new HTuple(hv_Feature.TupleGreater(hv_Height - 10))) != 0)
                {
                    ho_Rectangle.Dispose();
                    // rectangle2 is the smallest enclosing rotated rectangle, so a slanted seam is
                    // boxed along its own direction instead of by an axis-parallel box.
                    HOperatorSet.ShapeTrans(ho_SelectedRegions1, out ho_Rectangle, "rectangle2");
                    ho_RegionDilation1.Dispose();
                    // The rotated box is then grown by an axis-parallel 100 x 50 rectangle, a
                    // wider margin than Get_Seams_Region uses.
                    HOperatorSet.DilationRectangle1(ho_Rectangle, out ho_RegionDilation1, 100,
                        50);
                    {
                        HObject ExpTmpOutVar_0;
                        HOperatorSet.ConcatObj(ho_NoRegion, ho_RegionDilation1, out ExpTmpOutVar_0
                            );
                        ho_NoRegion.Dispose();
                        ho_NoRegion = ExpTmpOutVar_0;
                    }
                }

                // NoRegion holds zero or one region on return and is owned by the caller.
                ho_Region.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_RegionFillUp.Dispose();
                ho_SelectedRegions1.Dispose();
                ho_Rectangle.Dispose();
                ho_RegionDilation1.Dispose();

                hv_Feature.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                ho_Region.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_RegionFillUp.Dispose();
                ho_SelectedRegions1.Dispose();
                ho_Rectangle.Dispose();
                ho_RegionDilation1.Dispose();

                hv_Feature.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();

                throw HDevExpDefaultException;
            }
        }



        /// <summary>
        /// 获取缝隙区域,该方法要求的是输入Image图像需要是标准化后的图像,且不需要再次进行相关平滑滤波操作,因为已经处理过了
        /// </summary>
        /// <param name="ho_Image">标准化后的图像</param>
        /// <param name="ho_InRegion">输入区域,为硫化堵头区域</param>
        /// <param name="ho_NoRegion">缝隙区域</param>
        /// <param name="hv_SeamsAutoThreshold">缝隙尺寸阈值</param>
        private void Get_Seams_Region_New(HObject ho_Image, HObject ho_InRegion, out HObject ho_NoRegion,
          HTuple hv_SeamsAutoThreshold)
        {
            // Local iconic variables 

            HObject ho_ImageScaleMax = null, ho_ImageMean = null, ho_ConnectedRegions = null;
            HObject ho_RegionFillUp = null, ho_RegionDynThresh = null;
            HObject ho_SeamCandidates = null, ho_RegionDilation1 = null, ho_Regions = null;
            HObject ho_SelectedRegions1 = null, ho_Rectangle1 = null;
            HObject ho_RegionLines = null, ho_RegionIntersection = null;

            // Local control variables 

            HTuple hv_Area = new HTuple(), hv_Row = new HTuple();
            HTuple hv_Column = new HTuple(), hv_Index = new HTuple();
            HTuple hv_Feature = new HTuple(), hv_Feature1 = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_NoRegion);
            HOperatorSet.GenEmptyObj(out ho_ImageScaleMax);
            HOperatorSet.GenEmptyObj(out ho_ImageMean);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
            HOperatorSet.GenEmptyObj(out ho_RegionFillUp);
            HOperatorSet.GenEmptyObj(out ho_RegionDynThresh);
            HOperatorSet.GenEmptyObj(out ho_SeamCandidates);
            HOperatorSet.GenEmptyObj(out ho_RegionDilation1);
            HOperatorSet.GenEmptyObj(out ho_Regions);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions1);
            HOperatorSet.GenEmptyObj(out ho_Rectangle1);
            HOperatorSet.GenEmptyObj(out ho_RegionLines);
            HOperatorSet.GenEmptyObj(out ho_RegionIntersection);
            try
            {
                ho_NoRegion.Dispose();
                // NoRegion is recreated empty so both return paths, including the early exit, hand
                // back a valid object.
                HOperatorSet.GenEmptyObj(out ho_NoRegion);

                //先对图像均匀化处理
                ho_ImageScaleMax.Dispose();
                // Stretches the gray range of the input to the full 0-255 range, so
                // SeamsAutoThreshold acts on a contrast that does not depend on the input's
                // original brightness span.
                HOperatorSet.ScaleImageMax(ho_Image, out ho_ImageScaleMax);
                ho_ImageMean.Dispose();
                // A mask 200 pixels wide and 3 high averages almost only along each row, so the
                // reference value is a per-row local background level.
                HOperatorSet.MeanImage(ho_ImageScaleMax, out ho_ImageMean, 200, 3);
                //常规的缝隙区域获取
                ho_RegionDynThresh.Dispose();
                // Against that row-wise background, dark structures that are narrow horizontally
                // stand out, which favours vertical seams over broad dark patches.
                HOperatorSet.DynThreshold(ho_ImageScaleMax, ho_ImageMean, out ho_RegionDynThresh,
                    hv_SeamsAutoThreshold, "dark");

                ho_ConnectedRegions.Dispose();
                HOperatorSet.Connection(ho_RegionDynThresh, out ho_ConnectedRegions);
                ho_RegionFillUp.Dispose();
                HOperatorSet.FillUp(ho_ConnectedRegions, out ho_RegionFillUp);
                ho_SeamCandidates.Dispose();
                // Only filled components of at least 2000 pixels are kept as seam candidates.
                HOperatorSet.SelectShape(ho_RegionFillUp, out ho_SeamCandidates, "area", "and",
                    2000, 99999999);
                hv_Area.Dispose(); hv_Row.Dispose(); hv_Column.Dispose();
                HOperatorSet.AreaCenter(ho_SeamCandidates, out hv_Area, out hv_Row, out hv_Column);
                // Area has one entry per candidate, so zero length means no candidate at all.
                if ((int)(new HTuple((new HTuple(hv_Area.TupleLength())).TupleLessEqual(
                    0))) != 0)
                {
                    // Early exit with an empty NoRegion after releasing every local object, since
                    // the loop below would have nothing to test.
                    ho_ImageScaleMax.Dispose();
                    ho_ImageMean.Dispose();
                    ho_ConnectedRegions.Dispose();
                    ho_RegionFillUp.Dispose();
                    ho_RegionDynThresh.Dispose();
                    ho_SeamCandidates.Dispose();
                    ho_RegionDilation1.Dispose();
                    ho_Regions.Dispose();
                    ho_SelectedRegions1.Dispose();
                    ho_Rectangle1.Dispose();
                    ho_RegionLines.Dispose();
                    ho_RegionIntersection.Dispose();

                    hv_Area.Dispose();
                    hv_Row.Dispose();
                    hv_Column.Dispose();
                    hv_Index.Dispose();
                    hv_Feature.Dispose();
                    hv_Feature1.Dispose();

                    return;
                }

                // Regions collects the widened boxes of accepted candidates, one object per
                // accepted candidate.
                ho_Regions.Dispose();
                HOperatorSet.GenEmptyObj(out ho_Regions);

                // The HALCON object index is 1-based while TupleSelect below is 0-based, hence
                // Index - 1 when reading the candidate's centroid column.
                for (hv_Index = 1; (int)hv_Index <= (int)(new HTuple(hv_Area.TupleLength())); hv_Index = (int)hv_Index + 1)
                {
                    ho_SelectedRegions1.Dispose();
                    HOperatorSet.SelectObj(ho_SeamCandidates, out ho_SelectedRegions1, hv_Index);
                    {
                        HObject ExpTmpOutVar_0;
                        // A vertical line from row 0 to row 1000 at the candidate's centroid
                        // column is used to measure how tall InRegion is at that column.
                        HOperatorSet.GenRegionLine(out ExpTmpOutVar_0, 0, hv_Column.TupleSelect(
                            hv_Index - 1), 1000, hv_Column.TupleSelect(hv_Index - 1));
                        ho_RegionLines.Dispose();
                        ho_RegionLines = ExpTmpOutVar_0;
                    }
                    ho_RegionIntersection.Dispose();
                    // Cutting InRegion with the line leaves only its pixels in that column within
                    // rows 0 to 1000; their row extent is the local height of InRegion.
                    HOperatorSet.Intersection(ho_InRegion, ho_RegionLines, out ho_RegionIntersection
                        );
                    hv_Feature.Dispose();
                    HOperatorSet.RegionFeatures(ho_RegionIntersection, "height", out hv_Feature);
                    hv_Feature1.Dispose();
                    HOperatorSet.RegionFeatures(ho_SelectedRegions1, "height", out hv_Feature1);
                    // A candidate is accepted only when it spans more than 90 % of that local
                    // height, e.g. if InRegion covers 400 rows at the seam's column the candidate
                    // must be taller than 360 rows.
                    if ((int)(new HTuple(hv_Feature1.TupleGreater(hv_Feature * 0.9))) != 0)
                    {
                        ho_Rectangle1.Dispose();
                        // The accepted candidate is reduced to its axis-parallel bounding box
                        // before widening.
                        HOperatorSet.ShapeTrans(ho_SelectedRegions1, out ho_Rectangle1, "rectangle1");
                        ho_RegionDilation1.Dispose();
                        // Dilation with a 30 x 10 rectangle adds roughly 29 columns and 9 rows in
                        // total, a smaller margin than the other two seam methods.
                        HOperatorSet.DilationRectangle1(ho_Rectangle1, out ho_RegionDilation1,
                            30, 10);
                        {
                            HObject ExpTmpOutVar_0;
                            HOperatorSet.ConcatObj(ho_Regions, ho_RegionDilation1, out ExpTmpOutVar_0
                                );
                            ho_Regions.Dispose();
                            ho_Regions = ExpTmpOutVar_0;
                        }
                    }
                }
                ho_NoRegion.Dispose();
                // All accepted boxes are merged into a single region, so NoRegion is one object
                // regardless of how many seams were found.
                HOperatorSet.Union1(ho_Regions, out ho_NoRegion);

                // Intermediates and control tuples are released; NoRegion now belongs to the
                // caller.
                ho_ImageScaleMax.Dispose();
                ho_ImageMean.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_RegionFillUp.Dispose();
                ho_RegionDynThresh.Dispose();
                ho_SeamCandidates.Dispose();
                ho_RegionDilation1.Dispose();
                ho_Regions.Dispose();
                ho_SelectedRegions1.Dispose();
                ho_Rectangle1.Dispose();
                ho_RegionLines.Dispose();
                ho_RegionIntersection.Dispose();

                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Index.Dispose();
                hv_Feature.Dispose();
                hv_Feature1.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                ho_ImageScaleMax.Dispose();
                ho_ImageMean.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_RegionFillUp.Dispose();
                ho_RegionDynThresh.Dispose();
                ho_SeamCandidates.Dispose();
                ho_RegionDilation1.Dispose();
                ho_Regions.Dispose();
                ho_SelectedRegions1.Dispose();
                ho_Rectangle1.Dispose();
                ho_RegionLines.Dispose();
                ho_RegionIntersection.Dispose();

                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Index.Dispose();
                hv_Feature.Dispose();
                hv_Feature1.Dispose();

                throw HDevExpDefaultException;
            }
        }



        /// <summary>
        /// 针对子皱缺陷区域以及缝隙图像,修整相应的区域,过滤掉内部区域的子皱缺陷区域以及缝隙区域
        /// </summary>
        /// <param name="ho_Image">平滑滤波后的图像</param>
        /// <param name="ho_InRegion">约束区域</param>
        /// <param name="ho_InSelectRegions">子缺陷区域集合</param>
        /// <param name="ho_OutRegion">与凹陷区域相接的子缺陷区域集合</param>
        /// <param name="ho_OutSelectedRegion">外部独立的子缺陷区域</param>
        private void Get_SunkenMin_Region(HObject ho_Image, HObject ho_InRegion, HObject ho_InSelectRegions,
        out HObject ho_OutRegion, out HObject ho_OutSelectedRegion)
        {
            // Local iconic variables 

            HObject ho_RegionConvex = null, ho_RegionDifference = null;
            HObject ho_RegionOpening = null, ho_ConnectedRegions = null;
            HObject ho_SelectedRegions = null, ho_Regions = null;
            HObject ho_ObjectSelected = null, ho_RegionDilation = null;
            HObject ho_RegionIntersection = null, ho_SelectedRegion = null;
            HObject ho_RegionIntersection1 = null, ho_UnionRegion = null;
            HObject ho_UnionRegion1 = null, ho_RegionDifference1 = null;

            // Local control variables 

            HTuple hv_Width = new HTuple(), hv_Height = new HTuple();
            HTuple hv_Area = new HTuple(), hv_Row = new HTuple();
            HTuple hv_Column = new HTuple(), hv_Number = new HTuple();
            HTuple hv_Index = new HTuple(), hv_Number1 = new HTuple();
            HTuple hv_Index1 = new HTuple(), hv_Area1 = new HTuple();
            HTuple hv_Row1 = new HTuple(), hv_Column1 = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_OutRegion);
            HOperatorSet.GenEmptyObj(out ho_OutSelectedRegion);
            HOperatorSet.GenEmptyObj(out ho_RegionConvex);
            HOperatorSet.GenEmptyObj(out ho_RegionDifference);
            HOperatorSet.GenEmptyObj(out ho_RegionOpening);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions);
            HOperatorSet.GenEmptyObj(out ho_Regions);
            HOperatorSet.GenEmptyObj(out ho_ObjectSelected);
            HOperatorSet.GenEmptyObj(out ho_RegionDilation);
            HOperatorSet.GenEmptyObj(out ho_RegionIntersection);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegion);
            HOperatorSet.GenEmptyObj(out ho_RegionIntersection1);
            HOperatorSet.GenEmptyObj(out ho_UnionRegion);
            HOperatorSet.GenEmptyObj(out ho_UnionRegion1);
            HOperatorSet.GenEmptyObj(out ho_RegionDifference1);
            try
            {
                //获取图像大小
                hv_Width.Dispose(); hv_Height.Dispose();
                HOperatorSet.GetImageSize(ho_Image, out hv_Width, out hv_Height);
                hv_Area.Dispose(); hv_Row.Dispose(); hv_Column.Dispose();
                // Only the centroid row of InRegion is used; it becomes the upper limit of the row
                // filter below.
                HOperatorSet.AreaCenter(ho_InRegion, out hv_Area, out hv_Row, out hv_Column);
                //获取目标区域的凸区域
                ho_RegionConvex.Dispose();
                // The convex hull of InRegion fills all its concave bays.
                HOperatorSet.ShapeTrans(ho_InRegion, out ho_RegionConvex, "convex");
                ho_RegionDifference.Dispose();
                // Hull minus region leaves exactly those bays, the pockets where InRegion curves
                // inward.
                HOperatorSet.Difference(ho_RegionConvex, ho_InRegion, out ho_RegionDifference
                    );
                //开运算断开可能的连接区域
                ho_RegionOpening.Dispose();
                // Opening with a radius-2 circle removes slivers thinner than about 5 pixels and
                // cuts narrow links, so adjacent pockets separate in the next step.
                HOperatorSet.OpeningCircle(ho_RegionDifference, out ho_RegionOpening, 2);
                ho_ConnectedRegions.Dispose();
                HOperatorSet.Connection(ho_RegionOpening, out ho_ConnectedRegions);
                //选取目标区域中心上方的凹陷区域
                using (new HDevDisposeHelper())
                {
                    ho_SelectedRegions.Dispose();
                    // Two features are tested together: row in [0, centroid row of InRegion] and
                    // area in [300, 9999999]. Rows grow downward, so with a centroid row of 500 a
                    // pocket is kept when its own centroid lies at row 500 or higher up and it
                    // covers at least 300 pixels. The temporary tuples built here are released by
                    // the HDevDisposeHelper scope.
                    HOperatorSet.SelectShape(ho_ConnectedRegions, out ho_SelectedRegions,
                        (new HTuple("row")).TupleConcat("area"), "and",
                        (new HTuple(0)).TupleConcat(300), hv_Row.TupleConcat(9999999));
                }
                hv_Number.Dispose();
                // Number drives the pocket loop; with zero pockets the loop body never runs and
                // Regions stays empty.
                HOperatorSet.CountObj(ho_SelectedRegions, out hv_Number);

                //凹陷区域膨胀后与子缺陷区域的交集
                ho_Regions.Dispose();
                HOperatorSet.GenEmptyObj(out ho_Regions);
                HTuple end_val_0 = hv_Number;
                HTuple step_val_0 = 1;
                // HTuple.Continue runs Index from 1 up to Number inclusive, matching SelectObj's
                // 1-based indexing.
                for (hv_Index = 1; hv_Index.Continue(end_val_0, step_val_0); hv_Index = hv_Index.TupleAdd(step_val_0))
                {
                    ho_ObjectSelected.Dispose();
                    HOperatorSet.SelectObj(ho_SelectedRegions, out ho_ObjectSelected, hv_Index);
                    ho_RegionDilation.Dispose();
                    // Each pocket is grown by a radius-20 circle so sub-defects that stop just
                    // short of the pocket still count as touching it.
                    HOperatorSet.DilationCircle(ho_ObjectSelected, out ho_RegionDilation, 20);
                    ho_RegionIntersection.Dispose();
                    // HALCON intersects the dilated pocket with the union of all sub-defect
                    // regions, producing one region per pocket that holds the sub-defect pixels
                    // within about 20 pixels of it.
                    HOperatorSet.Intersection(ho_RegionDilation, ho_InSelectRegions, out ho_RegionIntersection
                        );
                    {
                        HObject ExpTmpOutVar_0;
                        HOperatorSet.ConcatObj(ho_Regions, ho_RegionIntersection, out ExpTmpOutVar_0
                            );
                        ho_Regions.Dispose();
                        ho_Regions = ExpTmpOutVar_0;
                    }
                }

                //与凹陷区域相接的子缺陷区域
                ho_OutRegion.Dispose();
                HOperatorSet.GenEmptyObj(out ho_OutRegion);
                hv_Number1.Dispose();
                // Every sub-defect is now checked on its own against the collected near-pocket
                // pixels.
                HOperatorSet.CountObj(ho_InSelectRegions, out hv_Number1);
                HTuple end_val_1 = hv_Number1;
                HTuple step_val_1 = 1;
                for (hv_Index1 = 1; hv_Index1.Continue(end_val_1, step_val_1); hv_Index1 = hv_Index1.TupleAdd(step_val_1))
                {
                    ho_SelectedRegion.Dispose();
                    HOperatorSet.SelectObj(ho_InSelectRegions, out ho_SelectedRegion, hv_Index1);
                    ho_RegionIntersection1.Dispose();
                    // Regions may hold several objects; they are combined, so the result is the
                    // part of this sub-defect near any pocket.
                    HOperatorSet.Intersection(ho_SelectedRegion, ho_Regions, out ho_RegionIntersection1
                        );
                    hv_Area1.Dispose(); hv_Row1.Dispose(); hv_Column1.Dispose();
                    HOperatorSet.AreaCenter(ho_RegionIntersection1, out hv_Area1, out hv_Row1,
                        out hv_Column1);
                    // Any overlap at all, even a single pixel, moves the whole sub-defect region
                    // into OutRegion, not only its overlapping part.
                    if ((int)(new HTuple(hv_Area1.TupleGreater(0))) != 0)
                    {
                        HObject ExpTmpOutVar_0;
                        HOperatorSet.ConcatObj(ho_OutRegion, ho_SelectedRegion, out ExpTmpOutVar_0
                            );
                        ho_OutRegion.Dispose();
                        ho_OutRegion = ExpTmpOutVar_0;
                    }
                }
                //其余的子缺陷区域作为外部独立区域
                ho_UnionRegion.Dispose();
                // The remaining sub-defects are found by set difference on merged regions rather
                // than by tracking which indices were not selected.
                HOperatorSet.Union1(ho_InSelectRegions, out ho_UnionRegion);
                ho_UnionRegion1.Dispose();
                HOperatorSet.Union1(ho_OutRegion, out ho_UnionRegion1);
                ho_RegionDifference1.Dispose();
                // Subtracting the merged near-pocket sub-defects leaves the pixels of all other
                // sub-defects.
                HOperatorSet.Difference(ho_UnionRegion, ho_UnionRegion1, out ho_RegionDifference1
                    );
                ho_OutSelectedRegion.Dispose();
                // The remainder is split again into connected components, so OutSelectedRegion may
                // not match the input objects one to one, e.g. two input regions that touch come
                // back as one component.
                HOperatorSet.Connection(ho_RegionDifference1, out ho_OutSelectedRegion);

                // Intermediates are freed; OutRegion and OutSelectedRegion are left for the caller
                // to dispose.
                ho_RegionConvex.Dispose();
                ho_RegionDifference.Dispose();
                ho_RegionOpening.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_SelectedRegions.Dispose();
                ho_Regions.Dispose();
                ho_ObjectSelected.Dispose();
                ho_RegionDilation.Dispose();
                ho_RegionIntersection.Dispose();
                ho_SelectedRegion.Dispose();
                ho_RegionIntersection1.Dispose();
                ho_UnionRegion.Dispose();
                ho_UnionRegion1.Dispose();
                ho_RegionDifference1.Dispose();

                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Number.Dispose();
                hv_Index.Dispose();
                hv_Number1.Dispose();
                hv_Index1.Dispose();
                hv_Area1.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                ho_RegionConvex.Dispose();
                ho_RegionDifference.Dispose();
                ho_RegionOpening.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_SelectedRegions.Dispose();
                ho_Regions.Dispose();
                ho_ObjectSelected.Dispose();
                ho_RegionDilation.Dispose();
                ho_RegionIntersection.Dispose();
                ho_SelectedRegion.Dispose();
                ho_RegionIntersection1.Dispose();
                ho_UnionRegion.Dispose();
                ho_UnionRegion1.Dispose();
                ho_RegionDifference1.Dispose();

                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_Number.Dispose();
                hv_Index.Dispose();
                hv_Number1.Dispose();
                hv_Index1.Dispose();
                hv_Area1.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();

                throw HDevExpDefaultException;
            }
        }
        #endregion
    }
}
