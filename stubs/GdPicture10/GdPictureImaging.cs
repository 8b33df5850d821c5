// Stand-in for the GdPicture.NET 10 SDK's GdPictureImaging: loads images and TIFF pages through
// System.Drawing and hands them out by id, for GdPicturePDF.AddImageFromGdPictureImage. It leaves out
// every image operation that ExtendedPDFViewer does not call.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace GdPicture10
{
    public class GdPictureImaging : IDisposable
    {
        private static readonly Dictionary<int, Bitmap> loaded = new Dictionary<int, Bitmap>();
        private static int lastId;
        private readonly List<int> own = new List<int>();

        internal static Bitmap Get(int imageId)
        {
            return loaded[imageId];
        }

        public int CreateGdPictureImageFromFile(string path)
        {
            return CreateGdPictureImageFromFile(path, false);
        }

        /// <summary>
        /// Returns the new image's id, or 0 when the file is no readable image.
        /// </summary>
        public int CreateGdPictureImageFromFile(string path, bool loadInMemory)
        {
            try
            {
                // The bytes stay open in memory, as a Bitmap needs its stream, and the file is free.
                Bitmap bitmap = new Bitmap(new MemoryStream(File.ReadAllBytes(path)));
                // Under Mono an unreadable file fails only once the bitmap is used, as here.
                if (bitmap.Width == 0)
                    return 0;
                own.Add(++lastId);
                loaded[lastId] = bitmap;
                return lastId;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public int TiffCreateMultiPageFromFile(string path, bool loadInMemory)
        {
            return CreateGdPictureImageFromFile(path, loadInMemory);
        }

        public int TiffGetPageCount(int imageId)
        {
            return loaded[imageId].GetFrameCount(FrameDimension.Page);
        }

        /// <summary>
        /// Page is 1-based.
        /// </summary>
        public GdPictureStatus TiffSelectPage(int imageId, int page)
        {
            loaded[imageId].SelectActiveFrame(FrameDimension.Page, page - 1);
            return GdPictureStatus.OK;
        }

        public double GetWidthInches(int imageId)
        {
            return loaded[imageId].Width / loaded[imageId].HorizontalResolution;
        }

        public double GetHeightInches(int imageId)
        {
            return loaded[imageId].Height / loaded[imageId].VerticalResolution;
        }

        public GdPictureStatus ReleaseGdPictureImage(int imageId)
        {
            Bitmap bitmap;
            if (!loaded.TryGetValue(imageId, out bitmap))
                return GdPictureStatus.GenericError;
            bitmap.Dispose();
            loaded.Remove(imageId);
            own.Remove(imageId);
            return GdPictureStatus.OK;
        }

        public void Dispose()
        {
            foreach (int imageId in own.ToArray())
                ReleaseGdPictureImage(imageId);
        }
    }
}
