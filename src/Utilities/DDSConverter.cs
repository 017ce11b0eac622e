/*
 * Runs an external compressor, found at NvcompressPath, to turn one image into a DDS file and
 * records the outcome in the job. Convert marks the job Converting and may first convert BMP input
 * into a temporary PNG through BmpToPng. It then builds the command line from the job's format and
 * runs the process. The job becomes Success only when the exit code is 0 and the output file
 * exists; any other result, or any exception, becomes Faild with a message. The temporary file is
 * deleted in the finally block whether or not conversion succeeded.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

namespace Dorbevia.Utilities
{
    public class DDSConverter
    {

        public string NvcompressPath { get; set; }

        public bool ConvertBmpWithTempFile { get; set; }

        public DDSConverter()
        {
            // With the default empty path, starting the process throws, so the job ends as Faild
            // with the exception's message.
            this.NvcompressPath = String.Empty;
            this.ConvertBmpWithTempFile = true;
        }

        public void Convert(DDSConvertInfo info)
        {
            info.ConvertStatus = ConvertStatus.Converting;

            string tempFile = String.Empty;
            try
            {
                String file = info.InFilePath;
                // The extension is compared without regard to case, so ".BMP" also goes through a
                // temporary PNG.
                if (info.InFilePath.TrimEnd().EndsWith(".bmp", StringComparison.OrdinalIgnoreCase) && this.ConvertBmpWithTempFile)
                {
                    // GetTempFileName creates an empty .tmp file; it is renamed to .png and
                    // tempFile follows the new name, so the finally block deletes whichever of the
                    // two exists.
                    tempFile = Path.GetTempFileName();
                    File.Move(tempFile, Path.ChangeExtension(tempFile, "png"));
                    tempFile = Path.ChangeExtension(tempFile, "png");
                    this.BmpToPng(info.InFilePath, tempFile);
                    file = tempFile;
                }
            
                Process p = new Process();
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.FileName = this.NvcompressPath;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.RedirectStandardError = true;
                // For DXT5nm with in.bmp this gives " -normal -nomips -high -alpha -bc3n" followed
                // by the quoted temp PNG and output paths; the leading space comes from the
                // initially empty Arguments.
                p.StartInfo.Arguments =
                    p.StartInfo.Arguments
                    + (this.IsFormatNormal(info.CompressFormat) ? " -normal" : " -color")
                    + " -nomips -high"
                    + (info.CompressFormat == CompressFormat.DXT1 ? "" : " -alpha")
                    + " "
                    + getCompressFormatOption(info.CompressFormat)
                    + " \"" + file + "\""
                    + " \"" + info.OutFilePath + "\"";
            
                p.Start();
                // Standard output is drained asynchronously with no handler, so the child cannot
                // stall on a full output pipe while standard error is read to its end.
                p.BeginOutputReadLine();
                string errorOutput = p.StandardError.ReadToEnd();
                p.WaitForExit();
            
                // The exit code alone is not trusted; the output file must also exist.
                if (p.ExitCode == 0 && System.IO.File.Exists(info.OutFilePath))
                {
                    info.ResultMessage = errorOutput;
                    info.ConvertStatus = ConvertStatus.Success;
                }
                else
                {
                    info.ResultMessage = errorOutput;
                    info.ConvertStatus = ConvertStatus.Faild;
                }
                p.Dispose();
            }
            catch (Exception e)
            {
                info.ResultMessage = e.Message;
                info.ConvertStatus = ConvertStatus.Faild;
            }
            finally
            {
                // When no temporary file was made, tempFile is empty and File.Exists returns
                // false, so nothing is deleted.
                if (File.Exists(tempFile))
                {
                    File.Delete(tempFile);
                }
            }
        }
    
        /// <summary>
        /// 32-bit bitmaps are wrapped as Format32bppArgb over the same locked pixel memory, so the
        /// fourth byte of each pixel is written to the PNG as alpha. Other bit depths are saved
        /// directly.
        /// </summary>
        private void BmpToPng(string InFilePath, string OutFilePath)
        {

            var bmp = new BmpInfo(InFilePath);

            using (Bitmap _srcBitmap = new Bitmap(InFilePath))
            { 
                if (bmp.BitCount == 32)
                {
                    Rectangle rect = new Rectangle(0, 0, _srcBitmap.Width, _srcBitmap.Height);
                    System.Drawing.Imaging.BitmapData srcData = _srcBitmap.LockBits(
                                                                rect,
                                                                ImageLockMode.ReadOnly,
                                                                _srcBitmap.PixelFormat );
                    using (Bitmap _dstBitmap = new Bitmap(srcData.Width, srcData.Height, srcData.Stride, PixelFormat.Format32bppArgb, srcData.Scan0))
                    {
                        // The destination bitmap uses the locked buffer through Scan0 without
                        // copying it, so the buffer is unlocked only after Save.
                        _dstBitmap.Save(OutFilePath, ImageFormat.Png);
                        _srcBitmap.UnlockBits(srcData);
                    }
                }
                else
                {
                    _srcBitmap.Save(OutFilePath, ImageFormat.Png);
                }
            }
        }
    

        /// <summary>
        /// Maps a format to the compressor's option. DXT3 becomes -bc2, and RGBA becomes -rgb. Any
        /// format not listed falls back to -bc3, the same as DXT5.
        /// </summary>
        private string getCompressFormatOption(CompressFormat cf)
        {
            switch (cf)
            {
                case CompressFormat.DXT1:
                    return "-bc1";
                case CompressFormat.DXT1a:
                    return "-bc1a";
                case CompressFormat.DXT1nm:
                    return "-bc1n";
                case CompressFormat.DXT3:
                    return "-bc2";
                case CompressFormat.DXT5:
                    return "-bc3";
                case CompressFormat.DXT5nm:
                    return "-bc3n";
                case CompressFormat.ATI1:
                    return "-bc4";
                case CompressFormat.ATI2:
                    return "-bc5";
                case CompressFormat.RGBA:
                    return "-rgb";
                default:
                    return "-bc3";
            }
        }

        /// <summary>
        /// Only these two formats switch the command line from -color to -normal.
        /// </summary>
        private bool IsFormatNormal(CompressFormat format)
        {
            return format == CompressFormat.DXT1nm || format == CompressFormat.DXT5nm;
        }
    }
}
