/*
 * Finds the strongest rising and falling gray-value edges along a straight line in an image and
 * returns four of each as image points, each group ordered by column. Get_Right_Points lays a
 * measure rectangle over the line, projects the image onto it, smooths the profile, takes its
 * first derivative and merges neighbouring derivative extrema of the same sign into one candidate
 * per run. Candidates are split by sign and ranked by strength, and the four strongest of each
 * sign are mapped back from profile positions to image coordinates. The outer columns are then
 * pinned to the line's start and end columns. Inner columns that lie too close to the start
 * column, measured as fractions of the span between the outer points, are moved to lower slots or
 * set to 0. Every intermediate tuple is disposed on success, and also on a HalconException before
 * it is rethrown.
 */
using HalconDotNet;

namespace RalroRex
{
    partial class XD_SeamSize
    {
        /// <summary>
        /// out_P_* receives the four points where the smoothed derivative is zero or positive,
        /// meaning gray rises from the start toward the end point. out_N_* receives the four where
        /// it is negative. Each output is sorted by column and holds exactly four entries when the
        /// method returns. hv_MeasureLength2 is the rectangle's half width across the line and
        /// hv_MeasureSigma the Gaussian sigma. Each sign needs at least four separate runs in the
        /// profile; with fewer, a TupleSelect below raises a HalconException that propagates to the
        /// caller.
        /// </summary>
        private void Get_Right_Points(HObject ho_Image, HTuple hv_StartRow, HTuple hv_StartColumn, HTuple hv_EndRow, HTuple hv_EndColumn, HTuple hv_MeasureLength2, HTuple hv_MeasureSigma, HTuple hv_BeltWidths, out HTuple hv_out_P_Rows, out HTuple hv_out_P_Columns, out HTuple hv_out_N_Rows, out HTuple hv_out_N_Columns)
        {
            // Local control variables
            HTuple hv_Row1_ = new HTuple(), hv_Column1_ = new HTuple();
            HTuple hv_Row2_ = new HTuple(), hv_Column2_ = new HTuple();
            HTuple hv_CenterRow_ = new HTuple(), hv_CenterCol_ = new HTuple();
            HTuple hv_DeltaRow_ = new HTuple(), hv_DeltaCol_ = new HTuple();
            HTuple hv_Phi_ = new HTuple(), hv_Length1_ = new HTuple();
            HTuple hv_Length2_ = new HTuple(), hv_Width_ = new HTuple();
            HTuple hv_Height_ = new HTuple(), hv_MsrHandle_Measure = new HTuple();
            HTuple hv_GrayValues_ = new HTuple(), hv_Sigma_ = new HTuple();
            HTuple hv_Function_ = new HTuple(), hv_SmoothedFunction_ = new HTuple();
            HTuple hv_Derivative_ = new HTuple(), hv_BaseRow_ = new HTuple();
            HTuple hv_BaseCol_ = new HTuple(), hv_PointRow_ = new HTuple();
            HTuple hv_PointCol_ = new HTuple(), hv_Mins_ = new HTuple();
            HTuple hv_Maxs_ = new HTuple(), hv_Extrema_ = new HTuple();
            HTuple hv_SortedExtrema_ = new HTuple(), hv_Y_Values_ = new HTuple();
            HTuple hv_P_Rows_ = new HTuple(), hv_P_Columns_ = new HTuple();
            HTuple hv_Tuple1_ = new HTuple(), hv_Sorted_Tuple_ = new HTuple();
            HTuple hv_I_ = new HTuple(), hv_AbsValues_ = new HTuple();
            HTuple hv_MaxAbs_ = new HTuple(), hv_MaxIndices_ = new HTuple();
            HTuple hv_MaxPositions_ = new HTuple(), hv_J_ = new HTuple();
            HTuple hv_MeanPosition_ = new HTuple(), hv_PointEndsRow_ = new HTuple();
            HTuple hv_PointEndsCol_ = new HTuple(), hv_PointEndsRow_T_ = new HTuple();
            HTuple hv_PointEndsCol_T_ = new HTuple(), hv_I_1 = new HTuple();
            HTuple hv_SortIndex_ = new HTuple(), hv_InverseIndex_ = new HTuple();
            HTuple hv_SortIndex_T_ = new HTuple(), hv_LowRows = new HTuple();
            HTuple hv_LowCols = new HTuple(), hv_MaxRows = new HTuple();
            HTuple hv_MaxCols = new HTuple(), hv_K_ = new HTuple();
            HTuple hv_out_P_Rows_ = new HTuple(), hv_out_P_Columns_ = new HTuple();
            HTuple hv_out_P_Index_ = new HTuple(), hv_out_N_Rows_ = new HTuple();
            HTuple hv_out_N_Columns_ = new HTuple(), hv_Distance_ = new HTuple();
            // Initialize local and output iconic variables 
            hv_out_P_Rows = new HTuple();
            hv_out_P_Columns = new HTuple();
            hv_out_N_Rows = new HTuple();
            hv_out_N_Columns = new HTuple();
            try
            {
                hv_Row1_.Dispose();
                hv_Row1_ = new HTuple(hv_StartRow);
                hv_Column1_.Dispose();
                // The endpoints are widened by 5 pixels in column only, so the rectangle reaches a
                // little past the given start and end columns; rows stay as given, and on a
                // slanted line the widening is not along the line.
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_Column1_ = hv_StartColumn - 5;
                }
                hv_Row2_.Dispose();
                hv_Row2_ = new HTuple(hv_EndRow);
                hv_Column2_.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_Column2_ = hv_EndColumn + 5;
                }
                hv_CenterRow_.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // The center of the widened segment becomes the center of the measure
                    // rectangle.
                    hv_CenterRow_ = 0.5 * (hv_Row1_ + hv_Row2_);
                }
                hv_CenterCol_.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_CenterCol_ = 0.5 * (hv_Column1_ + hv_Column2_);
                }
                hv_DeltaRow_.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // The row difference is Row1 - Row2 because image rows grow downward, so atan2
                    // yields HALCON's counter-clockwise angle. Example: rows 200 to 100 over
                    // columns 95 to 195 give Phi = atan2(100, 100) = π/4, pointing up and to the
                    // right.
                    hv_DeltaRow_ = hv_Row1_ - hv_Row2_;
                }
                hv_DeltaCol_.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_DeltaCol_ = hv_Column2_ - hv_Column1_;
                }
                hv_Phi_.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_Phi_ = hv_DeltaRow_.TupleAtan2(hv_DeltaCol_);
                }
                hv_Length1_.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Length1 is half the widened segment length. Example: StartRow = EndRow =
                    // 200, StartColumn 100, EndColumn 300 give ends at 95 and 305, center (200,
                    // 200), Phi 0 and Length1 105.
                    hv_Length1_ = 0.5 * (((hv_DeltaRow_ * hv_DeltaRow_) + (hv_DeltaCol_ * hv_DeltaCol_)).TupleSqrt());
                }
                hv_Length2_.Dispose();
                hv_Length2_ = new HTuple(hv_MeasureLength2);
                hv_Width_.Dispose();
                hv_Height_.Dispose();
                // GenMeasureRectangle2 needs the image size, so the handle matches only images of
                // this width and height.
                HOperatorSet.GetImageSize(ho_Image, out hv_Width_, out hv_Height_);
                hv_MsrHandle_Measure.Dispose();
                // Nearest-neighbour sampling reads the gray values without interpolating between
                // pixels.
                HOperatorSet.GenMeasureRectangle2(hv_CenterRow_, hv_CenterCol_, hv_Phi_, hv_Length1_, hv_Length2_, hv_Width_, hv_Height_, "nearest_neighbor", out hv_MsrHandle_Measure);
                hv_GrayValues_.Dispose();
                // The projection averages gray values across the rectangle's width and gives one
                // value per step along Phi, starting at the Row1/Column1 end.
                HOperatorSet.MeasureProjection(ho_Image, hv_MsrHandle_Measure, out hv_GrayValues_);
                hv_Sigma_.Dispose();
                hv_Sigma_ = new HTuple(hv_MeasureSigma);
                hv_Function_.Dispose();
                HOperatorSet.CreateFunct1dArray(hv_GrayValues_, out hv_Function_);
                hv_SmoothedFunction_.Dispose();
                // Smoothing before differentiating keeps pixel noise from producing many small
                // derivative peaks; a larger sigma merges nearby edges.
                HOperatorSet.SmoothFunct1dGauss(hv_Function_, hv_Sigma_, out hv_SmoothedFunction_);
                hv_Derivative_.Dispose();
                // A positive derivative means gray rises toward the end point and a negative one
                // means it falls; this sign later decides whether a point goes to out_P or out_N.
                HOperatorSet.DerivateFunct1d(hv_SmoothedFunction_, "first", out hv_Derivative_);
                hv_BaseRow_.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // The base point is the profile's first sample: the rounded center stepped
                    // back floor(Length1) along Phi. In the example, (200, 200) minus 105 along
                    // Phi 0 gives base (200, 95), so profile position 10 later maps to (200, 105).
                    hv_BaseRow_ = ((hv_CenterRow_ + 0.5).TupleFloor()) + ((hv_Length1_.TupleFloor()) * (hv_Phi_.TupleSin()));
                }
                hv_BaseCol_.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_BaseCol_ = ((hv_CenterCol_ + 0.5).TupleFloor()) - ((hv_Length1_.TupleFloor()) * (hv_Phi_.TupleCos()));
                }
                hv_Mins_.Dispose();
                hv_Maxs_.Dispose();
                // Strict local minima and maxima of the derivative are the edge candidates; with
                // interpolation switched on their positions can be fractional.
                HOperatorSet.LocalMinMaxFunct1d(hv_Derivative_, "strict_min_max", "true", out hv_Mins_, out hv_Maxs_);
                hv_Extrema_.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_Extrema_ = new HTuple();
                    // Minima and maxima arrive as separate lists; joining and then sorting them
                    // puts all candidates in profile order, and the run grouping below depends on
                    // that order.
                    hv_Extrema_ = hv_Extrema_.TupleConcat(hv_Mins_, hv_Maxs_);
                }
                hv_SortedExtrema_.Dispose();
                HOperatorSet.TupleSort(hv_Extrema_, out hv_SortedExtrema_);
                hv_Y_Values_.Dispose();
                // The derivative values are read at the sorted positions, so index i of Y_Values_
                // belongs to index i of SortedExtrema_.
                HOperatorSet.GetYValueFunct1d(hv_Derivative_, hv_SortedExtrema_, "constant", out hv_Y_Values_);
                hv_P_Rows_.Dispose();
                // P_Rows_ collects one profile position per run and P_Columns_ that run's signed
                // strength; Tuple1_ holds the current run's values and Sorted_Tuple_ their
                // positions.
                hv_P_Rows_ = new HTuple();
                hv_P_Columns_.Dispose();
                hv_P_Columns_ = new HTuple();
                hv_Tuple1_.Dispose();
                hv_Tuple1_ = new HTuple();
                hv_Sorted_Tuple_.Dispose();
                hv_Sorted_Tuple_ = new HTuple();
                // Consecutive extrema of the same sign form one run, which is reduced to its
                // strongest value. Example: values 5, 12, -3, -8, -8, 4 at positions 10 to 60
                // yield (20, 12), (45, -8) and (60, 4).
                for (hv_I_ = 0; (int)hv_I_ <= (int)((new HTuple(hv_Y_Values_.TupleLength())) - 1); hv_I_ = (int)hv_I_ + 1)
                {
                    // Tuple1_ is empty only on the first pass, which is handled by the else branch
                    // that opens the first run.
                    if ((int)(new HTuple((new HTuple(hv_Tuple1_.TupleLength())).TupleGreater(0))) != 0)
                    {
                        // The two values share a sign when both are below 0 or both are 0 or more,
                        // so a zero derivative value counts with the positive side.
                        if ((int)((new HTuple(((hv_Y_Values_.TupleSelect(hv_I_))).TupleLess(0))).TupleAnd(new HTuple(((hv_Tuple1_.TupleSelect(0))).TupleLess(0)))).TupleOr((new HTuple(((hv_Y_Values_.TupleSelect(hv_I_))).TupleGreaterEqual(0))).TupleAnd(new HTuple(((hv_Tuple1_.TupleSelect(0))).TupleGreaterEqual(0)))) != 0)
                        {
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                HTuple ExpTmpLocalVar_Tuple1_ = hv_Tuple1_.TupleConcat(hv_Y_Values_.TupleSelect(hv_I_));
                                hv_Tuple1_.Dispose();
                                hv_Tuple1_ = ExpTmpLocalVar_Tuple1_;
                            }
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                HTuple ExpTmpLocalVar_Sorted_Tuple_ = hv_Sorted_Tuple_.TupleConcat(hv_SortedExtrema_.TupleSelect(hv_I_));
                                hv_Sorted_Tuple_.Dispose();
                                hv_Sorted_Tuple_ = ExpTmpLocalVar_Sorted_Tuple_;
                            }
                            // On the last index, a run that the last extremum continues is emitted
                            // here; a run of one that it opens is emitted at the end of the loop.
                            if ((int)(new HTuple(hv_I_.TupleEqual((new HTuple(hv_Y_Values_.TupleLength())) - 1))) != 0)
                            {
                                hv_AbsValues_.Dispose();
                                // This is the same reduction as in the sign-change branch below,
                                // applied to the run that the last extremum extended.
                                HOperatorSet.TupleAbs(hv_Tuple1_, out hv_AbsValues_);
                                hv_MaxAbs_.Dispose();
                                HOperatorSet.TupleMax(hv_AbsValues_, out hv_MaxAbs_);
                                hv_MaxIndices_.Dispose();
                                HOperatorSet.TupleFind(hv_AbsValues_, hv_MaxAbs_, out hv_MaxIndices_);
                                hv_MaxPositions_.Dispose();
                                hv_MaxPositions_ = new HTuple();
                                for (hv_J_ = 0; (int)hv_J_ <= (int)((new HTuple(hv_MaxIndices_.TupleLength())) - 1); hv_J_ = (int)hv_J_ + 1)
                                {
                                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                    {
                                        // The positions of every entry equal to the maximum
                                        // magnitude are gathered, so that ties can be averaged.
                                        HTuple ExpTmpLocalVar_MaxPositions_ = hv_MaxPositions_.TupleConcat(hv_Sorted_Tuple_.TupleSelect(hv_MaxIndices_.TupleSelect(hv_J_)));
                                        hv_MaxPositions_.Dispose();
                                        hv_MaxPositions_ = ExpTmpLocalVar_MaxPositions_;
                                    }
                                }
                                hv_MeanPosition_.Dispose();
                                // Averaging the tied positions puts the candidate between equally
                                // strong extrema.
                                HOperatorSet.TupleMean(hv_MaxPositions_, out hv_MeanPosition_);
                                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                {
                                    HTuple ExpTmpLocalVar_P_Rows_ = hv_P_Rows_.TupleConcat(hv_MeanPosition_);
                                    hv_P_Rows_.Dispose();
                                    hv_P_Rows_ = ExpTmpLocalVar_P_Rows_;
                                }
                                // All values in a run share one sign, so the first element is
                                // enough to restore the sign of the maximum magnitude.
                                if ((int)(new HTuple(((hv_Tuple1_.TupleSelect(0))).TupleLess(0))) != 0)
                                {
                                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                    {
                                        HTuple ExpTmpLocalVar_P_Columns_ = hv_P_Columns_.TupleConcat(-(hv_MaxAbs_.TupleSelect(0)));
                                        hv_P_Columns_.Dispose();
                                        hv_P_Columns_ = ExpTmpLocalVar_P_Columns_;
                                    }
                                }
                                else
                                {
                                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                    {
                                        HTuple ExpTmpLocalVar_P_Columns_ = hv_P_Columns_.TupleConcat(hv_MaxAbs_.TupleSelect(0));
                                        hv_P_Columns_.Dispose();
                                        hv_P_Columns_ = ExpTmpLocalVar_P_Columns_;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A sign change closes the current run. Example: values -3, -8, -8 at
                            // positions 30, 40 and 50 give maximum magnitude 8 at indices 1 and 2,
                            // mean position 45 and signed value -8.
                            hv_AbsValues_.Dispose();
                            HOperatorSet.TupleAbs(hv_Tuple1_, out hv_AbsValues_);
                            hv_MaxAbs_.Dispose();
                            HOperatorSet.TupleMax(hv_AbsValues_, out hv_MaxAbs_);
                            hv_MaxIndices_.Dispose();
                            HOperatorSet.TupleFind(hv_AbsValues_, hv_MaxAbs_, out hv_MaxIndices_);
                            hv_MaxPositions_.Dispose();
                            hv_MaxPositions_ = new HTuple();
                            for (hv_J_ = 0; (int)hv_J_ <= (int)((new HTuple(hv_MaxIndices_.TupleLength())) - 1); hv_J_ = (int)hv_J_ + 1)
                            {
                                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                {
                                    HTuple ExpTmpLocalVar_MaxPositions_ = hv_MaxPositions_.TupleConcat(hv_Sorted_Tuple_.TupleSelect(hv_MaxIndices_.TupleSelect(hv_J_)));
                                    hv_MaxPositions_.Dispose();
                                    hv_MaxPositions_ = ExpTmpLocalVar_MaxPositions_;
                                }
                            }
                            hv_MeanPosition_.Dispose();
                            // The mean of the tied positions becomes the candidate's profile
                            // position.
                            HOperatorSet.TupleMean(hv_MaxPositions_, out hv_MeanPosition_);
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                HTuple ExpTmpLocalVar_P_Rows_ = hv_P_Rows_.TupleConcat(hv_MeanPosition_);
                                hv_P_Rows_.Dispose();
                                hv_P_Rows_ = ExpTmpLocalVar_P_Rows_;
                            }
                            // The run's sign is taken from its first value and put back onto the
                            // magnitude before it is stored.
                            if ((int)(new HTuple(((hv_Tuple1_.TupleSelect(0))).TupleLess(0))) != 0)
                            {
                                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                {
                                    HTuple ExpTmpLocalVar_P_Columns_ = hv_P_Columns_.TupleConcat(-(hv_MaxAbs_.TupleSelect(0)));
                                    hv_P_Columns_.Dispose();
                                    hv_P_Columns_ = ExpTmpLocalVar_P_Columns_;
                                }
                            }
                            else
                            {
                                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                                {
                                    HTuple ExpTmpLocalVar_P_Columns_ = hv_P_Columns_.TupleConcat(hv_MaxAbs_.TupleSelect(0));
                                    hv_P_Columns_.Dispose();
                                    hv_P_Columns_ = ExpTmpLocalVar_P_Columns_;
                                }
                            }
                            // The extremum that changed the sign replaces the closed run and
                            // starts a new run of one; the end-of-loop check emits it if nothing
                            // follows.
                            hv_Tuple1_.Dispose();
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                hv_Tuple1_ = hv_Y_Values_.TupleSelect(hv_I_);
                            }
                            hv_Sorted_Tuple_.Dispose();
                            using (HDevDisposeHelper dh = new HDevDisposeHelper())
                            {
                                hv_Sorted_Tuple_ = hv_SortedExtrema_.TupleSelect(hv_I_);
                            }
                        }
                    }
                    else
                    {
                        // Only the first extremum reaches this branch; it opens the first run.
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            HTuple ExpTmpLocalVar_Tuple1_ = hv_Tuple1_.TupleConcat(hv_Y_Values_.TupleSelect(hv_I_));
                            hv_Tuple1_.Dispose();
                            hv_Tuple1_ = ExpTmpLocalVar_Tuple1_;
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            HTuple ExpTmpLocalVar_Sorted_Tuple_ = hv_Sorted_Tuple_.TupleConcat(hv_SortedExtrema_.TupleSelect(hv_I_));
                            hv_Sorted_Tuple_.Dispose();
                            hv_Sorted_Tuple_ = ExpTmpLocalVar_Sorted_Tuple_;
                        }
                    }
                    // A run of one opened by the last extremum has no later sign change to close
                    // it, so it is emitted as it stands: its position and its signed value.
                    if ((int)((new HTuple(hv_I_.TupleEqual((new HTuple(hv_Y_Values_.TupleLength())) - 1))).TupleAnd(new HTuple((new HTuple(hv_Tuple1_.TupleLength())).TupleEqual(1)))) != 0)
                    {
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            HTuple ExpTmpLocalVar_P_Rows_ = hv_P_Rows_.TupleConcat(hv_Sorted_Tuple_);
                            hv_P_Rows_.Dispose();
                            hv_P_Rows_ = ExpTmpLocalVar_P_Rows_;
                            HTuple ExpTmpLocalVar_P_Columns_ = hv_P_Columns_.TupleConcat(hv_Tuple1_);
                            hv_P_Columns_.Dispose();
                            hv_P_Columns_ = ExpTmpLocalVar_P_Columns_;
                        }
                    }
                }
                // The run candidates are split by sign: the _T_ lists take the negative ones and
                // the others take zero or positive ones, each keeping position and strength in
                // parallel.
                hv_PointEndsRow_.Dispose();
                hv_PointEndsRow_ = new HTuple();
                hv_PointEndsCol_.Dispose();
                hv_PointEndsCol_ = new HTuple();
                hv_PointEndsRow_T_.Dispose();
                hv_PointEndsRow_T_ = new HTuple();
                hv_PointEndsCol_T_.Dispose();
                hv_PointEndsCol_T_ = new HTuple();
                for (hv_I_1 = 0; (int)hv_I_1 <= (int)((new HTuple(hv_P_Rows_.TupleLength())) - 1); hv_I_1 = (int)hv_I_1 + 1)
                {
                    // A candidate with a negative strength is a falling edge and is stored in the
                    // _T_ lists.
                    if ((int)(new HTuple(((hv_P_Columns_.TupleSelect(hv_I_1))).TupleLess(0))) != 0)
                    {
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            HTuple ExpTmpLocalVar_PointEndsRow_T_ = hv_PointEndsRow_T_.TupleConcat(hv_P_Rows_.TupleSelect(hv_I_1));
                            hv_PointEndsRow_T_.Dispose();
                            hv_PointEndsRow_T_ = ExpTmpLocalVar_PointEndsRow_T_;
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            HTuple ExpTmpLocalVar_PointEndsCol_T_ = hv_PointEndsCol_T_.TupleConcat(hv_P_Columns_.TupleSelect(hv_I_1));
                            hv_PointEndsCol_T_.Dispose();
                            hv_PointEndsCol_T_ = ExpTmpLocalVar_PointEndsCol_T_;
                        }
                    }
                    else
                    {
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            HTuple ExpTmpLocalVar_PointEndsRow_ = hv_PointEndsRow_.TupleConcat(hv_P_Rows_.TupleSelect(hv_I_1));
                            hv_PointEndsRow_.Dispose();
                            hv_PointEndsRow_ = ExpTmpLocalVar_PointEndsRow_;
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            HTuple ExpTmpLocalVar_PointEndsCol_ = hv_PointEndsCol_.TupleConcat(hv_P_Columns_.TupleSelect(hv_I_1));
                            hv_PointEndsCol_.Dispose();
                            hv_PointEndsCol_ = ExpTmpLocalVar_PointEndsCol_;
                        }
                    }
                }
                hv_SortIndex_.Dispose();
                // TupleSortIndex orders the strengths from weakest to strongest, and reversing
                // that index puts the strongest first. Example: strengths 3, 9, 5 give index 0, 2,
                // 1, reversed to 1, 2, 0.
                HOperatorSet.TupleSortIndex(hv_PointEndsCol_, out hv_SortIndex_);
                hv_InverseIndex_.Dispose();
                HOperatorSet.TupleInverse(hv_SortIndex_, out hv_InverseIndex_);
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Only the positions are reordered, so PointEndsRow_ now lists the rising
                    // candidates from strongest to weakest.
                    HTuple ExpTmpLocalVar_PointEndsRow_ = hv_PointEndsRow_.TupleSelect(hv_InverseIndex_);
                    hv_PointEndsRow_.Dispose();
                    hv_PointEndsRow_ = ExpTmpLocalVar_PointEndsRow_;
                }
                hv_SortIndex_T_.Dispose();
                // An ascending sort of negative strengths already puts the largest magnitude
                // first, so no reversal is needed. Example: -3, -9, -5 give index 1, 2, 0.
                HOperatorSet.TupleSortIndex(hv_PointEndsCol_T_, out hv_SortIndex_T_);
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    HTuple ExpTmpLocalVar_PointEndsRow_T_ = hv_PointEndsRow_T_.TupleSelect(hv_SortIndex_T_);
                    hv_PointEndsRow_T_.Dispose();
                    hv_PointEndsRow_T_ = ExpTmpLocalVar_PointEndsRow_T_;
                }
                hv_LowRows.Dispose();
                hv_LowRows = new HTuple();
                hv_LowCols.Dispose();
                hv_LowCols = new HTuple();
                hv_MaxRows.Dispose();
                hv_MaxRows = new HTuple();
                hv_MaxCols.Dispose();
                hv_MaxCols = new HTuple();
                // Exactly the four strongest candidates of each sign are used. Indices 0 to 3 must
                // exist in both lists, or TupleSelect raises a HalconException.
                for (hv_K_ = 0; (int)hv_K_ <= 3; hv_K_ = (int)hv_K_ + 1)
                {
                    hv_PointRow_.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // A profile position p maps to the image point Base + p·(-sin Phi, cos
                        // Phi). Example: base (200, 95), Phi 0 and p = 10 give row 200 and column
                        // 105.
                        hv_PointRow_ = hv_BaseRow_ - ((hv_PointEndsRow_.TupleSelect(hv_K_)) * (hv_Phi_.TupleSin()));
                    }
                    hv_PointCol_.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_PointCol_ = hv_BaseCol_ + ((hv_PointEndsRow_.TupleSelect(hv_K_)) * (hv_Phi_.TupleCos()));
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        HTuple ExpTmpLocalVar_LowRows = hv_LowRows.TupleConcat(hv_PointRow_);
                        hv_LowRows.Dispose();
                        hv_LowRows = ExpTmpLocalVar_LowRows;
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        HTuple ExpTmpLocalVar_LowCols = hv_LowCols.TupleConcat(hv_PointCol_);
                        hv_LowCols.Dispose();
                        hv_LowCols = ExpTmpLocalVar_LowCols;
                    }
                    hv_PointRow_.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // The falling candidates are mapped the same way and collected in the Max
                        // lists.
                        hv_PointRow_ = hv_BaseRow_ - ((hv_PointEndsRow_T_.TupleSelect(hv_K_)) * (hv_Phi_.TupleSin()));
                    }
                    hv_PointCol_.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_PointCol_ = hv_BaseCol_ + ((hv_PointEndsRow_T_.TupleSelect(hv_K_)) * (hv_Phi_.TupleCos()));
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        HTuple ExpTmpLocalVar_MaxRows = hv_MaxRows.TupleConcat(hv_PointRow_);
                        hv_MaxRows.Dispose();
                        hv_MaxRows = ExpTmpLocalVar_MaxRows;
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        HTuple ExpTmpLocalVar_MaxCols = hv_MaxCols.TupleConcat(hv_PointCol_);
                        hv_MaxCols.Dispose();
                        hv_MaxCols = ExpTmpLocalVar_MaxCols;
                    }
                }
                hv_out_P_Rows_.Dispose();
                // The rising points become the out_P result.
                hv_out_P_Rows_ = new HTuple(hv_LowRows);
                hv_out_P_Columns_.Dispose();
                hv_out_P_Columns_ = new HTuple(hv_LowCols);
                hv_out_P_Index_.Dispose();
                // The index sorts the out_P points by column so that rows and columns are
                // reordered together; slot 0 is then the leftmost point and slot 3 the rightmost.
                HOperatorSet.TupleSortIndex(hv_out_P_Columns_, out hv_out_P_Index_);
                hv_out_N_Rows_.Dispose();
                hv_out_N_Rows_ = new HTuple(hv_MaxRows);
                hv_out_N_Columns_.Dispose();
                hv_out_N_Columns_ = new HTuple(hv_MaxCols);
                hv_SortIndex_.Dispose();
                // The falling points, which become the out_N result, are sorted by column in the
                // same way.
                HOperatorSet.TupleSortIndex(hv_out_N_Columns_, out hv_SortIndex_);
                hv_out_N_Rows.Dispose();
                hv_out_N_Rows = new HTuple();
                hv_out_N_Columns.Dispose();
                hv_out_N_Columns = new HTuple();
                hv_out_N_Rows.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_out_N_Rows = hv_out_N_Rows_.TupleSelect(hv_SortIndex_);
                }
                hv_out_N_Columns.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_out_N_Columns = hv_out_N_Columns_.TupleSelect(hv_SortIndex_);
                }
                if (hv_out_N_Columns == null)
                    hv_out_N_Columns = new HTuple();
                // The leftmost falling point's column is replaced by the unwidened start column,
                // while its detected row is kept.
                hv_out_N_Columns[0] = hv_StartColumn;
                hv_out_P_Rows.Dispose();
                hv_out_P_Rows = new HTuple();
                hv_out_P_Columns.Dispose();
                hv_out_P_Columns = new HTuple();
                hv_out_P_Rows.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_out_P_Rows = hv_out_P_Rows_.TupleSelect(hv_out_P_Index_);
                }
                hv_out_P_Columns.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_out_P_Columns = hv_out_P_Columns_.TupleSelect(hv_out_P_Index_);
                }
                if (hv_out_P_Columns == null)
                    hv_out_P_Columns = new HTuple();
                // The rightmost rising point's column is replaced by the unwidened end column,
                // while its detected row is kept.
                hv_out_P_Columns[3] = hv_EndColumn;
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_Distance_.Dispose();
                    // This distance from the first out_N point to the last out_P point is the
                    // reference span for every threshold below. Example: (200, 100) to (200, 300)
                    // gives 200.
                    HOperatorSet.DistancePp(hv_out_N_Rows.TupleSelect(0), hv_out_N_Columns.TupleSelect(0), hv_out_P_Rows.TupleSelect(3), hv_out_P_Columns.TupleSelect(3), out hv_Distance_);
                }
                // The checks run in order, so a column can move from slot 3 down to slot 1 and
                // then be cleared. Example: span 100 and columns 100, 102, 103, 104 become 100,
                // 102, 104, 0, then 100, 104, 0, 0, then 100, 0, 0, 0.
                if ((int)(new HTuple(((hv_out_N_Columns.TupleSelect(3)) - (hv_out_N_Columns.TupleSelect(0))).TupleLess(hv_Distance_ * 0.65))) != 0)
                {
                    if (hv_out_N_Columns == null)
                        hv_out_N_Columns = new HTuple();
                    hv_out_N_Columns[2] = hv_out_N_Columns.TupleSelect(3);
                    if (hv_out_N_Columns == null)
                        hv_out_N_Columns = new HTuple();
                    hv_out_N_Columns[3] = 0;
                }
                // Slot 2 now holds either its own column or the one moved down from slot 3; if it
                // lies within 20% of the span from the start column, it moves to slot 1 and slot 2
                // is set to 0.
                if ((int)(new HTuple(((hv_out_N_Columns.TupleSelect(2)) - (hv_out_N_Columns.TupleSelect(0))).TupleLess(hv_Distance_ * 0.2))) != 0)
                {
                    if (hv_out_N_Columns == null)
                        hv_out_N_Columns = new HTuple();
                    hv_out_N_Columns[1] = hv_out_N_Columns.TupleSelect(2);
                    if (hv_out_N_Columns == null)
                        hv_out_N_Columns = new HTuple();
                    hv_out_N_Columns[2] = 0;
                }
                // A slot 1 column within 5% of the span from the start column is set to 0.
                if ((int)(new HTuple(((hv_out_N_Columns.TupleSelect(1)) - (hv_out_N_Columns.TupleSelect(0))).TupleLess(hv_Distance_ * 0.05))) != 0)
                {
                    if (hv_out_N_Columns == null)
                        hv_out_N_Columns = new HTuple();
                    hv_out_N_Columns[1] = 0;
                }
                // The out_P checks measure against out_N column 0, the pinned start column, and
                // never change slot 3. Example: span 100, start 100 and columns 101, 103, 110, 200
                // become 101, 110, 0, 200.
                if ((int)(new HTuple(((hv_out_P_Columns.TupleSelect(2)) - (hv_out_N_Columns.TupleSelect(0))).TupleLess(hv_Distance_ * 0.5))) != 0)
                {
                    if (hv_out_P_Columns == null)
                        hv_out_P_Columns = new HTuple();
                    hv_out_P_Columns[1] = hv_out_P_Columns.TupleSelect(2);
                    if (hv_out_P_Columns == null)
                        hv_out_P_Columns = new HTuple();
                    hv_out_P_Columns[2] = 0;
                }
                // Continuing that example: 110 is within 15% of the span, so the columns become
                // 110, 0, 0, 200.
                if ((int)(new HTuple(((hv_out_P_Columns.TupleSelect(1)) - (hv_out_N_Columns.TupleSelect(0))).TupleLess(hv_Distance_ * 0.15))) != 0)
                {
                    if (hv_out_P_Columns == null)
                        hv_out_P_Columns = new HTuple();
                    hv_out_P_Columns[0] = hv_out_P_Columns.TupleSelect(1);
                    if (hv_out_P_Columns == null)
                        hv_out_P_Columns = new HTuple();
                    hv_out_P_Columns[1] = 0;
                }
                // In the example 110 - 100 = 10 is not below 5, so slot 0 keeps 110. Only columns
                // are changed in all of these steps; the rows keep their detected values.
                if ((int)(new HTuple(((hv_out_P_Columns.TupleSelect(0)) - (hv_out_N_Columns.TupleSelect(0))).TupleLess(hv_Distance_ * 0.05))) != 0)
                {
                    if (hv_out_P_Columns == null)
                        hv_out_P_Columns = new HTuple();
                    hv_out_P_Columns[0] = 0;
                }

                // Every local tuple is released once the outputs are set; the out tuples stay with
                // the caller.
                hv_Row1_.Dispose();
                hv_Column1_.Dispose();
                hv_Row2_.Dispose();
                hv_Column2_.Dispose();
                hv_CenterRow_.Dispose();
                hv_CenterCol_.Dispose();
                hv_DeltaRow_.Dispose();
                hv_DeltaCol_.Dispose();
                hv_Phi_.Dispose();
                hv_Length1_.Dispose();
                hv_Length2_.Dispose();
                hv_Width_.Dispose();
                hv_Height_.Dispose();
                hv_MsrHandle_Measure.Dispose();
                hv_GrayValues_.Dispose();
                hv_Sigma_.Dispose();
                hv_Function_.Dispose();
                hv_SmoothedFunction_.Dispose();
                hv_Derivative_.Dispose();
                hv_BaseRow_.Dispose();
                hv_BaseCol_.Dispose();
                hv_PointRow_.Dispose();
                hv_PointCol_.Dispose();
                hv_Mins_.Dispose();
                hv_Maxs_.Dispose();
                hv_Extrema_.Dispose();
                hv_SortedExtrema_.Dispose();
                hv_Y_Values_.Dispose();
                hv_P_Rows_.Dispose();
                hv_P_Columns_.Dispose();
                hv_Tuple1_.Dispose();
                hv_Sorted_Tuple_.Dispose();
                hv_I_.Dispose();
                hv_AbsValues_.Dispose();
                hv_MaxAbs_.Dispose();
                hv_MaxIndices_.Dispose();
                hv_MaxPositions_.Dispose();
                hv_J_.Dispose();
                hv_MeanPosition_.Dispose();
                hv_PointEndsRow_.Dispose();
                hv_PointEndsCol_.Dispose();
                hv_PointEndsRow_T_.Dispose();
                hv_PointEndsCol_T_.Dispose();
                hv_I_1.Dispose();
                hv_SortIndex_.Dispose();
                hv_InverseIndex_.Dispose();
                hv_SortIndex_T_.Dispose();
                hv_LowRows.Dispose();
                hv_LowCols.Dispose();
                hv_MaxRows.Dispose();
                hv_MaxCols.Dispose();
                hv_K_.Dispose();
                hv_out_P_Rows_.Dispose();
                hv_out_P_Columns_.Dispose();
                hv_out_P_Index_.Dispose();
                hv_out_N_Rows_.Dispose();
                hv_out_N_Columns_.Dispose();
                hv_Distance_.Dispose();
            }
            catch (HalconException HDevExpDefaultException)
            {
                // On a HalconException the same locals are released before the exception is
                // rethrown to the caller.
                hv_Row1_.Dispose();
                hv_Column1_.Dispose();
                hv_Row2_.Dispose();
                hv_Column2_.Dispose();
                hv_CenterRow_.Dispose();
                hv_CenterCol_.Dispose();
                hv_DeltaRow_.Dispose();
                hv_DeltaCol_.Dispose();
                hv_Phi_.Dispose();
                hv_Length1_.Dispose();
                hv_Length2_.Dispose();
                hv_Width_.Dispose();
                hv_Height_.Dispose();
                hv_MsrHandle_Measure.Dispose();
                hv_GrayValues_.Dispose();
                hv_Sigma_.Dispose();
                hv_Function_.Dispose();
                hv_SmoothedFunction_.Dispose();
                hv_Derivative_.Dispose();
                hv_BaseRow_.Dispose();
                hv_BaseCol_.Dispose();
                hv_PointRow_.Dispose();
                hv_PointCol_.Dispose();
                hv_Mins_.Dispose();
                hv_Maxs_.Dispose();
                hv_Extrema_.Dispose();
                hv_SortedExtrema_.Dispose();
                hv_Y_Values_.Dispose();
                hv_P_Rows_.Dispose();
                hv_P_Columns_.Dispose();
                hv_Tuple1_.Dispose();
                hv_Sorted_Tuple_.Dispose();
                hv_I_.Dispose();
                hv_AbsValues_.Dispose();
                hv_MaxAbs_.Dispose();
                hv_MaxIndices_.Dispose();
                hv_MaxPositions_.Dispose();
                hv_J_.Dispose();
                hv_MeanPosition_.Dispose();
                hv_PointEndsRow_.Dispose();
                hv_PointEndsCol_.Dispose();
                hv_PointEndsRow_T_.Dispose();
                hv_PointEndsCol_T_.Dispose();
                hv_I_1.Dispose();
                hv_SortIndex_.Dispose();
                hv_InverseIndex_.Dispose();
                hv_SortIndex_T_.Dispose();
                hv_LowRows.Dispose();
                hv_LowCols.Dispose();
                hv_MaxRows.Dispose();
                hv_MaxCols.Dispose();
                hv_K_.Dispose();
                hv_out_P_Rows_.Dispose();
                hv_out_P_Columns_.Dispose();
                hv_out_P_Index_.Dispose();
                hv_out_N_Rows_.Dispose();
                hv_out_N_Columns_.Dispose();
                hv_Distance_.Dispose();

                throw HDevExpDefaultException;
            }
        }
    }
}
