/*
 * Static GDI+ helpers for the client's UI images: cropping and fitting, padding, overlaying
 * sprites and rectangles, moving alpha from one bitmap to another, recolouring and greying,
 * building rounded shapes, loading images over HTTP and turning bitmaps into cursors. Most methods
 * return a new Bitmap and leave their inputs untouched. Most also catch every exception and return
 * null instead of throwing, so callers must check the result. The pixel-level methods lock bitmaps
 * as 32bpp ARGB and walk them row by row through Stride. ColoredRectangle chains the block form of
 * AddAlphaChannelFromBitmap to cut its corners, and GreyscaleBitmap runs AdjustColor on every
 * pixel. The class keeps no state except a logger.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using UccAPI;
using System.Runtime.InteropServices;
using System.Net;
using System.IO;
using System.Text;

namespace UcClient
{
    public class ImageUtils
    {
        /// <summary>
        /// Returns a width-by-height bitmap filled with a centred crop of the source, where the
        /// crop matches the target's aspect ratio and is then scaled to fill the target, so no
        /// bands are left empty. Null input gives null. A drawing failure is swallowed and the
        /// bitmap is returned as it stands, possibly blank.
        /// </summary>
        public static Bitmap AdjustSizeAndCenter(Image original, int width, int height)
        {
            if (original == null)
            {
                return null;
            }

            var output = new Bitmap(width, height);

            try
            {
                using (var g = Graphics.FromImage(output))
                {
                    var targetBounds = new Rectangle(0, 0, width, height);
                    var sourceBounds = new Rectangle(0, 0, original.Width, original.Height);

                    g.SmoothingMode = SmoothingMode.HighQuality;
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;

                    if (sourceBounds.Width == targetBounds.Width && sourceBounds.Height == targetBounds.Height)
                    {
                        g.DrawImage(original, 0, 0);
                    }
                    else
                    {
                        float sourceAspectRatio = (float)sourceBounds.Width / (float)sourceBounds.Height;
                        float destAspectRatio = (float)targetBounds.Width / (float)targetBounds.Height;

                        float fitWidth = (float)sourceBounds.Width;
                        float fitHeight = (float)sourceBounds.Height;
                        float fWidth = 0.0f;
                        float fHeight = 0.0f;

                        // The crop keeps one whole source dimension and trims the other evenly
                        // from both sides. Example: a 400x200 source into 100x100 gives ratios 2
                        // and 1, so this branch runs: fitWidth = 200 * 1 = 200 and fWidth = (400 -
                        // 200) / 2 = 100, and columns 100 to 300 are scaled into the whole target.
                        if (sourceAspectRatio > destAspectRatio)
                        {
                            // Wider than dest => add space top/bottom, limit by width
                            fitWidth = sourceBounds.Height * destAspectRatio;
                            fWidth = (sourceBounds.Width - fitWidth) / 2;
                        }
                        else
                        {
                            // Taller than dest => add space left/right, limit by height
                            fitHeight = sourceBounds.Width / destAspectRatio;
                            fHeight = (sourceBounds.Height - fitHeight) / 2;
                        }

                        // For a source narrower than the target, e.g. 200x400 into 100x100, the
                        // else branch gives fitHeight = 200 and fHeight = 100, so rows 100 to 300
                        // are stretched onto the target.
                        g.DrawImage(original, targetBounds, fWidth, fHeight, fitWidth, fitHeight, GraphicsUnit.Pixel);
                    }
                }
            }
            catch (Exception)
            {
            }

            return output;
        }

        /// <summary>
        /// Fits the whole source inside the thumbnail with its aspect ratio kept and centres it on
        /// the axis with spare room. It then draws a one-pixel border in foreColor around the edge.
        /// A null source or any failure gives null.
        /// </summary>
        public static Image GetThumbnail(Image sourceImage, int thumbnailWidth, int thumbnailHeight, Color foreColor)
        {
            try
            {
                var sourceWidth = sourceImage.Width;
                var sourceHeight = sourceImage.Height;

                var fX = 0;
                var fY = 0;

                var fRatio = 0.0f;

                var fRatioOfWidth = 0.0f;
                var fRatioOfHeight = 0.0f;

                fRatioOfWidth = ((float)thumbnailWidth / (float)sourceWidth);
                fRatioOfHeight = ((float)thumbnailHeight / (float)sourceHeight);

                // The smaller ratio sets the scale so that both dimensions fit. Example: a 400x200
                // source into 100x100 gives a width ratio of 0.25 and a height ratio of 0.5. The
                // else branch uses 0.25, so the image becomes 100x50 and fY = (100 - 50) / 2 = 25.
                if (fRatioOfHeight < fRatioOfWidth)
                {
                    fRatio = fRatioOfHeight;
                    fX = Convert.ToInt16((thumbnailWidth - (sourceWidth * fRatio)) / 2);
                }
                else
                {
                    fRatio = fRatioOfWidth;
                    fY = Convert.ToInt16((thumbnailHeight - (sourceHeight * fRatio)) / 2);
                }

                var destWidth = (int)(sourceWidth * fRatio);
                var destHeight = (int)(sourceHeight * fRatio);

                var bmp = new Bitmap(thumbnailWidth, thumbnailHeight, PixelFormat.Format24bppRgb);
                bmp.SetResolution(sourceImage.HorizontalResolution, sourceImage.VerticalResolution);

                // The canvas is filled with pink and pink is then made transparent, so the margins
                // around the scaled image end up see-through.
                using (var g = Graphics.FromImage(bmp))
                {
                    using (var brush = new SolidBrush(Color.Pink))
                    {
                        g.FillRectangle(brush, new Rectangle(0, 0, thumbnailWidth, thumbnailHeight));
                    }
                }

                bmp.MakeTransparent(Color.Pink);

                // Copy the source image into the new bitmap.
                using (var g = Graphics.FromImage(bmp))
                {
                    using (var pen = new Pen(foreColor))
                    {
                        g.InterpolationMode = InterpolationMode.HighQualityBicubic;

                        g.DrawImage(sourceImage, new Rectangle(fX, fY, destWidth, destHeight), new Rectangle(0, 0, sourceWidth, sourceHeight), GraphicsUnit.Pixel);

                        // The size is reduced by one because DrawRectangle outlines one pixel past
                        // the given size, and this keeps the border on the last column and row.
                        g.DrawRectangle(pen, new Rectangle(0, 0, thumbnailWidth - 1, thumbnailHeight - 1));
                    }
                }

                return bmp;
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Returns a copy of the image on a larger canvas, placed padding.Left and padding.Top in
        /// from the corner, with the margins left undrawn. Example: 100x50 with padding 10 on every
        /// side gives a 120x70 bitmap with the image at (10, 10). Null input or a failure gives
        /// null.
        /// </summary>
        public static Bitmap EnlargeCanvas(Image original, Padding padding)
        {
            if (original == null)
            {
                return null;
            }

            try
            {
                var enlarged = new Bitmap(original.Width + padding.Left + padding.Right, original.Height + padding.Top + padding.Bottom);

                // Copy the source image into the new bitmap.
                using (var g = Graphics.FromImage(enlarged))
                {
                    g.SmoothingMode = SmoothingMode.HighQuality;
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;

                    g.DrawImage(original, padding.Left, padding.Top);

                    return enlarged;
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Returns a copy of background with overlay drawn unscaled at offset and blended through
        /// the overlay's alpha (SourceOver). A null background gives null. A null overlay makes
        /// DrawImage throw, which is caught, so the result is also null.
        /// </summary>
        public static Bitmap AddOverlay(Image background, Image overlay, Point offset)
        {
            if (background == null)
            {
                return null;
            }

            try
            {
                var bmp = new Bitmap(background);

                // Copy the source image into the new bitmap.
                using (var g = Graphics.FromImage(bmp))
                {
                    g.SmoothingMode = SmoothingMode.None;
                    g.InterpolationMode = InterpolationMode.Low;
                    g.CompositingMode = CompositingMode.SourceOver;
                    g.CompositingQuality = CompositingQuality.HighQuality;

                    g.DrawImage(background, 0, 0);
                    g.DrawImage(overlay, offset.X, offset.Y);

                    return bmp;
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Draws one frame of a horizontal sprite strip onto a copy of background at offset. Frames
        /// are spriteFrameWidth wide and sit side by side, so frame n starts at x = n *
        /// spriteFrameWidth. With 16-pixel frames, index 3 reads x 48 to 63. The frame is copied at
        /// its own size, without scaling, using the strip's full height.
        /// </summary>
        public static Bitmap AddSpriteOverlay(Image background, Image sprite, Point offset, int spriteIndex, int spriteFrameWidth)
        {
            try
            {
                if (background == null)
                {
                    return null;
                }

                if (sprite == null)
                {
                    return null;
                }

                if (spriteIndex < 0)
                {
                    return null;
                }

                if (spriteFrameWidth > sprite.Width)
                {
                    return null;
                }

                var bmp = new Bitmap(background);

                // Copy the source image into the new bitmap.
                using (var g = Graphics.FromImage(bmp))
                {
                    var spriteHeight = sprite.Height;

                    var target = new Rectangle(offset.X, offset.Y, spriteFrameWidth, spriteHeight);

                    // Copy the sprite part into the new bitmap.
                    var source = new Rectangle(spriteIndex * spriteFrameWidth, 0, spriteFrameWidth, spriteHeight);

                    g.SmoothingMode = SmoothingMode.None;
                    g.DrawImage(background, 0, 0);
                    g.DrawImage(sprite, target, source, GraphicsUnit.Pixel);

                    return bmp;
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Cuts one frame out of a horizontal sprite strip, using the same frame layout as
        /// AddSpriteOverlay, into a new bitmap that is spriteFrameWidth wide and as tall as the
        /// strip. A null sprite, a negative index or a frame wider than the strip gives null. A
        /// zero or negative width makes the Bitmap constructor throw, and that also ends as null.
        /// </summary>
        public static Bitmap GetSpriteFrame(Image sprite, int spriteIndex, int spriteFrameWidth)
        {
            try
            {
                if (sprite == null)
                {
                    return null;
                }

                if (spriteIndex < 0)
                {
                    return null;
                }

                if (spriteFrameWidth > sprite.Width)
                {
                    return null;
                }

                var spriteHeight = sprite.Height;

                var spriteFrame = new Bitmap(spriteFrameWidth, spriteHeight);

                // Copy the sprite part into the new bitmap.
                using (var g = Graphics.FromImage(spriteFrame))
                {
                    var target = new Rectangle(0, 0, spriteFrameWidth, spriteHeight);

                    // Copy the sprite part into the new bitmap.
                    var source = new Rectangle(spriteIndex * spriteFrameWidth, 0, spriteFrameWidth, spriteHeight);

                    g.SmoothingMode = SmoothingMode.HighQuality;
                    g.DrawImage(sprite, target, source, GraphicsUnit.Pixel);

                    return spriteFrame;
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Copies the partSize block at partOffset out of an image into a new bitmap of that size,
        /// pixel for pixel. A null image or a failure gives null.
        /// </summary>
        public static Bitmap GetImagePart(Image sprite, Point partOffset, Size partSize)
        {
            try
            {
                if (sprite == null)
                {
                    return null;
                }

                var imageFrame = new Bitmap(partSize.Width, partSize.Height);

                // Copy the sprite part into the new bitmap.
                using (var g = Graphics.FromImage(imageFrame))
                {
                    var target = new Rectangle(0, 0, partSize.Width, partSize.Height);
                    var source = new Rectangle(partOffset.X, partOffset.Y, partSize.Width, partSize.Height);

                    g.SmoothingMode = SmoothingMode.None;
                    g.DrawImage(sprite, target, source, GraphicsUnit.Pixel);

                    return imageFrame;
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Returns a copy of background with rect filled in color, using a brush obtained from
        /// UccSkinManager. A null background or a failure gives null.
        /// </summary>
        public static Bitmap AddRectangle(Image background, Rectangle rect, Color color)
        {
            try
            {
                if (background == null)
                {
                    return null;
                }

                var bmp = new Bitmap(background);

                // Copy the source image into the new bitmap.
                using (var g = Graphics.FromImage(bmp))
                {
                    var brush = UccSkinManager.GetSolidColorBrush(color);

                    g.SmoothingMode = SmoothingMode.None;
                    g.DrawImage(background, 0, 0);
                    g.FillRectangle(brush, rect);

                    return bmp;
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Builds a new 32bpp ARGB bitmap whose colour bytes come from input and whose alpha comes
        /// from mask, pixel by pixel at the same coordinates. The mask must be at least as large as
        /// input because it is locked with input's rectangle. A smaller mask makes LockBits throw,
        /// and the method returns null.
        /// </summary>
        public static Bitmap AddAlphaChannelFromBitmap(Bitmap input, Bitmap mask)
        {
            try
            {
                if (input == null)
                {
                    return null;
                }

                if (mask == null)
                {
                    return null;
                }

                var result = new Bitmap(input.Width, input.Height, PixelFormat.Format32bppArgb);

                var rect = new Rectangle(0, 0, input.Width, input.Height);
                // Locking all three buffers as Format32bppArgb gives four bytes per pixel in each
                // of them, so one column index serves input, mask and result whatever their stored
                // formats.
                BitmapData maskData = mask.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                BitmapData inputData = input.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                BitmapData resultData = result.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

                unsafe
                {
                    // Each row starts at Scan0 plus row times Stride, because Stride can include
                    // padding beyond Width * 4. In memory a pixel's bytes are blue, green, red,
                    // alpha, so offsets 0 to 2 copy colour and offset 3 copies alpha.
                    for (int row = 0; row < input.Height; ++row)
                    {
                        var maskBits = (byte*)maskData.Scan0 + row * maskData.Stride;
                        var imageBits = (byte*)inputData.Scan0 + row * inputData.Stride;
                        var dstBits = (byte*)resultData.Scan0 + row * resultData.Stride;

                        for (int col = 0; col < input.Width; ++col)
                        {
                            dstBits[4 * col + 0] = imageBits[4 * col + 0];
                            dstBits[4 * col + 1] = imageBits[4 * col + 1];
                            dstBits[4 * col + 2] = imageBits[4 * col + 2];

                            dstBits[4 * col + 3] = maskBits[4 * col + 3];
                        }
                    }
                }

                mask.UnlockBits(maskData);
                input.UnlockBits(inputData);
                result.UnlockBits(resultData);

                return result;
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Copies only the alpha of a size-sized block from mask at maskOffset into the block at
        /// destOffset in a copy of input. Pixels outside that block keep input's alpha. If the
        /// block would run past the right or bottom edge of either bitmap, the plain copy is
        /// returned unchanged.
        /// </summary>
        public static Bitmap AddAlphaChannelFromBitmap(Bitmap input, Bitmap mask, Point destOffset, Point maskOffset, Size size)
        {
            try
            {
                if (input == null)
                {
                    return null;
                }

                if (mask == null)
                {
                    return null;
                }
                var result = new Bitmap(input.Width, input.Height, PixelFormat.Format32bppArgb);

                using (var g = Graphics.FromImage(result))
                {
                    g.SmoothingMode = SmoothingMode.None;
                    g.DrawImage(input, 0, 0);
                }

                var resultRect = new Rectangle(0, 0, result.Width, result.Height);
                // Example: for a 100x40 input and an 8x8 block, destOffset (92, 32) passes because
                // 92 + 8 = 100 and 32 + 8 = 40 stay within the size. Offset (93, 32) returns the
                // copy unchanged.
                if ((destOffset.X + size.Width) > resultRect.Width)
                {
                    return result;
                }
                if ((destOffset.Y + size.Height) > resultRect.Height)
                {
                    return result;
                }

                var maskRect = new Rectangle(0, 0, mask.Width, mask.Height);
                if ((maskOffset.X + size.Width) > maskRect.Width)
                {
                    return result;
                }
                if ((maskOffset.Y + size.Height) > maskRect.Height)
                {
                    return result;
                }

                BitmapData maskData = mask.LockBits(maskRect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                // The whole result is locked but only the block is written. ReadWrite keeps the
                // existing pixels, both inside and outside the block.
                BitmapData resultData = result.LockBits(resultRect, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);

                unsafe
                {
                    for (int row = 0; row < size.Height; ++row)
                    {
                        // The offsets are added separately for mask and result, so the block can
                        // be read from one place and written to another.
                        var maskBits = (byte*)maskData.Scan0 + ((row + maskOffset.Y) * maskData.Stride);
                        var dstBits = (byte*)resultData.Scan0 + ((row + destOffset.Y) * resultData.Stride);

                        for (int col = 0; col < size.Width; ++col)
                        {
                            // Only the alpha byte is written. Colour channels keep the copied
                            // input's colours.
                            dstBits[4 * (col + destOffset.X) + 3] = maskBits[4 * (col + maskOffset.X) + 3];
                        }
                    }
                }

                mask.UnlockBits(maskData);
                result.UnlockBits(resultData);

                return result;
            }
            catch (Exception)
            {
            }

            return null;
        }


        /// <summary>
        /// Returns a 32bpp ARGB bitmap in which every pixel takes newColor's red, green and blue
        /// but keeps input's alpha. This turns the image into a single-colour silhouette of its own
        /// shape, and newColor's alpha plays no part. Null input or a failure gives null.
        /// </summary>
        public static Bitmap RecolorBitmap(Bitmap input, Color newColor)
        {
            try
            {
                if (input == null)
                {
                    return null;
                }

                var result = new Bitmap(input.Width, input.Height, PixelFormat.Format32bppArgb);

                var rect = new Rectangle(0, 0, input.Width, input.Height);
                BitmapData inputData = input.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                BitmapData resultData = result.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

                unsafe
                {
                    byte bRed = newColor.R;
                    byte bGreen = newColor.G;
                    byte bBlue = newColor.B;

                    for (int row = 0; row < input.Height; ++row)
                    {
                        var imageBits = (byte*)inputData.Scan0 + row * inputData.Stride;
                        var dstBits = (byte*)resultData.Scan0 + row * resultData.Stride;

                        for (int col = 0; col < input.Width; ++col)
                        {
                            dstBits[4 * col + 0] = bBlue;
                            dstBits[4 * col + 1] = bGreen;
                            dstBits[4 * col + 2] = bRed;

                            dstBits[4 * col + 3] = imageBits[4 * col + 3];
                        }
                    }
                }

                input.UnlockBits(inputData);
                result.UnlockBits(resultData);

                return result;
            }
            catch (Exception)
            {
            }

            return null;
        }


        /// <summary>
        /// Returns a 32bpp ARGB grey copy of input: each pixel's colour is passed through
        /// AdjustColor and its alpha is kept. Null input or a failure gives null.
        /// </summary>
        public static Bitmap GreyscaleBitmap(Bitmap input)
        {
            try
            {
                if (input == null)
                {
                    return null;
                }

                var result = new Bitmap(input.Width, input.Height, PixelFormat.Format32bppArgb);

                var rect = new Rectangle(0, 0, input.Width, input.Height);
                BitmapData inputData = input.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                BitmapData resultData = result.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

                unsafe
                {
                    for (int row = 0; row < input.Height; ++row)
                    {
                        var imageBits = (byte*)inputData.Scan0 + row * inputData.Stride;
                        var dstBits = (byte*)resultData.Scan0 + row * resultData.Stride;

                        for (int col = 0; col < input.Width; ++col)
                        {
                            // AdjustColor sets all three bytes to the same grey, so the order in
                            // which they are read and written does not change the result.
                            byte bRed = imageBits[4 * col + 0];
                            byte bGreen = imageBits[4 * col + 1];
                            byte bBlue = imageBits[4 * col + 2];

                            AdjustColor(ref bRed, ref bGreen, ref bBlue);

                            dstBits[4 * col + 0] = bBlue;
                            dstBits[4 * col + 1] = bGreen;
                            dstBits[4 * col + 2] = bRed;

                            dstBits[4 * col + 3] = imageBits[4 * col + 3];
                        }
                    }
                }

                input.UnlockBits(inputData);
                result.UnlockBits(resultData);

                return result;
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Builds a bitmap of the given size filled with color. For each flagged corner, the alpha
        /// of a cornerLen square is replaced with the alpha of the matching corner of a
        /// chat_box.svg image rendered by UccSkinManager. If that image cannot be rendered, the
        /// square-cornered fill is returned. Failures give null.
        /// </summary>
        public static Bitmap ColoredRectangle(Size size, Color color, bool upperLeftRound, bool upperRightRound, bool lowerLeftRound, bool lowerRightRound, int cornerLen)
        {
            try
            {
                var bitmap = new Bitmap(size.Width, size.Height);

                using (var g = Graphics.FromImage(bitmap))
                {
                    var brush = UccSkinManager.GetSolidColorBrush(color);
                    g.FillRectangle(brush, new Rectangle(0, 0, size.Width, size.Height));

                    // rounded corners
                    {
                        var boxBitmap = UccSkinManager.RenderSvg("Chat", "chat_box.svg", UccSkinManager.UpScaleSize(32, 32, true), false);

                        if (boxBitmap == null)
                        {
                            return bitmap;
                        }

                        if (upperLeftRound)
                        {
                            bitmap = ImageUtils.AddAlphaChannelFromBitmap(bitmap, boxBitmap, new Point(0, 0), new Point(0, 0), new Size(cornerLen, cornerLen));
                        }

                        if (upperRightRound)
                        {
                            // The right and bottom corners pair the same corner of both images.
                            // Example: a 200x40 bitmap with cornerLen 8 and a 32-pixel-wide box
                            // image gives dest (192, 0) and mask (24, 0) for the upper right
                            // corner. Each call returns a new bitmap, so each corner is applied on
                            // top of the ones before it.
                            bitmap = ImageUtils.AddAlphaChannelFromBitmap(bitmap, boxBitmap, new Point(bitmap.Width - cornerLen, 0), new Point(boxBitmap.Width - cornerLen, 0), new Size(cornerLen, cornerLen));
                        }

                        if (lowerLeftRound)
                        {
                            bitmap = ImageUtils.AddAlphaChannelFromBitmap(bitmap, boxBitmap, new Point(0, bitmap.Height - cornerLen), new Point(0, boxBitmap.Height - cornerLen), new Size(cornerLen, cornerLen));
                        }

                        if (lowerRightRound)
                        {
                            bitmap = ImageUtils.AddAlphaChannelFromBitmap(bitmap, boxBitmap, new Point(bitmap.Width - cornerLen, bitmap.Height - cornerLen), new Point(boxBitmap.Width - cornerLen, boxBitmap.Height - cornerLen), new Size(cornerLen, cornerLen));
                        }
                    }

                    return bitmap;
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Fills and outlines a rectangle on the caller's Graphics, rounding only the flagged
        /// corners. It sets the caller's SmoothingMode to AntiAlias and leaves it that way.
        /// Failures are swallowed.
        /// </summary>
        public static void DrawRoundedRectangle(Graphics gfx, Rectangle bounds, int cornerRadius, Color fillColor, bool upperLeftRound, bool upperRightRound, bool lowerLeftRound, bool lowerRightRound)
        {
            try
            {
                var fillBrush = UccSkinManager.GetSolidColorBrush(fillColor);

                using (var pen = new Pen(fillBrush, 1))
                {
                    using (var gfxPath = new GraphicsPath())
                    {
                        var penWidth = Convert.ToInt32(Math.Ceiling(pen.Width));
                        // The path is shrunk by the pen width on each side so the outline stays
                        // inside bounds. With the 1-pixel pen, (0, 0, 100, 30) becomes (1, 1, 98,
                        // 28).
                        bounds = Rectangle.Inflate(bounds, -penWidth, -penWidth);

                        gfx.SmoothingMode = SmoothingMode.AntiAlias;
                        // Corners are added clockwise from the upper left, and GraphicsPath joins
                        // each piece to the next with a straight edge. cornerRadius is passed as
                        // the arc's box width and height, so each curve spans cornerRadius pixels
                        // along its edges. A square corner adds a one-pixel line at the corner so
                        // the edges still meet there.
                        if (upperLeftRound)
                        {
                            gfxPath.AddArc(bounds.X, bounds.Y, cornerRadius, cornerRadius, 180, 90);
                        }
                        else
                        {
                            gfxPath.AddLine(bounds.X, bounds.Y, bounds.X + 1, bounds.Y);
                        }

                        if (upperRightRound)
                        {
                            gfxPath.AddArc(bounds.X + bounds.Width - cornerRadius, bounds.Y, cornerRadius, cornerRadius, 270, 90);
                        }
                        else
                        {
                            gfxPath.AddLine(bounds.X + bounds.Width - 1, bounds.Y, bounds.X + bounds.Width, bounds.Y);
                        }

                        if (lowerRightRound)
                        {
                            gfxPath.AddArc(bounds.X + bounds.Width - cornerRadius, bounds.Y + bounds.Height - cornerRadius, cornerRadius, cornerRadius, 0, 90);
                        }
                        else
                        {
                            gfxPath.AddLine(bounds.X + bounds.Width, bounds.Y + bounds.Height, bounds.X + bounds.Width - 1, bounds.Y + bounds.Height);
                        }

                        if (lowerLeftRound)
                        {
                            gfxPath.AddArc(bounds.X, bounds.Y + bounds.Height - cornerRadius, cornerRadius, cornerRadius, 90, 90);
                        }
                        else
                        {
                            gfxPath.AddLine(bounds.X + 1, bounds.Y + bounds.Height, bounds.X, bounds.Y + bounds.Height);
                        }

                        // Closing joins the lower-left piece back to the upper-left start. The
                        // path is then filled and traced in the same colour, so the antialiased
                        // edge matches the fill.
                        gfxPath.CloseAllFigures();

                        gfx.FillPath(fillBrush, gfxPath);

                        pen.StartCap = pen.EndCap = LineCap.Round;
                        gfx.DrawPath(pen, gfxPath);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private static float hue_2_rgb(float v1, float v2, float vh)
        {
            if (vh < 0) vh += 1;
            if (vh > 1) vh -= 1;
            if ((6 * vh) < 1) return (v1 + (v2 - v1) * 6 * vh);
            if ((2 * vh) < 1) return (v2);
            if ((3 * vh) < 2) return (v1 + (v2 - v1) * ((2.0f / 3) - vh) * 6);
            return (v1);
        }

        /// <summary>
        /// Replaces the colour with grey by HSL lightness: every channel becomes floor(255 * (max +
        /// min) / 2), taken over channel values scaled to 0..1. Example: pure red (255, 0, 0) gives
        /// (1 + 0) / 2 = 0.5, then 127.5, so all three channels become 127.
        /// </summary>
        private static void AdjustColor(ref byte bRed, ref byte bGreen, ref byte bBlue)
        {
            float fRed = bRed / 255.0f;
            float fGreen = bGreen / 255.0f;
            float fBlue = bBlue / 255.0f;

            float fMaxColor = fRed;
            if (fGreen > fMaxColor)
            {
                fMaxColor = fGreen;
            }
            if (fBlue > fMaxColor)
            {
                fMaxColor = fBlue;
            }

            float fMinColor = fRed;
            if (fGreen < fMinColor)
            {
                fMinColor = fGreen;
            }
            if (fBlue < fMinColor)
            {
                fMinColor = fBlue;
            }

            float fDelta = fMaxColor - fMinColor;

            float fLightness = (fMinColor + fMaxColor) / 2;

            float fHue;
            float fSaturation;

            if (fDelta == 0)//gray (B=G=R)
            {
                fHue = 0;
                fSaturation = 0;
            }
            else
            {
                if (fLightness < 0.5)
                {
                    fSaturation = fDelta / (fMaxColor + fMinColor);
                }
                else
                {
                    fSaturation = fDelta / (2 - fMaxColor - fMinColor);
                }

                float fr = (((fMaxColor - fRed) / 6) + (fDelta / 2)) / fDelta;
                float fg = (((fMaxColor - fGreen) / 6) + (fDelta / 2)) / fDelta;
                float fb = (((fMaxColor - fBlue) / 6) + (fDelta / 2)) / fDelta;

                if (fRed == fMaxColor)
                {
                    fHue = fb - fg;
                }
                else if (fGreen == fMaxColor)
                {
                    fHue = (float)(1.0 / 3.0) + fr - fb;
                }
                else
                {
                    fHue = (float)(2.0 / 3.0) + fg - fr;
                }

                if (fHue < 0)
                {
                    ++fHue;
                }
                if (fHue > 1)
                {
                    --fHue;
                }
            }

            fSaturation = 0;
            if (fSaturation == 0)
            {
                fRed = fLightness * 255.0f;
                fGreen = fLightness * 255.0f;
                fBlue = fLightness * 255.0f;
            }
            else
            {
                float fTemp1;
                if (fLightness < 0.5f)
                {
                    fTemp1 = fLightness * (1f + fSaturation);
                }
                else
                {
                    fTemp1 = fLightness + fSaturation - (fSaturation * fLightness);
                }

                float fTemp2 = 2 * fLightness - fTemp1;
                fRed = 255.0f * hue_2_rgb(fTemp2, fTemp1, fHue + (1.0f / 3));
                fGreen = 255.0f * hue_2_rgb(fTemp2, fTemp1, fHue);
                fBlue = 255.0f * hue_2_rgb(fTemp2, fTemp1, fHue - (1.0f / 3));
            }

            bRed = (byte)Math.Floor(fRed);
            bGreen = (byte)Math.Floor(fGreen);
            bBlue = (byte)Math.Floor(fBlue);
        }

        /// <summary>
        /// Disposes the image and clears the caller's variable through ref so it cannot be used
        /// again. A null variable is left alone, and an exception from Dispose is swallowed.
        /// </summary>
        internal static void FreeImageIfNotNull(ref Image img)
        {
            try
            {
                if (img == null)
                {
                    return;
                }

                img.Dispose();
                img = null;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// A separate Bitmap overload is needed because a ref argument must match the parameter
        /// type exactly, so a Bitmap variable cannot be passed as ref Image.
        /// </summary>
        internal static void FreeImageIfNotNull(ref Bitmap img)
        {
            try
            {
                if (img == null)
                {
                    return;
                }

                img.Dispose();
                img = null;
            }
            catch (Exception)
            {
            }
        }

        #region LoadImageFromUrl

        /// <summary>
        /// Shared NLog logger; GetImageFromUrl is the only method that writes to it.
        /// </summary>
        private static NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Downloads an image with a synchronous HTTP request and returns it as an in-memory
        /// Bitmap. An empty url or a url whose request is not an HttpWebRequest gives null. Any
        /// other failure is logged with the url and also gives null.
        /// </summary>
        internal static Image GetImageFromUrl(string url, string username, string password)
        {
            if (string.IsNullOrEmpty(url))
            {
                return null;
            }

            Image img = null;
            try
            {
                var httpWebRequest = WebRequest.Create(url) as HttpWebRequest;
                if (httpWebRequest == null)
                {
                    return null;
                }

                // A null Proxy sends the request directly and skips any system proxy.
                httpWebRequest.Proxy = null;

                // Basic authentication is sent up front as a header: username:password is encoded
                // as ISO-8859-1 and then Base64. With no username no header is added, and the
                // password is not used.
                if (!string.IsNullOrEmpty(username))
                {
                    var authInfo = Convert.ToBase64String(Encoding.GetEncoding("ISO-8859-1").GetBytes(username + ":" + password));
                    httpWebRequest.Headers.Add("Authorization", "Basic " + authInfo);
                }

                using (var webResponse = (HttpWebResponse)httpWebRequest.GetResponse())
                {
                    using (var stream = webResponse.GetResponseStream())
                    {
                        if (stream != null)
                        {
                            // GDI+ expects the stream an Image was loaded from to stay open for
                            // the image's lifetime, so the pixels are copied into a new bitmap
                            // before the stream is closed.
                            using (var loaded = Image.FromStream(stream))
                            {
                                img = new Bitmap(loaded);
                            }
                            stream.Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("GetImageFromUrl " + url, ex);
            }

            return img;
        }

        #endregion


        /// <summary>
        /// Makes a cursor from bitmap with the click point at hotSpot, giving every pixel the same
        /// alpha, alphaLevel. The source is read as 24-bit RGB, so its own transparency is dropped.
        /// Null input or any failure, including the two exceptions thrown below, gives null.
        /// </summary>
        internal static Cursor CreateCursorFromBitmap(Bitmap bitmap, byte alphaLevel, Point hotSpot)
        {
            try
            {
                InteropUtils.ICONINFO iconInfo;

                // Starting from a zeroed struct lets the finally block test the handle fields even
                // when GetIconInfo was never reached.
                iconInfo = new InteropUtils.ICONINFO();
                var bounds = new Rectangle(0, 0, bitmap.Width, bitmap.Height);

                // The straight-alpha format matches the colours copied in, which are not
                // premultiplied.
                using (var dstBitmap = new Bitmap(bitmap.Width, bitmap.Height, PixelFormat.Format32bppArgb))
                {
                    try
                    {
                        var srcData = bitmap.LockBits(bounds, ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                        var dstData = dstBitmap.LockBits(bounds, ImageLockMode.WriteOnly, dstBitmap.PixelFormat);

                        UnsafeCopy(srcData, dstData, alphaLevel);

                        dstBitmap.UnlockBits(dstData);
                        bitmap.UnlockBits(srcData);

                        // GetHicon makes an icon from the 32-bit copy, and GetIconInfo returns its
                        // colour and mask bitmaps. These are reused with the hotspot set and
                        // IsIcon false, so CreateIconIndirect builds a cursor rather than an icon.
                        if (!InteropUtils.GetIconInfo(dstBitmap.GetHicon(), out iconInfo))
                        {
                            throw new Exception("GetIconInfo() failed.");
                        }

                        iconInfo.xHotspot = hotSpot.X;
                        iconInfo.yHotspot = hotSpot.Y;
                        iconInfo.IsIcon = false;

                        var cursorHandle = InteropUtils.CreateIconIndirect(ref iconInfo);
                        if (cursorHandle == System.IntPtr.Zero)
                        {
                            throw new Exception("CreateIconIndirect() failed.");
                        }

                        return new Cursor(cursorHandle);
                    }
                    finally
                    {
                        // GetIconInfo hands its colour and mask bitmaps to the caller, and
                        // CreateIconIndirect makes its own copies, so both bitmaps are deleted
                        // here whether the steps above succeeded or failed.
                        if (iconInfo.ColorBitmap != System.IntPtr.Zero)
                        {
                            InteropUtils.DeleteObject(iconInfo.ColorBitmap);
                        }

                        if (iconInfo.MaskBitmap != System.IntPtr.Zero)
                        {
                            InteropUtils.DeleteObject(iconInfo.MaskBitmap);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Works like the other overload but uses bitmap as it is, so its own alpha is kept. A
        /// failure of GetIconInfo or CreateIconIndirect returns null directly rather than throwing.
        /// </summary>
        internal static Cursor CreateCursorFromBitmap(Bitmap bitmap, Point hotSpot)
        {
            try
            {
                InteropUtils.ICONINFO iconInfo;

                iconInfo = new InteropUtils.ICONINFO();
                var bounds = new Rectangle(0, 0, bitmap.Width, bitmap.Height);

                try
                {
                    if (!InteropUtils.GetIconInfo(bitmap.GetHicon(), out iconInfo))
                    {
                        return null;
                    }

                    iconInfo.xHotspot = hotSpot.X;
                    iconInfo.yHotspot = hotSpot.Y;
                    iconInfo.IsIcon = false;

                    IntPtr cursorHandle = InteropUtils.CreateIconIndirect(ref iconInfo);
                    if (cursorHandle == IntPtr.Zero)
                    {
                        return null;
                    }

                    return new Cursor(cursorHandle);
                }
                finally
                {
                    if (iconInfo.ColorBitmap != IntPtr.Zero)
                    {
                        InteropUtils.DeleteObject(iconInfo.ColorBitmap);
                    }

                    if (iconInfo.MaskBitmap != IntPtr.Zero)
                    {
                        InteropUtils.DeleteObject(iconInfo.MaskBitmap);
                    }
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        static void SafeCopy(BitmapData srcData, BitmapData dstData, byte alphaLevel)
        {
            try
            {
                for (int y = 0; y < srcData.Height; y++)
                {
                    for (int x = 0; x < srcData.Width; x++)
                    {
                        byte R, G, B;
                        R = Marshal.ReadByte(srcData.Scan0, (y * srcData.Stride) + (x * 3) + 0);
                        G = Marshal.ReadByte(srcData.Scan0, (y * srcData.Stride) + (x * 3) + 1);
                        B = Marshal.ReadByte(srcData.Scan0, (y * srcData.Stride) + (x * 3) + 2);

                        // Set Color
                        Marshal.WriteByte(dstData.Scan0, (y * dstData.Stride) + (x * 4) + 0, R);
                        Marshal.WriteByte(dstData.Scan0, (y * dstData.Stride) + (x * 4) + 1, G);
                        Marshal.WriteByte(dstData.Scan0, (y * dstData.Stride) + (x * 4) + 2, B);

                        // Set Alpha
                        Marshal.WriteByte(dstData.Scan0, (y * dstData.Stride) + (x * 4) + 3, alphaLevel);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Copies a 24-bit buffer into a 32-bit one, widening each 3-byte pixel to 4 bytes and
        /// filling the fourth with alphaLevel. Example: column 2 reads source bytes 6 to 8 and
        /// writes destination bytes 8 to 10, with alpha at 11. Both buffers must be locked and the
        /// same size, and each advances by its own Stride.
        /// </summary>
        static unsafe void UnsafeCopy(BitmapData srcData, BitmapData dstData, byte alphaLevel)
        {
            try
            {
                for (int row = 0; row < srcData.Height; ++row)
                {
                    var srcBits = (byte*)srcData.Scan0 + row * srcData.Stride;
                    var dstBits = (byte*)dstData.Scan0 + row * dstData.Stride;

                    for (int col = 0; col < srcData.Width; ++col)
                    {
                        dstBits[col * 4 + 0] = srcBits[col * 3 + 0];
                        dstBits[col * 4 + 1] = srcBits[col * 3 + 1];
                        dstBits[col * 4 + 2] = srcBits[col * 3 + 2];

                        dstBits[col * 4 + 3] = alphaLevel;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
