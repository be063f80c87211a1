/*
 * Reduces a PNG image to a small image in which each pixel stands for one square cell of the
 * source, colored with a palette entry. TileGraphic fills two parallel palette fields, one in RGB
 * and one in LAB, that the helper methods read, so it must run before them. For each cell, every
 * pixel is converted to LAB and matched to its nearest palette entry, and the entry matched most
 * often becomes the cell's color. SaveTiledGraphic then writes one pixel per cell to a new PNG
 * beside the source, and that path is returned.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;

namespace worldGraphicStuff
{
    public class CreateTiledGraphic
    {
        

        /// <summary>
        /// Palette in RGB. Entry i here and entry i in standardColorsLAB describe the same color,
        /// and the cell colors are always taken from this array.
        /// </summary>
        private Color[] standardColorsRGB;
        private List<int[]> standardColorsLAB;

        /// <summary>
        /// colors holds one palette row per entry, with R, G and B in columns 0 to 2. Each value
        /// must be 0 to 255 or Color.FromArgb throws. xBlocks is the number of cells across.
        /// </summary>
        public string TileGraphic(string originalGraphicPath,int[,] colors, int xBlocks)
        {
            //Convert RGB colors to LAB colors
            standardColorsRGB = new Color[colors.GetLength(0)];
            standardColorsLAB = new List<int[]>();
            for(int i = 0; i < colors.GetLength(0);i++)
            {
                standardColorsRGB[i] = Color.FromArgb(colors[i,0],colors[i,1],colors[i,2]);
                standardColorsLAB.Add(RGBtoLAB(standardColorsRGB[i]));
            }
            
            //Load original graphic
            Bitmap originalGraphic = new Bitmap(originalGraphicPath);

            int oriGraphicWidth = originalGraphic.Width;
            int oriGraphicHeight = originalGraphic.Height;

            // The source path must contain ".png" in this exact case, or LastIndexOf gives -1 and
            // Substring throws; for example maps/world.png becomes maps/world_tiled.png.
            string finalGraphicPath = originalGraphicPath.Substring(0,originalGraphicPath.LastIndexOf(".png")); 
            finalGraphicPath += "_tiled.png";

            

            // Integer division crops leftover pixels: a 1000 by 500 image with xBlocks 30 gives
            // cellSize 33 and yBlocks 15, so the 10 rightmost columns and 5 bottom rows are
            // ignored. If xBlocks exceeds the width, cellSize is 0 and the next line divides by
            // zero.
            int cellSize = oriGraphicWidth / xBlocks;
            int yBlocks = oriGraphicHeight / cellSize;

            PixelFormat bitmapPixelFormat = originalGraphic.PixelFormat;

            Color[,] tileColors = new Color[xBlocks,yBlocks];

            for(int x = 0; x < xBlocks;x++)
            {
                for(int y= 0; y < yBlocks;y++)
                {
                    Rectangle cellArea = new Rectangle(x*cellSize,y*cellSize,cellSize,cellSize);
                    //Get index of color, that is most present in the cell 
                    using(Bitmap cell = originalGraphic.Clone(cellArea,bitmapPixelFormat))
                    {
                        tileColors[x,y] = standardColorsRGB[IndexOfColorWithLargestAmountInCell(cell,cellSize)];
                    }
                }
            }

            originalGraphic.Dispose();
            SaveTiledGraphic(tileColors,finalGraphicPath);


            return finalGraphicPath;
            
            
        }
        
        /// <summary>
        /// Asks CompareColors for the palette match of every pixel in the cell, counts the matches
        /// per palette index and returns the index with the highest count.
        /// </summary>
        private int IndexOfColorWithLargestAmountInCell(Bitmap cell, int cellSize)
        {
            int[] count = new int[standardColorsRGB.Length];

            for(int i = 0; i < count.Length;i++)
            {
                count[i] = 0;
            }
            
            

            

            for(int x = 0; x < cellSize;x++)
            {
                for(int y =0; y < cellSize;y++)
                {
                    Color currentPixel = cell.GetPixel(x,y);
                    Color similarColor = CompareColors(RGBtoLAB(currentPixel));

                    for(int i = 0; i < standardColorsRGB.Length;i++)
                    {
                        if(similarColor.Equals(standardColorsRGB[i]))
                        {
                            count[i]++;
                            // CompareColors returns the first of any duplicate palette colors, and
                            // this break keeps the count on that same first index.
                            break;
                        }
                    }
                    
                }
            }
            // The strict comparison resolves ties to the lowest index, and if no pixel was
            // counted, index 0 is returned.
            int max = 0;
            int index = 0;

            for(int i = 0; i < count.Length;i++)
            {
                if(max < count[i])
                {
                    max = count[i];
                    index = i;
                }
            }
            
            return index;
        }

        /// <summary>
        /// Converts 0 to 255 channels to CIE L*a*b*, truncated to int. A matrix gives XYZ, each
        /// component is divided by its white reference, and each ratio t maps to t^(1/3) above
        /// 0.008856 or to 7.787t + 16/116 below it. White (255,255,255) gives ratios of 1, so L is
        /// 100 and a and b are 0; black gives 0, 0, 0.
        /// </summary>
        private int[] RGBtoLAB(Color rgbColor)
        {
            float[] xyzColor = new float[3];
            int[] labColor = new int[3];
            xyzColor[0] = rgbColor.R * 0.412453f + rgbColor.G * 0.357580f +rgbColor.B * 0.180423f;
            xyzColor[1] = rgbColor.R * 0.212671f + rgbColor.G * 0.715160f +rgbColor.B * 0.072169f;
            xyzColor[2] = rgbColor.R * 0.019334f + rgbColor.G * 0.119193f +rgbColor.B * 0.950227f;

            // The reference white of the same matrix, scaled to 0 to 255.
            float whiteRefX = 0.950456f * 255;
            float whiteRefY = 255f;
            float whiteRefZ = 1.088754f * 255;

            float ratioX = xyzColor[0] / whiteRefX;
            float ratioY = xyzColor[1] / whiteRefY;
            float ratioZ = xyzColor[2] / whiteRefZ;

            if(ratioY > 0.008856f)
            {
                labColor[0] = (int) (116*Math.Pow(ratioY,1.0/3.0) -16);
            }
            else
            {
                labColor[0] = (int) (903.3f*ratioY);
            }

            // a and b pick the cube-root or linear form for each ratio on its own, which is why
            // all four combinations appear.
            if(ratioX > 0.008856f)
            {
                if(ratioY > 0.008856f)
                {
                    labColor[1] = (int) (500*(Math.Pow(ratioX,1.0/3.0) - Math.Pow(ratioY,1.0/3.0)));
                }
                else
                {
                    labColor[1] = (int)(500 * (Math.Pow(ratioX, 1.0 / 3.0) - (7.787f*ratioY + 16.0f/116.0f)));
                }
                    
            }
            else
            {
                if (ratioY > 0.008856f)
                {
                    labColor[1] = (int)(500 * (7.787f * ratioX + 16.0f / 116.0f - Math.Pow(ratioY, 1.0 / 3.0)));
                }
                else
                {
                    labColor[1] = (int)(500*(7.787f*ratioX + 16.0f/116.0f - (7.787f*ratioY + 16.0f/116.0f)));
                }
                
            }

            if (ratioY > 0.008856f)
            {
                if (ratioZ > 0.008856f)
                {
                    labColor[2] = (int)(200 * (Math.Pow(ratioY, 1.0 / 3.0) - Math.Pow(ratioZ, 1.0 / 3.0)));
                }
                else
                {
                    labColor[2] = (int)(200 * (Math.Pow(ratioY, 1.0 / 3.0) - (7.787f * ratioZ + 16.0f / 116.0f)));
                }

            }
            else
            {
                if (ratioZ > 0.008856f)
                {
                    labColor[2] = (int)(200 * (7.787f * ratioY + 16.0f / 116.0f - Math.Pow(ratioZ, 1.0 / 3.0)));
                }
                else
                {
                    labColor[2] = (int)(200 *(7.787f * ratioY + 16.0f / 116.0f - (7.787f * ratioZ + 16.0f / 116.0f)));
                }

            }

            return labColor;
        }

        /// <summary>
        /// Finds the palette entry nearest to a LAB color by straight-line distance over L, a and
        /// b, and returns its RGB color. On a tie the first such entry wins, and an empty palette
        /// makes Min throw.
        /// </summary>
        private Color CompareColors(int[] currentColor)
        {
            int l = currentColor[0];
            int a = currentColor[1];
            int b = currentColor[2];

            List<float> colorDifs = new List<float>();

            for(int i = 0; i < standardColorsLAB.Count;i++)
            {
                int l2 = standardColorsLAB[i][0];
                int a2 = standardColorsLAB[i][1];
                int b2 = standardColorsLAB[i][2];

                float colorDif = (float)Math.Sqrt(Math.Pow(l - l2,2) + Math.Pow(a-a2,2) + Math.Pow(b-b2,2));
                colorDifs.Add(colorDif);
            }

            return standardColorsRGB[colorDifs.IndexOf(colorDifs.Min())];



        }


        /// <summary>
        /// Writes one pixel per cell, with tileColors[x, y] at pixel (x, y), then saves the result
        /// as PNG to savePath.
        /// </summary>
        private void SaveTiledGraphic(Color[,] tileColors,string savePath)
        {
            //Create new tiled graphic
            int numbOfXBlocks = tileColors.GetLength(0);
            int numbOfYBlocks = tileColors.GetLength(1);

            Bitmap tiledGraphic = new Bitmap(numbOfXBlocks,numbOfYBlocks);


            for(int x = 0; x < numbOfXBlocks;x++)
            {
                for(int y = 0; y < numbOfYBlocks; y++)
                {
                    tiledGraphic.SetPixel(x,y,tileColors[x,y]);
                }
            }

            tiledGraphic.Save(savePath,ImageFormat.Png);
            tiledGraphic.Dispose();
        }

        
    }
}
