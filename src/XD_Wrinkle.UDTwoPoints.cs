/*
 * Finds, along a line from a start point to an end point, the strongest rising and the strongest
 * falling gray-value edge, and returns each as an image row and column. Get_UD_TwoPoints lays a
 * measure rectangle over the line and projects the image onto the rectangle's axis. It then
 * smooths that profile and takes its first derivative. Consecutive derivative extrema are grouped
 * by sign, and each group is reduced to one position and a signed amplitude. The strongest
 * positive group gives at most one point in the P outputs, and the strongest negative group gives
 * at most one in the N outputs, each mapped from profile position back to image coordinates.
 * Get_TestRegion_COPY_1 assigns an empty object or an empty tuple to each of its outputs.
 */
using HalconDotNet;
using PRLib;

namespace RalroRex
{
    partial class XD_Wrinkle
    {
        // Local procedures
        private void Get_TestRegion_COPY_1(HObject ho_Image, out HObject ho_LocationContour,
            out HObject ho_OutRegion, out HObject ho_OutImage, HTuple hv_PointNumber, HTuple hv_StartLocation,
            HTuple hv_IsTestPara, out HTuple hv_IsOk, out HTuple hv_errorMessage)
        {
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_LocationContour);
            // Out parameters must be assigned before the method returns, so each iconic output is
            // set to an empty object.
            HOperatorSet.GenEmptyObj(out ho_OutRegion);
            HOperatorSet.GenEmptyObj(out ho_OutImage);

            // IsOk and errorMessage come back as empty tuples that hold no element for a caller to
            // read.
            hv_IsOk = new HTuple();
            hv_errorMessage = new HTuple();
        }

