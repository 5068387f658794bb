// Replacement for HALCON's .NET library (HalconDotNet): the object and display operators of HOperatorSet.
// Own code, written from the calls that RalroRex makes; not HALCON's implementation.
using System;
using System.Linq;

namespace HalconDotNet
{
    public static partial class HOperatorSet
    {
        public static void GenEmptyObj(out HObject emptyObject)
        {
            emptyObject = new HObject();
        }

        public static void ConcatObj(HObject objects1, HObject objects2, out HObject objectsConcat)
        {
            objectsConcat = new HObject(objects1.Items.Concat(objects2.Items));
        }

        public static void CountObj(HObject objects, out HTuple number)
        {
            number = objects.Items.Count;
        }

        /// <summary>Selects the objects at the given 1-based indices.</summary>
        public static void SelectObj(HObject objects, out HObject objectSelected, HTuple index)
        {
            objectSelected = new HObject(index.IArr.Select(i =>
            {
                if (i < 1 || i > objects.Items.Count) throw new HalconException("SelectObj: index out of range: " + i);
                return objects.Items[i - 1];
            }));
        }

        /// <summary>Copies numObj objects from the 1-based index on; -1 copies all from there.</summary>
        public static void CopyObj(HObject objects, out HObject objectsSelected, HTuple index, HTuple numObj)
        {
            int i = index.I, n = numObj.I < 0 ? objects.Items.Count - i + 1 : numObj.I;
            if (i < 1 || n < 0 || i + n - 1 > objects.Items.Count) throw new HalconException("CopyObj: index out of range");
            objectsSelected = new HObject(objects.Items.Skip(i - 1).Take(n).Select(o => o.Clone()));
        }

        public static void GetImageSize(HObject image, out HTuple width, out HTuple height)
        {
            var imgs = image.Items.Select(o => o as HImageData).ToArray();
            if (imgs.Any(o => o == null)) throw new HalconException("GetImageSize: not an image");
            width = new HTuple(imgs.Select(o => o.Width).ToArray());
            height = new HTuple(imgs.Select(o => o.Height).ToArray());
        }

        // Display operators: a library never has a window open, so these are reached only behind
        // HDevWindowStack.IsOpen() and do nothing.
        public static void DispObj(HObject objectVal, HTuple windowHandle)
        {
        }

        public static void SetDraw(HTuple windowHandle, HTuple mode)
        {
        }

        public static void CloseWindow(HTuple windowHandle)
        {
        }
    }
}
