/*
 * Reads the header fields of a BMP file: the two-character type, file size, pixel data offset,
 * info header size, width, height, plane count and bits per pixel. The fields are read one after
 * another in file order through a single stream. A 12-byte info header is taken as the OS/2 layout
 * with 16-bit width and height, and any other size as the Windows layout with 32-bit values. If
 * the file does not exist nothing is read, so Path and Type stay null and every number stays zero.
 */
using System;

namespace Dorbevia.Utilities
{
    public class BmpInfo
    {
        public BmpInfo(string path)
        {

            if (System.IO.File.Exists(path))
            {
                // Opened for reading only, so a read-only file can be read too.
                using (
                    System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read)
                )
                {

                    // One four-byte buffer is reused for every field; two-byte reads fill only its
                    // first two bytes, which are all that ToInt16 and the two-character type use.
                    byte[] intBuffer = new byte[4];

                    this.Path = path;

                    //  BITMAP FILE HEADER      //

                    //テキストは"BM"で始まっているか
                    fs.Read(intBuffer, 0, 2);
                    // The type is stored but not checked, so a file that does not start with "BM"
                    // still has its remaining bytes read as header fields.
                    this.Type =
                        System.Text.Encoding.ASCII.GetString(intBuffer, 0, 2);

                    //ファイルサイズ
                    fs.Read(intBuffer, 0, 4);
                    this.FileSize = BitConverter.ToInt32(intBuffer, 0);

                    //予約領域
                    fs.Seek(4, System.IO.SeekOrigin.Current);

                    //イメージデータまでのオフセット
                    fs.Read(intBuffer, 0, 4);
                    // Reached after the 2-byte type, 4-byte size and 4 reserved bytes, so the
                    // offset is read at byte 10 and the info header starts at byte 14.
                    this.OffBits = BitConverter.ToInt32(intBuffer, 0);

                    //  BITMAP INFORMATION HEADER   //

                    //ヘッダサイズ
                    fs.Read(intBuffer, 0, 4);
                    this.HeaderSize = BitConverter.ToInt32(intBuffer, 0);

                    //画像の幅
                    if (this.HeaderSize == 12)
                    {
                        //OS/2 BMP
                        fs.Read(intBuffer, 0, 2);
                        this.Width = BitConverter.ToInt16(intBuffer, 0);

                        //画像の高さ
                        fs.Read(intBuffer, 0, 2);
                        this.Height =
                        System.Math.Abs(BitConverter.ToInt16(intBuffer, 0));
                    }
                    else
                    {
                        //Windows BMP
                        fs.Read(intBuffer, 0, 4);
                        // Width sits at byte 18, right after the 4-byte header size, in both
                        // layouts.
                        this.Width = BitConverter.ToInt32(intBuffer, 0);

                        //画像の高さ
                        fs.Read(intBuffer, 0, 4);
                        // A negative height marks a top-down bitmap, so only its magnitude is
                        // kept: -256 becomes 256.
                        this.Height =
                        System.Math.Abs(BitConverter.ToInt32(intBuffer, 0));
                    }

                    //プレーン数
                    fs.Read(intBuffer, 0, 2);
                    this.Planes =
                    System.Math.Abs(BitConverter.ToInt16(intBuffer, 0));

                    //１ピクセルあたりの色ビット数
                    fs.Read(intBuffer, 0, 2);
                    // Read after the planes field; in the Windows layout this is byte 28, and
                    // DDSConverter checks it for the value 32.
                    this.BitCount =
                    System.Math.Abs(BitConverter.ToInt16(intBuffer, 0));
                }
            }
        }

        public string Path;
        public string Type;
        public int FileSize;
        public int OffBits;
        public int HeaderSize;
        public int Width;
        public int Height;
        public int Planes;
        public int BitCount;

    }
}
