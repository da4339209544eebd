/*
 * Captures a rectangle of the screen, optionally cleans it with a pixel filter and a colour mask,
 * and passes the encoded bitmap to the native OcrEngine to get a decimal reading. The constructor
 * loads the engine model, and each Read call runs the whole pipeline: periodic pruning of the img
 * folder, capture, filtering, BMP encoding, a check against the previous image, recognition and
 * parsing. Instance fields carry the last recognised image and value between calls, so an
 * unchanged capture skips the engine, and they also throttle logging. Failures inside the main try
 * block come back as decimal.MinValue instead of an exception.
 */
using CommonHelper.SingleClass;
using M_Model;
using OcrInterop;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace OCR340Library
{

    /// <summary>
    /// Each instance keeps its own image cache and log throttles; only the img folder cleanup timer
    /// is shared by all instances.
    /// </summary>
    public class OcrService
    {
        /// <summary>
        /// Starting the shared timer at DateTime.MinValue makes the first Read in the process run
        /// the img folder cleanup at once.
        /// </summary>
        static OcrService()
        {
            lastCleanupTime = DateTime.MinValue;
        }

        public OcrService()
        {
            // Loads the native model once per instance; the outcome is only exposed through
            // OcrInit, and Read calls OcrEngine.Predict without consulting it.
            OcrInit = OcrEngine.InitializeModel();
            // An empty array rather than null lets Read compare lengths on the first call without
            // a null check.
            lastImageBytes = new byte[0];
            lastErrorMessage = trialDogEndTimeString = "";
            // decimal.MinValue marks that no value is cached; Read only reuses lastMoney when it
            // differs from this.
            lastMoney = decimal.MinValue;
            // MinValue makes the first successful reading log at once, since the elapsed time is
            // far above ten minutes.
            lastLogTime = DateTime.MinValue;
        }
        /// <summary>
        /// True when value lies within target ± 80, bounds included; e.g. target 200 accepts 120
        /// through 255 for a byte channel and rejects 119.
        /// </summary>
        private bool IsColorInRange(int value, int target)
        {
            int tolerance = 80;
            if (value > target + tolerance)
                return false;
            if (value < target - tolerance)
                return false;
            return true;
        }

        /// <summary>
        /// Returns the recognised number, or decimal.MinValue when capture, recognition or parsing
        /// fails, so callers must treat MinValue as no reading. _Disturb picks at most one filter
        /// (other values leave the capture as is), _moneyColor adds a colour mask after it, and
        /// _SaveImage also writes the final bitmap to the img folder. A zero or negative size makes
        /// the Bitmap constructor throw, which the outer catch turns into MinValue.
        /// </summary>
        public decimal Read(int left, int top, int width, int height, DisturbImage _Disturb, bool _SaveImage, Color? _moneyColor = null)
        {
            // The folder is relative to the process working directory, so it follows any change of
            // that directory.
            string imageDirectory = Path.Combine(Environment.CurrentDirectory, "img");
            if (!Directory.Exists(imageDirectory))
            {
                // This runs outside the outer try, so an I/O failure here reaches the caller
                // instead of becoming MinValue.
                Directory.CreateDirectory(imageDirectory);
            }
            // At most once per three minutes across all instances, files in img created more than
            // 30 days ago are deleted. The timestamp is set before the scan, so a scan that fails
            // is not retried until the next window.
            if ((DateTime.Now - lastCleanupTime).TotalMinutes > 3)
            {
                lastCleanupTime = DateTime.Now;
                try
                {
                    string[] files = Directory.GetFiles(imageDirectory);
                    foreach (var item in files)
                    {
                        // Per-file try blocks let one locked or vanished file be skipped without
                        // stopping the rest of the scan.
                        try
                        {
                            var fileInfo = new FileInfo(item);
                            if ((DateTime.Now - fileInfo.CreationTime).TotalDays > 30)
                            {
                                try
                                {
                                    fileInfo.Delete();
                                }
                                catch { }
                            }
                        }
                        catch { }
                    }
                }
                catch { }
            }

            try
            {
                byte[] imageBytes = null;
                using (MemoryStream m = new MemoryStream())
                {
                    // Format32bppRgb stores exactly four bytes per pixel, so Stride equals Width *
                    // 4, which the filters below rely on when they index rows by Width.
                    using (Bitmap image = new Bitmap(width, height, PixelFormat.Format32bppRgb))
                    {
                        using (Graphics g = Graphics.FromImage(image))
                        {
                            // Copies the screen area starting at (left, top) into the bitmap's
                            // top-left corner.
                            g.CopyFromScreen(left, top, 0, 0, new Size(width, height));
                        }
                        if (_Disturb == DisturbImage.平滑处理)
                        {
                            // Each int in pixels is one whole pixel, and pixels[0], the top-left
                            // pixel, is the background colour that removed pixels are painted
                            // with. Edge rows and columns are skipped so the right, lower and
                            // lower-right neighbours always exist. Edits are made in place, so
                            // later pixels see earlier replacements.
                            Rectangle rect = new Rectangle(0, 0, image.Width, image.Height);
                            var bits = image.LockBits(rect, ImageLockMode.ReadWrite, image.PixelFormat);
                            var buffer = bits.Scan0;
                            int bytes = Math.Abs(bits.Stride) * image.Height;
                            // Stride is in bytes; dividing by four gives the count of 32-bit
                            // pixels, e.g. a 100×20 capture gives 400 × 20 / 4 = 2000 ints.
                            bytes = bytes / 4;
                            int[] pixels = new int[bytes];
                            Marshal.Copy(buffer, pixels, 0, bytes);
                            int xResolution = image.Width;
                            for (int i = 1; i < image.Height - 1; i++)
                            {
                                int pixel = i * xResolution;
                                for (int j = 1; j < image.Width - 1; j++)
                                {
                                    var col = pixels[pixel + j];
                                    // A pixel is reset when it matches its lower-right diagonal
                                    // neighbour but differs from both its right and lower
                                    // neighbours, which singles out one-pixel diagonal strokes.
                                    if (col == pixels[pixel + xResolution + j + 1] && col != pixels[pixel + j + 1] && col != pixels[pixel + xResolution + j])
                                    {
                                        pixels[pixel + j] = pixels[0];
                                    }
                                }
                            }
                            // Copying the array back before UnlockBits is what applies the edits
                            // to the bitmap; without it the capture stays unchanged.
                            Marshal.Copy(pixels, 0, buffer, bytes);
                            image.UnlockBits(bits);
                        }
                        else if (_Disturb == DisturbImage.多次平滑)
                        {
                            // Same layout as the first branch, but with a looser test: any pixel
                            // meeting the first branch's condition also meets this one.
                            Rectangle rect = new Rectangle(0, 0, image.Width, image.Height);
                            var bits = image.LockBits(rect, ImageLockMode.ReadWrite, image.PixelFormat);
                            var buffer = bits.Scan0;
                            int bytes = Math.Abs(bits.Stride) * image.Height;
                            bytes = bytes / 4;
                            int[] pixels = new int[bytes];
                            Marshal.Copy(buffer, pixels, 0, bytes);
                            int xResolution = image.Width;
                            for (int i = 1; i < image.Height - 1; i++)
                            {
                                int pixel = i * xResolution;
                                for (int j = 1; j < image.Width - 1; j++)
                                {
                                    var col = pixels[pixel + j];
                                    // No diagonal check here; e.g. a lone dot on a flat background
                                    // differs from both neighbours and becomes pixels[0], while a
                                    // pixel inside a uniform region matches both and keeps its
                                    // colour.
                                    if (col != pixels[pixel + j + 1] && col != pixels[pixel + xResolution + j])
                                    {
                                        pixels[pixel + j] = pixels[0];
                                    }
                                }
                            }
                            Marshal.Copy(pixels, 0, buffer, bytes);
                            image.UnlockBits(bits);
                        }
                        else if (_Disturb == DisturbImage.双色底)
                        {
                            // Same layout again with the loosest test of the three.
                            Rectangle rect = new Rectangle(0, 0, image.Width, image.Height);
                            var bits = image.LockBits(rect, ImageLockMode.ReadWrite, image.PixelFormat);
                            var buffer = bits.Scan0;
                            int bytes = Math.Abs(bits.Stride) * image.Height;
                            bytes = bytes / 4;
                            int[] pixels = new int[bytes];
                            Marshal.Copy(buffer, pixels, 0, bytes);
                            int xResolution = image.Width;
                            for (int i = 1; i < image.Height - 1; i++)
                            {
                                int pixel = i * xResolution;
                                for (int j = 1; j < image.Width - 1; j++)
                                {
                                    var col = pixels[pixel + j];
                                    // A pixel is reset if it differs from its right or its lower
                                    // neighbour, so only pixels equal to both keep their colour,
                                    // which flattens everything except the inside of uniform
                                    // areas.
                                    if (col != pixels[pixel + j + 1] || col != pixels[pixel + xResolution + j])
                                    {
                                        pixels[pixel + j] = pixels[0];
                                    }
                                }
                            }
                            Marshal.Copy(pixels, 0, buffer, bytes);
                            image.UnlockBits(bits);
                        }
                        else if (_Disturb == DisturbImage.纯白底)
                        {
                            // Works on raw bytes: in memory each pixel is stored blue, green, red,
                            // then the unused fourth byte, so offset 2 is red. Every pixel is
                            // scanned, edges included.
                            Rectangle rect = new Rectangle(0, 0, image.Width, image.Height);
                            var bits = image.LockBits(rect, ImageLockMode.ReadWrite, image.PixelFormat);
                            var buffer = bits.Scan0;
                            int bytes = Math.Abs(bits.Stride) * image.Height;
                            byte[] pixels = new byte[bytes];
                            Marshal.Copy(buffer, pixels, 0, bytes);
                            int xResolution = image.Width;
                            for (int i = 0; i < image.Height; i++)
                            {
                                int pixel = i * xResolution * 4;
                                for (int j = 0; j < image.Width * 4; j += 4)
                                {
                                    // Pixels turn white when red is below 128 or green and blue
                                    // are both above 128. E.g. (R200, G40, B40) keeps its colour,
                                    // while (R200, G200, B200) and (R90, G10, B10) turn white, so
                                    // only pixels with red of at least 128 and not both green and
                                    // blue above 128 remain.
                                    if (pixels[pixel + j + 2] < 128 || (pixels[pixel + j + 1] > 128 && pixels[pixel + j] > 128))
                                    {
                                        pixels[pixel + j + 0] = 255;
                                        pixels[pixel + j + 1] = 255;
                                        pixels[pixel + j + 2] = 255;
                                        pixels[pixel + j + 3] = 255;
                                    }
                                }
                            }
                            Marshal.Copy(pixels, 0, buffer, bytes);
                            image.UnlockBits(bits);
                        }
                        else if (_Disturb == DisturbImage.黑底白字)
                        {
                            // Two passes: every pixel is first binarised to pure white or pure
                            // black with an opaque fourth byte, then small white specks are found
                            // and blacked out.
                            Rectangle rect = new Rectangle(0, 0, image.Width, image.Height);
                            var bits = image.LockBits(rect, ImageLockMode.ReadWrite, image.PixelFormat);
                            var buffer = bits.Scan0;
                            int bytes = Math.Abs(bits.Stride) * image.Height;
                            byte[] pixels = new byte[bytes];
                            Marshal.Copy(buffer, pixels, 0, bytes);
                            int xResolution = image.Width;
                            for (int i = 0; i < image.Height; i++)
                            {
                                int pixel = i * xResolution * 4;
                                for (int j = 0; j < image.Width * 4; j += 4)
                                {
                                    // White when red is above 128 or green and blue both are; e.g.
                                    // (R150, G0, B0) becomes white and (R100, G200, B100) becomes
                                    // black.
                                    if (pixels[pixel + j + 2] > 128 || (pixels[pixel + j + 1] > 128 && pixels[pixel + j] > 128))
                                    {
                                        pixels[pixel + j + 0] = 255;
                                        pixels[pixel + j + 1] = 255;
                                        pixels[pixel + j + 2] = 255;
                                    }
                                    else
                                    {
                                        pixels[pixel + j + 0] = 0;
                                        pixels[pixel + j + 1] = 0;
                                        pixels[pixel + j + 2] = 0;
                                    }

                                    pixels[pixel + j + 3] = 255;
                                }
                            }
                            // w is the byte length of one row. Starting j at 1 and stepping by 4
                            // makes pixel + j address a pixel's green byte, which after
                            // binarisation is 255 exactly for white pixels. The scan covers rows 1
                            // to Height-2 and columns 0 to Width-2.
                            var w = xResolution * 4;
                            for (int i = 1; i < image.Height - 1; i++)
                            {
                                int pixel = i * w;
                                for (int j = 1; j < image.Width * 4 - 4; j += 4)
                                {
                                    if (pixels[pixel + j] == 255)   //是白色
                                    {
                                        #region 八叉树广度优先搜索
                                        // An exception during one component's search is swallowed
                                        // and the scan moves on; pixels already marked 254 stay
                                        // marked.
                                        try
                                        {
                                            // Breadth-first fill over the eight neighbours, using
                                            // green-byte indices. visited stops pixels from being
                                            // queued twice and records the component for the size
                                            // test below.
                                            List<int> visited = new List<int>();
                                            List<int> queue = new List<int>();
                                            visited.Add(pixel + j);
                                            queue.Add(pixel + j);
                                            while (queue.Count > 0)
                                            {
                                                var n = queue[0];
                                                queue.RemoveAt(0);
                                                // Marking the dequeued green byte 254 means the
                                                // outer scan, which only starts at 255, never
                                                // searches a handled component again, including one
                                                // left white because it was too large.
                                                pixels[n] = 254;
                                                // The eight offsets are ±4 bytes for left and right,
                                                // ±w for up and down, and their sums for the
                                                // diagonals; the range check keeps each index inside
                                                // the array.
                                                int d = n - w - 4;
                                                if (d > 0 && d < pixels.Length)
                                                {
                                                    if (pixels[d] == 255 && !visited.Contains(d))
                                                    {
                                                        visited.Add(d);
                                                        queue.Add(d);
                                                    }
                                                }
                                                d = n - w + 4;
                                                if (d > 0 && d < pixels.Length)
                                                {
                                                    if (pixels[d] == 255 && !visited.Contains(d))
                                                    {
                                                        visited.Add(d);
                                                        queue.Add(d);
                                                    }
                                                }
                                                d = n + w - 4;
                                                if (d > 0 && d < pixels.Length)
                                                {
                                                    if (pixels[d] == 255 && !visited.Contains(d))
                                                    {
                                                        visited.Add(d);
                                                        queue.Add(d);
                                                    }
                                                }
                                                d = n + w + 4;
                                                if (d > 0 && d < pixels.Length)
                                                {
                                                    if (pixels[d] == 255 && !visited.Contains(d))
                                                    {
                                                        visited.Add(d);
                                                        queue.Add(d);
                                                    }
                                                }
                                                d = n - w;
                                                if (d > 0 && d < pixels.Length)
                                                {
                                                    if (pixels[d] == 255 && !visited.Contains(d))
                                                    {
                                                        visited.Add(d);
                                                        queue.Add(d);
                                                    }
                                                }
                                                d = n + w;
                                                if (d > 0 && d < pixels.Length)
                                                {
                                                    if (pixels[d] == 255 && !visited.Contains(d))
                                                    {
                                                        visited.Add(d);
                                                        queue.Add(d);
                                                    }
                                                }
                                                d = n - 4;
                                                if (d > 0 && d < pixels.Length)
                                                {
                                                    if (pixels[d] == 255 && !visited.Contains(d))
                                                    {
                                                        visited.Add(d);
                                                        queue.Add(d);
                                                    }
                                                }
                                                d = n + 4;
                                                if (d > 0 && d < pixels.Length)
                                                {
                                                    if (pixels[d] == 255 && !visited.Contains(d))
                                                    {
                                                        visited.Add(d);
                                                        queue.Add(d);
                                                    }
                                                }
                                            }
                                            //砍掉面积过大的队列   算十六加一个像位为过大面积
                                            if (visited.Count <= 16)
                                            {
                                                // For a component of at most 16 pixels, e.g. a 3×3
                                                // speck of 9, each recorded green byte and its blue
                                                // (index − 1) and red (index + 1) bytes are zeroed,
                                                // turning the speck black. A component of 17 or more
                                                // pixels keeps its colour, with its green byte left
                                                // at 254.
                                                for (int k = 0; k < visited.Count; k++)
                                                {
                                                    pixels[visited[k] - 1] = pixels[visited[k]] = pixels[visited[k] + 1] = 0;
                                                }
                                            }
                                        }
                                        catch (Exception)
                                        {

                                        }
                                        #endregion
                                    }
                                }
                            }
                            // Writes the binarised and cleaned bytes back before UnlockBits so
                            // they reach the bitmap.
                            Marshal.Copy(pixels, 0, buffer, bytes);
                            image.UnlockBits(bits);
                        }
                        // The mask runs after whichever filter was chosen, so it sees filtered
                        // pixels: a pixel with any channel more than 80 away from the given colour
                        // turns black. E.g. for target (255, 0, 0), (200, 60, 30) is kept and
                        // (200, 100, 0) is blacked out because green differs by 100.
                        if (_moneyColor != null)
                        {
                            Color co = _moneyColor.Value;
                            for (int x = 0; x < image.Width; x++)
                            {
                                for (int y = 0; y < image.Height; y++)
                                {
                                    Color currentColor = image.GetPixel(x, y);
                                    if (!IsColorInRange(currentColor.R, co.R)
                                        || !IsColorInRange(currentColor.G, co.G)
                                        || !IsColorInRange(currentColor.B, co.B))
                                    {
                                        image.SetPixel(x, y, Color.Black);
                                    }
                                }
                            }
                        }
                        // This BMP encoding in m is both the OCR input and the key for the
                        // unchanged-image check below.
                        image.Save(m, ImageFormat.Bmp);
                        if (_SaveImage)
                        {
                            // Reuses imageDirectory as the file path and names the file by the
                            // current time down to milliseconds.
                            imageDirectory = Path.Combine(imageDirectory, DateTime.Now.ToString("yyyy MM dd HH mm ss fff") + ".bmp");
                            image.Save(imageDirectory);
                        }
                    }


                    // trialDogEndTimeString starts empty, so only the first call that gets this
                    // far stamps it with the current time and writes one start entry to the log;
                    // later calls skip the block.
                    if (string.IsNullOrWhiteSpace(trialDogEndTimeString))
                    {
                        trialDogEndTimeString = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                        LogFile.WriteLog("百度OCR参数识别已开始");
                    }

                    imageBytes = m.ToArray();

                    // Compares byte for byte with the last image the engine accepted; when they
                    // match and a parsed value is cached, that value is returned without calling
                    // OcrEngine.Predict. lastMoney is MinValue after a failed parse, so an
                    // unchanged image that could not be parsed goes to the engine again.
                    if (lastImageBytes.Length == imageBytes.Length)
                    {
                        bool isSame = true;
                        for (int i = 0; i < lastImageBytes.Length; i++)
                        {
                            if (lastImageBytes[i] != imageBytes[i])
                            {
                                isSame = false;
                                break;
                            }
                        }
                        if (isSame && lastMoney != decimal.MinValue)
                        {
                            return lastMoney;
                        }
                    }

                    // The engine writes its text into this fixed 1024-byte buffer. A non-zero
                    // return code means failure, and then neither cached field changes.
                    var result = new byte[1024];
                    var result_n = OcrEngine.Predict(imageBytes, imageBytes.Length, result, result.Length);
                    if (result_n != 0)
                    {
                        return decimal.MinValue;
                    }
                    // Only images the engine accepted become the comparison key.
                    lastImageBytes = imageBytes;

                    // The text ends at the first zero byte, and with no zero the whole buffer is
                    // decoded; e.g. bytes '1', '2', '.', '5', 0 give length 4 and the string
                    // "12.5".
                    var resultLength = Array.IndexOf(result, (byte)0);
                    resultLength = resultLength == -1 ? result.Length : resultLength;
                    string moneyString = Encoding.UTF8.GetString(result, 0, resultLength);
                    // CharDeal.OnlyNumber filters the decoded text before parsing, and
                    // decimal.TryParse then uses the current culture's number format.
                    moneyString = CharDeal.OnlyNumber(moneyString);

                    decimal realMoney = decimal.MinValue;
                    // A failed parse stores MinValue, which signals failure to the caller and
                    // disables the cache for this image.
                    if (!decimal.TryParse(moneyString, out realMoney))
                    {
                        realMoney = decimal.MinValue;
                    }
                    lastMoney = realMoney;
                    // Value logging is limited to once per ten minutes, and the literal "00" is
                    // appended to the value text, so 12.5 is logged as 12.500.
                    if ((DateTime.Now - lastLogTime).TotalMinutes > 10)
                    {
                        lastLogTime = DateTime.Now;
                        LogFile.WriteLog("OCR临时参数切换=" + realMoney + "00");
                    }
                    return realMoney;
                }
            }
            catch (Exception ex)
            {
                // An error is logged only when its message differs from the previous one, so a
                // fault that repeats on every call, such as an invalid capture size, gives one log
                // entry until a different error occurs. The method then falls through to return
                // MinValue.
                if (lastErrorMessage != ex.Message)
                {
                    lastErrorMessage = ex.Message;
                    LogFile.WriteLog("OCR截图Error", ex);
                }
            }
            return decimal.MinValue;
        }
        /// <summary>
        /// Holds the result of InitializeModel; nothing in this class changes it after the
        /// constructor.
        /// </summary>
        public bool OcrInit { get; private set; }
        /// <summary>
        /// Static, so the three-minute cleanup window is shared by every instance in the process.
        /// </summary>
        private static DateTime lastCleanupTime;
        /// <summary>
        /// Encoded BMP of the last image OcrEngine.Predict accepted, empty until then.
        /// </summary>
        private byte[] lastImageBytes;
        /// <summary>
        /// Value parsed from that image, or MinValue when there is none or parsing failed.
        /// </summary>
        private decimal lastMoney;
        private DateTime lastLogTime;
        private string trialDogEndTimeString;
        /// <summary>
        /// Message of the last logged exception, used to suppress repeats.
        /// </summary>
        private string lastErrorMessage;
    }
}
