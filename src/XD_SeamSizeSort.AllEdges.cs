/*
 * Finds two edges in an image and turns them into one ordered list of point coordinates, made of
 * 200-point blocks. Get_All_Edges converts the image to gray and finds the leftmost bright region
 * that spans almost the full image height. It calls Get_Edge_XLD_OutPoints from that region's
 * right border column, then again with the column shifted right by BeltWidth. After JudgeRightBelt
 * has checked the right side, Get_All_Points returns coordinates and per-block lengths, and blocks
 * are removed, reinserted, averaged or duplicated by their lengths and mutual distances, with
 * Get_SortPoints reordering them. hv_IsOk reports 1 for success, 0 for a detection failure and -1
 * when JudgeRightBelt flags the right side.
 */
using HalconDotNet;

namespace RalroRex
{
    internal partial class XD_SeamSizeSort : HBasic
    {
        /// <summary>
        /// Each exit path disposes the locals declared at the top of the method. Early returns
        /// leave hv_outRows and hv_outColumns as empty tuples, while ho_Contours keeps whatever
        /// edges were concatenated before the failure. ho_Contours and the output tuples are not
        /// disposed here and stay with the caller.
        /// </summary>
        public void Get_All_Edges(HObject ho_image, out HObject ho_Contours, HTuple hv_PointNumber,
          HTuple hv_BeltWidth, HTuple hv_JudgeDistance, out HTuple hv_IsOk, out HTuple hv_errorMessage,
          out HTuple hv_outRows, out HTuple hv_outColumns)
        {

            // Local iconic variables 

            HObject ho_Rectangle, ho_Regions;
            HObject ho_ConnectedRegions, ho_SelectedRegions, ho_SortedRegions;
            HObject ho_iRgn, ho_Edges1, ho_Edges2;
            HObject ho_CrossContour;

            // Local control variables 

            HTuple hv_Height = new HTuple(), hv_Width = new HTuple();
            HTuple hv_ww = new HTuple(), hv_Max = new HTuple();
            HTuple hv_Min = new HTuple(), hv_Area = new HTuple();
            HTuple hv_Column = new HTuple(), hv_Row = new HTuple();
            HTuple hv_Start_Row = new HTuple(), hv_Start_Column = new HTuple();
            HTuple hv_Tmp_Ptr = new HTuple(), hv_Start_Angle = new HTuple();
            HTuple hv_Beg_Col = new HTuple();
            HTuple hv_DistAnglesPhi1 = new HTuple(), hv_Rows1 = new HTuple();
            HTuple hv_Cols1 = new HTuple(), hv_Grays1 = new HTuple();
            HTuple hv_Rows2 = new HTuple(), hv_Cols2 = new HTuple();
            HTuple hv_Grays2 = new HTuple(), hv_DistAnglesPhi2 = new HTuple();
            HTuple hv_isRight = new HTuple(), hv_Rows = new HTuple();
            HTuple hv_Cols = new HTuple(), hv_Lengths = new HTuple(), hv_Grays = new HTuple();
            HTuple hv_Sorted = new HTuple(), hv_Index1 = new HTuple();
            HTuple hv_Index2 = new HTuple(), hv_Indices1_0 = new HTuple();
            HTuple hv_Indices1_1 = new HTuple();
            HTuple hv_Rs1 = new HTuple(), hv_Cs1 = new HTuple();
            HTuple hv_Rs2 = new HTuple(), hv_Cs2 = new HTuple();
            HTuple hv_SortKeys = new HTuple();
            HTuple hv_R1 = new HTuple(), hv_C1 = new HTuple();
            HTuple hv_R2 = new HTuple(), hv_C2 = new HTuple();
            HTuple hv_R = new HTuple(), hv_C = new HTuple();
            HTuple hv_Rs = new HTuple(), hv_Cs = new HTuple();
            HTuple hv_Middle = new HTuple();
            HTuple hv_R3 = new HTuple(), hv_C3 = new HTuple();
            HTuple hv_Distance1 = new HTuple(), hv_Distance2 = new HTuple();
            HTuple hv_MeanDist1 = new HTuple(), hv_MeanDist2 = new HTuple();
            // Creating every iconic object empty up front lets each later step dispose before
            // reassigning, and lets the cleanup lists dispose objects that a branch never reached.
            HOperatorSet.GenEmptyObj(out ho_Contours);
            HOperatorSet.GenEmptyObj(out ho_Rectangle);
            HOperatorSet.GenEmptyObj(out ho_Regions);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions);
            HOperatorSet.GenEmptyObj(out ho_SortedRegions);
            HOperatorSet.GenEmptyObj(out ho_iRgn);
            HOperatorSet.GenEmptyObj(out ho_Edges1);
            HOperatorSet.GenEmptyObj(out ho_Edges2);
            HOperatorSet.GenEmptyObj(out ho_CrossContour);

            // The parameter is passed by value, so this reassignment and the later dispose of the
            // working image act on this method's variable, not on the caller's.
            ho_image = new HObject(ho_image);
            // The out tuples are assigned empty values first, so every return path, including the
            // failure branches, leaves them assigned.
            hv_IsOk = new HTuple();
            hv_errorMessage = new HTuple();
            hv_outRows = new HTuple();
            hv_outColumns = new HTuple();


