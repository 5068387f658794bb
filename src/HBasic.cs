using HalconDotNet;
using System.Drawing;
using System.Drawing.Imaging;
using PRLib;
namespace RalroRex
{
    public class HBasic
    {
        protected void Log(string msg)
        {
            Loger.Log(msg);
        }
        //转换彩色图像-同时调用相机转10位成8位
        protected HImage ToHImage(Bitmap bitmap)
        {
            HImage hImage = new HImage();
            try
            {
                // The clone is converted and then disposed, so the caller's bitmap is left
                // unlocked and unchanged.
                Bitmap bitmap_0 = (Bitmap)bitmap.Clone();
                BitmapData srcBmpData = bitmap_0.LockBits(new Rectangle(0, 0, bitmap_0.Width, bitmap_0.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppRgb);
                // The "bgrx" layout matches the 4-byte BGRX pixels of a 32bpp lock; if conversion
                // throws, an empty HImage is returned.
                hImage.GenImageInterleaved(srcBmpData.Scan0, "bgrx", bitmap_0.Width, bitmap_0.Height, -1, "byte", bitmap_0.Width, bitmap_0.Height, 0, 0, -1, 0);
                bitmap_0.UnlockBits(srcBmpData);
                bitmap_0.Dispose();
            }
            catch
            {
            }
            return hImage;
        }
    }
}
