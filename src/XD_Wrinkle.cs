/*
 * Turns a 16-bit X-ray frame into a percentage score and a false-colour preview, using HALCON.
 * Detect loads parameters when none are passed and wraps the raw pixels as a HALCON image. It
 * hands the image to Get_Defect_By_XrayImage, copies the returned images back into ushort arrays,
 * and keeps each measured spot whose derived percentage is at least 60, reporting the lowest.
 * ToColorImage paints pixels inside the nonzero mask from a blue-to-red palette and all other
 * pixels through a gray lookup table; the private constructor of the shared instance builds both
 * tables once. Get_Center_Points samples a contour along evenly spaced columns and joins points
 * from its upper and lower halves into one ordered sequence.
 */
using PRLib;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using HalconDotNet;

namespace RalroRex
{
    partial class XD_Wrinkle
    {
        /// <summary>
        /// Raw values at or above this are painted white outside the mask; it is also the last
        /// index of the lookup table, which therefore holds LUT_MAX + 1 entries.
        /// </summary>
        ushort LUT_MAX = 5000;
        /// <summary>
        /// Raw values at or below this map to black in the gray table, so the ramp spans the 2000
        /// values between LUT_MIN and LUT_MAX.
        /// </summary>
        ushort LUT_MIN = 3000;
        /// <summary>
        /// Number of palette entries; ToColorImage scales its color index to this count and clamps
        /// it to 0..ColorL-1.
        /// </summary>
        ushort ColorL = 1400;
        /// <summary>
        /// Palette of ColorL rows, each holding blue, green and red bytes in that order, which
        /// matches the byte order of a 32-bit GDI+ bitmap in memory.
        /// </summary>
        byte[,] color = null;
        /// <summary>
        /// Maps a raw 16-bit value to a gray byte; ToColorImage indexes it only with values below
        /// LUT_MAX.
        /// </summary>
        byte[] LUT_TABLE = null;
        /// <summary>
        /// Parameters used by Detect when the caller passes none; they are reloaded from DW.ini on
        /// every such call.
        /// </summary>
        Param_XDWrinkle V_Params { get; set; }

