/*
 * Finds gray-value edges in an image with HALCON measuring and 1D-function operators. Get_Flaw
 * samples rows across the full image width and turns each row's local mean gray into a smoothed
 * first derivative. It keeps the derivative extrema steeper than plus or minus 10 and returns all
 * of them together as cross contours. Get_Max_Min_Point and Get_One_Point each take a segment from
 * a start point to an end point and build a measure rectangle whose centre, angle and half-length
 * come from that segment. Each returns one edge position in image coordinates: the first by
 * choosing an extremum of the smoothed profile derivative, the second through MeasurePos. The
 * methods share no state; each disposes its own HTuple locals on success and on a HalconException,
 * which it rethrows.
 */
using HalconDotNet;

namespace RalroRex
{
    internal partial class XD_Wrinkle
    {

        // 逐行扫描图像，标出灰度突变的位置
        private void Get_Flaw(
                 HObject ho_Image, out HObject ho_Cross)
        {
            HObject ho_Line = null, ho_Rectangle = null;

            // Local control variables 

            HTuple hv_Center1_Row = new HTuple(), hv_Center1_Col = new HTuple();
            HTuple hv_Width = new HTuple(), hv_Height = new HTuple();
            HTuple hv_index = new HTuple(), hv_RowLine = new HTuple();
            HTuple hv_ColData1 = new HTuple(), hv_Len_Width = new HTuple();
            HTuple hv_Len_Height = new HTuple(), hv_Phi_Vertical = new HTuple();
            HTuple hv_MeanGray = new HTuple(), hv_Deviation = new HTuple();
            HTuple hv_Function = new HTuple(), hv_FunctionSmoothed = new HTuple();
            HTuple hv_FunctionFirstDerivative = new HTuple(), hv_Max = new HTuple();
            HTuple hv_Min = new HTuple(), hv_Extrema = new HTuple();
            HTuple hv_YValues = new HTuple(), hv_Greater = new HTuple();
            HTuple hv_Diff = new HTuple(), hv_Pos_Max = new HTuple();
            HTuple hv_I = new HTuple(), hv_Min_pos_sort = new HTuple();
            HTuple hv_Less = new HTuple(), hv_Diff_Neg = new HTuple();
            HTuple hv_Pos_Min = new HTuple(), hv_J = new HTuple();
            HTuple hv_Max_pos_sort = new HTuple(), hv_EdgeCols = new HTuple();
            HTuple hv_Row_Const = new HTuple();

            // The output starts as an empty object, so the caller still gets a valid, empty
            // ho_Cross when the image is too short for any scan row (Height - 10 below 8).
            HOperatorSet.GenEmptyObj(out ho_Cross);
            HOperatorSet.GenEmptyObj(out ho_Line);
            HOperatorSet.GenEmptyObj(out ho_Rectangle);
            try
            {
                // Row and column accumulators for every edge found so far; they grow from row to
                // row and are not cleared inside the loop.
                hv_Center1_Row.Dispose();
                hv_Center1_Row = new HTuple();
                hv_Center1_Col.Dispose();
                hv_Center1_Col = new HTuple();
                hv_Width.Dispose();
                hv_Height.Dispose();
                HOperatorSet.GetImageSize(ho_Image, out hv_Width, out hv_Height);
                hv_index.Dispose();
                // Rows are scanned from 8 up to Height - 10 inclusive. The body adds 2 to hv_index
                // and the loop header adds 1 more, so the scanned rows are 8, 11, 14 and so on:
                // every third row.
                hv_index = 8;
                HTuple end_val = hv_Height - 10;
                HTuple step_val = 1;
                for (; hv_index.Continue(end_val, step_val); hv_index = hv_index.TupleAdd(step_val))
                {
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        ho_Line.Dispose();
                        // A one-pixel-high line over the whole row, from column 0 to Width - 1.
                        // Because it starts at column 0, profile position i below is image column
                        // i.
                        HOperatorSet.GenRegionLine(out ho_Line, hv_index, 0, hv_index, hv_Width - 1);
                    }
                    hv_RowLine.Dispose(); hv_ColData1.Dispose();
                    // One row and one column entry per pixel of the line; these become the centres
                    // of the small averaging rectangles.
                    HOperatorSet.GetRegionPoints(ho_Line, out hv_RowLine, out hv_ColData1);
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_Len_Width.Dispose();
                        // GenRectangle2 takes these three constant tuples as Phi, Length1 and
                        // Length2, in that order. That gives angle 0, half-length 1 along the row
                        // and half-width 2 across it, so each rectangle covers about 3 columns by
                        // 5 rows centred on its pixel.
                        HOperatorSet.TupleGenConst(new HTuple(hv_RowLine.TupleLength()), 0, out hv_Len_Width);
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_Len_Height.Dispose();
                        HOperatorSet.TupleGenConst(new HTuple(hv_RowLine.TupleLength()), 1, out hv_Len_Height);
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_Phi_Vertical.Dispose();
                        HOperatorSet.TupleGenConst(new HTuple(hv_RowLine.TupleLength()), 2, out hv_Phi_Vertical);
                    }
                    ho_Rectangle.Dispose();
                    HOperatorSet.GenRectangle2(out ho_Rectangle, hv_RowLine, hv_ColData1, hv_Len_Width, hv_Len_Height, hv_Phi_Vertical);
                    hv_MeanGray.Dispose(); hv_Deviation.Dispose();
                    // Intensity gives one mean gray per rectangle, in the line's point order, so
                    // hv_MeanGray is a locally averaged gray profile of the row; the deviation is
                    // not used.
                    HOperatorSet.Intensity(ho_Rectangle, ho_Image, out hv_MeanGray, out hv_Deviation);
                    hv_Function.Dispose();
                    HOperatorSet.CreateFunct1dArray(hv_MeanGray, out hv_Function);
                    hv_FunctionSmoothed.Dispose();
                    // Gaussian smoothing with sigma 5 before differentiating suppresses pixel
                    // noise. A larger sigma would merge nearby edges; a smaller one would raise
                    // more weak extrema.
                    HOperatorSet.SmoothFunct1dGauss(hv_Function, 5, out hv_FunctionSmoothed);
                    hv_FunctionFirstDerivative.Dispose();
                    HOperatorSet.DerivateFunct1d(hv_FunctionSmoothed, "first", out hv_FunctionFirstDerivative);
                    hv_Max.Dispose(); hv_Min.Dispose();
                    // strict_min_max with interpolation on returns sub-pixel x positions of the
                    // derivative's local minima and maxima. Merging and sorting them gives one
                    // candidate list in column order.
                    HOperatorSet.LocalMinMaxFunct1d(hv_FunctionFirstDerivative, "strict_min_max",
                        "true", out hv_Min, out hv_Max);
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_Extrema.Dispose();
                        HOperatorSet.TupleSort(hv_Min.TupleConcat(hv_Max), out hv_Extrema);
                    }
                    hv_YValues.Dispose();
                    // Derivative value at each candidate, so hv_YValues is aligned index for index
                    // with hv_Extrema.
                    HOperatorSet.GetYValueFunct1d(hv_FunctionFirstDerivative, hv_Extrema, "constant", out hv_YValues);
                    hv_Greater.Dispose();
                    // Only slopes rising faster than 10 gray levels per pixel count as positive
                    // edges; a derivative of 12 is kept, one of 8 is dropped.
                    HOperatorSet.TupleGreaterElem(hv_YValues, 10, out hv_Greater);
                    hv_Diff.Dispose();
                    // hv_Diff holds derivative values, not positions; the loop below maps each
                    // value back to its x position.
                    HOperatorSet.TupleSelectMask(hv_YValues, hv_Greater, out hv_Diff);
                    hv_Pos_Max.Dispose();
                    hv_Pos_Max = new HTuple();
                    // For each kept value, TupleFind locates its first occurrence in hv_YValues
                    // and takes the x position at the same index in hv_Extrema. That entry is then
                    // set to 0, so when two candidates share a derivative value the next search
                    // finds the second occurrence instead of repeating the first.
                    for (hv_I = 0; (int)hv_I <= (int)((new HTuple(hv_Diff.TupleLength())) - 1); hv_I = (int)hv_I + 1)
                    {
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_Max_pos_sort.Dispose();
                            HOperatorSet.TupleFind(hv_YValues, hv_Diff.TupleSelect(hv_I), out hv_Max_pos_sort);
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            HTuple ExpTmpLocalVar_Pos_Max = hv_Pos_Max.TupleConcat(hv_Extrema.TupleSelect(hv_Max_pos_sort.TupleSelect(0)));
                            hv_Pos_Max.Dispose();
                            hv_Pos_Max = ExpTmpLocalVar_Pos_Max;
                        }
                        if (hv_YValues == null)
                            hv_YValues = new HTuple();
                        // Zeroing cannot make an entry count as a negative edge later, because 0
                        // is not below -10.
                        hv_YValues[hv_Max_pos_sort.TupleSelect(0)] = 0;
                    }
                    hv_Less.Dispose();
                    // Same selection for falling slopes steeper than -10; entries already zeroed
                    // by the positive pass cannot match here.
                    HOperatorSet.TupleLessElem(hv_YValues, -10, out hv_Less);
                    hv_Diff_Neg.Dispose();
                    HOperatorSet.TupleSelectMask(hv_YValues, hv_Less, out hv_Diff_Neg);
                    hv_Pos_Min.Dispose();
                    hv_Pos_Min = new HTuple();
                    for (hv_J = 0; (int)hv_J <= (int)((new HTuple(hv_Diff_Neg.TupleLength())) - 1); hv_J = (int)hv_J + 1)
                    {
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_Min_pos_sort.Dispose();
                            HOperatorSet.TupleFind(hv_YValues, hv_Diff_Neg.TupleSelect(hv_J), out hv_Min_pos_sort);
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            HTuple ExpTmpLocalVar_Pos_Min = hv_Pos_Min.TupleConcat(hv_Extrema.TupleSelect(hv_Min_pos_sort.TupleSelect(0)));
                            hv_Pos_Min.Dispose();
                            hv_Pos_Min = ExpTmpLocalVar_Pos_Min;
                        }
                        if (hv_YValues == null)
                            hv_YValues = new HTuple();
                        hv_YValues[hv_Min_pos_sort.TupleSelect(0)] = 0;
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_EdgeCols.Dispose();
                        // Both polarities are merged and sorted by column. Each edge gets the
                        // current scan row, repeated once per edge, so the row and column tuples
                        // stay the same length.
                        HOperatorSet.TupleSort(hv_Pos_Max.TupleConcat(hv_Pos_Min), out hv_EdgeCols);
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_Row_Const.Dispose();
                        HOperatorSet.TupleGenConst(new HTuple(hv_EdgeCols.TupleLength()), hv_index,
                            out hv_Row_Const);
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        HTuple ExpTmpLocalVar_Center1_Row = hv_Center1_Row.TupleConcat(hv_Row_Const);
                        hv_Center1_Row.Dispose();
                        hv_Center1_Row = ExpTmpLocalVar_Center1_Row;
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        HTuple ExpTmpLocalVar_Center1_Col = hv_Center1_Col.TupleConcat(hv_EdgeCols);
                        hv_Center1_Col.Dispose();
                        hv_Center1_Col = ExpTmpLocalVar_Center1_Col;
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // This extra step of 2, plus the loop step of 1, gives the every-third-row
                        // spacing.
                        HTuple ExpTmpLocalVar_index = hv_index + 2;
                        hv_index.Dispose();
                        hv_index = ExpTmpLocalVar_index;
                    }
                    // The cross contour is rebuilt from all accumulated points after every row, so
                    // after the loop it holds every edge of every scanned row. The crosses have
                    // size 6 and are rotated by pi/4, so they are drawn as an x.
                    ho_Cross.Dispose();
                    HOperatorSet.GenCrossContourXld(out ho_Cross, hv_Center1_Row, hv_Center1_Col,
                        6, 0.785398);
                }
                // HTuple and HObject wrap native HALCON memory, so every local is disposed
                // explicitly before returning; ho_Cross stays with the caller.
                ho_Line.Dispose();
                ho_Rectangle.Dispose();
                hv_Center1_Row.Dispose();
                hv_Center1_Col.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_index.Dispose();
                hv_RowLine.Dispose();
                hv_ColData1.Dispose();
                hv_Len_Width.Dispose();
                hv_Len_Height.Dispose();
                hv_Phi_Vertical.Dispose();
                hv_MeanGray.Dispose();
                hv_Deviation.Dispose();
                hv_Function.Dispose();
                hv_FunctionSmoothed.Dispose();
                hv_FunctionFirstDerivative.Dispose();
                hv_Max.Dispose();
                hv_Min.Dispose();
                hv_Extrema.Dispose();
                hv_YValues.Dispose();
                hv_Greater.Dispose();
                hv_Diff.Dispose();
                hv_Pos_Max.Dispose();
                hv_I.Dispose();
                hv_Min_pos_sort.Dispose();
                hv_Less.Dispose();
                hv_Diff_Neg.Dispose();
                hv_Pos_Min.Dispose();
                hv_J.Dispose();
                hv_Max_pos_sort.Dispose();
                hv_EdgeCols.Dispose();
                hv_Row_Const.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException1)
            {
                // On a HALCON error the same locals are disposed and the exception is rethrown
                // unchanged.
                ho_Line.Dispose();
                ho_Rectangle.Dispose();
                hv_Center1_Row.Dispose();
                hv_Center1_Col.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_index.Dispose();
                hv_RowLine.Dispose();
                hv_ColData1.Dispose();
                hv_Len_Width.Dispose();
                hv_Len_Height.Dispose();
                hv_Phi_Vertical.Dispose();
                hv_MeanGray.Dispose();
                hv_Deviation.Dispose();
                hv_Function.Dispose();
                hv_FunctionSmoothed.Dispose();
                hv_FunctionFirstDerivative.Dispose();
                hv_Max.Dispose();
                hv_Min.Dispose();
                hv_Extrema.Dispose();
                hv_YValues.Dispose();
                hv_Greater.Dispose();
                hv_Diff.Dispose();
                hv_Pos_Max.Dispose();
                hv_I.Dispose();
                hv_Min_pos_sort.Dispose();
                hv_Less.Dispose();
                hv_Diff_Neg.Dispose();
                hv_Pos_Min.Dispose();
                hv_J.Dispose();
                hv_Max_pos_sort.Dispose();
                hv_EdgeCols.Dispose();
                hv_Row_Const.Dispose();

                throw HDevExpDefaultException1;
            }
        }

        // 边缘检测
        private void Get_Max_Min_Point(
           HObject ho_Image, HTuple hv_StartRow, HTuple hv_StartColumn, HTuple hv_EndRow, HTuple hv_EndColumn,
        HTuple hv_MeasureLength2, HTuple hv_MeasureSigma, HTuple hv_Polarity, out HTuple hv_outRow,
           out HTuple hv_outColumn)
        {

            // Local control variables 

            HTuple hv_Row1 = new HTuple(), hv_Column1 = new HTuple();
            HTuple hv_Row2 = new HTuple(), hv_Column2 = new HTuple();
            HTuple hv_r = new HTuple(), hv_c = new HTuple();
            HTuple hv_DeltaR = new HTuple(), hv_DeltaC = new HTuple();
            HTuple hv_Phi = new HTuple(), hv_Length1 = new HTuple();
            HTuple hv_Length2 = new HTuple(), hv_Width = new HTuple();
            HTuple hv_Height = new HTuple(), hv_MeasureHandle = new HTuple();
            HTuple hv_GrayValues = new HTuple(), hv_Sigma = new HTuple();
            HTuple hv_Function = new HTuple(), hv_ValuesSmooth = new HTuple();
            HTuple hv_ValuesSmoothDeriv = new HTuple(), hv_RowStart = new HTuple();
            HTuple hv_ColStart = new HTuple(), hv_Positions = new HTuple();
            HTuple hv_XMin = new HTuple(), hv_XMax = new HTuple();
            HTuple hv_L1 = new HTuple(), hv_ValuesTest = new HTuple();
            HTuple hv_Max = new HTuple(), hv_Index = new HTuple();
            HTuple hv_Removed = new HTuple(), hv_SecondMax = new HTuple();
            HTuple hv_MaxPos = new HTuple(), hv_SecondPos = new HTuple();
            HTuple hv_Min = new HTuple();

            // The outputs start empty so they are assigned even if an operator below throws.
            hv_outRow = new HTuple();
            hv_outColumn = new HTuple();
            try
            {
                hv_Row1.Dispose();
                hv_Row1 = new HTuple(hv_StartRow);
                hv_Column1.Dispose();
                hv_Column1 = new HTuple(hv_StartColumn);
                hv_Row2.Dispose();
                hv_Row2 = new HTuple(hv_EndRow);
                hv_Column2.Dispose();
                hv_Column2 = new HTuple(hv_EndColumn);
                hv_r.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Centre of the segment; start (100, 50) and end (100, 150) give r = 100, c =
                    // 100.
                    hv_r = 0.5 * (hv_Row1 + hv_Row2);
                }
                hv_c.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_c = 0.5 * (hv_Column1 + hv_Column2);
                }
                hv_DeltaR.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // The row difference is start minus end because image rows grow downward. With
                    // columns taken as end minus start, atan2 yields the angle of the start-to-end
                    // direction. In the example DeltaR = 0 and DeltaC = 100, so Phi = 0.
                    hv_DeltaR = hv_Row1 - hv_Row2;
                }
                hv_DeltaC.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_DeltaC = hv_Column2 - hv_Column1;
                }
                hv_Phi.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_Phi = hv_DeltaR.TupleAtan2(hv_DeltaC);
                }
                hv_Length1.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Half the segment length, so the rectangle reaches from the start point to
                    // the end point; 50 in the example.
                    hv_Length1 = 0.5 * ((hv_DeltaR * hv_DeltaR) + (hv_DeltaC * hv_DeltaC)).TupleSqrt();
                }
                hv_Length2.Dispose();
                hv_Length2 = new HTuple(hv_MeasureLength2);
                hv_Width.Dispose(); hv_Height.Dispose();
                HOperatorSet.GetImageSize(ho_Image, out hv_Width, out hv_Height);
                hv_MeasureHandle.Dispose();
                // Measure rectangle along the segment with half-width hv_MeasureLength2, sampled
                // by nearest neighbour. GenMeasureRectangle2 needs the image size.
                HOperatorSet.GenMeasureRectangle2(hv_r, hv_c, hv_Phi, hv_Length1, hv_Length2, hv_Width, hv_Height, "nearest_neighbor", out hv_MeasureHandle);
                hv_GrayValues.Dispose();
                // Gray profile along the rectangle's long axis, each value averaged across the
                // rectangle's width.
                HOperatorSet.MeasureProjection(ho_Image, hv_MeasureHandle, out hv_GrayValues);
                hv_Sigma.Dispose();
                hv_Sigma = new HTuple(hv_MeasureSigma);
                hv_Function.Dispose();
                HOperatorSet.CreateFunct1dArray(hv_GrayValues, out hv_Function);
                hv_ValuesSmooth.Dispose();
                // Smoothing with the caller's sigma, then the first derivative: positive where
                // gray rises going from start to end, negative where it falls.
                HOperatorSet.SmoothFunct1dGauss(hv_Function, hv_Sigma, out hv_ValuesSmooth);
                hv_ValuesSmoothDeriv.Dispose();
                HOperatorSet.DerivateFunct1d(hv_ValuesSmooth, "first", out hv_ValuesSmoothDeriv);
                hv_RowStart.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Image position of profile index 0, the start end of the rectangle. In the
                    // example, floor(100.5) + 50 * sin 0 = 100 and floor(100.5) - 50 * cos 0 = 50,
                    // which is the start point.
                    hv_RowStart = ((hv_r + 0.5).TupleFloor()) + (hv_Length1.TupleFloor() * (hv_Phi.TupleSin()));
                }
                hv_ColStart.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_ColStart = ((hv_c + 0.5).TupleFloor()) - (hv_Length1.TupleFloor() * (hv_Phi.TupleCos()));
                }
                hv_XMin.Dispose(); hv_XMax.Dispose();
                HOperatorSet.XRangeFunct1d(hv_ValuesSmoothDeriv, out hv_XMin, out hv_XMax);
                hv_Positions.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // The derivative is sampled at every integer x in its range, so an index into
                    // hv_L1 is also an index into hv_Positions.
                    hv_Positions = HTuple.TupleGenSequence(hv_XMin, hv_XMax, 1);
                }
                hv_L1.Dispose();
                HOperatorSet.GetYValueFunct1d(hv_ValuesSmoothDeriv, hv_Positions, "constant", out hv_L1);
                // Polarity chooses the edge: "Max" the strongest rise, "Min" the strongest fall,
                // and "Second" the later of the two largest derivative values. Any other value
                // falls back to the "Max" behaviour.
                if ((int)(hv_Polarity.TupleEqual("Second")) != 0)
                {
                    // 取两个最大幅值中靠后的那一个
                    hv_ValuesTest.Dispose();
                    hv_ValuesTest = new HTuple(hv_L1);
                    hv_Max.Dispose();
                    HOperatorSet.TupleMax(hv_ValuesTest, out hv_Max);
                    hv_Index.Dispose();
                    HOperatorSet.TupleFind(hv_ValuesTest, hv_Max, out hv_Index);
                    hv_Removed.Dispose();
                    // TupleFind returns every index holding the maximum and TupleRemove drops all
                    // of them, so the second maximum is strictly smaller. For example, L1 = {3, 9,
                    // 5, 9} gives Max 9, Removed {3, 5} and SecondMax 5.
                    HOperatorSet.TupleRemove(hv_ValuesTest, hv_Index, out hv_Removed);
                    hv_SecondMax.Dispose();
                    HOperatorSet.TupleMax(hv_Removed, out hv_SecondMax);
                    hv_MaxPos.Dispose();
                    HOperatorSet.TupleFind(hv_L1, hv_Max, out hv_MaxPos);
                    hv_SecondPos.Dispose();
                    HOperatorSet.TupleFind(hv_L1, hv_SecondMax, out hv_SecondPos);
                    // Keeps whichever of the two largest values lies further along the profile.
                    // For L1 = {3, 9, 5, 2}, MaxPos is 1 and SecondPos is 2, so index 2 is chosen.
                    if ((int)(hv_SecondPos.TupleGreater(hv_MaxPos)) != 0)
                    {
                        hv_Index.Dispose();
                        hv_Index = new HTuple(hv_SecondPos);
                    }
                    else
                    {
                        hv_Index.Dispose();
                        hv_Index = new HTuple(hv_MaxPos);
                    }
                }
                else if ((int)(hv_Polarity.TupleEqual("Max")) != 0)
                {
                    hv_Max.Dispose();
                    HOperatorSet.TupleMax(hv_L1, out hv_Max);
                    hv_Index.Dispose();
                    HOperatorSet.TupleFind(hv_L1, hv_Max, out hv_Index);
                }
                else if ((int)(hv_Polarity.TupleEqual("Min")) != 0)
                {
                    hv_Min.Dispose();
                    HOperatorSet.TupleMin(hv_L1, out hv_Min);
                    hv_Index.Dispose();
                    HOperatorSet.TupleFind(hv_L1, hv_Min, out hv_Index);
                }
                else
                {
                    hv_Max.Dispose();
                    HOperatorSet.TupleMax(hv_L1, out hv_Max);
                    hv_Index.Dispose();
                    HOperatorSet.TupleFind(hv_L1, hv_Max, out hv_Index);
                }
                hv_outRow.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Only the first matching index is used when the chosen value occurs more than
                    // once. The profile position is mapped back from the start point along Phi; in
                    // the example, position 30 gives row 100 - 30 * sin 0 = 100 and column 50 + 30
                    // * cos 0 = 80.
                    hv_outRow = hv_RowStart - ((hv_Positions.TupleSelect(hv_Index.TupleSelect(0))) * (hv_Phi.TupleSin()));
                }
                hv_outColumn.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_outColumn = hv_ColStart + ((hv_Positions.TupleSelect(hv_Index.TupleSelect(0))) * (hv_Phi.TupleCos()));
                }

                // Disposes the native HALCON memory held by each local; the two outputs are left
                // for the caller.
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_r.Dispose();
                hv_c.Dispose();
                hv_DeltaR.Dispose();
                hv_DeltaC.Dispose();
                hv_Phi.Dispose();
                hv_Length1.Dispose();
                hv_Length2.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_MeasureHandle.Dispose();
                hv_GrayValues.Dispose();
                hv_Sigma.Dispose();
                hv_Function.Dispose();
                hv_ValuesSmooth.Dispose();
                hv_ValuesSmoothDeriv.Dispose();
                hv_RowStart.Dispose();
                hv_ColStart.Dispose();
                hv_Positions.Dispose();
                hv_XMin.Dispose();
                hv_XMax.Dispose();
                hv_L1.Dispose();
                hv_ValuesTest.Dispose();
                hv_Max.Dispose();
                hv_Index.Dispose();
                hv_Removed.Dispose();
                hv_SecondMax.Dispose();
                hv_MaxPos.Dispose();
                hv_SecondPos.Dispose();
                hv_Min.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException1)
            {
                // On a HALCON error every local is disposed and the exception is rethrown
                // unchanged.
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_r.Dispose();
                hv_c.Dispose();
                hv_DeltaR.Dispose();
                hv_DeltaC.Dispose();
                hv_Phi.Dispose();
                hv_Length1.Dispose();
                hv_Length2.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_MeasureHandle.Dispose();
                hv_GrayValues.Dispose();
                hv_Sigma.Dispose();
                hv_Function.Dispose();
                hv_ValuesSmooth.Dispose();
                hv_ValuesSmoothDeriv.Dispose();
                hv_RowStart.Dispose();
                hv_ColStart.Dispose();
                hv_Positions.Dispose();
                hv_XMin.Dispose();
                hv_XMax.Dispose();
                hv_L1.Dispose();
                hv_ValuesTest.Dispose();
                hv_Max.Dispose();
                hv_Index.Dispose();
                hv_Removed.Dispose();
                hv_SecondMax.Dispose();
                hv_MaxPos.Dispose();
                hv_SecondPos.Dispose();
                hv_Min.Dispose();
                throw HDevExpDefaultException1;
            }
        }



        // Procedures 
        // Chapter: Measuring
        private void Get_One_Point(
           HObject ho_Image,
            HTuple hv_StartRow, HTuple hv_StartCol, HTuple hv_EndRow, HTuple hv_EndCol, HTuple hv_TestThreshold, HTuple hv_TestTransition,
            out HTuple hv_Row, out HTuple hv_Column)
        {

            // Local control variables 

            HTuple hv_Width = new HTuple(), hv_Height = new HTuple();
            HTuple hv_Threshold = new HTuple(), hv_MeasureLength2 = new HTuple();
            HTuple hv_Row1 = new HTuple(), hv_Col1 = new HTuple();
            HTuple hv_Row2 = new HTuple(), hv_Col2 = new HTuple();
            HTuple hv_r = new HTuple(), hv_c = new HTuple();
            HTuple hv_DeltaR = new HTuple(), hv_DeltaC = new HTuple();
            HTuple hv_Phi = new HTuple(), hv_Length1 = new HTuple();
            HTuple hv_Length2 = new HTuple(), hv_MeasureHandle = new HTuple();
            HTuple hv_RowEdge = new HTuple(), hv_ColumnEdge = new HTuple();
            HTuple hv_Amplitude = new HTuple(), hv_Distance = new HTuple();

            // The outputs start empty so they are assigned even if an operator below throws.
            hv_Row = new HTuple();
            hv_Column = new HTuple();
            try
            {
                hv_Width.Dispose(); hv_Height.Dispose();
                HOperatorSet.GetImageSize(ho_Image, out hv_Width, out hv_Height);

                hv_Threshold.Dispose();
                hv_Threshold = new HTuple(hv_TestThreshold);

                hv_MeasureLength2.Dispose();
                // Fixed half-width of 2 pixels across the segment, so each profile value averages
                // about 5 pixels.
                hv_MeasureLength2 = 2;
                // This sets a HALCON system parameter, not a local one, and it is not restored
                // before the method returns.
                HOperatorSet.SetSystem("int_zooming", "false");

                hv_Row1.Dispose();
                hv_Row1 = new HTuple(hv_StartRow);
                hv_Col1.Dispose();
                hv_Col1 = new HTuple(hv_StartCol);
                hv_Row2.Dispose();
                hv_Row2 = new HTuple(hv_EndRow);
                hv_Col2.Dispose();
                hv_Col2 = new HTuple(hv_EndCol);

                hv_r.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Same centre, angle and half-length construction as in Get_Max_Min_Point, so
                    // the rectangle runs from the start point to the end point.
                    hv_r = 0.5 * (hv_Row1 + hv_Row2);
                }
                hv_c.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_c = 0.5 * (hv_Col1 + hv_Col2);
                }
                hv_DeltaR.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_DeltaR = hv_Row1 - hv_Row2;
                }
                hv_DeltaC.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_DeltaC = hv_Col2 - hv_Col1;
                }
                hv_Phi.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_Phi = hv_DeltaR.TupleAtan2(hv_DeltaC);
                }
                hv_Length1.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_Length1 = 0.5 * ((hv_DeltaR * hv_DeltaR) + (hv_DeltaC * hv_DeltaC)).TupleSqrt();
                }
                hv_Length2.Dispose();
                hv_Length2 = new HTuple(hv_MeasureLength2);
                hv_MeasureHandle.Dispose();
                // Bicubic interpolation samples the profile at sub-pixel positions, unlike the
                // nearest-neighbour sampling in Get_Max_Min_Point.
                HOperatorSet.GenMeasureRectangle2(hv_r, hv_c, hv_Phi, hv_Length1, hv_Length2, hv_Width, hv_Height, "bicubic", out hv_MeasureHandle);
                hv_RowEdge.Dispose(); hv_ColumnEdge.Dispose(); hv_Amplitude.Dispose(); hv_Distance.Dispose();
                // MeasurePos smooths with sigma 4. It keeps edges whose amplitude exceeds
                // hv_Threshold in magnitude and that match hv_TestTransition, and with "last" it
                // returns only the edge farthest along the start-to-end direction. If no edge
                // qualifies, the row and column tuples are empty, and so are the outputs.
                HOperatorSet.MeasurePos(ho_Image, hv_MeasureHandle, 4, hv_Threshold, hv_TestTransition, "last", out hv_RowEdge, out hv_ColumnEdge, out hv_Amplitude, out hv_Distance);
                hv_Row.Dispose();
                hv_Row = new HTuple(hv_RowEdge);
                hv_Column.Dispose();
                hv_Column = new HTuple(hv_ColumnEdge);

                // Disposes every local's native HALCON memory; hv_Row and hv_Column are left for
                // the caller.
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_Threshold.Dispose();
                hv_MeasureLength2.Dispose();
                hv_Row1.Dispose();
                hv_Col1.Dispose();
                hv_Row2.Dispose();
                hv_Col2.Dispose();
                hv_r.Dispose();
                hv_c.Dispose();
                hv_DeltaR.Dispose();
                hv_DeltaC.Dispose();
                hv_Phi.Dispose();
                hv_Length1.Dispose();
                hv_Length2.Dispose();
                hv_MeasureHandle.Dispose();
                hv_RowEdge.Dispose();
                hv_ColumnEdge.Dispose();
                hv_Amplitude.Dispose();
                hv_Distance.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException1)
            {
                // On a HALCON error the locals are disposed and the exception is rethrown
                // unchanged.
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_Threshold.Dispose();
                hv_MeasureLength2.Dispose();
                hv_Row1.Dispose();
                hv_Col1.Dispose();
                hv_Row2.Dispose();
                hv_Col2.Dispose();
                hv_r.Dispose();
                hv_c.Dispose();
                hv_DeltaR.Dispose();
                hv_DeltaC.Dispose();
                hv_Phi.Dispose();
                hv_Length1.Dispose();
                hv_Length2.Dispose();
                hv_MeasureHandle.Dispose();
                hv_RowEdge.Dispose();
                hv_ColumnEdge.Dispose();
                hv_Amplitude.Dispose();
                hv_Distance.Dispose();

                throw HDevExpDefaultException1;
            }
        }
    }
}
