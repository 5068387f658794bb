/*
 * Finds edge points along horizontal image rows with HALCON 1D measuring, and pairs contour points
 * by column. Get_PointsAndLength lays a 320-pixel horizontal measure rectangle around a given
 * point. It adjusts the smoothing sigma over up to six passes until exactly eight edges are found,
 * then returns their positions and the seven gaps between them. Get_Right_Point makes one pass
 * from just right of a start point to the image's right border and returns the first edge of the
 * requested polarity. Get_Min_Distance gives, for each point of one column list, the nearest index
 * in a second list; the measuring methods each set the process-wide int_zooming parameter (true
 * and false respectively) and leave it set, so whichever runs last decides it for later operators.
 */
using HalconDotNet;

namespace RalroRex
{
    internal partial class XD_SeamSize
    {
        /// <summary>
        /// For each entry of hv_UpColumns, finds the index or indices in hv_NewColumns with the
        /// smallest absolute column difference and appends them to hv_Indices. hv_UpRows only sets
        /// how many entries are visited and hv_NewRows is not read, so matching is by column alone.
        /// Ties append every matching index, so hv_Indices can then be longer than hv_UpRows and no
        /// longer lines up with it entry for entry.
        /// </summary>
        private void Get_Min_Distance(HTuple hv_UpRows, HTuple hv_UpColumns, HTuple hv_NewRows, HTuple hv_NewColumns, out HTuple hv_Indices)
        {
            HTuple hv_MinDistances = new HTuple();
            HTuple hv_Index = new HTuple();
            HTuple hv_Distance = new HTuple();
            HTuple hv_AbsDistance = new HTuple();
            HTuple hv_MinValue = new HTuple();
            HTuple hv_Find = new HTuple();

            // Initialize local and output iconic variables 
            hv_Indices = new HTuple();
            try
            {
                hv_Indices.Dispose();
                hv_Indices = new HTuple();
                hv_MinDistances.Dispose();
                hv_MinDistances = new HTuple();
                hv_Index = 0;
                // Example: UpColumns [10, 50] against NewColumns [12, 48, 8]. The first pass gives
                // |10-[12,48,8]| = [2,38,2], with minimum 2 at [0,2]. The second gives [38,2,42],
                // with minimum 2 at [1]. hv_Indices ends as [0,2,1]. An empty hv_UpRows skips the
                // loop and leaves hv_Indices empty.
                while ((int)(hv_Index) <= (int)((new HTuple(hv_UpRows.TupleLength())) - 1))
                {
                    //两轮廓点Y轴方向绝对距离 判断垂线 Min_Distance
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // Subtracting one selected value from the whole tuple works element-wise,
                        // giving one signed column difference per entry of hv_NewColumns.
                        hv_Distance.Dispose();
                        HOperatorSet.TupleSub(hv_UpColumns.TupleSelect(hv_Index),
                            hv_NewColumns, out hv_Distance);
                    }
                    hv_AbsDistance.Dispose();
                    HOperatorSet.TupleAbs(hv_Distance, out hv_AbsDistance);

                    //一个轮廓点最近距离 相对焊缝 垂线 min_index
                    hv_MinValue.Dispose();
                    HOperatorSet.TupleMin(hv_AbsDistance, out hv_MinValue);
                    hv_Find.Dispose();
                    // TupleFind returns every position equal to the minimum, not just the first,
                    // which is how ties yield more than one index.
                    HOperatorSet.TupleFind(hv_AbsDistance, hv_MinValue, out hv_Find);

                    //返回相对轮廓点的垂直点索引
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // Concatenate into a temporary, then dispose the old tuple before
                        // replacing it, so the previous HALCON tuple is released instead of
                        // waiting for the garbage collector.
                        HTuple ExpTmpLocalVar_Indices = hv_Indices.TupleConcat(
                            hv_Find);
                        hv_Indices.Dispose();
                        hv_Indices = ExpTmpLocalVar_Indices;
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        HTuple ExpTmpLocalVar_MinDistances = hv_MinDistances.TupleConcat(hv_MinValue);
                        hv_MinDistances.Dispose();
                        hv_MinDistances = ExpTmpLocalVar_MinDistances;
                    }
                    hv_Index = (int)hv_Index + 1;
                }

