/*
 * Finds one point on a line between a start point and an end point in an image. Find_OnePoint
 * pulls both end columns 5 pixels inward and turns the segment into the centre, angle and
 * half-length of a rotated measure rectangle. It projects and smooths the gray profile along that
 * rectangle, then steps 66 pixels from the start end toward the end point and returns that
 * position. Every local HALCON tuple and object is released before a normal return; on a
 * HalconException they are released before the same exception is rethrown.
 */
using HalconDotNet;
using PRLib;

namespace RalroRex
{
    partial class XD_SeamSizeSort : HBasic
    {
        /// <summary>
        /// Returns the shared xd instance, creating it on the first read; later reads get the same
        /// object.
        /// </summary>
        public static XD_SeamSizeSort Instance
        {
            get
            {
                if (xd == null)
                {
                    xd = new XD_SeamSizeSort();
                }
                return xd;
            }
        }
        public void Find_OnePoint(HObject ho_Image, HTuple hv_StartRow, HTuple hv_StartColumn,
          HTuple hv_EndRow, HTuple hv_EndColumn, out HTuple hv_outRow, out HTuple hv_outColumn)
        {
            // Local iconic variables 
            HObject ho_Cross, ho_Rectangle;

            // Local control variables 
            HTuple hv_Row1 = new HTuple(), hv_Column1 = new HTuple();
            HTuple hv_Row2 = new HTuple(), hv_Column2 = new HTuple();
            HTuple hv_CenterRow = new HTuple(), hv_CenterColumn = new HTuple(), hv_DeltaRow = new HTuple();
            HTuple hv_DeltaColumn = new HTuple(), hv_Phi = new HTuple(), hv_Length1 = new HTuple();
            HTuple hv_Length2 = new HTuple(), hv_Width = new HTuple(), hv_Height = new HTuple();
            HTuple hv_MeasureHandle = new HTuple(), hv_GrayValues = new HTuple(), hv_Sigma = new HTuple();
            HTuple hv_Function = new HTuple(), hv_SmoothedFunction = new HTuple(), hv_FirstDerivative = new HTuple();
            HTuple hv_SecondDerivative = new HTuple(), hv_YMin = new HTuple(), hv_YMax = new HTuple();
            HTuple hv_EdgeRow = new HTuple(), hv_EdgeColumn = new HTuple(), hv_CrossRow = new HTuple();
            HTuple hv_CrossColumn = new HTuple();

            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_Cross);
            HOperatorSet.GenEmptyObj(out ho_Rectangle);
            // Outputs start as empty tuples so they are assigned before any step can fail.
            hv_outRow = new HTuple();
            hv_outColumn = new HTuple();
            try
            {
                hv_Row1.Dispose();
                hv_Row1 = new HTuple(hv_StartRow);
                // Each arithmetic step runs inside a HDevDisposeHelper try/finally so the helper
                // is released even when the tuple operation throws, and dh is set back to null so
                // the next step starts fresh.
                hv_Column1.Dispose(); HDevDisposeHelper dh = new HDevDisposeHelper();
                try
                {
                    // The shift applies to columns only, whatever the line's direction. For a
                    // start left of the end, both ends move 5 pixels inward, e.g. columns 10 and
                    // 210 become 15 and 205.
                    hv_Column1 = hv_StartColumn + 5;
                }
                finally
                {
                    if (dh != null)
                        dh.Dispose();
                    dh = null;
                }
                hv_Row2.Dispose();
                hv_Row2 = new HTuple(hv_EndRow);
                hv_Column2.Dispose(); dh = new HDevDisposeHelper();
                try
                {
                    hv_Column2 = hv_EndColumn - 5;
                }
                finally
                {
                    if (dh != null)
                        dh.Dispose();
                    dh = null;
                }
                hv_CenterRow.Dispose(); dh = new HDevDisposeHelper();
                try
                {
                    hv_CenterRow = 0.5 * (hv_Row1 + hv_Row2);
                }
                finally
                {
                    if (dh != null)
                        dh.Dispose();
                    dh = null;
                }
                hv_CenterColumn.Dispose(); dh = new HDevDisposeHelper();
                try
                {
                    hv_CenterColumn = 0.5 * (hv_Column1 + hv_Column2);
                }
                finally
                {
                    if (dh != null)
                        dh.Dispose();
                    dh = null;
                }
                hv_DeltaRow.Dispose(); dh = new HDevDisposeHelper();
                try
                {
                    // Rows grow downward in image coordinates, so the row difference is taken
                    // start minus end to give an angle measured counterclockwise from the column
                    // axis.
                    hv_DeltaRow = hv_Row1 - hv_Row2;
                }
                finally
                {
                    if (dh != null)
                        dh.Dispose();
                    dh = null;
                }
                hv_DeltaColumn.Dispose(); dh = new HDevDisposeHelper();
                try
                {
                    hv_DeltaColumn = hv_Column2 - hv_Column1;
                }
                finally
                {
                    if (dh != null)
                        dh.Dispose();
                    dh = null;
                }
                hv_Phi.Dispose(); dh = new HDevDisposeHelper();
                try
                {
                    // Phi points from the start toward the end point; e.g. start (100, 15) and end
                    // (100, 205) give DeltaRow 0, DeltaColumn 190 and Phi 0.
                    hv_Phi = hv_DeltaRow.TupleAtan2(hv_DeltaColumn);
                }
                finally
                {
                    if (dh != null)
                        dh.Dispose();
                    dh = null;
                }
                hv_Length1.Dispose(); dh = new HDevDisposeHelper();
                try
                {
                    // Half the segment length, because the measure rectangle is described by its
                    // centre and half-lengths; in the example above Length1 is 95.
                    hv_Length1 = 0.5 * ((hv_DeltaRow * hv_DeltaRow + hv_DeltaColumn * hv_DeltaColumn).TupleSqrt());
                }
                finally
                {
                    if (dh != null)
                        dh.Dispose();
                    dh = null;
                }
                hv_Length2.Dispose();
                // Half-width of the measure band, so the profile averages gray values over a strip
                // about 10 pixels wide across the line.
                hv_Length2 = 5;
                hv_Width.Dispose(); hv_Height.Dispose();
                // The image size is passed to the measure object, which must then be used only
                // with images of this size.
                HOperatorSet.GetImageSize(ho_Image, out hv_Width, out hv_Height);
                hv_MeasureHandle.Dispose();
                HOperatorSet.GenMeasureRectangle2(hv_CenterRow, hv_CenterColumn, hv_Phi, hv_Length1, hv_Length2, hv_Width, hv_Height, "nearest_neighbor",
                    out hv_MeasureHandle);
                hv_GrayValues.Dispose();
                // One gray value per step along the rectangle's long axis, each the mean across
                // the band's width.
                HOperatorSet.MeasureProjection(ho_Image, hv_MeasureHandle, out hv_GrayValues);
                hv_Sigma.Dispose();
                hv_Sigma = 2;
                hv_Function.Dispose();
                HOperatorSet.CreateFunct1dArray(hv_GrayValues, out hv_Function);
                hv_SmoothedFunction.Dispose();
                // The profile is smoothed with a Gaussian of sigma 2 before differentiation, so
                // single-pixel noise does not produce spikes in the derivatives.
                HOperatorSet.SmoothFunct1dGauss(hv_Function, hv_Sigma, out hv_SmoothedFunction);
                hv_FirstDerivative.Dispose();
                HOperatorSet.DerivateFunct1d(hv_SmoothedFunction, "first", out hv_FirstDerivative);
                hv_SecondDerivative.Dispose();
                HOperatorSet.DerivateFunct1d(hv_SmoothedFunction, "second", out hv_SecondDerivative);
                hv_YMin.Dispose(); hv_YMax.Dispose();
                // YMin and YMax are the strongest falling and rising slopes of the smoothed
                // profile.
                HOperatorSet.YRangeFunct1d(hv_FirstDerivative, out hv_YMin, out hv_YMax);
                hv_EdgeRow.Dispose(); dh = new HDevDisposeHelper();
                try
                {
                    // The rounded centre row plus Length1 times sin(Phi) lands back near the start
                    // row; in the example floor(100.5) + 95 * 0 = 100.
                    hv_EdgeRow = (hv_CenterRow + 0.5).TupleFloor()+ (hv_Length1.TupleFloor() * (hv_Phi.TupleSin()));
                }
                finally
                {
                    if (dh != null)
                        dh.Dispose();
                    dh = null;
                }
                hv_EdgeColumn.Dispose(); dh = new HDevDisposeHelper();
                try
                {
                    // Subtracting Length1 times cos(Phi) from the rounded centre column returns to
                    // the start column; in the example floor(110.5) - 95 * 1 = 15.
                    hv_EdgeColumn = (hv_CenterColumn + 0.5).TupleFloor()- (hv_Length1.TupleFloor() * (hv_Phi.TupleCos()));
                }
                finally
                {
                    if (dh != null)
                        dh.Dispose();
                    dh = null;
                }
                hv_CrossRow.Dispose(); dh = new HDevDisposeHelper();
                try
                {
                    // From that start point the cross moves 66 pixels along Phi toward the end
                    // point, with the row decreasing by sin(Phi) because rows grow downward. In
                    // the example the cross lands at (100, 15 + 66) = (100, 81).
                    hv_CrossRow = hv_EdgeRow - (66 * (hv_Phi.TupleSin()));
                }
                finally
                {
                    if (dh != null)
                        dh.Dispose();
                    dh = null;
                }
                hv_CrossColumn.Dispose(); dh = new HDevDisposeHelper();
                try
                {
                    hv_CrossColumn = hv_EdgeColumn + (66 * (hv_Phi.TupleCos()));
                }
                finally
                {
                    if (dh != null)
                        dh.Dispose();
                    dh = null;
                }
                ho_Cross.Dispose();
                // The cross has size 6 and is rotated by 0.785398 radians, a quarter of pi, so it
                // is drawn as an x.
                HOperatorSet.GenCrossContourXld(out ho_Cross, hv_CrossRow, hv_CrossColumn, 6, 0.785398);
                ho_Rectangle.Dispose();
                HOperatorSet.GenRectangle2ContourXld(out ho_Rectangle, hv_CenterRow, hv_CenterColumn, hv_Phi, hv_Length1, hv_Length2);
                ho_Cross.Dispose();
                ho_Rectangle.Dispose();
                hv_outRow.Dispose();
                hv_outRow = new HTuple(hv_CrossRow);
                hv_outColumn.Dispose();
                hv_outColumn = new HTuple(hv_CrossColumn);

                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_CenterRow.Dispose();
                hv_CenterColumn.Dispose();
                hv_DeltaRow.Dispose();
                hv_DeltaColumn.Dispose();
                hv_Phi.Dispose();
                hv_Length1.Dispose();
                hv_Length2.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_MeasureHandle.Dispose();
                hv_GrayValues.Dispose();
                hv_Sigma.Dispose();
                hv_Function.Dispose();
                hv_SmoothedFunction.Dispose();
                hv_FirstDerivative.Dispose();
                hv_SecondDerivative.Dispose();
                hv_YMin.Dispose();
                hv_YMax.Dispose();
                hv_EdgeRow.Dispose();
                hv_EdgeColumn.Dispose();
                hv_CrossRow.Dispose();
                hv_CrossColumn.Dispose();

                // Every local HTuple has been released above; the outputs hold copies of the
                // cross point.
                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // Releases every local as on the normal path, then rethrows the same
                // HalconException to the caller.
                ho_Cross.Dispose();
                ho_Rectangle.Dispose();

                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_CenterRow.Dispose();
                hv_CenterColumn.Dispose();
                hv_DeltaRow.Dispose();
                hv_DeltaColumn.Dispose();
                hv_Phi.Dispose();
                hv_Length1.Dispose();
                hv_Length2.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_MeasureHandle.Dispose();
                hv_GrayValues.Dispose();
                hv_Sigma.Dispose();
                hv_Function.Dispose();
                hv_SmoothedFunction.Dispose();
                hv_FirstDerivative.Dispose();
                hv_SecondDerivative.Dispose();
                hv_YMin.Dispose();
                hv_YMax.Dispose();
                hv_EdgeRow.Dispose();
                hv_EdgeColumn.Dispose();
                hv_CrossRow.Dispose();
                hv_CrossColumn.Dispose();


                throw HDevExpDefaultException;
            }
        }

    }
}
