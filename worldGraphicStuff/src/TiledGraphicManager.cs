/*
 * Keeps an in-memory copy of a tiled PNG so callers can read its size and pixel colors and change
 * single pixels, saving the whole image back to the same path after each change. Dispose releases
 * the bitmap and should be the last call.
 */
using System;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;

namespace worldGraphicStuff
{
    public class TiledGraphicManager : IDisposable
    {
        private Bitmap tiledGraphic;

        private bool isDisposed = false;

        private string path;

        public TiledGraphicManager(string path)
        {
            this.path = path;
            //Load tiled Graphic
            using(FileStream stream = new FileStream(path,FileMode.Open))
            {
                // The bitmap is copied, so it needs the stream no longer and the file can be
                // rewritten on a change.
                using(Image image = Image.FromStream(stream))
                {
                    tiledGraphic = new Bitmap(image);
                }
                
                stream.Close();
            }
        }

        public int GetXSizeOfGraphic()
        {
            return tiledGraphic.Width;
        }

        public int GetYSizeOfGraphic()
        {
            return tiledGraphic.Height;
        }

        /// <summary>
        /// Returns R, G and B from 0 to 255 and drops alpha; coordinates outside the image make
        /// GetPixel throw.
        /// </summary>
        public int[] getColorAtPosition(int x, int y)
        {
            Color color = tiledGraphic.GetPixel(x, y);

            int[] rgb = new int[3];
            rgb[0] = color.R;
            rgb[1] = color.G;
            rgb[2] = color.B;

            return rgb;
        }

        
        public void Dispose()
        {
           Dispose(true);
           GC.SuppressFinalize(this);
        }

        //Custom dispose method
        protected virtual void Dispose(bool disposing)
        {
            if(!isDisposed)
            {
                if(disposing && tiledGraphic != null)
                {
                    tiledGraphic.Dispose();
                }
            }
            isDisposed = true;
        }

        /// <summary>
        /// position is {x, y} and color is {R, G, B}. Any exception, such as out-of-range input or
        /// a failed save, is returned as the path followed by its text instead of being thrown. If
        /// only the save fails, the pixel stays changed in memory.
        /// </summary>
        public string changeBlockInTiledGraphic(int[] position,int[] color)
        {
            try
            {
                tiledGraphic.SetPixel(position[0], position[1], Color.FromArgb(color[0], color[1], color[2]));
                tiledGraphic.Save(path,ImageFormat.Png);
                return "success!";
            }
            catch(Exception ex)
            {
                return path+ex.ToString();
            }
        }

        

    }
}