            try
            {
                HObject ho_TmpObj;
                // These temporaries hold an operator result briefly, so the old tuple can be
                // disposed before the variable takes the new value.
                HTuple hv_TmpRows, hv_TmpCols, hv_Half;

                //任意背景色量测接头
                HOperatorSet.Rgb1ToGray(ho_image, out ho_TmpObj);
                // The gray result replaces the working image, and every later operator reads this
                // single-channel image.
                ho_image.Dispose();
                ho_image = ho_TmpObj;

                hv_IsOk.Dispose();
                // These are the success defaults. The failure branches overwrite them with 0 or -1
                // and a message.
                hv_IsOk = 1;
                hv_errorMessage.Dispose();
                hv_errorMessage = "OK";
                ho_Contours.Dispose();
                HOperatorSet.GenEmptyObj(out ho_Contours);
                hv_Height.Dispose(); hv_Width.Dispose();
                // HALCON returns the width first and the height second, so hv_Height receives the
                // width and hv_Width the height. The code below consistently uses hv_Width as the
                // row extent.
                HOperatorSet.GetImageSize(ho_image, out hv_Height, out hv_Width);

                ho_Rectangle.Dispose();
                // The rectangle excludes a 10-pixel border from the gray statistics. For a
                // 2448-wide, 2048-high image it spans rows 10–2038 and columns 10–2438.
                HOperatorSet.GenRectangle1(out ho_Rectangle, 10, 10, hv_Width - 10, hv_Height - 10);
                hv_Max.Dispose(); hv_Min.Dispose(); hv_ww.Dispose();
                // With a percentage of 2, MinMaxGray ignores the darkest and brightest 2% of the
                // rectangle's pixels, so a few saturated pixels do not set hv_Max. hv_ww receives
                // the resulting range.
                HOperatorSet.MinMaxGray(ho_Rectangle, ho_image, 2, out hv_Min, out hv_Max,
                    out hv_ww);

                ho_Regions.Dispose();
                // The threshold keeps pixels within 30 gray levels of that maximum; for example, a
                // maximum of 220 gives the band 190–255. It therefore follows the image's own
                // brightness instead of a fixed level.
                HOperatorSet.Threshold(ho_image, out ho_Regions, hv_Max - 30, 255);




                ho_ConnectedRegions.Dispose();
                // The bright pixels are split into connected components, so each stripe can be
                // tested on its own.
                HOperatorSet.Connection(ho_Regions, out ho_ConnectedRegions);
                ho_SelectedRegions.Dispose();
                // Only components whose height is within 50 pixels of the image height (held in
                // hv_Width) are kept, meaning stripes that run almost top to bottom. For a
                // 2048-row image the band is 1998–2098.
                HOperatorSet.SelectShape(ho_ConnectedRegions, out ho_SelectedRegions, "height",
                    "and", hv_Width - 50, hv_Width + 50);


                //筛选轮廓去除干扰.
                ho_SortedRegions.Dispose();
                // The regions are sorted by the column of each region's first point in ascending
                // order, so object 1 below is the leftmost qualifying stripe.
                HOperatorSet.SortRegion(ho_SelectedRegions, out ho_SortedRegions, "first_point",
                    "true", "column");
                hv_Area.Dispose();
                HOperatorSet.CountObj(ho_SortedRegions, out hv_Area);
                // Without a full-height stripe there is no reference column, so IsOk becomes 0 and
                // the method returns early.
                if ((int)(new HTuple(hv_Area.TupleLess(1))) != 0)
                {
                    hv_IsOk.Dispose();
                    hv_IsOk = 0;
                    hv_errorMessage.Dispose();
                    // The message reports that locating the white area on the left of the image
                    // failed.
                    hv_errorMessage = "定位图像左边白色区域失败.";
                    ho_image.Dispose(); ho_Rectangle.Dispose(); ho_Regions.Dispose(); ho_ConnectedRegions.Dispose(); ho_SelectedRegions.Dispose();
                    ho_SortedRegions.Dispose(); ho_iRgn.Dispose(); ho_Edges1.Dispose(); ho_Edges2.Dispose(); ho_CrossContour.Dispose();
                    hv_Height.Dispose(); hv_Width.Dispose(); hv_Min.Dispose(); hv_Max.Dispose(); hv_ww.Dispose(); hv_Area.Dispose(); hv_Row.Dispose(); hv_Column.Dispose();
                    hv_Start_Row.Dispose(); hv_Tmp_Ptr.Dispose(); hv_Start_Column.Dispose(); hv_Start_Angle.Dispose(); hv_Beg_Col.Dispose();
                    hv_Rows1.Dispose(); hv_Cols1.Dispose(); hv_Grays1.Dispose(); hv_DistAnglesPhi1.Dispose(); hv_Rows2.Dispose(); hv_Cols2.Dispose(); hv_Grays2.Dispose(); hv_DistAnglesPhi2.Dispose();
                    hv_isRight.Dispose(); hv_Rows.Dispose(); hv_Cols.Dispose(); hv_Lengths.Dispose(); hv_Grays.Dispose(); hv_Sorted.Dispose(); hv_Index1.Dispose(); hv_Index2.Dispose(); hv_Indices1_0.Dispose(); hv_Indices1_1.Dispose();
                    hv_Rs1.Dispose(); hv_Cs1.Dispose(); hv_Rs2.Dispose(); hv_Cs2.Dispose(); hv_SortKeys.Dispose(); hv_R1.Dispose(); hv_C1.Dispose(); hv_R2.Dispose(); hv_C2.Dispose(); hv_R.Dispose(); hv_C.Dispose();
                    hv_Rs.Dispose(); hv_Cs.Dispose(); hv_Middle.Dispose(); hv_R3.Dispose(); hv_C3.Dispose(); hv_Distance1.Dispose(); hv_Distance2.Dispose(); hv_MeanDist1.Dispose(); hv_MeanDist2.Dispose();
                    return;
                }

                //选择第一条
                ho_iRgn.Dispose();
                // HALCON object indices start at 1, so this picks the leftmost sorted region.
                HOperatorSet.SelectObj(ho_SortedRegions, out ho_iRgn, 1);
                hv_Row.Dispose(); hv_Column.Dispose();
                HOperatorSet.GetRegionPoints(ho_iRgn, out hv_Row, out hv_Column);
                // An empty point list leaves no column to start from, so the method fails with
                // IsOk 0.
                if ((int)(new HTuple((new HTuple(hv_Row.TupleLength())).TupleLessEqual(0))) != 0)
                {
                    hv_IsOk.Dispose();
                    hv_IsOk = 0;
                    hv_errorMessage.Dispose();
                    hv_errorMessage = "找起始定位坐标失败.";
                    ho_image.Dispose(); ho_Rectangle.Dispose(); ho_Regions.Dispose(); ho_ConnectedRegions.Dispose(); ho_SelectedRegions.Dispose();
                    ho_SortedRegions.Dispose(); ho_iRgn.Dispose(); ho_Edges1.Dispose(); ho_Edges2.Dispose(); ho_CrossContour.Dispose();
                    hv_Height.Dispose(); hv_Width.Dispose(); hv_Min.Dispose(); hv_Max.Dispose(); hv_ww.Dispose(); hv_Area.Dispose(); hv_Row.Dispose(); hv_Column.Dispose();
                    hv_Start_Row.Dispose(); hv_Tmp_Ptr.Dispose(); hv_Start_Column.Dispose(); hv_Start_Angle.Dispose(); hv_Beg_Col.Dispose();
                    hv_Rows1.Dispose(); hv_Cols1.Dispose(); hv_Grays1.Dispose(); hv_DistAnglesPhi1.Dispose(); hv_Rows2.Dispose(); hv_Cols2.Dispose(); hv_Grays2.Dispose(); hv_DistAnglesPhi2.Dispose();
                    hv_isRight.Dispose(); hv_Rows.Dispose(); hv_Cols.Dispose(); hv_Lengths.Dispose(); hv_Grays.Dispose(); hv_Sorted.Dispose(); hv_Index1.Dispose(); hv_Index2.Dispose(); hv_Indices1_0.Dispose(); hv_Indices1_1.Dispose();
                    hv_Rs1.Dispose(); hv_Cs1.Dispose(); hv_Rs2.Dispose(); hv_Cs2.Dispose(); hv_SortKeys.Dispose(); hv_R1.Dispose(); hv_C1.Dispose(); hv_R2.Dispose(); hv_C2.Dispose(); hv_R.Dispose(); hv_C.Dispose();
                    hv_Rs.Dispose(); hv_Cs.Dispose(); hv_Middle.Dispose(); hv_R3.Dispose(); hv_C3.Dispose(); hv_Distance1.Dispose(); hv_Distance2.Dispose(); hv_MeanDist1.Dispose(); hv_MeanDist2.Dispose();
                    return;
                }
                hv_Start_Row.Dispose();
                // Despite its name, hv_Start_Row takes the largest column of the stripe, which is
                // its right border. A stripe covering columns 40–180 gives 180.
                HOperatorSet.TupleMax(hv_Column, out hv_Start_Row);

                //找起始线.
                hv_Tmp_Ptr.Dispose();
                // hv_Tmp_Ptr carries the image height, because hv_Width holds the height.
                // Start_Column and Beg_Col both copy the right-border column. Start_Angle is 0 and
                // fills the argument slot that hv_Tmp_Ptr fills in the second call.
                hv_Tmp_Ptr = new HTuple(hv_Width);
                hv_Start_Column.Dispose();
                hv_Start_Column = new HTuple(hv_Start_Row);
                hv_Start_Angle.Dispose();
                hv_Start_Angle = 0;
                hv_Beg_Col.Dispose();
                hv_Beg_Col = new HTuple(hv_Start_Row);

                ho_Edges1.Dispose(); hv_Rows1.Dispose(); hv_Cols1.Dispose(); hv_Grays1.Dispose(); hv_DistAnglesPhi1.Dispose();
                // The arguments go in as (image height, column, 0, column), so both column
                // arguments are equal. The polarity "negative" and the value 10 are the same in
                // both calls.
                Get_Edge_XLD_OutPoints(ho_image, out ho_Edges1, hv_Tmp_Ptr, hv_Start_Column,
                    hv_Start_Angle, hv_Beg_Col, "negative", 10, out hv_Rows1, out hv_Cols1,
                    out hv_Grays1, out hv_DistAnglesPhi1);

                // The edges are concatenated before the emptiness check, so on failure ho_Contours
                // still holds what was found so far.
                HOperatorSet.ConcatObj(ho_Contours, ho_Edges1, out ho_TmpObj);
                ho_Contours.Dispose();
                ho_Contours = ho_TmpObj;
                // If the first call returns no rows, the method ends with IsOk 0 and the message
                // that finding the start line failed.
                if ((int)(new HTuple((new HTuple(hv_Rows1.TupleLength())).TupleLessEqual(
                    0))) != 0)
                {
                    hv_IsOk.Dispose();
                    hv_IsOk = 0;
                    hv_errorMessage.Dispose();
                    hv_errorMessage = "找起始线失败.";
                    ho_image.Dispose(); ho_Rectangle.Dispose(); ho_Regions.Dispose(); ho_ConnectedRegions.Dispose(); ho_SelectedRegions.Dispose();
                    ho_SortedRegions.Dispose(); ho_iRgn.Dispose(); ho_Edges1.Dispose(); ho_Edges2.Dispose(); ho_CrossContour.Dispose();
                    hv_Height.Dispose(); hv_Width.Dispose(); hv_Min.Dispose(); hv_Max.Dispose(); hv_ww.Dispose(); hv_Area.Dispose(); hv_Row.Dispose(); hv_Column.Dispose();
                    hv_Start_Row.Dispose(); hv_Tmp_Ptr.Dispose(); hv_Start_Column.Dispose(); hv_Start_Angle.Dispose(); hv_Beg_Col.Dispose();
                    hv_Rows1.Dispose(); hv_Cols1.Dispose(); hv_Grays1.Dispose(); hv_DistAnglesPhi1.Dispose(); hv_Rows2.Dispose(); hv_Cols2.Dispose(); hv_Grays2.Dispose(); hv_DistAnglesPhi2.Dispose();
                    hv_isRight.Dispose(); hv_Rows.Dispose(); hv_Cols.Dispose(); hv_Lengths.Dispose(); hv_Grays.Dispose(); hv_Sorted.Dispose(); hv_Index1.Dispose(); hv_Index2.Dispose(); hv_Indices1_0.Dispose(); hv_Indices1_1.Dispose();
                    hv_Rs1.Dispose(); hv_Cs1.Dispose(); hv_Rs2.Dispose(); hv_Cs2.Dispose(); hv_SortKeys.Dispose(); hv_R1.Dispose(); hv_C1.Dispose(); hv_R2.Dispose(); hv_C2.Dispose(); hv_R.Dispose(); hv_C.Dispose();
                    hv_Rs.Dispose(); hv_Cs.Dispose(); hv_Middle.Dispose(); hv_R3.Dispose(); hv_C3.Dispose(); hv_Distance1.Dispose(); hv_Distance2.Dispose(); hv_MeanDist1.Dispose(); hv_MeanDist2.Dispose();
                    return;
                }

                //找最后一条最上面那条.
                ho_Edges2.Dispose(); hv_Rows2.Dispose(); hv_Cols2.Dispose(); hv_Grays2.Dispose(); hv_DistAnglesPhi2.Dispose();
                // This call swaps the positions of 0 and hv_Tmp_Ptr and shifts both column
                // arguments right by hv_BeltWidth. A border at column 180 with a BeltWidth of 600
                // gives column 780.
                Get_Edge_XLD_OutPoints(ho_image, out ho_Edges2, hv_Start_Angle, hv_Beg_Col + hv_BeltWidth,
                    hv_Tmp_Ptr, hv_Start_Column + hv_BeltWidth, "negative", 10, out hv_Rows2,
                    out hv_Cols2, out hv_Grays2, out hv_DistAnglesPhi2);

                HOperatorSet.ConcatObj(ho_Contours, ho_Edges2, out ho_TmpObj);
                ho_Contours.Dispose();
                ho_Contours = ho_TmpObj;
                // The same emptiness check runs for the second edge. At this point ho_Contours
                // holds both edge results.
                if ((int)(new HTuple((new HTuple(hv_Rows2.TupleLength())).TupleLessEqual(
                    0))) != 0)
                {
                    hv_IsOk.Dispose();
                    hv_IsOk = 0;
                    hv_errorMessage.Dispose();
                    hv_errorMessage = "找最后一条轮廓线失败.";
                    ho_image.Dispose(); ho_Rectangle.Dispose(); ho_Regions.Dispose(); ho_ConnectedRegions.Dispose(); ho_SelectedRegions.Dispose();
                    ho_SortedRegions.Dispose(); ho_iRgn.Dispose(); ho_Edges1.Dispose(); ho_Edges2.Dispose(); ho_CrossContour.Dispose();
                    hv_Height.Dispose(); hv_Width.Dispose(); hv_Min.Dispose(); hv_Max.Dispose(); hv_ww.Dispose(); hv_Area.Dispose(); hv_Row.Dispose(); hv_Column.Dispose();
                    hv_Start_Row.Dispose(); hv_Tmp_Ptr.Dispose(); hv_Start_Column.Dispose(); hv_Start_Angle.Dispose(); hv_Beg_Col.Dispose();
                    hv_Rows1.Dispose(); hv_Cols1.Dispose(); hv_Grays1.Dispose(); hv_DistAnglesPhi1.Dispose(); hv_Rows2.Dispose(); hv_Cols2.Dispose(); hv_Grays2.Dispose(); hv_DistAnglesPhi2.Dispose();
                    hv_isRight.Dispose(); hv_Rows.Dispose(); hv_Cols.Dispose(); hv_Lengths.Dispose(); hv_Grays.Dispose(); hv_Sorted.Dispose(); hv_Index1.Dispose(); hv_Index2.Dispose(); hv_Indices1_0.Dispose(); hv_Indices1_1.Dispose();
                    hv_Rs1.Dispose(); hv_Cs1.Dispose(); hv_Rs2.Dispose(); hv_Cs2.Dispose(); hv_SortKeys.Dispose(); hv_R1.Dispose(); hv_C1.Dispose(); hv_R2.Dispose(); hv_C2.Dispose(); hv_R.Dispose(); hv_C.Dispose();
                    hv_Rs.Dispose(); hv_Cs.Dispose(); hv_Middle.Dispose(); hv_R3.Dispose(); hv_C3.Dispose(); hv_Distance1.Dispose(); hv_Distance2.Dispose(); hv_MeanDist1.Dispose(); hv_MeanDist2.Dispose();
                    return;
                }

                //判断右边有拉环占位
                hv_isRight.Dispose();
                // This check can only run after both edges exist, because it takes both of them as
                // input together with hv_BeltWidth.
                JudgeRightBelt(ho_image, ho_Edges1, ho_Edges2, hv_BeltWidth, out hv_isRight);
                if ((int)(hv_isRight) != 0)
                {
                    hv_IsOk.Dispose();
                    // IsOk -1, not 0, separates the blocked right side from the detection
                    // failures, so callers can tell the two apart.
                    hv_IsOk = -1;
                    hv_errorMessage.Dispose();
                    hv_errorMessage = "右边拉环占位.";
                    ho_image.Dispose(); ho_Rectangle.Dispose(); ho_Regions.Dispose(); ho_ConnectedRegions.Dispose(); ho_SelectedRegions.Dispose();
                    ho_SortedRegions.Dispose(); ho_iRgn.Dispose(); ho_Edges1.Dispose(); ho_Edges2.Dispose(); ho_CrossContour.Dispose();
                    hv_Height.Dispose(); hv_Width.Dispose(); hv_Min.Dispose(); hv_Max.Dispose(); hv_ww.Dispose(); hv_Area.Dispose(); hv_Row.Dispose(); hv_Column.Dispose();
                    hv_Start_Row.Dispose(); hv_Tmp_Ptr.Dispose(); hv_Start_Column.Dispose(); hv_Start_Angle.Dispose(); hv_Beg_Col.Dispose();
                    hv_Rows1.Dispose(); hv_Cols1.Dispose(); hv_Grays1.Dispose(); hv_DistAnglesPhi1.Dispose(); hv_Rows2.Dispose(); hv_Cols2.Dispose(); hv_Grays2.Dispose(); hv_DistAnglesPhi2.Dispose();
                    hv_isRight.Dispose(); hv_Rows.Dispose(); hv_Cols.Dispose(); hv_Lengths.Dispose(); hv_Grays.Dispose(); hv_Sorted.Dispose(); hv_Index1.Dispose(); hv_Index2.Dispose(); hv_Indices1_0.Dispose(); hv_Indices1_1.Dispose();
                    hv_Rs1.Dispose(); hv_Cs1.Dispose(); hv_Rs2.Dispose(); hv_Cs2.Dispose(); hv_SortKeys.Dispose(); hv_R1.Dispose(); hv_C1.Dispose(); hv_R2.Dispose(); hv_C2.Dispose(); hv_R.Dispose(); hv_C.Dispose();
                    hv_Rs.Dispose(); hv_Cs.Dispose(); hv_Middle.Dispose(); hv_R3.Dispose(); hv_C3.Dispose(); hv_Distance1.Dispose(); hv_Distance2.Dispose(); hv_MeanDist1.Dispose(); hv_MeanDist2.Dispose();
                    return;
                }

                hv_Rows.Dispose(); hv_Cols.Dispose(); hv_Lengths.Dispose(); hv_Grays.Dispose();
                // hv_Rows and hv_Cols come back as one flat list. The index arithmetic below
                // treats them as consecutive 200-point blocks, with block i at 200*i to 200*i+199
                // and one hv_Lengths entry per block.
                Get_All_Points(ho_image, ho_Edges1, ho_Edges2, hv_PointNumber, out hv_Rows,
                    out hv_Cols, out hv_Lengths, out hv_Grays);

                ho_CrossContour.Dispose();
                HOperatorSet.GenCrossContourXld(out ho_CrossContour, hv_Rows, hv_Cols, 2,
                    0.785398);

                hv_Sorted.Dispose();
                // TupleSortIndex lists indices in ascending order of length, so its last two
                // entries point to the second-longest and the longest block.
                HOperatorSet.TupleSortIndex(hv_Lengths, out hv_Sorted);
                hv_Index1.Dispose();
                // At least two lengths are needed here; with only one, the index is -1 and HALCON
                // raises an exception, which the catch rethrows after cleanup. For example,
                // lengths [120, 640, 90, 710] sort to indices [2, 0, 1, 3], giving Index1=1 and
                // Index2=3.
                hv_Index1 = hv_Sorted.TupleSelect(new HTuple(hv_Sorted.TupleLength()) - 2);
                hv_Index2.Dispose();
                hv_Index2 = hv_Sorted.TupleSelect(new HTuple(hv_Sorted.TupleLength()) - 1);

                // The code branches on how many of the two longest blocks exceed 500: both, only
                // the longest, or neither. When neither does, nothing is adjusted before the final
                // sort.
                if ((int)((new HTuple(((hv_Lengths.TupleSelect(hv_Index1))).TupleGreater(
                    500))).TupleAnd(new HTuple(((hv_Lengths.TupleSelect(hv_Index2))).TupleGreater(
                    500)))) != 0)
                {
                    hv_Indices1_0.Dispose();
                    // Each block starts at 200 times its length index. Index1=1 covers 200–399,
                    // and Index2=3 covers 600–799.
                    hv_Indices1_0 = HTuple.TupleGenSequence((2 * hv_Index1) * 100, ((2 * hv_Index1) * 100) + 199, 1);
                    hv_Indices1_1.Dispose();
                    hv_Indices1_1 = HTuple.TupleGenSequence((2 * hv_Index2) * 100, ((2 * hv_Index2) * 100) + 199, 1);

                    hv_Rs1.Dispose();
                    HOperatorSet.TupleSelect(hv_Rows, hv_Indices1_0, out hv_Rs1);
                    hv_Cs1.Dispose();
                    HOperatorSet.TupleSelect(hv_Cols, hv_Indices1_0, out hv_Cs1);
                    hv_Rs2.Dispose();
                    HOperatorSet.TupleSelect(hv_Rows, hv_Indices1_1, out hv_Rs2);
                    hv_Cs2.Dispose();
                    HOperatorSet.TupleSelect(hv_Cols, hv_Indices1_1, out hv_Cs2);
                    // Both index ranges are removed in one call, so both refer to original
                    // positions and the second range is not shifted by the first removal.
                    HOperatorSet.TupleRemove(hv_Rows, hv_Indices1_0.TupleConcat(hv_Indices1_1),
                        out hv_TmpRows);
                    hv_Rows.Dispose();
                    hv_Rows = hv_TmpRows;
                    HOperatorSet.TupleRemove(hv_Cols, hv_Indices1_0.TupleConcat(hv_Indices1_1),
                        out hv_TmpCols);
                    hv_Cols.Dispose();
                    hv_Cols = hv_TmpCols;

                    hv_SortKeys.Dispose();
                    // Get_SortPoints reorders the remaining points and returns hv_SortKeys. The
                    // tests below compare against its first entries.
                    Get_SortPoints(hv_Rows, hv_Cols, out hv_SortKeys, out hv_TmpRows, out hv_TmpCols);
                    hv_Rows.Dispose();
                    hv_Rows = hv_TmpRows;
                    hv_Cols.Dispose();
                    hv_Cols = hv_TmpCols;
                    // Point 100 is the middle of a 200-point block. When the middle columns of
                    // both long blocks lie left of SortKeys[1], both blocks go back unchanged at
                    // their original start indices.
                    if ((int)((new HTuple(((hv_Cs1.TupleSelect(100))).TupleLess(hv_SortKeys.TupleSelect(
                        1)))).TupleAnd(new HTuple(((hv_Cs2.TupleSelect(100))).TupleLess(hv_SortKeys.TupleSelect(
                        1))))) != 0)
                    {
                        // The inserts run in sequence, so the second start index applies to the
                        // list after the first block has already been put back.
                        HOperatorSet.TupleInsert(hv_Rows, hv_Indices1_0.TupleSelect(0), hv_Rs1, out hv_TmpRows);
                        hv_Rows.Dispose();
                        hv_Rows = hv_TmpRows;
                        HOperatorSet.TupleInsert(hv_Cols, hv_Indices1_0.TupleSelect(0), hv_Cs1, out hv_TmpCols);
                        hv_Cols.Dispose();
                        hv_Cols = hv_TmpCols;
                        HOperatorSet.TupleInsert(hv_Rows, hv_Indices1_1.TupleSelect(0), hv_Rs2, out hv_TmpRows);
                        hv_Rows.Dispose();
                        hv_Rows = hv_TmpRows;
                        HOperatorSet.TupleInsert(hv_Cols, hv_Indices1_1.TupleSelect(0), hv_Cs2, out hv_TmpCols);
                        hv_Cols.Dispose();
                        hv_Cols = hv_TmpCols;
                    }
                    else
                    {
                        hv_R1.Dispose();
                        // Otherwise the first two blocks of the sorted list are averaged point by
                        // point, and TupleAdd needs both ranges to hold 200 entries. For example,
                        // (row 50, col 100) and (row 52, col 140) average to (51, 120).
                        HOperatorSet.TupleSelectRange(hv_Rows, 0, 199, out hv_R1);
                        hv_C1.Dispose();
                        HOperatorSet.TupleSelectRange(hv_Cols, 0, 199, out hv_C1);
                        hv_R2.Dispose();
                        HOperatorSet.TupleSelectRange(hv_Rows, 200, 399, out hv_R2);
                        hv_C2.Dispose();
                        HOperatorSet.TupleSelectRange(hv_Cols, 200, 399, out hv_C2);

                        hv_R.Dispose();
                        HOperatorSet.TupleAdd(hv_R1, hv_R2, out hv_R);
                        hv_C.Dispose();
                        HOperatorSet.TupleAdd(hv_C1, hv_C2, out hv_C);
                        hv_Half = hv_R / 2;
                        hv_R.Dispose();
                        hv_R = hv_Half;
                        hv_Half = hv_C / 2;
                        hv_C.Dispose();
                        hv_C = hv_Half;
                        // Inserting 200 averaged points at 200 pushes the former second block to
                        // 400–599, so the next insert at 400 sits between the two.
                        HOperatorSet.TupleInsert(hv_Rows, 200, hv_R, out hv_TmpRows);
                        hv_Rows.Dispose();
                        hv_Rows = hv_TmpRows;
                        // The two copies are offset to C−1 and C+1, so an averaged column of 120
                        // becomes 119 and 121. Two blocks were removed and two added, so the point
                        // count is unchanged.
                        HOperatorSet.TupleInsert(hv_Cols, 200, hv_C - 1, out hv_TmpCols);
                        hv_Cols.Dispose();
                        hv_Cols = hv_TmpCols;
                        HOperatorSet.TupleInsert(hv_Rows, 400, hv_R, out hv_TmpRows);
                        hv_Rows.Dispose();
                        hv_Rows = hv_TmpRows;
                        HOperatorSet.TupleInsert(hv_Cols, 400, hv_C + 1, out hv_TmpCols);
                        hv_Cols.Dispose();
                        hv_Cols = hv_TmpCols;
                    }
                }
                else if ((int)(new HTuple(((hv_Lengths.TupleSelect(hv_Index2))).TupleGreater(
                    500))) != 0)
                {
                    hv_Indices1_0.Dispose();
                    // Only the longest block exceeds 500. Its 200 points are taken out and the
                    // rest are sorted without them.
                    hv_Indices1_0 = HTuple.TupleGenSequence((2 * hv_Index2) * 100, ((2 * hv_Index2) * 100) + 199, 1);
                    hv_Rs.Dispose();
                    HOperatorSet.TupleSelect(hv_Rows, hv_Indices1_0, out hv_Rs);
                    hv_Cs.Dispose();
                    HOperatorSet.TupleSelect(hv_Cols, hv_Indices1_0, out hv_Cs);
                    HOperatorSet.TupleRemove(hv_Rows, hv_Indices1_0, out hv_TmpRows);
                    hv_Rows.Dispose();
                    hv_Rows = hv_TmpRows;
                    HOperatorSet.TupleRemove(hv_Cols, hv_Indices1_0, out hv_TmpCols);
                    hv_Cols.Dispose();
                    hv_Cols = hv_TmpCols;

                    hv_SortKeys.Dispose();
                    Get_SortPoints(hv_Rows, hv_Cols, out hv_SortKeys, out hv_TmpRows, out hv_TmpCols);
                    hv_Rows.Dispose();
                    hv_Rows = hv_TmpRows;
                    hv_Cols.Dispose();
                    hv_Cols = hv_TmpCols;
                    // The removed block's middle column is tested against the open intervals
                    // (SortKeys[0], SortKeys[1]) and (SortKeys[1], SortKeys[2]). A hit puts the
                    // block back unchanged; with keys 100, 300 and 500, a middle column of 350
                    // falls in the second interval.
                    if ((int)((new HTuple((new HTuple(hv_Cs.TupleSelect(100).TupleLess(hv_SortKeys.TupleSelect(
                        1)))).TupleAnd(new HTuple(hv_Cs.TupleSelect(100).TupleGreater(hv_SortKeys.TupleSelect(
                        0)))))).TupleOr(new HTuple(hv_Cs.TupleSelect(100).TupleLess(hv_SortKeys.TupleSelect(
                        2))).TupleAnd(new HTuple(hv_Cs.TupleSelect(100).TupleGreater(hv_SortKeys.TupleSelect(
                        1)))))) != 0)
                    {
                        HOperatorSet.TupleInsert(hv_Rows, hv_Indices1_0.TupleSelect(0), hv_Rs, out hv_TmpRows);
                        hv_Rows.Dispose();
                        hv_Rows = hv_TmpRows;
                        HOperatorSet.TupleInsert(hv_Cols, hv_Indices1_0.TupleSelect(0), hv_Cs, out hv_TmpCols);
                        hv_Cols.Dispose();
                        hv_Cols = hv_TmpCols;
                    }
                    else
                    {
                        hv_R2.Dispose();
                        // Otherwise the second block (200–399) of the sorted list is copied in
                        // place of the removed one, which keeps the total count.
                        HOperatorSet.TupleSelectRange(hv_Rows, 200, 399, out hv_R2);
                        hv_C2.Dispose();
                        HOperatorSet.TupleSelectRange(hv_Cols, 200, 399, out hv_C2);
                        hv_Middle.Dispose();
                        // The midpoint of SortKeys[0] and SortKeys[2], compared with SortKeys[1],
                        // picks the direction of the shift. Keys 100, 300, 400 give 250 < 300, so
                        // the copy moves 2 columns left; keys 100, 200, 400 give 250 ≥ 200, so it
                        // moves 2 columns right.
                        hv_Middle = (hv_SortKeys.TupleSelect(0) + hv_SortKeys.TupleSelect(2)) / 2.0;
                        if ((int)(new HTuple(hv_Middle.TupleLess(hv_SortKeys.TupleSelect(1)))) != 0)
                        {
                            HOperatorSet.TupleInsert(hv_Rows, 400, hv_R2, out hv_TmpRows);
                            hv_Rows.Dispose();
                            hv_Rows = hv_TmpRows;
                            HOperatorSet.TupleInsert(hv_Cols, 400, hv_C2 - 2, out hv_TmpCols);
                            hv_Cols.Dispose();
                            hv_Cols = hv_TmpCols;
                        }
                        else
                        {
                            HOperatorSet.TupleInsert(hv_Rows, 400, hv_R2, out hv_TmpRows);
                            hv_Rows.Dispose();
                            hv_Rows = hv_TmpRows;
                            HOperatorSet.TupleInsert(hv_Cols, 400, hv_C2 + 2, out hv_TmpCols);
                            hv_Cols.Dispose();
                            hv_Cols = hv_TmpCols;
                        }
                    }
                }
                hv_SortKeys.Dispose();
                // The final sort runs over whichever layout the branches produced, and the block
                // ranges read below refer to this order.
                Get_SortPoints(hv_Rows, hv_Cols, out hv_SortKeys, out hv_TmpRows, out hv_TmpCols);
                hv_Rows.Dispose();
                hv_Rows = hv_TmpRows;
                hv_Cols.Dispose();
                hv_Cols = hv_TmpCols;

                //尝试添加分割4点集
                hv_Rs1.Dispose();
                // The ranges read here expect at least 800 points: block 1 at 200–399, block 2 at
                // 400–599 and block 3 at 600–799.
                HOperatorSet.TupleSelectRange(hv_Rows, 200, 399, out hv_Rs1);
                hv_Cs1.Dispose();
                HOperatorSet.TupleSelectRange(hv_Cols, 200, 399, out hv_Cs1);
                hv_Rs2.Dispose();
                HOperatorSet.TupleSelectRange(hv_Rows, 400, 599, out hv_Rs2);
                hv_Cs2.Dispose();
                HOperatorSet.TupleSelectRange(hv_Cols, 400, 599, out hv_Cs2);

                hv_R3.Dispose();
                HOperatorSet.TupleSelectRange(hv_Rows, 600, 799, out hv_R3);
                hv_C3.Dispose();
                HOperatorSet.TupleSelectRange(hv_Cols, 600, 799, out hv_C3);

                //点到点距离
                hv_Distance1.Dispose();
                // DistancePp pairs points by position, giving 200 distances between matching
                // points of blocks 1 and 3, and 200 between blocks 2 and 3.
                HOperatorSet.DistancePp(hv_Rs1, hv_Cs1, hv_R3, hv_C3, out hv_Distance1);
                hv_Distance2.Dispose();
                HOperatorSet.DistancePp(hv_Rs2, hv_Cs2, hv_R3, hv_C3, out hv_Distance2);
                hv_MeanDist1.Dispose();
                // The mean distance decides closeness. For example, blocks about 40 px apart count
                // as close when JudgeDistance is 60.
                HOperatorSet.TupleMean(hv_Distance1, out hv_MeanDist1);
                hv_MeanDist2.Dispose();
                HOperatorSet.TupleMean(hv_Distance2, out hv_MeanDist2);
                // When both middle blocks are close to block 3, both are dropped and replaced by
                // two averaged copies built from block 0 and the former block 3.
                if ((int)(new HTuple((new HTuple(hv_MeanDist1.TupleLess(hv_JudgeDistance))).TupleAnd(
                    new HTuple(hv_MeanDist2.TupleLess(hv_JudgeDistance))))) != 0)
                {
                    // Removing 200–599 moves the former block 3 to 200–399, which is why R2 and C2
                    // below read that range.
                    HOperatorSet.TupleRemove(hv_Rows, HTuple.TupleGenSequence(200, 599, 1), out hv_TmpRows);
                    hv_Rows.Dispose();
                    hv_Rows = hv_TmpRows;
                    HOperatorSet.TupleRemove(hv_Cols, HTuple.TupleGenSequence(200, 599, 1), out hv_TmpCols);
                    hv_Cols.Dispose();
                    hv_Cols = hv_TmpCols;
                    hv_R1.Dispose();
                    HOperatorSet.TupleSelectRange(hv_Rows, 0, 199, out hv_R1);
                    hv_C1.Dispose();
                    HOperatorSet.TupleSelectRange(hv_Cols, 0, 199, out hv_C1);
                    hv_R2.Dispose();
                    HOperatorSet.TupleSelectRange(hv_Rows, 200, 399, out hv_R2);
                    hv_C2.Dispose();
                    HOperatorSet.TupleSelectRange(hv_Cols, 200, 399, out hv_C2);

                    hv_R.Dispose();
                    HOperatorSet.TupleAdd(hv_R1, hv_R2, out hv_R);
                    hv_C.Dispose();
                    HOperatorSet.TupleAdd(hv_C1, hv_C2, out hv_C);
                    hv_Half = hv_R / 2;
                    hv_R.Dispose();
                    hv_R = hv_Half;
                    hv_Half = hv_C / 2;
                    hv_C.Dispose();
                    hv_C = hv_Half;
                    // The insertion pattern matches the earlier averaging: copies at C−1 and C+1
                    // go to 200 and 400, ahead of the former block 3, so the point count is
                    // unchanged.
                    HOperatorSet.TupleInsert(hv_Rows, 200, hv_R, out hv_TmpRows);
                    hv_Rows.Dispose();
                    hv_Rows = hv_TmpRows;
                    HOperatorSet.TupleInsert(hv_Cols, 200, hv_C - 1, out hv_TmpCols);
                    hv_Cols.Dispose();
                    hv_Cols = hv_TmpCols;
                    HOperatorSet.TupleInsert(hv_Rows, 400, hv_R, out hv_TmpRows);
                    hv_Rows.Dispose();
                    hv_Rows = hv_TmpRows;
                    HOperatorSet.TupleInsert(hv_Cols, 400, hv_C + 1, out hv_TmpCols);
                    hv_Cols.Dispose();
                    hv_Cols = hv_TmpCols;
                }
                else if ((int)(new HTuple(hv_MeanDist2.TupleLess(hv_JudgeDistance))) != 0)
                {
                    // When only block 2 is close to block 3, block 2 is dropped and block 1 is
                    // copied to 400 with its columns shifted 2 to the right, so column 300 becomes
                    // 302. The count stays the same.
                    HOperatorSet.TupleRemove(hv_Rows, HTuple.TupleGenSequence(400, 599, 1), out hv_TmpRows);
                    hv_Rows.Dispose();
                    hv_Rows = hv_TmpRows;
                    HOperatorSet.TupleRemove(hv_Cols, HTuple.TupleGenSequence(400, 599, 1), out hv_TmpCols);
                    hv_Cols.Dispose();
                    hv_Cols = hv_TmpCols;
                    hv_R1.Dispose();
                    HOperatorSet.TupleSelectRange(hv_Rows, 200, 399, out hv_R1);
                    hv_C1.Dispose();
                    HOperatorSet.TupleSelectRange(hv_Cols, 200, 399, out hv_C1);
                    HOperatorSet.TupleInsert(hv_Rows, 400, hv_R1, out hv_TmpRows);
                    hv_Rows.Dispose();
                    hv_Rows = hv_TmpRows;
                    HOperatorSet.TupleInsert(hv_Cols, 400, hv_C1 + 2, out hv_TmpCols);
                    hv_Cols.Dispose();
                    hv_Cols = hv_TmpCols;
                }

                hv_outRows.Dispose();
                // The outputs are set only on this success path; every early return leaves them
                // empty.
                hv_outRows = new HTuple(hv_Rows);
                hv_outColumns.Dispose();
                hv_outColumns = new HTuple(hv_Cols);

                // This cleanup releases the HALCON memory held by the locals. ho_Contours and the
                // out tuples are not in the list, so they stay with the caller.
                ho_image.Dispose(); ho_Rectangle.Dispose(); ho_Regions.Dispose(); ho_ConnectedRegions.Dispose(); ho_SelectedRegions.Dispose();
                ho_SortedRegions.Dispose(); ho_iRgn.Dispose(); ho_Edges1.Dispose(); ho_Edges2.Dispose(); ho_CrossContour.Dispose();
                hv_Height.Dispose(); hv_Width.Dispose(); hv_Min.Dispose(); hv_Max.Dispose(); hv_ww.Dispose(); hv_Area.Dispose(); hv_Row.Dispose(); hv_Column.Dispose();
                hv_Start_Row.Dispose(); hv_Tmp_Ptr.Dispose(); hv_Start_Column.Dispose(); hv_Start_Angle.Dispose(); hv_Beg_Col.Dispose();
                hv_Rows1.Dispose(); hv_Cols1.Dispose(); hv_Grays1.Dispose(); hv_DistAnglesPhi1.Dispose(); hv_Rows2.Dispose(); hv_Cols2.Dispose(); hv_Grays2.Dispose(); hv_DistAnglesPhi2.Dispose();
                hv_isRight.Dispose(); hv_Rows.Dispose(); hv_Cols.Dispose(); hv_Lengths.Dispose(); hv_Grays.Dispose(); hv_Sorted.Dispose(); hv_Index1.Dispose(); hv_Index2.Dispose(); hv_Indices1_0.Dispose(); hv_Indices1_1.Dispose();
                hv_Rs1.Dispose(); hv_Cs1.Dispose(); hv_Rs2.Dispose(); hv_Cs2.Dispose(); hv_SortKeys.Dispose(); hv_R1.Dispose(); hv_C1.Dispose(); hv_R2.Dispose(); hv_C2.Dispose(); hv_R.Dispose(); hv_C.Dispose();
                hv_Rs.Dispose(); hv_Cs.Dispose(); hv_Middle.Dispose(); hv_R3.Dispose(); hv_C3.Dispose(); hv_Distance1.Dispose(); hv_Distance2.Dispose(); hv_MeanDist1.Dispose(); hv_MeanDist2.Dispose();

                return;

            }
            catch (HalconException HDevExpDefaultException)
            {
                // The same cleanup runs when a HALCON operator throws, and then the exception is
                // rethrown. hv_IsOk may already be 1 at that point, so the exception rather than
                // IsOk reports the outcome.
                ho_image.Dispose(); ho_Rectangle.Dispose(); ho_Regions.Dispose(); ho_ConnectedRegions.Dispose(); ho_SelectedRegions.Dispose();
                ho_SortedRegions.Dispose(); ho_iRgn.Dispose(); ho_Edges1.Dispose(); ho_Edges2.Dispose(); ho_CrossContour.Dispose();
                hv_Height.Dispose(); hv_Width.Dispose(); hv_Min.Dispose(); hv_Max.Dispose(); hv_ww.Dispose(); hv_Area.Dispose(); hv_Row.Dispose(); hv_Column.Dispose();
                hv_Start_Row.Dispose(); hv_Tmp_Ptr.Dispose(); hv_Start_Column.Dispose(); hv_Start_Angle.Dispose(); hv_Beg_Col.Dispose();
                hv_Rows1.Dispose(); hv_Cols1.Dispose(); hv_Grays1.Dispose(); hv_DistAnglesPhi1.Dispose(); hv_Rows2.Dispose(); hv_Cols2.Dispose(); hv_Grays2.Dispose(); hv_DistAnglesPhi2.Dispose();
                hv_isRight.Dispose(); hv_Rows.Dispose(); hv_Cols.Dispose(); hv_Lengths.Dispose(); hv_Grays.Dispose(); hv_Sorted.Dispose(); hv_Index1.Dispose(); hv_Index2.Dispose(); hv_Indices1_0.Dispose(); hv_Indices1_1.Dispose();
                hv_Rs1.Dispose(); hv_Cs1.Dispose(); hv_Rs2.Dispose(); hv_Cs2.Dispose(); hv_SortKeys.Dispose(); hv_R1.Dispose(); hv_C1.Dispose(); hv_R2.Dispose(); hv_C2.Dispose(); hv_R.Dispose(); hv_C.Dispose();
                hv_Rs.Dispose(); hv_Cs.Dispose(); hv_Middle.Dispose(); hv_R3.Dispose(); hv_C3.Dispose(); hv_Distance1.Dispose(); hv_Distance2.Dispose(); hv_MeanDist1.Dispose(); hv_MeanDist2.Dispose();

                throw HDevExpDefaultException;
            }
        }

    }
}