        /// <summary>
        /// The constructor is private, so this is the only way to get an object; the palette and
        /// lookup table are built on the first access.
        /// </summary>
        public static XD_Wrinkle Instance
        {
            get
            {
                if (xd == null)
                {
                    xd = new XD_Wrinkle();
                }
                return xd;
            }
        }
        private XD_Wrinkle()
        {
            // The palette starts at pure blue (BGR order).
            byte[] bgr = new byte[] { 0xFF, 0, 0 };
            int color_count = ColorL, index = 0;

            /*准备灰度颜色*/
            int flag = 0, count = 0;
            color = new byte[color_count, 3];
            // The color moves one step after every second entry, so 1400 entries take 700 steps.
            // The first 200 steps raise green to 200. The jump then sets green 255 and blue 0, and
            // 254 more steps raise red to 255. The last 246 steps lower green from 255 to 9. The
            // loop ends before green reaches 0, so flag 3 is never set.
            for (int i = 0; i < color_count; i++)
            {
                color[i, 0] = bgr[0];
                color[i, 1] = bgr[1];
                color[i, 2] = bgr[2];

                count++;
                if (count >= 2)
                {
                    count = 0;
                    if (flag == 0)
                    {
                        bgr[1]++;
                        if (bgr[1] >= 200)
                        {
                            flag = 1;
                            bgr[0] = 0;
                            bgr[1] = 255;
                        }
                    }
                    // This is a separate if, not an else-if, so on the step that switches to flag
                    // 1 red is raised at once as well.
                    if (flag == 1)
                    {
                        bgr[2]++;
                        // Red stops at 255, so the byte never wraps.
                        if (bgr[2] >= 255)
                        {
                            flag = 2;
                        }
                    }
                    else if (flag == 2)
                    {
                        bgr[1]--;
                        if (bgr[1] <= 0)
                        {
                            flag = 3;
                        }
                    }
                }
            }

            /* Create the look-up table: */
            float fGamma = 1f;
            // One entry for each value from 0 through LUT_MAX.
            LUT_TABLE = new byte[LUT_MAX + 1];
            ushort lutRange = (ushort)(LUT_MAX - LUT_MIN);
            float f;
            for (int i = 0; i <= LUT_MAX; i++)
            {
                f = i;
                if (f <= LUT_MIN) f = 0;
                else if (index >= LUT_MAX) f = 255f;
                else
                {
                    // Linear ramp: i = 4000 gives (4000-3000)*255/2000 = 127.5, stored as 127
                    // after the byte cast; i = 5000 gives 255.
                    f = ((f - LUT_MIN) * 255) / lutRange;
                    // With fGamma at 1 the power is the identity, so the ramp stays linear;
                    // another gamma would bend it between the same two endpoints.
                    f = (float)Math.Pow(f / 255, 1.0f / fGamma) * 255;
                    if (f < 0) index = 0;
                    else if (f > 255) f = 255;
                }
                LUT_TABLE[i] = (byte)f;
            }
        }
        /// <summary>
        /// Returns false and logs when anything in the analysis throws. A failed config load throws
        /// instead, because it happens before the try block. result stays 100 when no spot
        /// qualifies, and dst_Image stays null if the failure comes before the preview is drawn.
        /// </summary>
        public bool Detect(ushort[] img_raw, int width, int height, out Bitmap dst_Image, out float result, Param_XDWrinkle param = null)
        {
            if (param == null)
            {
                if (V_Params == null)
                {
                    V_Params = new Param_XDWrinkle();
                }
                // Loaded on every call made without param, so edits to DW.ini take effect on the
                // next call.
                if (!V_Params.LoadFromFile("DW.ini"))
                {
                    throw new Exception("DW Config File Loading Failed");
                }
                param = V_Params;
            }
            HObject hImage = null;
            dst_Image = null;
            // 100 is the ceiling for the minimum taken below.
            result = 100;
            try
            {
                hImage = RawToHImage(img_raw, width, height);
                Get_Defect_By_XrayImage(hImage, out HObject defect2_Region, out HObject Region,
                                                               out HObject invert_image, out HObject origin_image,
                                                               out HObject defect1_Region, out HObject defect3_Region,
                                                               param.StartLocation, param.UpRetract, param.DownRetract,
                                                               param.MaskWidth, param.MaskHeight, param.SeamsAutoThreshold,
                                                               param.DefectAutoThreshold, param.DefectMinArea, param.DefectUpDistance,
                                                               out HTuple rows, out HTuple Paintheights, out HTuple Paintwidths, out HTuple cols,
                                                               out HTuple lengths, out HTuple areas, out HTuple surfaces);
                double[] area = null;
                double[] post = null;
                double[] paint = null;
                double[] height_p = null;
                // The output tuples are read as parallel arrays: index i of areas, surfaces,
                // Paintwidths and Paintheights all belong to the same spot.
                if (areas.TupleLength() > 0)
                {
                    area = areas.DArr;
                    post = surfaces.DArr;

                    paint = Paintwidths.DArr;
                    height_p = Paintheights.DArr;
                }
                int w = 0, h = 0;
                // Writes the inverted image to d:\2.jpg on every call, overwriting the previous
                // file.
                SaveImage(invert_image, "2", true);
                HImageToRaw(invert_image, out ushort[] buff, out w, out h);

                // w and h come from this second conversion and size the preview, so the inverted
                // buffer must have the same dimensions.
                HImageToRaw(origin_image, out ushort[] img_defect, out w, out h);
                /*搜索废片点，添加到新的数组中*/
                List<double> paints = new List<double>();
                List<double> paints_h = new List<double>();
                List<double> outlist = new List<double>();
                if (post != null)
                {
                    for (int i = 0; i < post.Length; i++)
                    {
                        // Turns each spot into the share of its area not covered by its surface
                        // value: surface 30 over area 100 gives 100 - 30 = 70, which passes the 60
                        // threshold.
                        post[i] = 100 - ((post[i] / area[i]) * 100.0);
                        if (post[i] >= 60)
                        {
                            outlist.Add(post[i]);
                            paints.Add(paint[i]);
                            paints_h.Add(height_p[i]);
                            // result becomes the smallest kept percentage; kept values 70 and 64.4
                            // give 64.4.
                            result = (float)Math.Min(post[i], result);
                        }
                    }
                    // Rounds to a whole number through N0 formatting: 64.4 becomes 64 and 72.6
                    // becomes 73.
                    result = float.Parse(result.ToString("N0"));
                }
                // The inverted image acts as the mask: its nonzero pixels get palette colors, and
                // the rest are painted from the origin image through the gray table. Widths serve
                // as the marker columns and heights as the marker ends.
                ToColorImage(img_defect, buff, w, h, color, defect1_Region, outlist.ToArray(), paints.ToArray(), paints_h.ToArray(), param, out dst_Image);
                // Releases the HALCON objects once the preview has been built.
                hImage.Dispose(); defect2_Region.Dispose(); Region.Dispose(); invert_image.Dispose();
                origin_image.Dispose(); defect1_Region.Dispose(); defect3_Region.Dispose();
            }
            catch (Exception exp)
            {
                // Both message and stack trace are logged, since the caller only sees false.
                Log($"{exp.Message}\n{exp.StackTrace}");
                return false;
            }
            return true;
        }
        void Log(string msg)
        {
            Loger.Log(msg);
        }

