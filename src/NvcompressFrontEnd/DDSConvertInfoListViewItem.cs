/*
 * A list view row that shows one conversion job: the row text is the output file name, and three
 * subitems show the input name, the compression format and the input folder. The constructor adds
 * the subitems first and then assigns the job, whose setter fills every column. Changing the
 * format through the row writes it into the job and refreshes only that column.
 */
using System.Windows.Forms;

using Dorbevia.Utilities;

namespace Dorbevia.NvcompressFrontEnd
{
    public class DDSConvertInfoListViewItem : ListViewItem
    {

        ListViewSubItem _InFileNameSubItem =
            new ListViewSubItem();

        ListViewSubItem _CompressFormatSubItem =
            new ListViewSubItem();

        ListViewSubItem _InFileFolderSubItem =
            new ListViewSubItem();

        public DDSConvertInfo DDSConvertInfo
        {
            get
            {
                return this.__DDSConvertInfo;
            }
            set
            {
                this.__DDSConvertInfo = value;
                // The backing field is assigned first because these lines read through the
                // DDSConvertInfo and CompressFormat getters; a null job throws here.
                this.Text = this.DDSConvertInfo.OutFileName;
                this._InFileNameSubItem.Text =
                    this.DDSConvertInfo.InFileName;
                this._CompressFormatSubItem.Text =
                    this.CompressFormat.ToString();
                this._InFileFolderSubItem.Text =
                    this.DDSConvertInfo.InFileFolder;
            }
        }
        public CompressFormat CompressFormat
        {
            get
            {
                return this.DDSConvertInfo.CompressFormat;
            }
            set
            {
                this.DDSConvertInfo.CompressFormat = value;
                this._CompressFormatSubItem.Text =
                    this.DDSConvertInfo.CompressFormat.ToString();
            }
        }
        public DDSConvertInfoListViewItem(DDSConvertInfo info)
        {
            this.SubItems.Add(this._InFileNameSubItem);
            this.SubItems.Add(this._CompressFormatSubItem);
            this.SubItems.Add(this._InFileFolderSubItem);
            // Assigned after the subitems are added, so the columns exist in display order before
            // the setter writes their text.
            this.DDSConvertInfo = info;
        }

        private Dorbevia.Utilities.DDSConvertInfo __DDSConvertInfo;
    }
}
