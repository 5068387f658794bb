/*
 * Measures edges of a nut weld inside a rotated rectangle of an image. Detec_Nuts builds the
 * rectangle from its centre, angle and half-lengths, and sets up a HALCON measure object over it.
 * It then finds every rising gray edge along the rectangle's long axis, releases each HALCON
 * object and returns result.
 */
using HalconDotNet;
using Model_Defect;
using System;

namespace RalroRex
{
    /// <summary>
    ///INO1 NUT-WELD-01ONLY忘记焊逻辑
    /// </summary>
    class MRI_Nuts_Add : HBasic
    {
        /// <summary>
        /// One shared instance, created on the first read of Instance; every later read returns
        /// that same object.
        /// </summary>
        private static MRI_Nuts_Add instance = null;
        public static MRI_Nuts_Add Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MRI_Nuts_Add();
                }
                return instance;
            }
        }

        /// <summary>
        /// INO1用焊锡比较
        /// </summary>
        /// <param name="Image"></param>
        /// <param name="region"></param>
        /// <param name="hv_PointRow"></param>
        /// <param name="hv_PointColumn"></param>
        /// <param name="hv_Phi"></param>
        /// <param name="hv_Length1"></param>
        /// <param name="hv_Length2"></param>
        /// <param name="weldoffline"></param>
        /// <param name="weldoutline"></param>
        /// <returns></returns>
        public double Detec_Nuts(ImageSource Image, HObject region,double hv_PointRow,double hv_PointColumn, double hv_Phi, int hv_Length1, int hv_Length2, double weldoffline, double weldoutline)
        {
            double result = 0;
            try
            {
                HTuple hv_MeasureHandle = new HTuple(), hv_RowEdge = new HTuple();
                HTuple hv_ColumnEdge = new HTuple(), hv_Amplitude = new HTuple(), hv_Distance = new HTuple();
                HObject ho_Rectangle, ImageReduced;
                HOperatorSet.GenEmptyObj(out ho_Rectangle);
                HOperatorSet.GenEmptyObj(out ImageReduced);
                // Releases the empty placeholder before GenRectangle2 writes a new object into the
                // variable, so no HALCON object is left unreleased.
                ho_Rectangle.Dispose();
                HOperatorSet.GenRectangle2(out ho_Rectangle, hv_PointRow, hv_PointColumn, hv_Phi, hv_Length1, hv_Length2);
                ImageReduced.Dispose();
                HOperatorSet.ReduceDomain(Image.Img, ho_Rectangle, out ImageReduced);
                hv_MeasureHandle.Dispose();
                // Length1 is the half-length along hv_Phi and Length2 the half-width; Image.Width
                // and Image.Height must match Image.Img, which is the image measured next.
                HOperatorSet.GenMeasureRectangle2(hv_PointRow, hv_PointColumn, hv_Phi, hv_Length1, hv_Length2, Image.Width, Image.Height, "nearest_neighbor", out hv_MeasureHandle);
                hv_RowEdge.Dispose(); hv_ColumnEdge.Dispose(); hv_Amplitude.Dispose(); hv_Distance.Dispose();
                // Sigma 5 smooths the profile, 30 is the least edge amplitude kept, and positive
                // with all returns every dark-to-bright transition along the rectangle.
                HOperatorSet.MeasurePos(Image.Img, hv_MeasureHandle, 5, 30, "positive", "all",
                    out hv_RowEdge, out hv_ColumnEdge, out hv_Amplitude, out hv_Distance);
                hv_MeasureHandle.Dispose(); ho_Rectangle.Dispose(); ImageReduced.Dispose();
            }
            catch (Exception ex)
            {
                // Callers receive a plain Exception carrying only the message of the original
                // error.
                throw new Exception(ex.Message);
            }
            return result;
        }

    }

}