        /// <summary>
        /// raw and region must each hold width * height values in row-major order, and values, x
        /// and y are parallel per-spot arrays. The Region object is not read here.
        /// </summary>
        unsafe void ToColorImage(ushort[] raw, ushort[] region, int width, int height, byte[,] buff_color, HObject Region,
            double[] values, double[] x, double[] y, Param_XDWrinkle V_Params, out Bitmap img_dst)
        {
            double raw_min = raw.Min();
            double region_max = region.Max();
            raw_min = 50000;
            region_max = 0;
            double sum = 0;
            int icount = 0;
            // The color window is centered on the mean of the nonzero mask pixels. If none is
            // nonzero the mean is never used, because no pixel takes the color branch.
            for (int i = 0; i < region.Length; i++)
            {
                if (region[i] > 0)
                {
                    sum += region[i];
                    icount++;
                }
            }
            double avg = sum / icount;
            // Example: avg 4000 with MinP 0.1 and MaxP 0.1 gives a window of 3600..4400 and a gap
            // of 800.
            raw_min = avg * (1 - V_Params.MinP);
            region_max = avg * (1 + V_Params.MaxP);

            double gap = region_max - raw_min;
            int gray = 0, up = 0, left = 0;

            img_dst = new Bitmap(width, height + up, PixelFormat.Format32bppRgb);
            Bitmap img = new Bitmap(width, height, PixelFormat.Format32bppRgb);
            Rectangle rect = new Rectangle(0, 0, width, height);
            BitmapData bmp = img.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format32bppRgb);
            IntPtr iptr = bmp.Scan0;
            byte* bytePtr = (byte*)iptr;
            int color_index = 0;
            for (int i = 0; i < raw.Length; i++)
            {
                ushort value = raw[i];
                if (region[i] > 0)
                {
                    double percent = (value - raw_min) / gap;
                    // Higher values get lower indexes. With the window above, 4200 gives percent
                    // 0.75 and index 1400 - 1050 = 350. 3600 gives 1400, clamped to 1399. Anything
                    // above 4400 goes negative and is clamped to 0.
                    color_index = ColorL - (int)(ColorL * percent);


                    if (color_index >= ColorL) color_index = ColorL - 1;
                    if (color_index < 0) color_index = 0;
                    // Four bytes per pixel and no row padding, so pixel i starts at byte i * 4;
                    // the fourth byte is left untouched.
                    bytePtr[i * 4] = buff_color[color_index, 0];
                    bytePtr[i * 4 + 1] = buff_color[color_index, 1];
                    bytePtr[i * 4 + 2] = buff_color[color_index, 2];
                }
                else
                {
                    // Values at or beyond LUT_MAX would index past the table, so they are painted
                    // white directly.
                    if (value >= LUT_MAX)
                    {
                        bytePtr[i * 4] = 255;
                        bytePtr[i * 4 + 1] = 255;
                        bytePtr[i * 4 + 2] = 255;
                    }
                    else
                    {
                        gray = LUT_TABLE[value];
                        bytePtr[i * 4] = (byte)gray;
                        bytePtr[i * 4 + 1] = (byte)gray;
                        bytePtr[i * 4 + 2] = (byte)gray;
                    }
                }
            }
            img.UnlockBits(bmp);
            ////创建透明区域
            img.MakeTransparent(Color.White);
            //创建面
            Graphics g = Graphics.FromImage(img_dst);
            Font font = new Font("Asia", 15.0f);
            // The gray fill shows through wherever MakeTransparent cleared white pixels, that is,
            // non-mask pixels at or above LUT_MAX.
            g.FillRectangle(Brushes.Gray, 0, 0, width, height + up);
            g.DrawImage(img, new Point(left, up));
            if ((x != null) && (x.Length > 0))
            {
                for (int i = 0; i < x.Length; i++)
                {
                    // Detect passes only values of 60 and up, so this test skips spots at exactly
                    // 100.
                    if (values[i] < 100)
                    {
                        // Marks each spot with a white vertical line at column x[i], from row 20
                        // down to row y[i]. The rounded percentage is written above it, starting
                        // 15 pixels to its left.
                        g.DrawLine(Pens.White, new Point((int)x[i], 20), new Point((int)x[i], (int)y[i] + up));
                        g.DrawString(values[i].ToString("N0") + "%", font, Brushes.White, new Point((int)x[i] - 15, 5));
                    }
                }
            }
            g.Dispose();
            font.Dispose();
            img.Dispose();
        }