        /// <summary>
        /// The P outputs get the image point of the strongest positive derivative extremum on the
        /// segment from (StartRow, StartColumn) to (EndRow, EndColumn), and the N outputs get the
        /// point of the strongest negative one. Each output holds zero or one element.
        /// MeasureLength2 is the half-width of the measure rectangle across the line, and
        /// MeasureSigma is the Gaussian smoothing applied to the profile. A HalconException is
        /// rethrown after the local tuples are released.
        /// </summary>
        private void Get_UD_TwoPoints(HObject ho_Image, HTuple hv_StartRow, HTuple hv_StartColumn,
            HTuple hv_EndRow, HTuple hv_EndColumn, HTuple hv_MeasureLength2, HTuple hv_MeasureSigma,
            out HTuple hv_out_P_Rows, out HTuple hv_out_P_Columns, out HTuple hv_out_N_Rows,
            out HTuple hv_out_N_Columns)
        {
            // Local control variables 
            HTuple hv_Row1 = new HTuple(), hv_Column1 = new HTuple();
            // Every local is a native HALCON tuple, and each one is disposed in both the success
            // block and the catch block, so a new local must be added to both lists.
            HTuple hv_Row2 = new HTuple(), hv_Column2 = new HTuple(), hv_RowC = new HTuple();
            HTuple hv_ColumnC = new HTuple(), hv_DeltaRow = new HTuple(), hv_DeltaColumn = new HTuple();
            HTuple hv_Phi = new HTuple(), hv_Length = new HTuple();
            HTuple hv_MeasureLength = new HTuple(), hv_Width = new HTuple();
            HTuple hv_Height = new HTuple(), hv_MeasureHandle = new HTuple();
            HTuple hv_GrayValues = new HTuple(), hv_Sigma = new HTuple();
            HTuple hv_Function = new HTuple(), hv_SmoothedFunction = new HTuple();
            HTuple hv_Derivative = new HTuple(), hv_RowStart = new HTuple();
            HTuple hv_ColumnStart = new HTuple(), hv_RowEdge = new HTuple();
            HTuple hv_ColumnEdge = new HTuple(), hv_Min = new HTuple();
            HTuple hv_Max = new HTuple(), hv_Extrema = new HTuple();
            HTuple hv_ExtremaSorted = new HTuple(), hv_YValues = new HTuple();
            HTuple hv_Positions = new HTuple(), hv_Amplitudes = new HTuple();
            HTuple hv_GroupValues = new HTuple(), hv_GroupPositions = new HTuple();
            HTuple hv_Index = new HTuple(), hv_AbsGroupValues = new HTuple();
            HTuple hv_MaxAbs = new HTuple(), hv_MaxIndices = new HTuple();
            HTuple hv_MaxPositions = new HTuple(), hv_i = new HTuple();
            HTuple hv_MeanPosition = new HTuple(), hv_PosPositions = new HTuple();
            HTuple hv_PosAmplitudes = new HTuple(), hv_NegPositions = new HTuple();
            HTuple hv_NegAmplitudes = new HTuple(), hv_Index2 = new HTuple();
            HTuple hv_SortIndex = new HTuple(), hv_InverseIndex = new HTuple();
            HTuple hv_P_Rows = new HTuple(), hv_P_Columns = new HTuple();
            HTuple hv_K = new HTuple(), hv_NegSortIndex = new HTuple();
            HTuple hv_N_Rows = new HTuple(), hv_N_Columns = new HTuple();
            HTuple hv_P_Rows_Out = new HTuple(), hv_P_Columns_Out = new HTuple();
            HTuple hv_P_SortIndex = new HTuple(), hv_N_Rows_Out = new HTuple();
            HTuple hv_N_Columns_Out = new HTuple();

            // Initialize local and output iconic variables 
            hv_out_P_Rows = new HTuple();
            hv_out_P_Columns = new HTuple();
            hv_out_N_Rows = new HTuple();
            hv_out_N_Columns = new HTuple();
            // A HalconException thrown inside this block is caught only so the locals can be
            // released; it is then rethrown to the caller.
            try
            {
                // Each Dispose before a reassignment frees the native tuple the variable held;
                // here that is the empty tuple created in the declarations.
                hv_Row1.Dispose();
                // The profile runs from (Row1, Column1) toward (Row2, Column2), as the mapping
                // from profile positions back to image coordinates further down shows.
                hv_Row1 = new HTuple(hv_StartRow);
                hv_Column1.Dispose();
                hv_Column1 = new HTuple(hv_StartColumn);
                hv_Row2.Dispose();
                hv_Row2 = new HTuple(hv_EndRow);
                hv_Column2.Dispose();
                hv_Column2 = new HTuple(hv_EndColumn);
                //
                //Define measure rectangle.
                hv_RowC.Dispose();
                // HDevDisposeHelper releases the temporary tuples that the operator expressions
                // inside the using block create.
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // The measure rectangle is centred on the midpoint of the segment; from (100,
                    // 10) to (100, 50) the centre is (100, 30).
                    hv_RowC = 0.5 * (hv_Row1 + hv_Row2);
                }
                hv_ColumnC.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_ColumnC = 0.5 * (hv_Column1 + hv_Column2);
                }
                hv_DeltaRow.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // The row difference is taken as start minus end, the reverse of the column
                    // difference, because image rows grow downward while Phi counts with the row
                    // axis pointing up. For (100, 10) to (100, 50), DeltaRow is 0 and DeltaColumn
                    // is 40.
                    hv_DeltaRow = hv_Row1 - hv_Row2;
                }
                hv_DeltaColumn.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_DeltaColumn = hv_Column2 - hv_Column1;
                }
                hv_Phi.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // For the horizontal example Phi = atan2(0, 40) = 0. For a vertical segment
                    // from (10, 50) down to (60, 50), Phi = atan2(-50, 0) = -pi/2.
                    hv_Phi = hv_DeltaRow.TupleAtan2(hv_DeltaColumn);
                }
                hv_Length.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Length is half the segment length and becomes the rectangle's half-length
                    // along Phi, so the rectangle spans start to end. In the 40-pixel example it
                    // is 20.
                    hv_Length = 0.5 * (((hv_DeltaRow * hv_DeltaRow) + (hv_DeltaColumn * hv_DeltaColumn))).TupleSqrt();
                }
                hv_MeasureLength.Dispose();
                // MeasureLength2 becomes the half-width across the line; a wider rectangle
                // averages more pixels into each profile sample.
                hv_MeasureLength = new HTuple(hv_MeasureLength2);
                hv_Width.Dispose(); hv_Height.Dispose();
                HOperatorSet.GetImageSize(ho_Image, out hv_Width, out hv_Height);
                hv_MeasureHandle.Dispose();
                // The handle is built for an image of Width x Height and is created afresh on
                // every call. 'nearest_neighbor' samples the image without interpolating between
                // pixels.
                HOperatorSet.GenMeasureRectangle2(hv_RowC, hv_ColumnC, hv_Phi, hv_Length, hv_MeasureLength,
                    hv_Width, hv_Height, "nearest_neighbor", out hv_MeasureHandle);
                //
                hv_GrayValues.Dispose();
                // MeasureProjection averages the gray values across the rectangle's width, giving
                // one value per step along its length.
                HOperatorSet.MeasureProjection(ho_Image, hv_MeasureHandle, out hv_GrayValues);
                hv_Sigma.Dispose();
                hv_Sigma = new HTuple(hv_MeasureSigma);
                hv_Function.Dispose();
                // The profile becomes a 1D function whose x values are the sample indices 0, 1, 2
                // and so on. Every position found below is therefore a distance in samples from
                // the profile origin.
                HOperatorSet.CreateFunct1dArray(hv_GrayValues, out hv_Function);
                hv_SmoothedFunction.Dispose();
                // Gaussian smoothing with MeasureSigma damps noise before differentiation, and a
                // larger sigma can merge nearby edges into one extremum.
                HOperatorSet.SmoothFunct1dGauss(hv_Function, hv_Sigma, out hv_SmoothedFunction);
                hv_Derivative.Dispose();
                // In the first derivative, a positive value means the gray values rise along the
                // profile and a negative value means they fall.
                HOperatorSet.DerivateFunct1d(hv_SmoothedFunction, "first", out hv_Derivative);
                hv_RowStart.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // RowStart and ColumnStart are the profile origin: the centre, rounded to
                    // whole pixels, moved back by floor(Length) against Phi. In the horizontal
                    // example RowStart = 100 + 20*sin 0 = 100 and ColumnStart = 30 - 20*cos 0 =
                    // 10, which is the start point. In the vertical example RowStart = 35 +
                    // 25*sin(-pi/2) = 10. With a fractional Length or centre, the origin can sit
                    // up to about a pixel from the start point.
                    hv_RowStart = ((hv_RowC + 0.5)).TupleFloor() + ((hv_Length.TupleFloor()) * (hv_Phi.TupleSin()));
                }
                hv_ColumnStart.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_ColumnStart = ((hv_ColumnC + 0.5)).TupleFloor() - ((hv_Length.TupleFloor()) * (hv_Phi.TupleCos()));
                }
                //
                hv_Min.Dispose(); hv_Max.Dispose();
                // The derivative's extrema are the candidate edges. 'strict_min_max' returns
                // strict local minima and maxima only, and 'true' asks for interpolated,
                // sub-sample positions.
                HOperatorSet.LocalMinMaxFunct1d(hv_Derivative, "strict_min_max", "true", out hv_Min,
                    out hv_Max);
                hv_Extrema.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_Extrema = new HTuple();
                    // Minima and maxima come back in separate tuples, so they are joined and
                    // sorted into profile order, which the sign grouping below relies on.
                    hv_Extrema = hv_Extrema.TupleConcat(hv_Min, hv_Max);
                }
                hv_ExtremaSorted.Dispose();
                HOperatorSet.TupleSort(hv_Extrema, out hv_ExtremaSorted);
                hv_YValues.Dispose();
                // These are the derivative values at each sorted position, so YValues[i] belongs
                // to ExtremaSorted[i]; 'constant' sets how positions at the function's border are
                // read.
                HOperatorSet.GetYValueFunct1d(hv_Derivative, hv_ExtremaSorted, "constant", out hv_YValues);
                hv_Positions.Dispose();
                // Positions and Amplitudes receive one entry per closed sign group, while
                // GroupValues and GroupPositions hold the group that is currently open.
                hv_Positions = new HTuple();
                hv_Amplitudes.Dispose();
                hv_Amplitudes = new HTuple();
                hv_GroupValues.Dispose();
                hv_GroupValues = new HTuple();
                hv_GroupPositions.Dispose();
                hv_GroupPositions = new HTuple();
                // The loop walks the extrema in profile order and splits them into runs of the
                // same sign, with zero counting as positive. Each run is reduced to the mean
                // position of its largest-magnitude members and to that magnitude carrying the
                // run's sign. For example, values [3, 5, -2, -7, -7, 4] at positions [10, 12, 20,
                // 22, 24, 30] form the runs [3, 5], [-2, -7, -7] and [4]. They give Positions [12,
                // 23, 30] and Amplitudes [5, -7, 4].
                for (hv_Index = 0; (int)hv_Index <= (int)((new HTuple(hv_YValues.TupleLength())) - 1); hv_Index = (int)hv_Index + 1)
                {
                    // The open group is empty only at index 0, and that case goes to the outer
                    // else branch; from then on there is always a group to compare with.
                    if ((int)(new HTuple((new HTuple(hv_GroupValues.TupleLength())).TupleGreater(0))) != 0)
                    {
                        // A value with the same sign as the group's first member (both negative,
                        // or both zero or above) extends the group. Otherwise the group is closed
                        // and a new one is opened.
                        if ((int)(((hv_YValues.TupleSelect(hv_Index).TupleLess(0)).TupleAnd(hv_GroupValues.TupleSelect(
                            0).TupleLess(0))).TupleOr((hv_YValues.TupleSelect(hv_Index).TupleGreaterEqual(
                            0)).TupleAnd(hv_GroupValues.TupleSelect(0).TupleGreaterEqual(0)))) != 0)
                        {
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                HTuple ExpTmpLocalVar_GroupValues = hv_GroupValues.TupleConcat(hv_YValues.TupleSelect(hv_Index));
                                hv_GroupValues.Dispose();
                                hv_GroupValues = ExpTmpLocalVar_GroupValues;
                            }
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                HTuple ExpTmpLocalVar_GroupPositions = hv_GroupPositions.TupleConcat(hv_ExtremaSorted.TupleSelect(hv_Index));
                                hv_GroupPositions.Dispose();
                                hv_GroupPositions = ExpTmpLocalVar_GroupPositions;
                            }
                            // The last extremum joined the open group, so that group is closed
                            // here. No sign change follows to trigger it; a group of one that the
                            // last extremum opens is closed at the end of the loop.
                            if ((int)(new HTuple(hv_Index.TupleEqual((new HTuple(hv_YValues.TupleLength()
                                )) - 1))) != 0)
                            {
                                hv_AbsGroupValues.Dispose();
                                // The largest magnitude in the group is found, and TupleFind
                                // returns every index that holds it. Ties are averaged, so -7 at
                                // positions 22 and 24 gives 23.
                                HOperatorSet.TupleAbs(hv_GroupValues, out hv_AbsGroupValues);
                                hv_MaxAbs.Dispose();
                                HOperatorSet.TupleMax(hv_AbsGroupValues, out hv_MaxAbs);
                                hv_MaxIndices.Dispose();
                                HOperatorSet.TupleFind(hv_AbsGroupValues, hv_MaxAbs, out hv_MaxIndices);
                                hv_MaxPositions.Dispose();
                                hv_MaxPositions = new HTuple();
                                for (hv_i = 0; (int)hv_i <= (int)((new HTuple(hv_MaxIndices.TupleLength())) - 1); hv_i = (int)hv_i + 1)
                                {
                                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                    {
                                        HTuple ExpTmpLocalVar_MaxPositions = hv_MaxPositions.TupleConcat(hv_GroupPositions.TupleSelect(
                                            hv_MaxIndices.TupleSelect(hv_i)));
                                        hv_MaxPositions.Dispose();
                                        hv_MaxPositions = ExpTmpLocalVar_MaxPositions;
                                    }
                                }
                                hv_MeanPosition.Dispose();
                                HOperatorSet.TupleMean(hv_MaxPositions, out hv_MeanPosition);
                                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                {
                                    HTuple ExpTmpLocalVar_Positions = hv_Positions.TupleConcat(hv_MeanPosition);
                                    hv_Positions.Dispose();
                                    hv_Positions = ExpTmpLocalVar_Positions;
                                }
                                // All members share the sign of the first member, so the stored
                                // amplitude is the largest magnitude carrying that sign.
                                if ((int)(new HTuple(hv_GroupValues.TupleSelect(0).TupleLess(0))) != 0)
                                {
                                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                    {
                                        HTuple ExpTmpLocalVar_Amplitudes = hv_Amplitudes.TupleConcat(-(hv_MaxAbs.TupleSelect(
                                            0)));
                                        hv_Amplitudes.Dispose();
                                        hv_Amplitudes = ExpTmpLocalVar_Amplitudes;
                                    }
                                }
                                else
                                {
                                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                    {
                                        HTuple ExpTmpLocalVar_Amplitudes = hv_Amplitudes.TupleConcat(hv_MaxAbs.TupleSelect(
                                            0));
                                        hv_Amplitudes.Dispose();
                                        hv_Amplitudes = ExpTmpLocalVar_Amplitudes;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The sign has changed, so the previous group is closed in the same
                            // way as in the last-index case above and then reset to hold only the
                            // current extremum.
                            hv_AbsGroupValues.Dispose();
                            HOperatorSet.TupleAbs(hv_GroupValues, out hv_AbsGroupValues);
                            hv_MaxAbs.Dispose();
                            HOperatorSet.TupleMax(hv_AbsGroupValues, out hv_MaxAbs);
                            hv_MaxIndices.Dispose();
                            HOperatorSet.TupleFind(hv_AbsGroupValues, hv_MaxAbs, out hv_MaxIndices);
                            hv_MaxPositions.Dispose();
                            hv_MaxPositions = new HTuple();
                            for (hv_i = 0; (int)hv_i <= (int)((new HTuple(hv_MaxIndices.TupleLength())) - 1); hv_i = (int)hv_i + 1)
                            {
                                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                {
                                    HTuple ExpTmpLocalVar_MaxPositions = hv_MaxPositions.TupleConcat(hv_GroupPositions.TupleSelect(
                                        hv_MaxIndices.TupleSelect(hv_i)));
                                    hv_MaxPositions.Dispose();
                                    hv_MaxPositions = ExpTmpLocalVar_MaxPositions;
                                }
                            }
                            hv_MeanPosition.Dispose();
                            HOperatorSet.TupleMean(hv_MaxPositions, out hv_MeanPosition);
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                HTuple ExpTmpLocalVar_Positions = hv_Positions.TupleConcat(hv_MeanPosition);
                                hv_Positions.Dispose();
                                hv_Positions = ExpTmpLocalVar_Positions;
                            }
                            if ((int)(new HTuple(hv_GroupValues.TupleSelect(0).TupleLess(0))) != 0)
                            {
                                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                {
                                    HTuple ExpTmpLocalVar_Amplitudes = hv_Amplitudes.TupleConcat(-(hv_MaxAbs.TupleSelect(
                                        0)));
                                    hv_Amplitudes.Dispose();
                                    hv_Amplitudes = ExpTmpLocalVar_Amplitudes;
                                }
                            }
                            else
                            {
                                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                {
                                    HTuple ExpTmpLocalVar_Amplitudes = hv_Amplitudes.TupleConcat(hv_MaxAbs.TupleSelect(
                                        0));
                                    hv_Amplitudes.Dispose();
                                    hv_Amplitudes = ExpTmpLocalVar_Amplitudes;
                                }
                            }
                            // The current extremum starts the new group; if it is the last
                            // extremum, the check after this branch closes it.
                            hv_GroupValues.Dispose();
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                hv_GroupValues = hv_YValues.TupleSelect(hv_Index);
                            }
                            hv_GroupPositions.Dispose();
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                hv_GroupPositions = hv_ExtremaSorted.TupleSelect(hv_Index);
                            }
                        }
                    }
                    else
                    {
                        // The first extremum opens the first group.
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            HTuple ExpTmpLocalVar_GroupValues = hv_GroupValues.TupleConcat(hv_YValues.TupleSelect(hv_Index));
                            hv_GroupValues.Dispose();
                            hv_GroupValues = ExpTmpLocalVar_GroupValues;
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            HTuple ExpTmpLocalVar_GroupPositions = hv_GroupPositions.TupleConcat(hv_ExtremaSorted.TupleSelect(hv_Index));
                            hv_GroupPositions.Dispose();
                            hv_GroupPositions = ExpTmpLocalVar_GroupPositions;
                        }
                    }
                    // A group of one opened by the last extremum is closed as it stands: its
                    // position and its signed value.
                    if ((int)((new HTuple(hv_Index.TupleEqual((new HTuple(hv_YValues.TupleLength())) - 1))).TupleAnd(new HTuple((new HTuple(hv_GroupValues.TupleLength())).TupleEqual(1)))) != 0)
                    {
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            // A single value is its own largest magnitude, so it is appended
                            // without the max search. A group that was extended at the last index
                            // has at least two members and was already closed above, so it is
                            // never appended twice.
                            HTuple ExpTmpLocalVar_Positions = hv_Positions.TupleConcat(hv_GroupPositions);
                            hv_Positions.Dispose();
                            hv_Positions = ExpTmpLocalVar_Positions;
                            HTuple ExpTmpLocalVar_Amplitudes = hv_Amplitudes.TupleConcat(hv_GroupValues);
                            hv_Amplitudes.Dispose();
                            hv_Amplitudes = ExpTmpLocalVar_Amplitudes;
                        }
                    }
                }
                //
                hv_PosPositions.Dispose();
                // Groups are split by amplitude sign: negative amplitudes are falling edges, and
                // zero or positive ones are rising edges. Positions stay paired with their
                // amplitudes by index, so the example gives Pos [12, 30] with [5, 4] and Neg [23]
                // with [-7].
                hv_PosPositions = new HTuple();
                hv_PosAmplitudes.Dispose();
                hv_PosAmplitudes = new HTuple();
                hv_NegPositions.Dispose();
                hv_NegPositions = new HTuple();
                hv_NegAmplitudes.Dispose();
                hv_NegAmplitudes = new HTuple();
                for (hv_Index2 = 0; (int)hv_Index2 <= (int)((new HTuple(hv_Positions.TupleLength())) - 1); hv_Index2 = (int)hv_Index2 + 1)
                {
                    if ((int)(new HTuple(hv_Amplitudes.TupleSelect(hv_Index2).TupleLess(0))) != 0)
                    {
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            HTuple ExpTmpLocalVar_NegPositions = hv_NegPositions.TupleConcat(hv_Positions.TupleSelect(hv_Index2));
                            hv_NegPositions.Dispose();
                            hv_NegPositions = ExpTmpLocalVar_NegPositions;
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            HTuple ExpTmpLocalVar_NegAmplitudes = hv_NegAmplitudes.TupleConcat(hv_Amplitudes.TupleSelect(hv_Index2));
                            hv_NegAmplitudes.Dispose();
                            hv_NegAmplitudes = ExpTmpLocalVar_NegAmplitudes;
                        }
                    }
                    else
                    {
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            HTuple ExpTmpLocalVar_PosPositions = hv_PosPositions.TupleConcat(hv_Positions.TupleSelect(hv_Index2));
                            hv_PosPositions.Dispose();
                            hv_PosPositions = ExpTmpLocalVar_PosPositions;
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            HTuple ExpTmpLocalVar_PosAmplitudes = hv_PosAmplitudes.TupleConcat(hv_Amplitudes.TupleSelect(hv_Index2));
                            hv_PosAmplitudes.Dispose();
                            hv_PosAmplitudes = ExpTmpLocalVar_PosAmplitudes;
                        }
                    }
                }
                //
                hv_SortIndex.Dispose();
                // TupleSortIndex orders the indices by ascending amplitude, and TupleInverse
                // reverses that order, so PosPositions ends up strongest first. Amplitudes [5, 4]
                // give sort index [1, 0], reversed to [0, 1], and position 12 leads.
                HOperatorSet.TupleSortIndex(hv_PosAmplitudes, out hv_SortIndex);
                hv_InverseIndex.Dispose();
                HOperatorSet.TupleInverse(hv_SortIndex, out hv_InverseIndex);
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    HTuple ExpTmpLocalVar_PosPositions = hv_PosPositions.TupleSelect(hv_InverseIndex);
                    hv_PosPositions.Dispose();
                    hv_PosPositions = ExpTmpLocalVar_PosPositions;
                }
                hv_P_Rows.Dispose();
                hv_P_Rows = new HTuple();
                hv_P_Columns.Dispose();
                hv_P_Columns = new HTuple();
                // The loop runs for index 0 only, so at most one rising edge, the strongest, is
                // returned. With no positive group the length check fails and the P tuples stay
                // empty.
                for (hv_K = 0; (int)hv_K <= 0; hv_K = (int)hv_K + 1)
                {
                    if ((int)(new HTuple((new HTuple(hv_PosPositions.TupleLength())).TupleGreater(0))) != 0)
                    {
                        hv_RowEdge.Dispose();
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            // Profile position p maps to RowStart - p*sin(Phi) and ColumnStart +
                            // p*cos(Phi). In the horizontal example p = 12 gives (100, 22), and in
                            // the vertical one p = 12 gives row 10 + 12 = 22.
                            hv_RowEdge = hv_RowStart - ((hv_PosPositions.TupleSelect(hv_K)) * (hv_Phi.TupleSin()));
                        }
                        hv_ColumnEdge.Dispose();
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_ColumnEdge = hv_ColumnStart + ((hv_PosPositions.TupleSelect(hv_K)) * (hv_Phi.TupleCos()));
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            HTuple ExpTmpLocalVar_P_Rows = hv_P_Rows.TupleConcat(hv_RowEdge);
                            hv_P_Rows.Dispose();
                            hv_P_Rows = ExpTmpLocalVar_P_Rows;
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            HTuple ExpTmpLocalVar_P_Columns = hv_P_Columns.TupleConcat(hv_ColumnEdge);
                            hv_P_Columns.Dispose();
                            hv_P_Columns = ExpTmpLocalVar_P_Columns;
                        }
                    }
                }
                //
                hv_NegSortIndex.Dispose();
                // Negative amplitudes sorted ascending put the most negative, strongest falling
                // edge first with no reversal needed. Amplitudes [-3, -7] give index [1, 0].
                HOperatorSet.TupleSortIndex(hv_NegAmplitudes, out hv_NegSortIndex);
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    HTuple ExpTmpLocalVar_NegPositions = hv_NegPositions.TupleSelect(hv_NegSortIndex);
                    hv_NegPositions.Dispose();
                    hv_NegPositions = ExpTmpLocalVar_NegPositions;
                }
                hv_N_Rows.Dispose();
                hv_N_Rows = new HTuple();
                hv_N_Columns.Dispose();
                hv_N_Columns = new HTuple();
                // As with the rising edge, only the first entry is mapped, so the N tuples hold
                // zero or one point.
                for (hv_K = 0; (int)hv_K <= 0; hv_K = (int)hv_K + 1)
                {
                    if ((int)(new HTuple((new HTuple(hv_NegPositions.TupleLength())).TupleGreater(0))) != 0)
                    {
                        hv_RowEdge.Dispose();
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_RowEdge = hv_RowStart - ((hv_NegPositions.TupleSelect(hv_K)) * (hv_Phi.TupleSin()));
                        }
                        hv_ColumnEdge.Dispose();
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hv_ColumnEdge = hv_ColumnStart + ((hv_NegPositions.TupleSelect(hv_K)) * (hv_Phi.TupleCos()));
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            HTuple ExpTmpLocalVar_N_Rows = hv_N_Rows.TupleConcat(hv_RowEdge);
                            hv_N_Rows.Dispose();
                            hv_N_Rows = ExpTmpLocalVar_N_Rows;
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            HTuple ExpTmpLocalVar_N_Columns = hv_N_Columns.TupleConcat(hv_ColumnEdge);
                            hv_N_Columns.Dispose();
                            hv_N_Columns = ExpTmpLocalVar_N_Columns;
                        }
                    }
                }
                //
                hv_P_Rows_Out.Dispose();
                // Rows and columns are reordered with one index computed from the rows, which
                // keeps each row paired with its column. With the single point selected above, the
                // order does not change.
                hv_P_Rows_Out = new HTuple(hv_P_Rows);
                hv_P_Columns_Out.Dispose();
                hv_P_Columns_Out = new HTuple(hv_P_Columns);
                hv_P_SortIndex.Dispose();
                HOperatorSet.TupleSortIndex(hv_P_Rows_Out, out hv_P_SortIndex);
                hv_N_Rows_Out.Dispose();
                hv_N_Rows_Out = new HTuple(hv_N_Rows);
                hv_N_Columns_Out.Dispose();
                hv_N_Columns_Out = new HTuple(hv_N_Columns);
                hv_SortIndex.Dispose();
                // SortIndex is reused here for the negative points; its earlier value was already
                // consumed when the positive positions were reversed.
                HOperatorSet.TupleSortIndex(hv_N_Rows_Out, out hv_SortIndex);
                //
                hv_out_N_Rows.Dispose();
                // Each output is disposed before it is reassigned, to free the native tuple it
                // held.
                hv_out_N_Rows = new HTuple();
                hv_out_N_Columns.Dispose();
                hv_out_N_Columns = new HTuple();
                hv_out_N_Rows.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_out_N_Rows = hv_N_Rows_Out.TupleSelect(hv_SortIndex);
                }
                hv_out_N_Columns.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_out_N_Columns = hv_N_Columns_Out.TupleSelect(hv_SortIndex);
                }
                hv_out_P_Rows.Dispose();
                hv_out_P_Rows = new HTuple();
                hv_out_P_Columns.Dispose();
                hv_out_P_Columns = new HTuple();
                hv_out_P_Rows.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_out_P_Rows = hv_P_Rows_Out.TupleSelect(hv_P_SortIndex);
                }
                hv_out_P_Columns.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_out_P_Columns = hv_P_Columns_Out.TupleSelect(hv_P_SortIndex);
                }

                // Releasing every local here frees its native memory at once rather than leaving
                // it to finalization. The outputs are not disposed, because the caller receives
                // them.
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_RowC.Dispose();
                hv_ColumnC.Dispose();
                hv_DeltaRow.Dispose();
                hv_DeltaColumn.Dispose();
                hv_Phi.Dispose();
                hv_Length.Dispose();
                hv_MeasureLength.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_MeasureHandle.Dispose();
                hv_GrayValues.Dispose();
                hv_Sigma.Dispose();
                hv_Function.Dispose();
                hv_SmoothedFunction.Dispose();
                hv_Derivative.Dispose();
                hv_RowStart.Dispose();
                hv_ColumnStart.Dispose();
                hv_RowEdge.Dispose();
                hv_ColumnEdge.Dispose();
                hv_Min.Dispose();
                hv_Max.Dispose();
                hv_Extrema.Dispose();
                hv_ExtremaSorted.Dispose();
                hv_YValues.Dispose();
                hv_Positions.Dispose();
                hv_Amplitudes.Dispose();
                hv_GroupValues.Dispose();
                hv_GroupPositions.Dispose();
                hv_Index.Dispose();
                hv_AbsGroupValues.Dispose();
                hv_MaxAbs.Dispose();
                hv_MaxIndices.Dispose();
                hv_MaxPositions.Dispose();
                hv_i.Dispose();
                hv_MeanPosition.Dispose();
                hv_PosPositions.Dispose();
                hv_PosAmplitudes.Dispose();
                hv_NegPositions.Dispose();
                hv_NegAmplitudes.Dispose();
                hv_Index2.Dispose();
                hv_SortIndex.Dispose();
                hv_InverseIndex.Dispose();
                hv_P_Rows.Dispose();
                hv_P_Columns.Dispose();
                hv_K.Dispose();
                hv_NegSortIndex.Dispose();
                hv_N_Rows.Dispose();
                hv_N_Columns.Dispose();
                hv_P_Rows_Out.Dispose();
                hv_P_Columns_Out.Dispose();
                hv_P_SortIndex.Dispose();
                hv_N_Rows_Out.Dispose();
                hv_N_Columns_Out.Dispose();
            }
            catch (HalconException HDevExpDefaultException)
            {
                // On failure the same locals are released before the exception leaves. Any output
                // assigned before the throw keeps its value, since out parameters refer to the
                // caller's variables.
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_RowC.Dispose();
                hv_ColumnC.Dispose();
                hv_DeltaRow.Dispose();
                hv_DeltaColumn.Dispose();
                hv_Phi.Dispose();
                hv_Length.Dispose();
                hv_MeasureLength.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_MeasureHandle.Dispose();
                hv_GrayValues.Dispose();
                hv_Sigma.Dispose();
                hv_Function.Dispose();
                hv_SmoothedFunction.Dispose();
                hv_Derivative.Dispose();
                hv_RowStart.Dispose();
                hv_ColumnStart.Dispose();
                hv_RowEdge.Dispose();
                hv_ColumnEdge.Dispose();
                hv_Min.Dispose();
                hv_Max.Dispose();
                hv_Extrema.Dispose();
                hv_ExtremaSorted.Dispose();
                hv_YValues.Dispose();
                hv_Positions.Dispose();
                hv_Amplitudes.Dispose();
                hv_GroupValues.Dispose();
                hv_GroupPositions.Dispose();
                hv_Index.Dispose();
                hv_AbsGroupValues.Dispose();
                hv_MaxAbs.Dispose();
                hv_MaxIndices.Dispose();
                hv_MaxPositions.Dispose();
                hv_i.Dispose();
                hv_MeanPosition.Dispose();
                hv_PosPositions.Dispose();
                hv_PosAmplitudes.Dispose();
                hv_NegPositions.Dispose();
                hv_NegAmplitudes.Dispose();
                hv_Index2.Dispose();
                hv_SortIndex.Dispose();
                hv_InverseIndex.Dispose();
                hv_P_Rows.Dispose();
                hv_P_Columns.Dispose();
                hv_K.Dispose();
                hv_NegSortIndex.Dispose();
                hv_N_Rows.Dispose();
                hv_N_Columns.Dispose();
                hv_P_Rows_Out.Dispose();
                hv_P_Columns_Out.Dispose();
                hv_P_SortIndex.Dispose();
                hv_N_Rows_Out.Dispose();
                hv_N_Columns_Out.Dispose();

                // The caught HalconException is passed on to the caller once cleanup has finished.
                throw HDevExpDefaultException;
            }
        }

    }
}
