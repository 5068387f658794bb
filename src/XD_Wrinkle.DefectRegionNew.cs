/*
 * Finds bright defect blobs inside an input region and extracts edge points along a line.
 * Get_Defect_Region_New thresholds pixels brighter than a local mean, cleans them with morphology
 * and an area filter, and removes what Get_SunkenMin_Region returns. It then keeps or drops each
 * remaining blob using three tests: its distance to the topmost near-full-width piece of the
 * region outline, its height against the region's span at its column, and its overlap with the
 * region from Get_Seams_Region. A second pass over ChangeImage builds a mean-subtracted image and
 * a local threshold that reach only the display window. Get_Edge_Points sets up a metrology line
 * measure between two points and returns the edge points found. Both methods dispose their local
 * iconic objects on success and on HalconException, which they rethrow.
 */
using HalconDotNet;
using PRLib;

namespace RalroRex
{
    internal partial class XD_Wrinkle
    {
        /// <summary>
        /// Returns two outputs. DefectRegion holds the connected bright blobs that pass the edge,
        /// height and seam tests. OutSelectRegion holds the opened bright blobs of at least 30
        /// pixels. MaskWidth and MaskHeight size the mean filter that serves as the local
        /// background. SeamsAutoThreshold goes only to Get_Seams_Region. DefectAutoThreshold is the
        /// brightness offset above that mean. DefectMinArea is the lower area bound for candidates.
        /// </summary>
        private void Get_Defect_Region_New(
                  HObject ho_Image,
                  HObject ho_ChangeImage,
                  HObject ho_InRegion,
                  out HObject ho_OutSelectRegion,
                  out HObject ho_DefectRegion,
                  HTuple hv_MaskWidth,
                  HTuple hv_MaskHeight,
                  HTuple hv_SeamsAutoThreshold,
                  HTuple hv_DefectAutoThreshold,
                  HTuple hv_DefectMinArea)
        {
            // Local iconic variables 

            HObject ho_CheckRegion = null;
            HObject ho_SeamsRegion = null, ho_DefectTmpReg = null;
            HObject ho_ConnectedDefectTmp = null, ho_SelectedReg1 = null;
            HObject ho_ImageRed = null, ho_ImageMean = null, ho_Seams = null;
            HObject ho_Defect1 = null, ho_Defect1Blob = null, ho_Defect1Fill = null, ho_RegionOpening = null;
            HObject ho_Defect1Open = null, ho_RegionClosing = null, ho_RegionDilation = null;
            HObject ho_CheckRegion2 = null, ho_SunkenRegion = null, ho_Sunken = null;
            HObject ho_CandidateUnion = null, ho_DefectUnion = null;
            HObject ho_DefectSub = null, ho_ConnectedDefect = null, ho_SelectedRegions2 = null;
            HObject ho_ObjectSelected = null, ho_DefectWkin = null, ho_SelectedDefect = null;
            HObject ho_OutLineRegion = null, ho_OutRegion = null, ho_SeamsIntersection = null;
            HObject ho_DefectConnection = null, ho_DefectConvex = null, ho_ImageDefect = null;
            HObject ho_ImageSainMean = null, ho_ImageMeans = null, ho_ImageDefectCope = null;
            HObject ho_ImageSAin = null, ho_ImageOverlay = null, ho_ImageOver = null;
            HObject ho_ImageSub = null, ho_DefectCope = null, ho_SelectedApperance = null;
            // Local control variables 

            HTuple hv_Index = new HTuple();
            HTuple hv_ImageGray = new HTuple(), hv_ImageChanel = new HTuple();
            HTuple hv_ImageGrayBackground = new HTuple(), hv_ImageChanelBackground = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_OutSelectRegion);
            HOperatorSet.GenEmptyObj(out ho_DefectRegion);
            HOperatorSet.GenEmptyObj(out ho_CheckRegion);
            HOperatorSet.GenEmptyObj(out ho_SeamsRegion);
            HOperatorSet.GenEmptyObj(out ho_DefectTmpReg);
            HOperatorSet.GenEmptyObj(out ho_ConnectedDefectTmp);
            HOperatorSet.GenEmptyObj(out ho_SelectedReg1);
            HOperatorSet.GenEmptyObj(out ho_ImageRed);
            HOperatorSet.GenEmptyObj(out ho_ImageMean);
            HOperatorSet.GenEmptyObj(out ho_Seams);
            HOperatorSet.GenEmptyObj(out ho_Defect1);
            HOperatorSet.GenEmptyObj(out ho_Defect1Blob);
            HOperatorSet.GenEmptyObj(out ho_Defect1Fill);
            HOperatorSet.GenEmptyObj(out ho_RegionOpening);
            HOperatorSet.GenEmptyObj(out ho_Defect1Open);
            HOperatorSet.GenEmptyObj(out ho_RegionClosing);
            HOperatorSet.GenEmptyObj(out ho_RegionDilation);
            HOperatorSet.GenEmptyObj(out ho_CheckRegion2);
            HOperatorSet.GenEmptyObj(out ho_SunkenRegion);
            HOperatorSet.GenEmptyObj(out ho_Sunken);
            HOperatorSet.GenEmptyObj(out ho_CandidateUnion);
            HOperatorSet.GenEmptyObj(out ho_DefectUnion);
            HOperatorSet.GenEmptyObj(out ho_DefectSub);
            HOperatorSet.GenEmptyObj(out ho_ConnectedDefect);
            HOperatorSet.GenEmptyObj(out ho_SelectedRegions2);
            HOperatorSet.GenEmptyObj(out ho_ObjectSelected);
            HOperatorSet.GenEmptyObj(out ho_DefectWkin);
            HOperatorSet.GenEmptyObj(out ho_SelectedDefect);
            HOperatorSet.GenEmptyObj(out ho_OutLineRegion);
            HOperatorSet.GenEmptyObj(out ho_OutRegion);
            HOperatorSet.GenEmptyObj(out ho_SeamsIntersection);
            HOperatorSet.GenEmptyObj(out ho_DefectConnection);
            HOperatorSet.GenEmptyObj(out ho_DefectConvex);
            HOperatorSet.GenEmptyObj(out ho_ImageDefect);
            HOperatorSet.GenEmptyObj(out ho_ImageSainMean);
            HOperatorSet.GenEmptyObj(out ho_ImageMeans);
            HOperatorSet.GenEmptyObj(out ho_ImageDefectCope);
            HOperatorSet.GenEmptyObj(out ho_ImageSAin);
            HOperatorSet.GenEmptyObj(out ho_ImageOverlay);
            HOperatorSet.GenEmptyObj(out ho_ImageOver);
            HOperatorSet.GenEmptyObj(out ho_ImageSub);
            HOperatorSet.GenEmptyObj(out ho_DefectCope);
            HOperatorSet.GenEmptyObj(out ho_SelectedApperance);
            try
            {
                ho_DefectRegion.Dispose();
                HOperatorSet.GenEmptyObj(out ho_DefectRegion);
                HTuple _w = new HTuple(); HTuple _h = new HTuple();
              
                HOperatorSet.GetImageSize(ho_Image, out _w, out _h);
              
                {
                    ho_CheckRegion.Dispose();
                    // The inner boundary is the one-pixel outline of InRegion lying on the
                    // region's own pixels; the nearly full-width pieces of this outline serve as
                    // the reference edge.
                    HOperatorSet.Boundary(ho_InRegion, out ho_CheckRegion, "inner");
                }
                using (HDevDisposeHelper devDH = new HDevDisposeHelper())
                {
                    ho_SeamsRegion.Dispose();
                    // Draws two vertical lines from row 0 to row _h, at column 5 and column _w-5;
                    // for _w = 2048 these are columns 5 and 2043. Subtracting them from the
                    // outline cuts its horizontal runs apart from the side runs.
                    HOperatorSet.GenRegionLine(out ho_SeamsRegion, new HTuple(0).TupleConcat(0),
                        new HTuple(5).TupleConcat(_w - 5), _h.TupleConcat(_h), new HTuple(5).TupleConcat(_w - 5));
                }
                ho_DefectTmpReg.Dispose();
                HOperatorSet.Difference(ho_CheckRegion, ho_SeamsRegion, out ho_DefectTmpReg
                    );
                ho_ConnectedDefectTmp.Dispose();
                HOperatorSet.Connection(ho_DefectTmpReg, out ho_ConnectedDefectTmp);
                using (HDevDisposeHelper devDH = new HDevDisposeHelper())
                {
                    ho_SelectedReg1.Dispose();
                    // Keeps only outline pieces whose width lies between _w-100 and _w+100. For _w
                    // = 2048 that is 1948 to 2148, so only runs spanning almost the whole image
                    // survive.
                    HOperatorSet.SelectShape(ho_ConnectedDefectTmp, out ho_SelectedReg1,
                        "width", "and", _w - 100, _w + 100);
                }
                {
                    HObject ExpTmpOutVar_0;
                    HOperatorSet.SortRegion(ho_SelectedReg1, out ExpTmpOutVar_0, "first_point",
                        "true", "row");
                    ho_SelectedReg1.Dispose();
                    ho_SelectedReg1 = ExpTmpOutVar_0;
                }
                ho_ObjectSelected.Dispose();
                HOperatorSet.SelectObj(ho_SelectedReg1, out ho_ObjectSelected, 1);
                ho_ImageRed.Dispose();
                // Restricting the image to InRegion keeps the mean filter, the seam search and the
                // dynamic threshold from seeing pixels outside it.
                HOperatorSet.ReduceDomain(ho_Image, ho_InRegion, out ho_ImageRed);
                ho_ImageMean.Dispose();
                // This mean image is the local background shared by Get_Seams_Region and the
                // dynamic threshold below.
                HOperatorSet.MeanImage(ho_ImageRed, out ho_ImageMean, hv_MaskWidth,
                    hv_MaskHeight);
                ho_Seams.Dispose();
                Get_Seams_Region(ho_ImageRed, ho_ImageMean, out ho_Seams, hv_SeamsAutoThreshold);
                ho_Defect1.Dispose();
                // With "light", a pixel is kept when ImageRed >= ImageMean + DefectAutoThreshold.
                // For example, a local mean of 90 and a threshold of 15 keep pixels of 105 or
                // more.
                HOperatorSet.DynThreshold(ho_ImageRed, ho_ImageMean, out ho_Defect1,
                    hv_DefectAutoThreshold, "light");
                ho_Defect1Blob.Dispose();
                HOperatorSet.Connection(ho_Defect1, out ho_Defect1Blob);
                ho_Defect1Fill.Dispose();
                // Connection runs first so each blob fills only its own holes.
                HOperatorSet.FillUp(ho_Defect1Blob, out ho_Defect1Fill);
                ho_RegionOpening.Dispose();
                HOperatorSet.OpeningCircle(ho_Defect1Fill, out ho_RegionOpening, 2);
                ho_Defect1Open.Dispose();
                HOperatorSet.Connection(ho_RegionOpening, out ho_Defect1Open);
                ho_RegionClosing.Dispose();
                // Because the input is an array of blobs, the radius-5 closing bridges gaps inside
                // each blob separately. The 2x2 dilation then grows each blob slightly.
                HOperatorSet.ClosingCircle(ho_Defect1Open, out ho_RegionClosing, 5);
                ho_RegionDilation.Dispose();
                HOperatorSet.DilationRectangle1(ho_RegionClosing, out ho_RegionDilation,
                    2, 2);
                using (HDevDisposeHelper devDH = new HDevDisposeHelper())
                {
                    ho_CheckRegion2.Dispose();
                    // Only blobs with an area from DefectMinArea up to 99999999 stay candidates.
                    HOperatorSet.SelectShape(ho_RegionDilation, out ho_CheckRegion2, "area",
                        "and", hv_DefectMinArea, 99999999);
                }
                ho_SunkenRegion.Dispose(); ho_Sunken.Dispose();
                // Only SunkenRegion from this call is used further; ho_Sunken is only disposed.
                Get_SunkenMin_Region(ho_Image, ho_InRegion, ho_CheckRegion2, out ho_SunkenRegion,
                    out ho_Sunken);
                ho_CandidateUnion.Dispose();
                HOperatorSet.Union1(ho_CheckRegion2, out ho_CandidateUnion);
                ho_DefectUnion.Dispose();
                HOperatorSet.Union1(ho_SunkenRegion, out ho_DefectUnion);
                ho_DefectSub.Dispose();
                HOperatorSet.Difference(ho_CandidateUnion, ho_DefectUnion, out ho_DefectSub
                    );
                ho_ConnectedDefect.Dispose();
                HOperatorSet.Connection(ho_DefectSub, out ho_ConnectedDefect);
                HTuple _blobCount = new HTuple();
               
                HOperatorSet.CountObj(ho_ConnectedDefect, out _blobCount);
               
                ho_SelectedRegions2.Dispose();
                HOperatorSet.GenEmptyObj(out ho_SelectedRegions2);
                HTuple end_val127 = _blobCount;
                HTuple step_val127 = 1;
                // HTuple.Continue runs the index from 1 to _blobCount inclusive. With zero blobs the
                // body never runs and nothing is rejected.
                for (hv_Index = 1; hv_Index.Continue(end_val127, step_val127); hv_Index = hv_Index.TupleAdd(step_val127))
                {
                    ho_SelectedDefect.Dispose();
                    HOperatorSet.SelectObj(ho_ConnectedDefect, out ho_SelectedDefect,
                        hv_Index);
                    HTuple _Distance = new HTuple(); HTuple _RowTrans = new HTuple();
                    HTuple _ColumnTrans = new HTuple(); HTuple _RowGrabPoint = new HTuple();
                    HTuple _ColumnGrabPoint = new HTuple();
                    // DistanceRrMin gives the smallest pixel-to-pixel distance between the topmost
                    // outline piece and this blob.
                    HOperatorSet.DistanceRrMin(ho_ObjectSelected, ho_SelectedDefect,
                        out _Distance, out _RowTrans, out _ColumnTrans, out _RowGrabPoint,
                        out _ColumnGrabPoint);
                    // A blob farther than 10 pixels from that edge is dropped. Only blobs touching
                    // or within 10 pixels of it reach the tests below.
                    if ((int)(new HTuple(_Distance.TupleGreater(10))) != 0)
                    {
                        {
                            HObject ExpTmpOutVar_0;
                            HOperatorSet.ConcatObj(ho_SelectedRegions2, ho_SelectedDefect,
                                out ExpTmpOutVar_0);
                            ho_SelectedRegions2.Dispose();
                            ho_SelectedRegions2 = ExpTmpOutVar_0;
                        }
                    }
                    else
                    {
                        // _Distance is reused here to hold the blob's bounding-box height.
                        HOperatorSet.RegionFeatures(ho_SelectedDefect, "height",
                            out _Distance);
                        HTuple _area = new HTuple();
                        HTuple _row = new HTuple(); HTuple _col = new HTuple();
                        HOperatorSet.AreaCenter(ho_SelectedDefect, out _area, out _row, out _col);
                        ho_OutLineRegion.Dispose();
                        // A vertical line through the blob's centroid column, from row 0 to _h, is
                        // cut by InRegion. The height of the result is the region's span at that
                        // column.
                        HOperatorSet.GenRegionLine(out ho_OutLineRegion, 0, _col,
                            _h, _col);
                        ho_OutRegion.Dispose();
                        HOperatorSet.Intersection(ho_InRegion, ho_OutLineRegion,
                            out ho_OutRegion);
                        HTuple _outHeight = new HTuple();
                        HOperatorSet.RegionFeatures(ho_OutRegion, "height", out _outHeight);
                        // A blob taller than four fifths of that span is dropped. With a span of
                        // 500, blobs taller than 400 are dropped.
                        if ((int)(new HTuple(_Distance.TupleGreater(_outHeight * 4 / 5))) != 0)
                        {
                            {
                                HObject ExpTmpOutVar_0;
                                HOperatorSet.ConcatObj(ho_SelectedRegions2, ho_SelectedDefect,
                                    out ExpTmpOutVar_0);
                                ho_SelectedRegions2.Dispose();
                                ho_SelectedRegions2 = ExpTmpOutVar_0;
                            }
                        }
                        else
                        {
                            ho_SeamsIntersection.Dispose();
                            // A shorter blob is still dropped if more than 10 of its pixels lie in
                            // the seam region. A blob that passes all three tests is not collected
                            // and so remains a defect.
                            HOperatorSet.Intersection(ho_SelectedDefect, ho_Seams, out ho_SeamsIntersection);
                            HTuple _areaIntersection = new HTuple();
                        
                            HOperatorSet.AreaCenter(ho_SeamsIntersection, out _areaIntersection,
                                out _row, out _col);
                          
                            if ((int)(new HTuple(_areaIntersection.TupleGreater(10))) != 0)
                            {
                                {
                                    HObject ExpTmpOutVar_0;
                                    HOperatorSet.ConcatObj(ho_SelectedRegions2, ho_SelectedDefect,
                                        out ExpTmpOutVar_0);
                                    ho_SelectedRegions2.Dispose();
                                    ho_SelectedRegions2 = ExpTmpOutVar_0;
                                }
                            }
                        }
                    }
                }
                ho_DefectWkin.Dispose();
                HOperatorSet.Difference(ho_ConnectedDefect, ho_SelectedRegions2,
                    out ho_DefectWkin);
                ho_DefectUnion.Dispose();
                HOperatorSet.Union1(ho_DefectWkin, out ho_DefectUnion);
                ho_DefectConnection.Dispose();
                HOperatorSet.Connection(ho_DefectUnion, out ho_DefectConnection);
                ho_DefectConvex.Dispose();
                HOperatorSet.ShapeTrans(ho_DefectConnection, out ho_DefectConvex, "convex");
                ho_ImageDefect.Dispose();
                // The second pass works on ChangeImage inside InRegion. Intensity with the image
                // as its own region returns the mean gray over that domain.
                HOperatorSet.ReduceDomain(ho_ChangeImage, ho_InRegion, out ho_ImageDefect);
                hv_ImageGray.Dispose(); hv_ImageChanel.Dispose();
                HOperatorSet.Intensity(ho_ImageDefect, ho_ImageDefect, out hv_ImageGray,
                    out hv_ImageChanel);
                ho_ImageSainMean.Dispose();
                // Deriche smoothing is followed by a 100-wide, 1-high mean. With offset 30 and
                // "light", the threshold keeps pixels at least 30 brighter than the average along
                // their own row.
                HOperatorSet.SmoothImage(ho_ImageDefect, out ho_ImageSainMean, "deriche2",
                    1);
                ho_ImageMeans.Dispose();
                HOperatorSet.MeanImage(ho_ImageSainMean, out ho_ImageMeans, 100, 1);
                ho_ImageDefectCope.Dispose();
                HOperatorSet.DynThreshold(ho_ImageSainMean, ho_ImageMeans, out ho_ImageDefectCope,
                    30, "light");
                ho_ImageSAin.Dispose();
                // Shen smoothing with 1.5. The Intensity call below replaces ImageGray with the
                // mean gray of this smoothed image.
                HOperatorSet.SmoothImage(ho_ImageDefect, out ho_ImageSAin, "shen",
                    1.5);
                
                HOperatorSet.Intensity(ho_ImageSAin, ho_ImageSAin, out hv_ImageGray,
                    out hv_ImageChanel);
                ho_ImageOverlay.Dispose();
                // Painting that mean into InRegion of ChangeImage and reducing to InRegion gives
                // an image that holds the constant mean inside the region.
                HOperatorSet.PaintRegion(ho_InRegion, ho_ChangeImage, out ho_ImageOverlay,
                    hv_ImageGray, "fill");
                ho_ImageOver.Dispose();
                HOperatorSet.ReduceDomain(ho_ImageOverlay, ho_InRegion, out ho_ImageOver);
                ho_ImageSub.Dispose();
                // With factor 1 and offset 0, this subtracts the region mean from the smoothed
                // image. For byte images, negative results clip to 0, so only pixels brighter than
                // the mean keep a value.
                HOperatorSet.SubImage(ho_ImageSAin, ho_ImageOver, out ho_ImageSub, 1,
                    0);
                hv_ImageGrayBackground.Dispose(); hv_ImageChanelBackground.Dispose();
                // The mean of the difference image is the background level used in the threshold
                // below.
                HOperatorSet.Intensity(ho_ImageSub, ho_ImageSub, out hv_ImageGrayBackground,
                    out hv_ImageChanelBackground);
                using (HDevDisposeHelper devDH = new HDevDisposeHelper())
                {
                    ho_DefectCope.Dispose();
                    // With a 150x100 window and "light", a pixel is kept when it is at least
                    // max(0.5 * local deviation, background + 10) above the local mean. For
                    // example, a background of 4, a local mean of 20 and a deviation of 30 give
                    // max(15, 14) = 15, so pixels of 35 or more are kept.
                    HOperatorSet.VarThreshold(ho_ImageSub, out ho_DefectCope, 150,
                        100, 0.5, hv_ImageGrayBackground + 10, "light");
                }
                HTuple _keptCount = new HTuple();
               
                HOperatorSet.CountObj(ho_DefectWkin, out _keptCount);
                ho_DefectRegion.Dispose();
                // Copying from index 1 for _keptCount objects passes every object of DefectWkin to
                // the caller as a separate object.
                HOperatorSet.CopyObj(ho_DefectWkin, out ho_DefectRegion, 1, _keptCount);
                ho_SelectedApperance.Dispose();
                // The second output is taken from the opened blobs before closing, dilation, the
                // DefectMinArea filter and the sunken and edge tests. Here the area bound is 30
                // pixels.
                HOperatorSet.SelectShape(ho_Defect1Open, out ho_SelectedApperance,
            "area", "and",
            (new HTuple(30)), 9999999);
                HTuple _selectedCount = new HTuple();
              
                HOperatorSet.CountObj(ho_SelectedApperance, out _selectedCount);
               
                ho_OutSelectRegion.Dispose();
                HOperatorSet.CopyObj(ho_SelectedApperance, out ho_OutSelectRegion, 1,
                    _selectedCount);
                // When a display window stack is open, the topmost window is closed. Fill mode is
                // set on whichever window becomes active, and ImageSub with the VarThreshold
                // result is shown there; without a window nothing is drawn.
                if (HDevWindowStack.IsOpen())
                {
                    HOperatorSet.CloseWindow(HDevWindowStack.Pop());
                }
                if (HDevWindowStack.IsOpen())
                {
                    HOperatorSet.SetDraw(HDevWindowStack.GetActive(), "fill");
                }
                if (HDevWindowStack.IsOpen())
                {
                    HOperatorSet.DispObj(ho_ImageSub, HDevWindowStack.GetActive());
                }
                if (HDevWindowStack.IsOpen())
                {
                    HOperatorSet.DispObj(ho_DefectCope, HDevWindowStack.GetActive());
                }
                // Only locals are disposed; the two out parameters stay alive for the caller, who
                // owns them.
                ho_CheckRegion.Dispose();
                ho_SeamsRegion.Dispose();
                ho_DefectTmpReg.Dispose();
                ho_ConnectedDefectTmp.Dispose();
                ho_SelectedReg1.Dispose();
                ho_ImageRed.Dispose();
                ho_ImageMean.Dispose();
                ho_Seams.Dispose();
                ho_Defect1.Dispose();
                ho_Defect1Blob.Dispose();
                ho_Defect1Fill.Dispose();
                ho_RegionOpening.Dispose();
                ho_Defect1Open.Dispose();
                ho_RegionClosing.Dispose();
                ho_RegionDilation.Dispose();
                ho_CheckRegion2.Dispose();
                ho_SunkenRegion.Dispose();
                ho_Sunken.Dispose();
                ho_CandidateUnion.Dispose();
                ho_DefectUnion.Dispose();
                ho_DefectSub.Dispose();
                ho_ConnectedDefect.Dispose();
                ho_SelectedRegions2.Dispose();
                ho_ObjectSelected.Dispose();
                ho_DefectWkin.Dispose();
                ho_SelectedDefect.Dispose();
                ho_OutLineRegion.Dispose();
                ho_OutRegion.Dispose();
                ho_SeamsIntersection.Dispose();
                ho_DefectConnection.Dispose();
                ho_DefectConvex.Dispose();
                ho_ImageDefect.Dispose();
                ho_ImageSainMean.Dispose();
                ho_ImageMeans.Dispose();
                ho_ImageDefectCope.Dispose();
                ho_ImageSAin.Dispose();
                ho_ImageOverlay.Dispose();
                ho_ImageOver.Dispose();
                ho_ImageSub.Dispose();
                ho_DefectCope.Dispose();
                ho_SelectedApperance.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                // On a HalconException the same locals are released and the exception is rethrown
                // unchanged.
                ho_CheckRegion.Dispose();
                ho_SeamsRegion.Dispose();
                ho_DefectTmpReg.Dispose();
                ho_ConnectedDefectTmp.Dispose();
                ho_SelectedReg1.Dispose();
                ho_ImageRed.Dispose();
                ho_ImageMean.Dispose();
                ho_Seams.Dispose();
                ho_Defect1.Dispose();
                ho_Defect1Blob.Dispose();
                ho_Defect1Fill.Dispose();
                ho_RegionOpening.Dispose();
                ho_Defect1Open.Dispose();
                ho_RegionClosing.Dispose();
                ho_RegionDilation.Dispose();
                ho_CheckRegion2.Dispose();
                ho_SunkenRegion.Dispose();
                ho_Sunken.Dispose();
                ho_CandidateUnion.Dispose();
                ho_DefectUnion.Dispose();
                ho_DefectSub.Dispose();
                ho_ConnectedDefect.Dispose();
                ho_SelectedRegions2.Dispose();
                ho_ObjectSelected.Dispose();
                ho_DefectWkin.Dispose();
                ho_SelectedDefect.Dispose();
                ho_OutLineRegion.Dispose();
                ho_OutRegion.Dispose();
                ho_SeamsIntersection.Dispose();
                ho_DefectConnection.Dispose();
                ho_DefectConvex.Dispose();
                ho_ImageDefect.Dispose();
                ho_ImageSainMean.Dispose();
                ho_ImageMeans.Dispose();
                ho_ImageDefectCope.Dispose();
                ho_ImageSAin.Dispose();
                ho_ImageOverlay.Dispose();
                ho_ImageOver.Dispose();
                ho_ImageSub.Dispose();
                ho_DefectCope.Dispose();
                ho_SelectedApperance.Dispose();

                throw HDevExpDefaultException;
            }
        }
        /// <summary>
        ///     沿直线测量提取边缘点坐标
        /// </summary>
        /// <param name="ho_image">图像</param>
        /// <param name="hv_Rows">线的行坐标</param>
        /// <param name="hv_Columns">线的列坐标</param>
        /// <param name="hv_MeasureLength1">用于检测直线的矩形长宽</param>
        /// <param name="hv_MeasureSigma">用于检测直线的矩形特征</param>
        /// <param name="hv_MeasureThreshold">用于检测直线的矩形灰度阈值</param>
        /// <param name="hv_MeasureSelect">选择第一个边缘或者最后一个边缘出现的点(检测直线时候)</param>
        /// <param name="hv_MeasureTransition">用原图像矩形的黑白边缘(检测直线时候)</param>
        /// <param name="hv_PointsRow">输出点集行坐标</param>
        /// <param name="hv_PointsColunm">输出点集列坐标</param>
        private void Get_Edge_Points(HObject ho_image,
            HTuple hv_Rows,
            HTuple hv_Columns,
            HTuple hv_MeasureLength1,
            HTuple hv_MeasureLength2,
            HTuple hv_MeasureSigma,
            HTuple hv_MeasureThreshold,
            HTuple hv_MeasureSelect,
            HTuple hv_MeasureTransition,
            out HTuple hv_PointsRow,
            out HTuple hv_PointsColunm)
        {
            // Local iconic variables 

            HObject ho_Contour = null;

            // Local control variables 

            HTuple _hdl = new HTuple(), _Measurement = new HTuple();
            HTuple _Dis = new HTuple(), _measureNum = new HTuple();
            // Initialize local and output iconic variables 
            HOperatorSet.GenEmptyObj(out ho_Contour);
            // The outputs are assigned before the try, so they hold empty tuples if an operator
            // throws.
            hv_PointsRow = new HTuple();
            hv_PointsColunm = new HTuple();
            try
            {
                HTuple _w = new HTuple(); HTuple _h = new HTuple();
                HOperatorSet.GetImageSize(ho_image, out _w, out _h);
                // A new metrology model is created on every call; its handle lives only for this
                // call.
                HOperatorSet.CreateMetrologyModel(out _hdl);
                // The model needs the image size before it is applied to images of that size.
                HOperatorSet.SetMetrologyModelImageSize(_hdl, _w, _h);
                using (HDevDisposeHelper devDH = new HDevDisposeHelper())
                {
                    // The first two elements of Rows and Columns are the line's start and end, so
                    // each tuple needs at least two values. MeasureLength1 and MeasureLength2 size
                    // the measure rectangles, and the empty tuples leave the optional parameters
                    // at their defaults.
                    HOperatorSet.AddMetrologyObjectLineMeasure(_hdl, hv_Rows.TupleSelect(
                        0), hv_Columns.TupleSelect(0), hv_Rows.TupleSelect(1), hv_Columns.TupleSelect(
                        1), hv_MeasureLength1, hv_MeasureLength2, hv_MeasureSigma, hv_MeasureThreshold,
                        new HTuple(), new HTuple(), out _Measurement);
                }
                // measure_select chooses which edge each rectangle reports, and measure_transition
                // chooses which brightness change counts as an edge.
                HOperatorSet.SetMetrologyObjectParam(_hdl, _Measurement, "measure_select",
                    hv_MeasureSelect);
                HOperatorSet.SetMetrologyObjectParam(_hdl, _Measurement, "measure_transition",
                    hv_MeasureTransition);
                using (HDevDisposeHelper devDH = new HDevDisposeHelper())
                {
                    // The distance between the two endpoints is the line length, which sets how
                    // many rectangles are placed.
                    HOperatorSet.DistancePp(hv_Rows.TupleSelect(0), hv_Columns.TupleSelect(
                        0), hv_Rows.TupleSelect(1), hv_Columns.TupleSelect(1), out _Dis);
                }
                using (HDevDisposeHelper devDH = new HDevDisposeHelper())
                {
                    
                    // The count is the line length divided by MeasureLength2, truncated to an
                    // integer. A 405-pixel line with MeasureLength2 20 gives 20.25, so 20
                    // measures.
                    HOperatorSet.TupleInt(_Dis / hv_MeasureLength2, out _measureNum);
                }
                HOperatorSet.SetMetrologyObjectParam(_hdl, _Measurement, "num_measures",
                    _measureNum);
                // Applying the model runs every measure rectangle on the image and stores the
                // found edges in the model.
                HOperatorSet.ApplyMetrologyModel(ho_image, _hdl);
                ho_Contour.Dispose();
                HTuple _Row = new HTuple();
                HTuple _Column = new HTuple();
                // MeasureTransition is passed again to filter the returned points. The contour
                // output is not used and is disposed after the copy.
                HOperatorSet.GetMetrologyObjectMeasures(out ho_Contour, _hdl, _Measurement,
                    hv_MeasureTransition, out _Row, out _Column);
                hv_PointsRow.Dispose();
                // The points are copied into new tuples before the model is cleared, so the
                // outputs do not depend on the model's handle.
                hv_PointsRow = new HTuple(_Row);
                hv_PointsColunm.Dispose();
                hv_PointsColunm = new HTuple(_Column);
                // The model is cleared on this success path; on an error the catch below
                // releases its handle.
                HOperatorSet.ClearMetrologyModel(_hdl);
                ho_Contour.Dispose();
                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                ho_Contour.Dispose();
                _hdl.Dispose();
                throw HDevExpDefaultException;
            }
        }
    }
}