        /// <summary>
        /// Wraps row-major 16-bit pixels as a single-channel uint2 HALCON image; the array is
        /// pinned only while GenImage1 runs. Errors are only logged, and the object created so far
        /// is still returned.
        /// </summary>
        unsafe HImage RawToHImage(ushort[] img_raw, int width, int height)
        {
            HImage hc = null;
            try
            {
                hc = new HImage();
                fixed (ushort* iptr = img_raw)
                {
                    hc.GenImage1("uint2", width, height, (IntPtr)iptr);
                }
            }
            catch (Exception exp)
            {
                Loger.Log(exp.Message);
            }
            return hc;
        }
        /// <summary>
        /// Reads the image buffer as 16-bit values and does not consult the type output, so it
        /// expects a uint2 image. The pixels are copied into a new managed array sized width *
        /// height.
        /// </summary>
        unsafe void HImageToRaw(HObject img, out ushort[] img_raw, out int width, out int height)
        {
            try
            {
                HTuple pointer = null, type = null;
                HOperatorSet.GetImagePointer1(img, out pointer, out type, out HTuple imageWidth, out HTuple imageHeight);
                width = imageWidth.I;
                height = imageHeight.I;
                img_raw = new ushort[width * height];
                int len = width * height;
                ushort* data = (ushort*)pointer.L;
                for (int i = 0; i < len; i++)
                {
                    img_raw[i] = data[i];
                }

            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Renders the region as a binary image, 255 inside and 0 outside, sized like img2, and
        /// writes it as JPEG to d:\&lt;name&gt;.jpg.
        /// </summary>
        void SaveRegion(HObject Region_dst, HObject img2, string name = "1")
        {
            HOperatorSet.GetImageSize(img2, out HTuple width, out HTuple height);
            HOperatorSet.RegionToBin(Region_dst, out HObject img, 0, byte.MaxValue, width, height);
            HOperatorSet.WriteImage(img, "jpeg", 0, @"d:\" + name + ".jpg");
        }
        /// <summary>
        /// IsTIF picks TIFF or JPEG encoding, but the target path is d:\&lt;name&gt;.jpg in both
        /// cases.
        /// </summary>
        void SaveImage(HObject img2, string name = "2", bool IsTIF = false)
        {
            if (IsTIF)
            {
                HOperatorSet.WriteImage(img2, "tiff", 0, @"d:\" + name + ".jpg");
            }
            else
            {
                HOperatorSet.WriteImage(img2, "jpeg", 0, @"d:\" + name + ".jpg");
            }

        }
        /// <summary>
        /// Samples the contour along PointNumber vertical lines spread over columns 0 to its
        /// largest column. On each line Get_Max_Min_Point searches the upper half of the contour's
        /// span with "Min" and the lower half with "Max". The output lists the upper points left to
        /// right, then the lower points right to left. A line with no intersection makes
        /// TupleSelect throw, and that HalconException is rethrown after the locals are disposed.
        /// </summary>
        void Get_Center_Points(HObject ho_Image, HObject ho_Contour, HTuple hv_PointNumber,
                                      HTuple hv_UpRetract, HTuple hv_DownRetract, out HTuple hv_outRows, out HTuple hv_outColumns)
        {
            // Local control variables 
            HTuple hv_Width = new HTuple();
            HTuple hv_Height = new HTuple();
            HTuple hv_Index = new HTuple(), hv_Rows = new HTuple();
            HTuple hv_Columns = new HTuple(), hv_Mx = new HTuple();
            HTuple hv_grap = new HTuple(), hv_Columns1 = new HTuple();
            HTuple hv_IsOverlapping = new HTuple(), hv_LongSort = new HTuple();
            HTuple hv_StartX = new HTuple(), hv_StartY = new HTuple();
            HTuple hv_EndX = new HTuple(), hv_EndY = new HTuple();
            HTuple hv_RightRow = new HTuple(), hv_RightColumn = new HTuple();
            HTuple hv_LeftRow = new HTuple(), hv_LeftColumn = new HTuple();
            HTuple hv_High = new HTuple(), hv_Left = new HTuple();
            HTuple hv_RowsInverse = new HTuple(), hv_ColumnsInverse = new HTuple();
            HTupleVector hvec_RowsVec = new HTupleVector(1);
            HTupleVector hvec_ColumnsVec = new HTupleVector(1);
            // Works on a copy so that raising the count to 50 leaves the caller's tuple unchanged.
            HTuple hv_PointNumber_COPY_INP_TMP = new HTuple(hv_PointNumber);

            hv_outRows = new HTuple();
            hv_outColumns = new HTuple();
            try
            {
                hv_Width.Dispose();
                hv_Height.Dispose();
                HOperatorSet.GetImageSize(ho_Image, out hv_Width, out hv_Height);
                // Counts below 50 are raised to 50.
                if ((int)(new HTuple(hv_PointNumber_COPY_INP_TMP.TupleLess(50))) != 0)
                {
                    hv_PointNumber_COPY_INP_TMP.Dispose();
                    hv_PointNumber_COPY_INP_TMP = 50;
                }
                // Slot 0 collects points from the upper halves and slot 1 from the lower halves.
                for (hv_Index = 0; (int)hv_Index <= 1; hv_Index = (int)hv_Index + 1)
                {
                    hvec_RowsVec[(int)hv_Index] = new HTupleVector(new HTuple());
                    hvec_ColumnsVec[(int)hv_Index] = new HTupleVector(new HTuple());
                }
                hv_Rows.Dispose();
                hv_Columns.Dispose();
                HOperatorSet.GetContourXld(ho_Contour, out hv_Rows, out hv_Columns);
                hv_Mx.Dispose();
                HOperatorSet.TupleMax(hv_Columns, out hv_Mx);
                hv_grap.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    // Spacing of the sampling columns: a largest column of 1000 with 50 points
                    // gives 20, so the lines fall at columns 10, 30, ..., 990.
                    hv_grap = hv_Mx / ((hv_PointNumber_COPY_INP_TMP * 1.00));
                }
                for (hv_Index = 0; hv_Index.Continue((hv_PointNumber_COPY_INP_TMP - 1), 1); hv_Index = hv_Index.TupleAdd(1))
                {
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_Rows.Dispose();
                        hv_Columns1.Dispose();
                        hv_IsOverlapping.Dispose();
                        // Intersects the contour with a vertical line from row 0 to the image
                        // height at column grap/2 + Index*grap, which centers each sample in its
                        // band.
                        HOperatorSet.IntersectionLineContourXld(ho_Contour, 0, (hv_grap / 2.00) + (hv_Index * hv_grap), hv_Height, (hv_grap / 2.00) + (hv_Index * hv_grap),
                            out hv_Rows, out hv_Columns1, out hv_IsOverlapping);
                    }

                    hv_LongSort.Dispose();
                    // Sorting by row makes the first intersection the topmost and the last the
                    // bottommost.
                    HOperatorSet.TupleSortIndex(hv_Rows, out hv_LongSort);
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        {
                            HTuple
                              ExpTmpOutVar_0 = hv_Rows.TupleSelect(hv_LongSort);
                            hv_Rows.Dispose();
                            hv_Rows = ExpTmpOutVar_0;
                        }
                    }
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        {
                            HTuple
                              ExpTmpOutVar_0 = hv_Columns1.TupleSelect(hv_LongSort);
                            hv_Columns1.Dispose();
                            hv_Columns1 = ExpTmpOutVar_0;
                        }
                    }
                    hv_StartX.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // The X values hold rows and the Y values hold columns. The top end moves
                        // down by UpRetract and the bottom end moves up by DownRetract.
                        hv_StartX = hv_Rows.TupleSelect(0) + hv_UpRetract;
                    }
                    hv_StartY.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_StartY = hv_Columns1.TupleSelect(0);
                    }
                    hv_EndX.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_EndX = hv_Rows.TupleSelect(new HTuple(hv_Rows.TupleLength()) - 1) - hv_DownRetract;
                    }
                    hv_EndY.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // Indexed by the length of the row tuple, which equals that of the column
                        // tuple because both come from the same intersection.
                        hv_EndY = hv_Columns1.TupleSelect(new HTuple(hv_Rows.TupleLength()) - 1);
                    }
                    hv_High.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        // The midpoint splits the span into an upper segment (start to middle) and
                        // a lower segment (middle to end).
                        hv_High = (hv_StartX + hv_EndX) / 2;
                    }
                    hv_Left.Dispose();
                    using (HDevDisposeHelper dh = new HDevDisposeHelper())
                    {
                        hv_Left = (hv_StartY + hv_EndY) / 2;
                    }
                    hv_LeftRow.Dispose(); hv_LeftColumn.Dispose();
                    Get_Max_Min_Point(ho_Image, hv_StartX, hv_StartY, hv_High, hv_Left, 5, 2.50,
                        "Min", out hv_LeftRow, out hv_LeftColumn);
                    hv_RightRow.Dispose(); hv_RightColumn.Dispose();
                    Get_Max_Min_Point(ho_Image, hv_High, hv_Left, hv_EndX, hv_EndY, 5, 2.50,
                        "Max", out hv_RightRow, out hv_RightColumn);
                    // Only the first returned point is appended. Columns where nothing is found
                    // are skipped, so the two lists can differ in length.
                    if ((int)(new HTuple((new HTuple(hv_LeftRow.TupleLength())).TupleGreater(
                        0))) != 0)
                    {
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hvec_RowsVec[0] = dh.Add(new HTupleVector(hvec_RowsVec[0].T.TupleConcat(hv_LeftRow.TupleSelect(0))));
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hvec_ColumnsVec[0] = dh.Add(new HTupleVector(hvec_ColumnsVec[0].T.TupleConcat(hv_LeftColumn.TupleSelect(0))));
                        }
                    }
                    if ((int)(new HTuple((new HTuple(hv_RightRow.TupleLength())).TupleGreater(
                        0))) != 0)
                    {
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hvec_RowsVec[1] = dh.Add(new HTupleVector(hvec_RowsVec[1].T.TupleConcat(hv_RightRow.TupleSelect(0))));
                        }
                        using (HDevDisposeHelper dh = new HDevDisposeHelper())
                        {
                            hvec_ColumnsVec[1] = dh.Add(new HTupleVector(hvec_ColumnsVec[1].T.TupleConcat(hv_RightColumn.TupleSelect(0))));
                        }
                    }
                }
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_RowsInverse.Dispose();
                    // Reversing the lower list makes the joined output come back from right to
                    // left.
                    HOperatorSet.TupleInverse(hvec_RowsVec[1].T, out hv_RowsInverse);
                }
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_ColumnsInverse.Dispose();
                    HOperatorSet.TupleInverse(hvec_ColumnsVec[1].T, out hv_ColumnsInverse);
                }
                hv_outRows.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_outRows = new HTuple();
                    hv_outRows = hv_outRows.TupleConcat(hvec_RowsVec[0].ConvertVectorToTuple());
                    hv_outRows = hv_outRows.TupleConcat(hv_RowsInverse);
                }
                hv_outColumns.Dispose();
                using (HDevDisposeHelper dh = new HDevDisposeHelper())
                {
                    hv_outColumns = new HTuple();
                    hv_outColumns = hv_outColumns.TupleConcat(hvec_ColumnsVec[0].ConvertVectorToTuple());
                    hv_outColumns = hv_outColumns.TupleConcat(hv_ColumnsInverse);
                }

                // Every local HTuple is disposed to release its native memory, on the success path
                // here and again on the error path.
                hv_PointNumber_COPY_INP_TMP.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_Index.Dispose();
                hv_Rows.Dispose();
                hv_Columns.Dispose();
                hv_Mx.Dispose();
                hv_grap.Dispose();
                hv_Columns1.Dispose();
                hv_IsOverlapping.Dispose();
                hv_LongSort.Dispose();
                hv_StartX.Dispose();
                hv_StartY.Dispose();
                hv_EndX.Dispose();
                hv_EndY.Dispose();
                hv_RightRow.Dispose();
                hv_RightColumn.Dispose();
                hv_LeftRow.Dispose();
                hv_LeftColumn.Dispose();
                hv_High.Dispose();
                hv_Left.Dispose();
                hv_RowsInverse.Dispose();
                hv_ColumnsInverse.Dispose();
                hvec_RowsVec.Dispose();
                hvec_ColumnsVec.Dispose();

                return;
            }
            catch (HalconException HDevExpDefaultException)
            {
                hv_PointNumber_COPY_INP_TMP.Dispose();
                hv_Width.Dispose();
                hv_Height.Dispose();
                hv_Index.Dispose();
                hv_Rows.Dispose();
                hv_Columns.Dispose();
                hv_Mx.Dispose();
                hv_grap.Dispose();
                hv_Columns1.Dispose();
                hv_IsOverlapping.Dispose();
                hv_LongSort.Dispose();
                hv_StartX.Dispose();
                hv_StartY.Dispose();
                hv_EndX.Dispose();
                hv_EndY.Dispose();
                hv_RightRow.Dispose();
                hv_RightColumn.Dispose();
                hv_LeftRow.Dispose();
                hv_LeftColumn.Dispose();
                hv_High.Dispose();
                hv_Left.Dispose();
                hv_RowsInverse.Dispose();
                hv_ColumnsInverse.Dispose();
                hvec_RowsVec.Dispose();
                hvec_ColumnsVec.Dispose();

                throw HDevExpDefaultException;
            }
        }

    }
}
