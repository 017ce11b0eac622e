using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Dorbevia.Utilities;
using Xunit;

namespace Dorbevia.NvcompressFrontEnd.Tests
{
    /// <summary>
    /// Tests that convert through Mainform run in their own process, so the compressor is found
    /// beside the exe.
    /// </summary>
    public class ConvertTests
    {
        private static string Image(TempDir dir, string name, ImageFormat format)
        {
            var path = dir.File(name);
            using (var bitmap = new Bitmap(8, 8, PixelFormat.Format24bppRgb))
            {
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.OrangeRed);
                }
                bitmap.Save(path, format);
            }
            return path;
        }

        private static string FourCC(string ddsPath)
        {
            // DDS magic (4 bytes) plus the FourCC's place in the 124-byte header: 4 + 72 + 8 = 84.
            return Encoding.ASCII.GetString(File.ReadAllBytes(ddsPath), 84, 4);
        }

        // Presses Convert, answers OK to each message box, and returns the log's lines after the
        // compressor's path; the message texts come out in messages.
        private static string[] Convert(Mainform form, out List<string> messages)
        {
            string log;
            messages = Ui.Answering(() => Ui.Call(form, "convertButton_Click", null, EventArgs.Empty), out log);
            // Either line ending is accepted; the log's final break leaves an empty last element.
            var lines = log.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
            Assert.Equal("Start", lines[0]);
            Assert.StartsWith("nvcompress.exe = ", lines[1]);
            // Drops "Start" and the compressor path, so callers see only per-file lines and the
            // summary.
            return lines.Skip(2).ToArray();
        }

        private static string Dds(string path)
        {
            return Path.ChangeExtension(path, ".dds");
        }

        [Fact]
        public void ConvertButtonWritesDdsForEachRowAndLogsIt()
        {
            Ui.InOwnProcess(() =>
            {
                using (var dir = new TempDir())
                using (var form = Ui.Start())
                {
                    var png = Image(dir, "a.png", ImageFormat.Png);
                    var bmp = Image(dir, "PHOTO.BMP", ImageFormat.Bmp);
                    // The batch must leave no new .png in the temporary folder; compared at the
                    // end.
                    var tempPngs = Directory.GetFiles(Path.GetTempPath(), "*.png");
                    Ui.Drop(form, png, bmp);

                    List<string> messages;
                    string[] log;
                    // Another program holding the BMP open for reading doesn't stop its conversion.
                    using (new FileStream(bmp, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        log = Convert(form, out messages);
                    }

                    // Each file logs "(i/n) name -> ", then a tab, its status and the output path;
                    // "Finish" closes the log.
                    Assert.Equal(new[] { "(1/2) a.png -> ", "\tSuccess : " + Dds(png), "(2/2) PHOTO.BMP -> ", "\tSuccess : " + Dds(bmp), "Finish", "" }, log);
                    Assert.Empty(messages);
                    // DXT5 is the format the combo box starts on.
                    Assert.Equal("DXT5", FourCC(Dds(png)));
                    Assert.Equal("DXT5", FourCC(Dds(bmp)));
                    Assert.All(Ui.List(form).Items.Cast<DDSConvertInfoListViewItem>(), i => Assert.Equal(ConvertStatus.Success, i.DDSConvertInfo.ConvertStatus));
                    Assert.Equal(tempPngs, Directory.GetFiles(Path.GetTempPath(), "*.png"));
                }
            });
        }

        [Fact]
        public void FormatPicksTheCompressorOptions()
        {
            using (var dir = new TempDir())
            {
                var png = Image(dir, "a.png", ImageFormat.Png);
                var converter = new DDSConverter();
                // DDSConverter is given the path directly, so this test runs in the test host.
                converter.NvcompressPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "nvcompress", "nvcompress.exe");

                foreach (var format in new[] { CompressFormat.DXT1, CompressFormat.ATI2 })
                {
                    var info = new DDSConvertInfo(png, format);
                    converter.Convert(info);
                    Assert.Equal(ConvertStatus.Success, info.ConvertStatus);
                    Assert.Equal(format.ToString(), FourCC(info.OutFilePath));
                }
            }
        }

        [Fact]
        public void ErrorsAreLoggedAndCounted()
        {
            Ui.InOwnProcess(() =>
            {
                using (var dir = new TempDir())
                using (var form = Ui.Start())
                {
                    // An empty .psd is listed on drop but can't be converted; it logs Faild and a
                    // reason line.
                    var psd = dir.File("refused.psd");
                    var missing = Image(dir, "missing.png", ImageFormat.Png);
                    var blocked = Image(dir, "blocked.png", ImageFormat.Png);
                    // A folder where the output would go gives FolderExists.
                    Directory.CreateDirectory(Dds(blocked));
                    Ui.Drop(form, psd, missing, blocked);
                    // Deleted after the drop, so the row remains but its input is gone; NotFound
                    // logs the input path.
                    File.Delete(missing);

                    List<string> messages;
                    var log = Convert(form, out messages);

                    Assert.Contains("\tFaild : " + Dds(psd), log);
                    Assert.Contains(" -> The file '" + psd + "' is not a supported image type.", log);
                    Assert.Contains("\tNotFound : " + missing, log);
                    Assert.Contains("\tFolderExists : " + Dds(blocked), log);
                    Assert.Contains("3 Error occurs", log);
                    // The error count appears in the log and as the only message box.
                    Assert.Equal(new[] { "3 Error occurs" }, messages);
                }
            });
        }

        [Fact]
        public void SkipKeepsAnExistingOutputAndOverwriteReplacesIt()
        {
            Ui.InOwnProcess(() =>
            {
                using (var dir = new TempDir())
                using (var form = Ui.Start())
                {
                    var png = Image(dir, "a.png", ImageFormat.Png);
                    File.WriteAllText(Dds(png), "old");
                    Ui.Drop(form, png);
                    var overwrite = Ui.Field<ComboBox>(form, "overwriteComboBox");
                    List<string> messages;

                    overwrite.SelectedItem = FileOverwrite.Skip;
                    Assert.Contains("\tSkip : " + Dds(png), Convert(form, out messages));
                    // Skip leaves the existing file's content untouched.
                    Assert.Equal("old", File.ReadAllText(Dds(png)));

                    overwrite.SelectedItem = FileOverwrite.Overwrite;
                    Assert.Contains("\tSuccess : " + Dds(png), Convert(form, out messages));
                    Assert.Equal("DXT5", FourCC(Dds(png)));
                }
            });
        }

        [Fact]
        public void BmpInfoReadsWindowsAndOs2Headers()
        {
            using (var dir = new TempDir())
            {
                var windows = new BmpInfo(Image(dir, "windows.bmp", ImageFormat.Bmp));
                Assert.Equal(new[] { 8, 8, 24 }, new[] { windows.Width, windows.Height, windows.BitCount });

                // File header (14 bytes), then the 12-byte OS/2 header: size, width, height as 16-bit
                // values, planes, bit count.
                var os2Path = Path.Combine(dir.Root, "os2.bmp");
                // 0xFFFD is -3 as a signed 16-bit value; the expected height 3 means a top-down
                // height is read as its size.
                var os2Header = new byte[] { 12, 0, 0, 0, 5, 0, 0xFD, 0xFF, 1, 0, 8, 0 };
                // "BM" plus 12 zero bytes make the 14-byte file header.
                File.WriteAllBytes(os2Path, Encoding.ASCII.GetBytes("BM").Concat(new byte[12]).Concat(os2Header).ToArray());
                var os2 = new BmpInfo(os2Path);
                Assert.Equal(new[] { 12, 5, 3, 8 }, new[] { os2.HeaderSize, os2.Width, os2.Height, os2.BitCount });

                // A missing file yields BitCount 0 rather than throwing.
                Assert.Equal(0, new BmpInfo(Path.Combine(dir.Root, "none.bmp")).BitCount);
            }
        }
    }
}