                // Locals are released on both the normal and the exception path; hv_Indices is
                // left alive because it goes out to the caller.
                hv_MinDistances.Dispose();
                hv_Index.Dispose();
                hv_Distance.Dispose();
                hv_AbsDistance.Dispose();
                hv_MinValue.Dispose();
                hv_Find.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // On a HALCON error the locals are freed and the same exception is thrown on to
                // the caller.
                hv_MinDistances.Dispose();
                hv_Index.Dispose();
                hv_Distance.Dispose();
                hv_AbsDistance.Dispose();
                hv_MinValue.Dispose();
                hv_Find.Dispose();

                throw HDevExpDefaultException;
            }
        }

        /// <summary>
        /// Measures edges on row hv_Row in a fixed window from hv_Column-10 to hv_Column+310.
        /// Returns the edges' rows, columns and the distances between neighbouring edges, or three
        /// empty tuples when a count of eight is never reached.
        /// </summary>
        private void Get_PointsAndLength(HObject ho_image, HTuple hv_Row, HTuple hv_Column, out HTuple hv_ResultLengths, out HTuple hv_ResultRows, out HTuple hv_ResultColumns)
        {
            // Local iconic variables

            HObject ho_ImageCopy = null;
            HObject ho_Cross = null;

            // Local control variables

            HTuple hv_Sigma = new HTuple(), hv_Transition = new HTuple();
            HTuple hv_StartRow = new HTuple(), hv_StartColumn = new HTuple();
            HTuple hv_EndRow = new HTuple(), hv_EndColumn = new HTuple();
            HTuple hv_RowsArray = new HTuple(), hv_ColumnsArray = new HTuple();
            HTuple hv_RowDiff = new HTuple(), hv_ColumnDiff = new HTuple();
            HTuple hv_Phi = new HTuple(), hv_Length1 = new HTuple();
            HTuple hv_MeasureWidth = new HTuple(), hv_Width = new HTuple();
            HTuple hv_Height = new HTuple(), hv_MeasureHandle = new HTuple();
            HTuple hv_Index = new HTuple();
            HTuple hv_PositionRows = new HTuple(), hv_PositionColumns = new HTuple();
            HTuple hv_Amplitude = new HTuple(), hv_Lengths = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_ImageCopy);
            HOperatorSet.GenEmptyObj(out ho_Cross);
            hv_ResultLengths = new HTuple();
            hv_ResultRows = new HTuple();
            hv_ResultColumns = new HTuple();
            try
            {
                // Outputs restart empty, so an empty tuple is how the caller sees that no result
                // was found.
                hv_ResultRows.Dispose();
                hv_ResultRows = new HTuple();
                hv_ResultColumns.Dispose();
                hv_ResultColumns = new HTuple();
                hv_ResultLengths.Dispose();
                hv_ResultLengths = new HTuple();
                //测量Y轴偏差 垂直像素
                hv_Sigma.Dispose();
                // Starting smoothing for the edge filter; the loop below raises or lowers it to
                // steer the edge count towards eight.
                hv_Sigma = 2;
                hv_Transition.Dispose();
                // This value is used only as the measure rectangle's half-width (hv_MeasureWidth),
                // so 15 gives a band 30 pixels high averaged at each profile position.
                hv_Transition = 15;
                // int_zooming is a global HALCON system parameter; it stays true after this method
                // returns and affects later operators until something changes it.
                HOperatorSet.SetSystem("int_zooming", "true");

                hv_StartRow.Dispose();
                hv_StartRow = new HTuple(hv_Row);
                hv_StartColumn.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_StartColumn = hv_Column - 10;
                }
                hv_EndRow.Dispose();
                hv_EndRow = new HTuple(hv_Row);
                hv_EndColumn.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // The window spans 320 columns: with hv_Column = 100 it runs from 90 to 410.
                    hv_EndColumn = hv_Column + 310;
                }
                hv_RowsArray.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // The rectangle centre is the window midpoint: row hv_Row, column
                    // hv_Column+150 (250 in the example).
                    hv_RowsArray = 0.5 * (hv_StartRow + hv_EndRow);
                }
                hv_ColumnsArray.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_ColumnsArray = 0.5 * (hv_StartColumn + hv_EndColumn);
                }
                hv_RowDiff.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_RowDiff = hv_StartRow - hv_EndRow;
                }
                hv_ColumnDiff.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_ColumnDiff = hv_EndColumn - hv_StartColumn;
                }
                //判断方向 该坐标系下 用列边2半 对应参数
                hv_Phi.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // With equal start and end rows, RowDiff is 0 and ColumnDiff is 320, so Phi =
                    // atan2(0, 320) = 0 and the profile runs along increasing columns. Start minus
                    // end is used for rows because image rows grow downward.
                    hv_Phi = hv_RowDiff.TupleAtan2(hv_ColumnDiff);
                }
                hv_Length1.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Half the segment length, 0.5*sqrt(0^2+320^2) = 160, becomes the rectangle's
                    // Length1.
                    hv_Length1 = 0.5 * ((hv_RowDiff * hv_RowDiff) + (hv_ColumnDiff * hv_ColumnDiff)).TupleSqrt();
                }
                hv_MeasureWidth.Dispose();
                hv_MeasureWidth = new HTuple(hv_Transition);
                hv_Width.Dispose();
                hv_Height.Dispose();
                // Image width and height are handed to the measure object, which is set up for
                // images of this size.
                HOperatorSet.GetImageSize(ho_image, out hv_Width, out hv_Height);
                hv_MeasureHandle.Dispose();
                // nearest_neighbor sampling takes pixel values without interpolation; the handle
                // is built once and reused by every pass of the loop.
                HOperatorSet.GenMeasureRectangle2(hv_RowsArray, hv_ColumnsArray, hv_Phi, hv_Length1,
                    hv_MeasureWidth, hv_Width, hv_Height, "nearest_neighbor", out hv_MeasureHandle);
                ho_ImageCopy.Dispose();
                // Measuring runs on a copy of the first image object (index 1, one object) instead
                // of on ho_image itself.
                HOperatorSet.CopyObj(ho_image, out ho_ImageCopy, 1, 1);
                // At most six passes (Index 0 to 5). A sigma change made in the sixth pass is
                // never measured, so the check after the loop sees the sixth pass's edges.
                for (hv_Index = 0; (int)hv_Index <= 5; hv_Index = (int)hv_Index + 1)
                {
                    hv_PositionRows.Dispose(); hv_PositionColumns.Dispose(); hv_Amplitude.Dispose(); hv_Lengths.Dispose();
                    // Amplitude threshold 5, with transition and selection both "all", so
                    // light-to-dark and dark-to-light edges both count; hv_Lengths receives the
                    // distances between consecutive edges.
                    HOperatorSet.MeasurePos(ho_ImageCopy, hv_MeasureHandle, 5, hv_Sigma, "all", "all",
                        out hv_PositionRows, out hv_PositionColumns, out hv_Amplitude, out hv_Lengths);
                    ho_Cross.Dispose();
                    HOperatorSet.GenCrossContourXld(out ho_Cross, hv_PositionRows, hv_PositionColumns,
                        6, 0.7);
                    // Exactly eight edges is the accepted result; the loop stops with that pass's
                    // positions still in hv_PositionRows.
                    if ((int)(new HTuple(((new HTuple(hv_PositionRows.TupleLength())).TupleEqual(
                        8)))) != 0)
                    {
                        break;
                    }
                    // Too many edges: one more unit of smoothing damps weaker edges. Example:
                    // sigma 2 finds 10 edges, so the next pass uses 3.
                    if ((int)(new HTuple(((new HTuple(hv_PositionRows.TupleLength())).TupleGreater(
                        8)))) != 0)
                    {
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            HTuple ExpTmpLocalVar_Sigma = hv_Sigma + 1;
                            hv_Sigma.Dispose();
                            hv_Sigma = ExpTmpLocalVar_Sigma;
                        }
                    }
                    else if ((int)(new HTuple(((new HTuple(hv_PositionRows.TupleLength())).TupleLess(
                        8)))) != 0)
                    {
                        // Too few edges: sigma drops by 3, a larger step than the increase, and is
                        // then clamped. For example, 5 becomes 2, while 3 becomes 0 and is raised
                        // to 1.
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            HTuple ExpTmpLocalVar_Sigma = hv_Sigma - 3;
                            hv_Sigma.Dispose();
                            hv_Sigma = ExpTmpLocalVar_Sigma;
                        }
                        // The clamp keeps sigma at least 1, so the next MeasurePos call always
                        // gets a positive smoothing value.
                        if ((int)(new HTuple(hv_Sigma.TupleLess(1))) != 0)
                        {
                            hv_Sigma.Dispose();
                            hv_Sigma = 1;
                        }
                    }
                }
                // Only a final count of exactly eight fills the outputs: eight rows, eight columns
                // and seven distances. Any other count leaves all three empty.
                if ((int)(new HTuple(((new HTuple(hv_PositionRows.TupleLength())).TupleEqual(
                    8)))) != 0)
                {
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        HTuple ExpTmpLocalVar_ResultRows = hv_ResultRows.TupleConcat(
                            hv_PositionRows);
                        hv_ResultRows.Dispose();
                        hv_ResultRows = ExpTmpLocalVar_ResultRows;
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        HTuple ExpTmpLocalVar_ResultColumns = hv_ResultColumns.TupleConcat(
                            hv_PositionColumns);
                        hv_ResultColumns.Dispose();
                        hv_ResultColumns = ExpTmpLocalVar_ResultColumns;
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        HTuple ExpTmpLocalVar_ResultLengths = hv_ResultLengths.TupleConcat(
                            hv_Lengths);
                        hv_ResultLengths.Dispose();
                        hv_ResultLengths = ExpTmpLocalVar_ResultLengths;
                    }
                }

                // Every local is released; the three result tuples are not, since the caller owns
                // them.
                ho_ImageCopy.Dispose();
                ho_Cross.Dispose();
                hv_Sigma.Dispose();
                hv_Transition.Dispose();
                hv_StartRow.Dispose();
                hv_StartColumn.Dispose();
                hv_EndRow.Dispose();
                hv_EndColumn.Dispose();
                hv_RowsArray.Dispose();
                hv_ColumnsArray.Dispose();
                hv_RowDiff.Dispose();
                hv_ColumnDiff.Dispose();
                hv_Phi.Dispose();
                hv_Length1.Dispose();
                hv_MeasureWidth.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_MeasureHandle.Dispose();
                hv_Index.Dispose();
                hv_PositionRows.Dispose();
                hv_PositionColumns.Dispose();
                hv_Amplitude.Dispose();
                hv_Lengths.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // On a HALCON error every local is released and the exception is thrown on
                // unchanged.
                ho_ImageCopy.Dispose();
                ho_Cross.Dispose();
                hv_Sigma.Dispose();
                hv_Transition.Dispose();
                hv_StartRow.Dispose();
                hv_StartColumn.Dispose();
                hv_EndRow.Dispose();
                hv_EndColumn.Dispose();
                hv_RowsArray.Dispose();
                hv_ColumnsArray.Dispose();
                hv_RowDiff.Dispose();
                hv_ColumnDiff.Dispose();
                hv_Phi.Dispose();
                hv_Length1.Dispose();
                hv_MeasureWidth.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_MeasureHandle.Dispose();
                hv_Index.Dispose();
                hv_PositionRows.Dispose();
                hv_PositionColumns.Dispose();
                hv_Amplitude.Dispose();
                hv_Lengths.Dispose();

                throw HDevExpDefaultException;
            }
        }

        /// <summary>
        /// Finds the first edge of polarity hv_MeasureTransition on row hv_StartRow, searching from
        /// hv_StartColumn+5 to the image's right border, and returns its row and column. Both
        /// outputs are empty if no edge passes the threshold.
        /// </summary>
        private void Get_Right_Point(HObject ho_Image, HTuple hv_StartRow, HTuple hv_StartColumn,
            HTuple hv_MeasureTransition, out HTuple hv_PointRow, out HTuple hv_PointColumn)
        {
            // Local iconic variables 
            HObject ho_Image1 = new HObject(ho_Image);
            // Local control variables 
            HTuple hv_Width = new HTuple(), hv_Height = new HTuple();
            HTuple hv_Sigma = new HTuple(), hv_Transition = new HTuple();
            HTuple hv_StartRow1 = new HTuple(), hv_StartColumn2 = new HTuple();
            HTuple hv_EndRow1 = new HTuple(), hv_EndCol2 = new HTuple();
            HTuple hv_RowsArray = new HTuple(), hv_ColumnsArray = new HTuple();
            HTuple hv_RowDiff = new HTuple(), hv_ColumnDiff = new HTuple();
            HTuple hv_PhiArray = new HTuple(), hv_RectLengthArray = new HTuple();
            HTuple hv_MeasureWidth3 = new HTuple(), hv_MeasureArrayHandle2 = new HTuple();
            HTuple hv_RowEdge = new HTuple(), hv_ColumnEdge = new HTuple();
            HTuple hv_Amplitude = new HTuple(), hv_Distance = new HTuple();
            // Initialize local and output iconic variables 
            hv_PointRow = new HTuple();
            hv_PointColumn = new HTuple();
            try
            {
                hv_Width.Dispose();
                hv_Height.Dispose();
                // The image width sets the far end of the search, so the profile always reaches
                // the right border whatever the start column.
                HOperatorSet.GetImageSize(ho_Image1, out hv_Width, out hv_Height);
                hv_Sigma.Dispose();
                hv_Sigma = 2;
                hv_Transition.Dispose();
                hv_Transition = 10;
                // Sets the global int_zooming parameter to false and leaves it so, the opposite of
                // Get_PointsAndLength.
                HOperatorSet.SetSystem("int_zooming", "false");
                hv_StartRow1.Dispose();
                hv_StartRow1 = new HTuple(hv_StartRow);
                hv_StartColumn2.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // The search starts 5 columns right of the given point, so an edge at the
                    // start column itself lies before the profile begins.
                    hv_StartColumn2 = hv_StartColumn + 5;
                }
                hv_EndRow1.Dispose();
                hv_EndRow1 = new HTuple(hv_StartRow);
                hv_EndCol2.Dispose();
                hv_EndCol2 = new HTuple(hv_Width);
                hv_RowsArray.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_RowsArray = 0.5 * (hv_StartRow1 + hv_EndRow1);
                }
                hv_ColumnsArray.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Example: width 640 and hv_StartColumn 100 give a segment from column 105 to
                    // 640, centre column 372.5, Phi 0 and Length1 267.5.
                    hv_ColumnsArray = 0.5 * (hv_StartColumn2 + hv_EndCol2);
                }
                hv_RowDiff.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_RowDiff = hv_StartRow1 - hv_EndRow1;
                }
                hv_ColumnDiff.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_ColumnDiff = hv_EndCol2 - hv_StartColumn2;
                }
                hv_PhiArray.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Rows are equal, so Phi is 0 while the start lies left of the border. If
                    // hv_StartColumn+5 exceeded the width, ColumnDiff would be negative and atan2
                    // would give pi, turning the profile leftward.
                    hv_PhiArray = hv_RowDiff.TupleAtan2(hv_ColumnDiff);
                }
                hv_RectLengthArray.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_RectLengthArray = 0.5 * ((hv_RowDiff * hv_RowDiff) + (hv_ColumnDiff * hv_ColumnDiff)).TupleSqrt();
                }

                hv_MeasureWidth3.Dispose();
                // Half-width 10 here gives a band 20 pixels high, narrower than the 15 used by
                // Get_PointsAndLength.
                hv_MeasureWidth3 = new HTuple(hv_Transition);
                hv_MeasureArrayHandle2.Dispose();
                // bicubic interpolation samples between pixels along the profile, unlike the
                // nearest_neighbor sampling in Get_PointsAndLength.
                HOperatorSet.GenMeasureRectangle2(hv_RowsArray, hv_ColumnsArray, hv_PhiArray,
                    hv_RectLengthArray, hv_MeasureWidth3, hv_Width, hv_Height, "bicubic", out hv_MeasureArrayHandle2);
                HObject ho_ImageCopy;
                // ho_Image1 is replaced by a copy of its first object, and the old wrapper is
                // disposed before the swap so it is not leaked.
                HOperatorSet.CopyObj(ho_Image1, out ho_ImageCopy, 1, 1);
                ho_Image1.Dispose();
                ho_Image1 = ho_ImageCopy;
                hv_RowEdge.Dispose(); hv_ColumnEdge.Dispose(); hv_Amplitude.Dispose(); hv_Distance.Dispose();
                // Threshold 1 accepts even weak edges, and hv_MeasureTransition chooses the
                // polarity. "first" keeps only the edge nearest the profile start, the leftmost
                // one right of the start point.
                HOperatorSet.MeasurePos(ho_Image1, hv_MeasureArrayHandle2, 1, hv_Sigma, hv_MeasureTransition,
                    "first", out hv_RowEdge, out hv_ColumnEdge, out hv_Amplitude, out hv_Distance);
                hv_PointRow.Dispose();
                // Each output holds one value when an edge was found and none otherwise.
                hv_PointRow = new HTuple(hv_RowEdge);
                hv_PointColumn.Dispose();
                hv_PointColumn = new HTuple(hv_ColumnEdge);

                ho_Image1.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_Sigma.Dispose();
                hv_Transition.Dispose();
                hv_StartRow1.Dispose();
                hv_StartColumn2.Dispose();
                hv_EndRow1.Dispose();
                hv_EndCol2.Dispose();
                hv_RowsArray.Dispose();
                hv_ColumnsArray.Dispose();
                hv_RowDiff.Dispose();
                hv_ColumnDiff.Dispose();
                hv_PhiArray.Dispose();
                hv_RectLengthArray.Dispose();
                hv_MeasureWidth3.Dispose();
                hv_MeasureArrayHandle2.Dispose();
                hv_RowEdge.Dispose();
                hv_ColumnEdge.Dispose();
                hv_Amplitude.Dispose();
                hv_Distance.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // On a HALCON error every local, including the image copy, is released and the
                // exception is thrown on to the caller.
                ho_Image1.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_Sigma.Dispose();
                hv_Transition.Dispose();
                hv_StartRow1.Dispose();
                hv_StartColumn2.Dispose();
                hv_EndRow1.Dispose();
                hv_EndCol2.Dispose();
                hv_RowsArray.Dispose();
                hv_ColumnsArray.Dispose();
                hv_RowDiff.Dispose();
                hv_ColumnDiff.Dispose();
                hv_PhiArray.Dispose();
                hv_RectLengthArray.Dispose();
                hv_MeasureWidth3.Dispose();
                hv_MeasureArrayHandle2.Dispose();
                hv_RowEdge.Dispose();
                hv_ColumnEdge.Dispose();
                hv_Amplitude.Dispose();
                hv_Distance.Dispose();

                throw HDevExpDefaultException;
            }
        }
    }
}
