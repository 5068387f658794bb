/*
 * Finds bright defect regions in an image and returns them as connected HALCON regions.
 * Get_Defect_Region_Mean thresholds the image against its own mean inside an input region and
 * passes the bright blobs to helper routines, which yield candidate sunken regions and a seam
 * region. Each candidate is then tested against an upper region, a vertical extent and the seam
 * region, and the ones that fail no test are merged into the defect output.
 * Get_Defect_Region_COPY_1 thresholds an image against a supplied mean image and keeps large blobs
 * that reach the top 21 rows. Both methods create every iconic and control variable up front and
 * dispose all of them on success and on HalconException.
 */
using PRLib;
using HalconDotNet;

namespace RalroRex
{
    internal partial class XD_Wrinkle
    {
        /// <summary>
        /// Output holds bright blobs of ho_Image at least ho_DefectMinArea in size, with
        /// ho_NoRegion removed, keeping only blobs whose topmost row is 20 or less and whose
        /// remaining area is at least 300 pixels.
        /// </summary>
        private void Get_Defect_Region_COPY_1(
            HObject ho_Image,
            HObject ho_ImageMean,
            HObject ho_NoRegion,
            out HObject ho_DefectRegion,
            HTuple hv_DefectAutoThreshold,
            HTuple hv_DefectMinArea
        )
        {
            // The out parameter must hold an object before the try block, because the first step
            // inside it calls Dispose on this object.
            HOperatorSet.GenEmptyObj(out ho_DefectRegion);
            HObject ho_RegionDynThresh, ho_ConnectedRegions, ho_RegionFillUp,
                ho_SelectedRegions, ho_SelectedRegions_Big, ho_InvertImage;
            HObject ho_ImageRft, ho_GaussFilter, ho_ImageConvol, ho_ImageRft_Invert;
            HObject ho_RegionDifference, ho_RegionDifference1, ho_SelectedRegionsArea;
            HObject ho_ImageSub, ho_ImageMedian, ho_ConnRegionWatershedsThreshold;
            HObject ho_ImageInvertScaled;

            HObject ho_BelowTopRegions;
            // Created before the try so that both the success and the catch cleanup can dispose
            // it, even if an early operator throws.
            HOperatorSet.GenEmptyObj(out ho_BelowTopRegions);

            // Local control variables 
            HTuple hv_Width = new HTuple(), hv_Height = new HTuple(), hv_I = new HTuple();
            HTuple hv_Rows = new HTuple(), hv_Columns = new HTuple();
            HTuple hv_MinRow = new HTuple();
            HTuple hv_Number = new HTuple(), hv_Number1 = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_RegionDynThresh);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
            HOperatorSet.GenEmptyObj(out ho_RegionFillUp);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions_Big);
            HOperatorSet.GenEmptyObj(out ho_RegionDifference);
            HOperatorSet.GenEmptyObj(out ho_RegionDifference1);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegionsArea);
            HOperatorSet.GenEmptyObj(out ho_ImageRft);
            HOperatorSet.GenEmptyObj(out ho_GaussFilter);
            HOperatorSet.GenEmptyObj(out ho_ImageConvol);
            HOperatorSet.GenEmptyObj(out ho_ImageRft_Invert);
            HOperatorSet.GenEmptyObj(out ho_ImageSub);
            HOperatorSet.GenEmptyObj(out ho_ImageMedian);
            HOperatorSet.GenEmptyObj(out ho_InvertImage);
            HOperatorSet.GenEmptyObj(out ho_ConnRegionWatershedsThreshold);
            HOperatorSet.GenEmptyObj(out ho_ImageInvertScaled);
            try
            {

                ho_DefectRegion.Dispose();
                HOperatorSet.GenEmptyObj(out ho_DefectRegion);

                ho_RegionDynThresh.Dispose();
                // Selects pixels where Image is at least ImageMean plus the offset, for example
                // mean 100 with offset 15 selects pixels of 115 and above.
                HOperatorSet.DynThreshold(ho_Image, ho_ImageMean, out ho_RegionDynThresh, hv_DefectAutoThreshold,
                    "light");
                ho_ConnectedRegions.Dispose();
                HOperatorSet.Connection(ho_RegionDynThresh, out ho_ConnectedRegions);
                ho_RegionFillUp.Dispose();
                // Filling holes lets a ring-shaped blob count its enclosed area toward the area
                // limit below.
                HOperatorSet.FillUp(ho_ConnectedRegions, out ho_RegionFillUp);
                ho_SelectedRegions.Dispose();
                // The upper bound 99999999 only makes this a lower-bound filter on area.
                HOperatorSet.SelectShape(ho_RegionFillUp, out ho_SelectedRegions, "area", "and",
                    hv_DefectMinArea, 99999999);
                hv_Number.Dispose();
                HOperatorSet.CountObj(ho_SelectedRegions, out hv_Number);
                ho_BelowTopRegions.Dispose();
                HOperatorSet.GenEmptyObj(out ho_BelowTopRegions);
                // HTuple object indices start at 1. When Number is 0 the loop body never runs,
                // BelowTopRegions stays empty, and nothing is subtracted by it.
                for (hv_I = 1; (int)hv_I <= (int)hv_Number; hv_I = (int)hv_I + 1)
                {
                    ho_SelectedRegions_Big.Dispose();
                    HOperatorSet.SelectObj(ho_SelectedRegions, out ho_SelectedRegions_Big, hv_I);
                    hv_Rows.Dispose();
                    hv_Columns.Dispose();
                    // The point list of one blob gives its topmost row as the smallest entry in
                    // Rows.
                    HOperatorSet.GetRegionPoints(ho_SelectedRegions_Big, out hv_Rows, out hv_Columns);
                    hv_MinRow.Dispose();
                    HOperatorSet.TupleMin(hv_Rows, out hv_MinRow);
                    // A blob whose top row is 20 is kept as a defect, while one starting at row 21
                    // is collected here so that it can be removed later.
                    if ((int)new HTuple(hv_MinRow.TupleGreater(20)) != 0)
                    {
                        HObject ho_Concat;
                        // ConcatObj returns a new tuple, so the old one is disposed and replaced;
                        // the selected blob itself is disposed on the next iteration without
                        // affecting this tuple.
                        HOperatorSet.ConcatObj(ho_BelowTopRegions, ho_SelectedRegions_Big, out ho_Concat);
                        ho_BelowTopRegions.Dispose();
                        ho_BelowTopRegions = ho_Concat;
                    }
                }

                ho_RegionDifference.Dispose();
                // Difference subtracts the union of all NoRegion regions from each blob
                // separately, so the blob count stays the same while their shapes may shrink.
                HOperatorSet.Difference(ho_SelectedRegions, ho_NoRegion, out ho_RegionDifference);
                ho_RegionDifference1.Dispose();
                // Each collected blob is subtracted from itself here, so it disappears, and any
                // other blob that overlaps it loses that overlap too.
                HOperatorSet.Difference(ho_RegionDifference, ho_BelowTopRegions, out ho_RegionDifference1);

                ho_SelectedRegionsArea.Dispose();
                // This fixed 300-pixel limit is applied after both subtractions, because a blob
                // that passed DefectMinArea may now be much smaller.
                HOperatorSet.SelectShape(ho_RegionDifference1, out ho_SelectedRegionsArea, "area", "and", 300, 99999999);
                hv_Number1.Dispose();
                HOperatorSet.CountObj(ho_SelectedRegionsArea, out hv_Number1);
                ho_DefectRegion.Dispose();
                // Copying from index 1 through the count gives the caller its own tuple, so the
                // local SelectedRegionsArea can be disposed below.
                HOperatorSet.CopyObj(ho_SelectedRegionsArea, out ho_DefectRegion, 1, hv_Number1);

                {
                    hv_Width.Dispose();
                    hv_Height.Dispose();
                    // The image width is passed to the real-valued FFT and the full size to the
                    // filter, so both match the image.
                    HOperatorSet.GetImageSize(ho_Image, out hv_Width, out hv_Height);

                    // 变换到频率域
                    ho_ImageRft.Dispose();
                    // The forward and inverse transforms both use the "none" normalization. The
                    // filter's "n" normalization below keeps the filtered image at the original
                    // gray scale.
                    HOperatorSet.RftGeneric(ho_Image, out ho_ImageRft, "to_freq", "none", "complex",
                        hv_Width);
                    // 创建Gauss滤波器
                    ho_GaussFilter.Dispose();
                    // Sigma 100 along Phi=0 and 50 across it describe a very wide Gaussian, so the
                    // product with the spectrum keeps only the slow background shading.
                    HOperatorSet.GenGaussFilter(out ho_GaussFilter, 100, 50, 0, "n", "rft", hv_Width,
                        hv_Height);

                    //卷积运算
                    ho_ImageConvol.Dispose();
                    HOperatorSet.ConvolFft(ho_ImageRft, ho_GaussFilter, out ho_ImageConvol);

                    //变换回空间域
                    ho_ImageRft_Invert.Dispose();
                    // Converting back to byte gives an image of the same type as the input, ready
                    // for SubImage.
                    HOperatorSet.RftGeneric(ho_ImageConvol, out ho_ImageRft_Invert, "from_freq", "none",
                        "byte", hv_Width);

                    ho_ImageSub.Dispose();
                    // The result is (Image − background) · 15 + 50, clipped to the byte range. A
                    // pixel of 120 over a background of 118 becomes 2·15+50 = 80, and a pixel 4
                    // below the background becomes 0 after clipping.
                    HOperatorSet.SubImage(ho_Image, ho_ImageRft_Invert, out ho_ImageSub, 15, 50);

                    ho_ImageMedian.Dispose();
                    // A radius-3 circular median removes single-pixel noise that the factor of 15
                    // has amplified. Mirrored borders keep the image edges from being darkened.
                    HOperatorSet.MedianImage(ho_ImageSub, out ho_ImageMedian, "circle", 3, "mirrored");

                    ho_InvertImage.Dispose();
                    // For byte images each value g becomes 255 − g, so dark deviations become
                    // bright basins' surroundings.
                    HOperatorSet.InvertImage(ho_ImageMedian, out ho_InvertImage);

                    ho_ConnRegionWatershedsThreshold.Dispose();
                    // Neighbouring basins whose separating height is below 10 gray levels are
                    // merged into one region.
                    HOperatorSet.WatershedsThreshold(ho_InvertImage, out ho_ConnRegionWatershedsThreshold,
                        10);

                    ho_ImageInvertScaled.Dispose();
                    // Each gray value is multiplied by 1.5, so with a byte image a value of 200
                    // saturates at 255.
                    HOperatorSet.ScaleImage(ho_InvertImage, out ho_ImageInvertScaled, 1.5,
                        0);
                }
                // Every local iconic and control variable is released here; only ho_DefectRegion
                // survives for the caller.
                ho_RegionDynThresh.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_RegionFillUp.Dispose();
                ho_SelectedRegions.Dispose();
                ho_BelowTopRegions.Dispose();
                ho_SelectedRegions_Big.Dispose();
                ho_RegionDifference.Dispose();
                ho_RegionDifference1.Dispose();
                ho_SelectedRegionsArea.Dispose();
                ho_ImageRft.Dispose();
                ho_GaussFilter.Dispose();
                ho_ImageConvol.Dispose();
                ho_ImageRft_Invert.Dispose();
                ho_ImageSub.Dispose();
                ho_ImageMedian.Dispose();
                ho_InvertImage.Dispose();
                ho_ConnRegionWatershedsThreshold.Dispose();
                ho_ImageInvertScaled.Dispose();
                hv_Number.Dispose();
                hv_I.Dispose();
                hv_Rows.Dispose();
                hv_Columns.Dispose();
                hv_MinRow.Dispose();
                hv_Number1.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // The same locals are released before the exception is rethrown, so a failing
                // operator does not leave HALCON objects behind.
                ho_RegionDynThresh.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_RegionFillUp.Dispose();
                ho_SelectedRegions.Dispose();
                ho_BelowTopRegions.Dispose();
                ho_SelectedRegions_Big.Dispose();
                ho_RegionDifference.Dispose();
                ho_RegionDifference1.Dispose();
                ho_SelectedRegionsArea.Dispose();
                ho_ImageInvertScaled.Dispose();
                ho_InvertImage.Dispose();
                ho_ConnRegionWatershedsThreshold.Dispose();
                ho_ImageSub.Dispose();
                ho_ImageMedian.Dispose();

                ho_ImageConvol.Dispose();
                ho_ImageRft_Invert.Dispose();
                ho_ImageRft.Dispose();
                ho_GaussFilter.Dispose();
                hv_Number.Dispose();
                hv_I.Dispose();
                hv_Rows.Dispose();
                hv_Columns.Dispose();
                hv_MinRow.Dispose();
                hv_Number1.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();

                throw HDevExpDefaultException;
            }
        }

        /// <summary>
        /// Returns in ho_OutSelectRegion the bright blobs that pass DefectMinArea inside the input
        /// region, and in ho_DefectRegion the candidate sunken regions that survive the
        /// upper-distance, height and seam-overlap tests, merged into connected components.
        /// </summary>
        private void Get_Defect_Region_Mean(HObject ho_Image, HObject ho_ChangeImage, HObject ho_InRegion,
            out HObject ho_OutSelectRegion,
            out HObject ho_DefectRegion, HTuple hv_MaskWidth, HTuple hv_MaskHeight,
            HTuple hv_SeamsAutoThreshold, HTuple hv_DefectAutoThreshold,
            HTuple hv_DefectMinArea,
            HTuple hv_DefectUpDistance)

        {
            // Both outputs are created before the try, so each holds an object when the try block
            // starts and on the exception path.
            HOperatorSet.GenEmptyObj(out ho_OutSelectRegion);
            HOperatorSet.GenEmptyObj(out ho_DefectRegion);

            // Local iconic variables 

            HObject ho_UpRegion, ho_ImageReduced, ho_ImageSmooth;
            HObject ho_ImagePaint, ho_ImageReduced1, ho_ImageSub, ho_RegionVarThresh;
            HObject ho_RegionMoved, ho_RegionIntersection, ho_ConnectedRegions, ho_RegionFillUp;
            HObject ho_SelectedRegions, ho_Seams_Region, ho_Seams_Sunken, ho_Seams_Xld;
            HObject ho_RegionConvex, ho_NoDefectRegion, ho_ObjectSelected, ho_RegionLines;
            HObject ho_RegionIntersection1, ho_RegionDifference, ho_ConnectedRegions1;
            HObject ho_RegionUnion, ho_ConnectedRegions2;

            // Local control variables 

            HTuple hv_Width = new HTuple(), hv_Height = new HTuple();
            HTuple hv_Mean = new HTuple(), hv_Deviation = new HTuple();
            HTuple hv_Mean1 = new HTuple(), hv_Deviation1 = new HTuple();
            HTuple hv_Number = new HTuple(), hv_I = new HTuple();
            HTuple hv_DistanceMin = new HTuple(), hv_Row1 = new HTuple(), hv_Column1 = new HTuple();
            HTuple hv_Row2 = new HTuple(), hv_Column2 = new HTuple();
            HTuple hv_SunkenHeight = new HTuple(), hv_Area = new HTuple(), hv_Row = new HTuple();
            HTuple hv_Column = new HTuple(), hv_InHeight = new HTuple();
            HTuple hv_Area1 = new HTuple(), hv_Row3 = new HTuple(), hv_Column3 = new HTuple();
            HTuple hv_Number1 = new HTuple(), hv_Number2 = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_UpRegion);
            HOperatorSet.GenEmptyObj(out ho_ImageReduced);
            HOperatorSet.GenEmptyObj(out ho_ImageSmooth);
            HOperatorSet.GenEmptyObj(out ho_ImagePaint);
            HOperatorSet.GenEmptyObj(out ho_ImageReduced1);
            HOperatorSet.GenEmptyObj(out ho_ImageSub);
            HOperatorSet.GenEmptyObj(out ho_RegionVarThresh);
            HOperatorSet.GenEmptyObj(out ho_RegionMoved);
            HOperatorSet.GenEmptyObj(out ho_RegionIntersection);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions);
            HOperatorSet.GenEmptyObj(out ho_RegionFillUp);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions);
            HOperatorSet.GenEmptyObj(out ho_Seams_Region);
            HOperatorSet.GenEmptyObj(out ho_Seams_Sunken);
            HOperatorSet.GenEmptyObj(out ho_Seams_Xld);
            HOperatorSet.GenEmptyObj(out ho_RegionConvex);
            HOperatorSet.GenEmptyObj(out ho_NoDefectRegion);
            HOperatorSet.GenEmptyObj(out ho_ObjectSelected);
            HOperatorSet.GenEmptyObj(out ho_RegionLines);
            HOperatorSet.GenEmptyObj(out ho_RegionIntersection1);
            HOperatorSet.GenEmptyObj(out ho_RegionDifference);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions1);
            HOperatorSet.GenEmptyObj(out ho_RegionUnion);
            HOperatorSet.GenEmptyObj(out ho_ConnectedRegions2);
            try
            {
                ho_DefectRegion.Dispose();
                HOperatorSet.GenEmptyObj(out ho_DefectRegion);

                hv_Width.Dispose();
                hv_Height.Dispose();
                // The height taken here sets the length of the vertical probe line used in the
                // loop below.
                HOperatorSet.GetImageSize(ho_ChangeImage, out hv_Width, out hv_Height);
                ho_UpRegion.Dispose();
                // UpRegion is the reference for the distance test on each candidate.
                Get_UpRegion(ho_Image, ho_InRegion, out ho_UpRegion);
                ho_ImageReduced.Dispose();
                HOperatorSet.ReduceDomain(ho_ChangeImage, ho_InRegion, out ho_ImageReduced);
                ho_ImageSmooth.Dispose();
                // The Shen recursive filter with alpha 1.5 smooths the image restricted to
                // InRegion, so the later statistics and threshold see only that area.
                HOperatorSet.SmoothImage(ho_ImageReduced, out ho_ImageSmooth, "shen", 1.5);
                hv_Mean.Dispose();
                hv_Deviation.Dispose();
                // Mean is the average smoothed gray value over InRegion, because the smoothed
                // image's domain is InRegion.
                HOperatorSet.Intensity(ho_ImageSmooth, ho_ImageSmooth, out hv_Mean, out hv_Deviation);
                ho_ImagePaint.Dispose();
                // InRegion is painted with that mean and then reduced, which gives a flat
                // reference image with the same domain as the smoothed one.
                HOperatorSet.PaintRegion(ho_InRegion, ho_ChangeImage, out ho_ImagePaint, hv_Mean, "fill");
                ho_ImageReduced1.Dispose();
                HOperatorSet.ReduceDomain(ho_ImagePaint, ho_InRegion, out ho_ImageReduced1);
                ho_ImageSub.Dispose();
                // The result is the smoothed value minus the mean. With mean 90, a pixel of 110
                // becomes 20; for byte images, pixels below the mean clip to 0.
                HOperatorSet.SubImage(ho_ImageSmooth, ho_ImageReduced1, out ho_ImageSub, 1, 0);
                hv_Mean1.Dispose();
                hv_Deviation1.Dispose();
                // Mean1 is the average excess over the mean and serves as the base of the absolute
                // threshold.
                HOperatorSet.Intensity(ho_ImageSub, ho_ImageSub, out hv_Mean1, out hv_Deviation1);
                // The helper disposes the temporary HTuple produced by the addition inside the
                // call.
                using (new HDevDisposeHelper())
                {
                    ho_RegionVarThresh.Dispose();
                    // A pixel is selected when it is at least its local mean plus the larger of
                    // 0.2 times the local deviation and Mean1 + DefectAutoThreshold. For example,
                    // Mean1 5 and offset 10 give 15; with local deviation 30 the scaled term is 6,
                    // so 15 applies, and a local mean of 20 needs a pixel of 35.
                    HOperatorSet.VarThreshold(ho_ImageSub, out ho_RegionVarThresh, hv_MaskWidth, hv_MaskHeight,
                        0.2, hv_Mean1 + hv_DefectAutoThreshold, "light");
                }
                ho_RegionMoved.Dispose();
                // The threshold result lies inside InRegion, so intersecting with InRegion shifted
                // down 3 rows removes a 3-row band along its top edge.
                HOperatorSet.MoveRegion(ho_InRegion, out ho_RegionMoved, 3, 0);
                ho_RegionIntersection.Dispose();
                HOperatorSet.Intersection(ho_RegionMoved, ho_RegionVarThresh, out ho_RegionIntersection);
                ho_ConnectedRegions.Dispose();
                HOperatorSet.Connection(ho_RegionIntersection, out ho_ConnectedRegions);
                ho_RegionFillUp.Dispose();
                // Filling holes before the area filter lets enclosed gaps count toward
                // DefectMinArea.
                HOperatorSet.FillUp(ho_ConnectedRegions, out ho_RegionFillUp);
                ho_SelectedRegions.Dispose();
                // These blobs become OutSelectRegion and are also the input from which the sunken
                // candidates are derived below.
                HOperatorSet.SelectShape(ho_RegionFillUp, out ho_SelectedRegions, "area", "and",
                    hv_DefectMinArea, 99999999);
                ho_Seams_Region.Dispose();
                // The seam region feeds only the overlap test in the loop.
                Get_Seams_Region_New(ho_ImageSmooth, ho_InRegion, out ho_Seams_Region, hv_SeamsAutoThreshold);
                ho_Seams_Sunken.Dispose();
                ho_Seams_Xld.Dispose();
                // Each object in Seams_Sunken is one candidate to be classified by the loop.
                Get_SunkenMin_Region(ho_Image, ho_InRegion, ho_SelectedRegions, out ho_Seams_Sunken, out ho_Seams_Xld);
                ho_RegionConvex.Dispose();
                HOperatorSet.ShapeTrans(ho_InRegion, out ho_RegionConvex, "convex");
                hv_Number.Dispose();
                HOperatorSet.CountObj(ho_Seams_Sunken, out hv_Number);
                ho_NoDefectRegion.Dispose();
                HOperatorSet.GenEmptyObj(out ho_NoDefectRegion);
                // A candidate goes into NoDefectRegion if any of three tests holds: it is farther
                // than DefectUpDistance from UpRegion, it is taller than 4/5 of InRegion at its
                // column, or it overlaps the seam region by more than 10 pixels. With no
                // candidates the loop does not run and nothing is removed.
                for (hv_I = 1; (int)hv_I <= (int)hv_Number; hv_I = (int)hv_I + 1)
                {
                    ho_ObjectSelected.Dispose();
                    HOperatorSet.SelectObj(ho_Seams_Sunken, out ho_ObjectSelected, hv_I);
                    hv_DistanceMin.Dispose();
                    hv_Row1.Dispose();
                    hv_Column1.Dispose();
                    hv_Row2.Dispose();
                    hv_Column2.Dispose();
                    // Only the minimum distance is used; the closest point coordinates are not
                    // read.
                    HOperatorSet.DistanceRrMin(ho_UpRegion, ho_ObjectSelected, out hv_DistanceMin,
                        out hv_Row1, out hv_Column1, out hv_Row2, out hv_Column2);
                    HObject ho_Concat;
                    if ((int)new HTuple(hv_DistanceMin.TupleGreater(hv_DefectUpDistance)) != 0)
                    {
                        HOperatorSet.ConcatObj(ho_NoDefectRegion, ho_ObjectSelected, out ho_Concat);
                        ho_NoDefectRegion.Dispose();
                        ho_NoDefectRegion = ho_Concat;
                    }
                    else
                    {
                        hv_SunkenHeight.Dispose();
                        HOperatorSet.RegionFeatures(ho_ObjectSelected, "height", out hv_SunkenHeight);
                        hv_Area.Dispose();
                        hv_Row.Dispose();
                        hv_Column.Dispose();
                        HOperatorSet.AreaCenter(ho_ObjectSelected, out hv_Area, out hv_Row, out hv_Column);
                        ho_RegionLines.Dispose();
                        // The probe is a vertical line through the candidate's centroid column
                        // that spans the image height.
                        HOperatorSet.GenRegionLine(out ho_RegionLines, 0, hv_Column, hv_Height, hv_Column);
                        ho_RegionIntersection.Dispose();
                        // The earlier intersection was already used by Connection, so reusing this
                        // variable here loses nothing.
                        HOperatorSet.Intersection(ho_InRegion, ho_RegionLines, out ho_RegionIntersection);
                        hv_InHeight.Dispose();
                        // The height of InRegion along that column is the local extent of the
                        // region at the candidate's position.
                        HOperatorSet.RegionFeatures(ho_RegionIntersection, "height", out hv_InHeight);
                        // With integer heights the division truncates: an InHeight of 52 gives
                        // 208/5 = 41, so a candidate 42 rows tall is excluded and one 41 rows tall
                        // goes on to the seam test.
                        if ((int)new HTuple(hv_SunkenHeight.TupleGreater(hv_InHeight * 4 / 5)) != 0)
                        {
                            HOperatorSet.ConcatObj(ho_NoDefectRegion, ho_ObjectSelected, out ho_Concat);
                            ho_NoDefectRegion.Dispose();
                            ho_NoDefectRegion = ho_Concat;
                        }
                        else
                        {
                            ho_RegionIntersection1.Dispose();
                            HOperatorSet.Intersection(ho_ObjectSelected, ho_Seams_Region, out ho_RegionIntersection1);
                            hv_Area1.Dispose();
                            hv_Row3.Dispose();
                            hv_Column3.Dispose();
                            // Only the area of the overlap with the seam region is used; its
                            // centre is ignored.
                            HOperatorSet.AreaCenter(ho_RegionIntersection1, out hv_Area1, out hv_Row3, out hv_Column3);
                            // An overlap of more than 10 pixels marks the candidate as part of a
                            // seam, so an overlap of exactly 10 still leaves it a defect.
                            if ((int)new HTuple(hv_Area1.TupleGreater(10)) != 0)
                            {
                                HOperatorSet.ConcatObj(ho_NoDefectRegion, ho_ObjectSelected, out ho_Concat);
                                ho_NoDefectRegion.Dispose();
                                ho_NoDefectRegion = ho_Concat;
                            }
                        }
                    }
                }
                ho_RegionDifference.Dispose();
                // The union of all excluded candidates is subtracted from every candidate, so
                // excluded ones vanish and others lose any pixels they share with them.
                HOperatorSet.Difference(ho_Seams_Sunken, ho_NoDefectRegion, out ho_RegionDifference);
                ho_ConnectedRegions1.Dispose();
                HOperatorSet.Connection(ho_RegionDifference, out ho_ConnectedRegions1);
                ho_RegionUnion.Dispose();
                // Splitting, uniting and splitting again turns touching pieces from different
                // candidates into one region, so two adjacent survivors are reported as a single
                // defect.
                HOperatorSet.Union1(ho_ConnectedRegions1, out ho_RegionUnion);
                ho_ConnectedRegions2.Dispose();
                HOperatorSet.Connection(ho_RegionUnion, out ho_ConnectedRegions2);
                hv_Number1.Dispose();
                HOperatorSet.CountObj(ho_ConnectedRegions2, out hv_Number1);
                ho_DefectRegion.Dispose();
                // Copying from index 1 through the count gives the caller a tuple independent of
                // the locals that are disposed below.
                HOperatorSet.CopyObj(ho_ConnectedRegions2, out ho_DefectRegion, 1, hv_Number1);
                hv_Number2.Dispose();
                HOperatorSet.CountObj(ho_SelectedRegions, out hv_Number2);
                ho_OutSelectRegion.Dispose();
                // OutSelectRegion holds the area-filtered bright blobs from before any candidate
                // tests.
                HOperatorSet.CopyObj(ho_SelectedRegions, out ho_OutSelectRegion, 1, hv_Number2);

                // All locals, including the intermediate candidate sets, are released here; only
                // the two outputs remain for the caller.
                ho_UpRegion.Dispose();
                ho_ImageReduced.Dispose();
                ho_ImageSmooth.Dispose();
                ho_ImagePaint.Dispose();
                ho_ImageReduced1.Dispose();
                ho_ImageSub.Dispose();
                ho_RegionVarThresh.Dispose();
                ho_RegionMoved.Dispose();
                ho_RegionIntersection.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_RegionFillUp.Dispose();
                ho_SelectedRegions.Dispose();
                ho_Seams_Region.Dispose();
                ho_Seams_Sunken.Dispose();
                ho_Seams_Xld.Dispose();
                ho_RegionConvex.Dispose();
                ho_NoDefectRegion.Dispose();
                ho_ObjectSelected.Dispose();
                ho_RegionLines.Dispose();
                ho_RegionIntersection1.Dispose();
                ho_RegionDifference.Dispose();
                ho_ConnectedRegions1.Dispose();
                ho_RegionUnion.Dispose();
                ho_ConnectedRegions2.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_Mean.Dispose();
                hv_Deviation.Dispose();
                hv_Mean1.Dispose();
                hv_Deviation1.Dispose();
                hv_Number.Dispose();
                hv_I.Dispose();
                hv_DistanceMin.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_SunkenHeight.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_InHeight.Dispose();
                hv_Area1.Dispose();
                hv_Row3.Dispose();
                hv_Column3.Dispose();
                hv_Number1.Dispose();
                hv_Number2.Dispose();
                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // Locals are released before the rethrow, in the same way as on the success path.
                ho_UpRegion.Dispose();
                ho_ImageReduced.Dispose();
                ho_ImageSmooth.Dispose();
                ho_ImagePaint.Dispose();
                ho_ImageReduced1.Dispose();
                ho_ImageSub.Dispose();
                ho_RegionVarThresh.Dispose();
                ho_RegionMoved.Dispose();
                ho_RegionIntersection.Dispose();
                ho_ConnectedRegions.Dispose();
                ho_RegionFillUp.Dispose();
                ho_SelectedRegions.Dispose();
                ho_Seams_Region.Dispose();
                ho_Seams_Sunken.Dispose();
                ho_Seams_Xld.Dispose();
                ho_RegionConvex.Dispose();
                ho_NoDefectRegion.Dispose();
                ho_ObjectSelected.Dispose();
                ho_RegionLines.Dispose();
                ho_RegionIntersection1.Dispose();
                ho_RegionDifference.Dispose();
                ho_ConnectedRegions1.Dispose();
                ho_RegionUnion.Dispose();
                ho_ConnectedRegions2.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_Mean.Dispose();
                hv_Deviation.Dispose();
                hv_Mean1.Dispose();
                hv_Deviation1.Dispose();
                hv_Number.Dispose();
                hv_I.Dispose();
                hv_DistanceMin.Dispose();
                hv_Row1.Dispose();
                hv_Column1.Dispose();
                hv_Row2.Dispose();
                hv_Column2.Dispose();
                hv_SunkenHeight.Dispose();
                hv_Area.Dispose();
                hv_Row.Dispose();
                hv_Column.Dispose();
                hv_InHeight.Dispose();
                hv_Area1.Dispose();
                hv_Row3.Dispose();
                hv_Column3.Dispose();
                hv_Number1.Dispose();
                hv_Number2.Dispose();
                throw HDevExpDefaultException;
            }
        }
    }
}
