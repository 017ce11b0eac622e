/*
 * Describes one conversion job: the input path split into folder and name, the output path split
 * the same way, the target compression format, the status and the tool's message. Setting the
 * input path also resets the output path to the same folder and name with a .dds extension. The
 * constructor does this and starts every job with status Yet and an empty message.
 */
using System;
using System.IO;

namespace Dorbevia.Utilities
{
    public class DDSConvertInfo
    {
        public String InFilePath
        {
            get
            {
                // The path is rebuilt from folder and name with the platform's separator; a
                // root-level file such as C:\x.png keeps a single one.
                return Path.Combine(this.InFileFolder, this.InFileName);
            }
            set
            {
                this.InFileName = Path.GetFileName(value);
                this.InFileFolder = Path.GetDirectoryName(value);
                // This replaces any output path set earlier: C:\tex\a.png gives C:\tex\a.dds.
                this.OutFilePath = Path.ChangeExtension(this.InFilePath, ".dds");
            }
        }
        /// <summary>
        /// Name and folder can only change together through InFilePath, which keeps them consistent
        /// with the derived output path.
        /// </summary>
        public String InFileName { get; private set; }
        public String InFileFolder { get; private set; }

        public String OutFilePath
        {
            get
            {
                return Path.Combine(this.OutFileFolder, this.OutFileName);
            }
            set
            {
                // The folder and name can also be set separately, and the getter joins whatever
                // pair is current.
                this.OutFileName = Path.GetFileName(value);
                this.OutFileFolder = Path.GetDirectoryName(value);
            }
        }
        public String OutFileFolder { get; set; }
        public String OutFileName { get; set; }

        public String ResultMessage { get; set; }

        public CompressFormat CompressFormat { get; set; }

        public ConvertStatus ConvertStatus { get; set; }

        public DDSConvertInfo(String _InFilePath, CompressFormat _CompressFormat)
        {
            this.InFilePath = _InFilePath;
            this.ResultMessage = String.Empty;
            this.CompressFormat = _CompressFormat;
            this.ConvertStatus = ConvertStatus.Yet;
        }
    }
}
