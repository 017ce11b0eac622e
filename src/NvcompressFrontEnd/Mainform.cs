/*
 * Collects image files dropped on a list view and batch-converts them through an external
 * nvcompress executable via DDSConverter. Rows added here wrap a DDSConvertInfo, and the
 * DDSConvertInfos property reads them back from the rows, so the list view holds the pending work.
 * The two combo boxes supply the compression format given to newly dropped files and the policy
 * for output files that already exist. The convert button snapshots the rows and opens a modal
 * ResultForm. That form's Ready event drives a sequential conversion loop, which logs to the form
 * and sets each info's ConvertStatus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.IO;
using Dorbevia.Utilities;

namespace Dorbevia.NvcompressFrontEnd
{
  public partial class Mainform : Form
  {
    /// <summary>
    /// Unboxes the combo's SelectedValue, which is a CompressFormat because the DataSource is that
    /// enum's values; it is read once per new row when files are dropped.
    /// </summary>
    private CompressFormat selectedCompressFormat
    {
      get
      {
        return (CompressFormat)this.defaultCompressFormatComboBox.SelectedValue;
      }
    }

    private FileOverwrite fileOverwrite
    {
      get
      {
        return (FileOverwrite)this.overwriteComboBox.SelectedValue;
      }
    }

    /// <summary>
    /// Builds a fresh list on each call and skips any row that is not a DDSConvertInfoListViewItem,
    /// so callers get a snapshot rather than a live view.
    /// </summary>
    private List<DDSConvertInfo> DDSConvertInfos
    {
      get
      {
        return this.fileListView.Items.OfType<DDSConvertInfoListViewItem>().Select(e => e.DDSConvertInfo).ToList();
      }
    }

    public Mainform()
    {
      InitializeComponent();

      // Binding to Enum.GetValues makes each combo item the enum value itself; the Format handlers
      // turn it into display text and the casting properties above read it back.
      this.defaultCompressFormatComboBox.DataSource = Enum.GetValues(typeof(CompressFormat));
      this.defaultCompressFormatComboBox.SelectedItem = CompressFormat.DXT5;
      this.overwriteComboBox.DataSource = Enum.GetValues(typeof(FileOverwrite));
      this.overwriteComboBox.SelectedItem = FileOverwrite.Overwrite;

      var InFileNameColumn = new ColumnHeader();
      var OutFileNameColumn = new ColumnHeader();
      var InFileFolderColumn = new ColumnHeader();
      var CompressFormatColumn = new ColumnHeader();

      // A width of -2 sizes each column to fit its header text.
      OutFileNameColumn.Text = Properties.Resources.OutFileNameColumn_Text;
      OutFileNameColumn.Width = -2;
      InFileNameColumn.Text = Properties.Resources.InFileNameColumn_Text;
      InFileNameColumn.Width = -2;
      CompressFormatColumn.Text = Properties.Resources.CompressFormatColumn_Text;
      CompressFormatColumn.Width = -2;
      InFileFolderColumn.Text = Properties.Resources.InFileFolderColumn_Text;
      InFileFolderColumn.Width = -2;

      // Columns are added as output name, input name, format and folder, so the label-editable
      // first column is the output file name that AfterLabelEdit stores.
      this.fileListView.Columns.Add(OutFileNameColumn);
      this.fileListView.Columns.Add(InFileNameColumn);
      this.fileListView.Columns.Add(CompressFormatColumn);
      this.fileListView.Columns.Add(InFileFolderColumn);

      this.fileListView.LabelEdit = true;

      // One submenu item per format; each lambda captures its own loop variable, so clicking the
      // DXT1 item sets DXT1 on every selected row.
      foreach (CompressFormat format in Enum.GetValues(typeof(CompressFormat)))
      {
        var toolstripmenuitem = new ToolStripMenuItem(this.GetCompressFormatDisplayString(format));
        toolstripmenuitem.Click += (sender, e) =>
          {
            this.SuspendLayout();
            foreach (DDSConvertInfoListViewItem item in this.fileListView.SelectedItems.OfType<DDSConvertInfoListViewItem>())
            {
              item.CompressFormat = format;
            }
            this.ResumeLayout();
          };
        this.ChangeFormatToolStripMenuItem.DropDownItems.Add(toolstripmenuitem);
      }
    }

    private void convertButton_Click(object sender, EventArgs e)
    {
      List<DDSConvertInfo> infos = this.DDSConvertInfos;

      // With an empty list nothing happens and no dialog opens.
      if (infos.Count() == 0)
      {
        return;
      }

      // Detects colliding outputs by comparing the row count with the count of distinct
      // OutFilePath strings, using exact string equality. With three rows where two share a path,
      // 3 != 2, and the user is asked whether to continue anyway.
      if (infos.Count() != infos.Select(info => info.OutFilePath).Distinct().Count())
      {
        if (MessageBox.Show(this, Properties.Resources.FileNameOverlapWarning, this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
        {
          return;
        }
      }

      var converter = new Dorbevia.Utilities.DDSConverter();
      // The executable is expected in an nvcompress subfolder beside this program's executable.
      converter.NvcompressPath = Path.GetDirectoryName(Application.ExecutablePath) + @"\nvcompress\nvcompress.exe";

      // Shared by the CancelClicked and Ready handlers. It is checked only at the top of each loop
      // pass, so a conversion that is already running finishes first.
      var cancel = false;

      var resultform = new Dorbevia.Utilities.ResultForm();
      resultform.StartPosition = FormStartPosition.CenterParent;
      resultform.CancelClicked += () =>
      {
        if (MessageBox.Show(resultform, Properties.Resources.StopProcessing, this.Text, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
        {
          cancel = true;
        }
      };
      // Runs once the result form reports Ready, while ShowDialog below is blocking. The async
      // handler awaits each conversion on a pool thread and then resumes on the UI thread, so the
      // form keeps responding and its Write calls stay on the UI thread.
      resultform.Ready += async () =>
      {
        resultform.WriteLine(Properties.Resources.StartProcess);
        resultform.WriteLine("nvcompress.exe = " + converter.NvcompressPath);
        int index = 1;
        int errorcount = 0;
        foreach (var info in infos)
        {
          if (cancel)
          {
            resultform.WriteLine(Properties.Resources.StopProcess);
            break;
          }

          // index is post-incremented, so the first item prints (1/N).
          resultform.Write("(" + (index++).ToString() + "/" + infos.Count().ToString() + ") ");
          resultform.Write(info.InFileName + " -> " + "\r\n\t");
          // Checks run in order. A missing input and a folder at the output path both count as
          // errors; after that, an existing output file is handled by the overwrite policy, and
          // Overwrite falls through to Convert.
          if (!File.Exists(info.InFilePath))
          {
            resultform.WriteLine("NotFound : " + info.InFilePath);
            info.ConvertStatus = ConvertStatus.Faild;
            errorcount++;
            continue;
          }

          if (Directory.Exists(info.OutFilePath))
          {
            resultform.WriteLine("FolderExists : " + info.OutFilePath);
            info.ConvertStatus = ConvertStatus.Faild;
            errorcount++;
            continue;
          }

          if (File.Exists(info.OutFilePath))
          {
            // The policy is read from the combo box again for each item.
            if (fileOverwrite == FileOverwrite.Skip)
            {
              resultform.WriteLine("Skip : " + info.OutFilePath);
              info.ConvertStatus = ConvertStatus.Skipped;
              continue;
            }
            else if (fileOverwrite == FileOverwrite.Conform)
            {
              var answer = MessageBox.Show(resultform, info.OutFilePath + "\r\n\r\n" + Properties.Resources.AlreadyExists, this.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
              // Cancel sets the flag and moves on, and the next pass prints StopProcess and
              // breaks. If this was the last item, the loop simply ends without that line.
              if (answer == System.Windows.Forms.DialogResult.Cancel)
              {
                cancel = true;
                continue;
              }
              else if (answer == System.Windows.Forms.DialogResult.No)
              {
                resultform.WriteLine("Skip : " + info.OutFilePath);
                info.ConvertStatus = ConvertStatus.Skipped;
                continue;
              }
            }
          }

          await Task.Run(() =>
          {
            converter.Convert(info);
          });

          // Convert leaves its outcome in info.ConvertStatus and ResultMessage. Only a Faild
          // status adds to errorcount; skipped items never do.
          resultform.WriteLine(info.ConvertStatus.ToString() + " : " + info.OutFilePath);

          if (info.ConvertStatus == ConvertStatus.Faild)
          {
            resultform.WriteLine(" -> " + info.ResultMessage);
            errorcount++;
          }
        }

        resultform.WriteLine(Properties.Resources.Finish);
        if (errorcount > 0)
        {
          var message = errorcount.ToString() + " Error occurs";
          resultform.WriteLine(message);

          MessageBox.Show(resultform, message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        // Set only after the loop and any error message box have finished.
        resultform.Finished = true;
      };
      // ShowDialog blocks until the result form closes, and a form shown as a dialog is not
      // disposed on close, so it is disposed here.
      resultform.ShowDialog(this);
      resultform.Dispose();
    }

    /// <summary>
    /// Without FileDrop data the effect stays at its default, so the drop is refused.
    /// </summary>
    private void fileListView_DragEnter(object sender, DragEventArgs e)
    {
      if (e.Data.GetDataPresent(DataFormats.FileDrop))
      {
        e.Effect = DragDropEffects.Copy;
      }
    }

    private void fileListView_DragDrop(object sender, DragEventArgs e)
    {
      if (!e.Data.GetDataPresent(DataFormats.FileDrop))
      {
        return;
      }

      var paths = new List<string>();

      // Each dropped path may be a folder, a file, or neither.
      foreach (string path in (string[])e.Data.GetData(DataFormats.FileDrop))
      {
        if (Directory.Exists(path))
        {
          // Dropped folders are scanned recursively. Files with unsupported extensions are dropped
          // silently, and so is any path that is neither a file nor a folder.
          // A subfolder that can't be read stops the scan of this folder with a message.
          try
          {
            foreach (string filepath in Directory.GetFiles(path, "*", SearchOption.AllDirectories).Where<string>(FileName => this.isProcessableFile(FileName)))
            {
              paths.Add(filepath);
            }
          }
          catch (UnauthorizedAccessException ex)
          {
            MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
        }
        else if (File.Exists(path))
        {
          if (this.isProcessableFile(path))
          {
            paths.Add(path);
          }
        }
      }

      this.SuspendLayout();

      {
        // existpaths is a deferred query, so each Contains call re-reads the rows, including any
        // added earlier in this loop.
        var existpaths = this.DDSConvertInfos.Select(item => item.InFilePath);
        var preitemcount = this.fileListView.Items.Count;

        // A path that this drop holds twice, as a folder and a file inside it, is taken once.
        foreach (var path in paths.Distinct())
        {
          if (!existpaths.Contains(path))
          {
            // New rows take the format that is currently chosen in the default format combo box.
            this.fileListView.Items.Add(new DDSConvertInfoListViewItem(new DDSConvertInfo(path, this.selectedCompressFormat)));
          }
        }

        // Columns are resized only when something was actually added.
        if (this.fileListView.Items.Count != preitemcount)
        {
          this.fileListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
        }
        this.ResumeLayout();
      }
    }

    private DDSConvertInfo GetDDSConvertInfoFromFilePath(string path)
    {
      return new DDSConvertInfo(path, this.selectedCompressFormat);
    }

    /// <summary>
    /// The extension is lower-cased, so the check ignores case: "Photo.PNG" gives ".png" and
    /// passes, while a name with no extension gives an empty string and fails.
    /// </summary>
    private bool isProcessableFile(string FileName)
    {
      var ext = Path.GetExtension(FileName).ToLower();
      switch (ext)
      {
        case ".jpg":
          return true;
        case ".jpeg":
          return true;
        case ".png":
          return true;
        case ".bmp":
          return true;
        case ".tga":
          return true;
        case ".psd":
          return true;
        default:
          return false;
      }
    }

    private void DeleteSelectedItem()
    {
      this.SuspendLayout();

      foreach (ListViewItem item in this.fileListView.SelectedItems)
      {
        this.fileListView.Items.Remove(item);
      }

      this.ResumeLayout();
    }

    private void SelectAllItems()
    {
      this.SuspendLayout();

      foreach (ListViewItem item in this.fileListView.Items)
      {
        item.Selected = true;
      }

      this.ResumeLayout();
    }

    private void Mainform_ResizeEnd(object sender, EventArgs e)
    {
      // Column 3 is the input folder column, the last one added in the constructor.
      this.fileListView.AutoResizeColumn(3, ColumnHeaderAutoResizeStyle.HeaderSize);
    }

    private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
    {
      DeleteSelectedItem();
    }

    private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
    {
      SelectAllItems();
    }

    /// <summary>
    /// Fires after the first column, the output file name, has been edited.
    /// </summary>
    private void fileListView_AfterLabelEdit(object sender, LabelEditEventArgs e)
    {
      DDSConvertInfoListViewItem item = (DDSConvertInfoListViewItem)this.fileListView.Items[e.Item];

      // A null Label means the edit ended without a new value, so the old name stays.
      if (e.Label == null)
      {
        return;
      }

      // Checks run in order with invalid characters first, so "a?.dds" is rejected for '?' before
      // its length is tested. A rejected edit sets CancelEdit, which restores the previous text;
      // only an accepted name reaches OutFileName.
      if (e.Label.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
      {
        MessageBox.Show(this, Properties.Resources.FileNameInvalid, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        e.CancelEdit = true;
      }
      else if (e.Label == string.Empty)
      {
        MessageBox.Show(this, Properties.Resources.RequestFileName, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        e.CancelEdit = true;
      }
      else if (e.Label.Length > 255)
      {
        MessageBox.Show(this, Properties.Resources.FileNameTooLong, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        e.CancelEdit = true;
      }
      else
      {
        item.DDSConvertInfo.OutFileName = e.Label;
      }
    }

    private void defaultCompressFormatComboBox_Format(object sender, ListControlConvertEventArgs e)
    {
      e.Value = this.GetCompressFormatDisplayString((CompressFormat)e.ListItem);
    }

    /// <summary>
    /// Supplies the text for the menu items and the combo box. ATI2 shows as "3Dc/ATI2", and any
    /// unlisted value shows as an empty string.
    /// </summary>
    private string GetCompressFormatDisplayString(CompressFormat format)
    {
      switch (format)
      {
        case CompressFormat.DXT1:
          return "DXT1";
        case CompressFormat.DXT1a:
          return "DXT1a";
        case CompressFormat.DXT1nm:
          return "DXT1nm";
        case CompressFormat.DXT3:
          return "DXT3";
        case CompressFormat.DXT5:
          return "DXT5";
        case CompressFormat.DXT5nm:
          return "DXT5nm";
        case CompressFormat.ATI1:
          return "ATI1";
        case CompressFormat.ATI2:
          return "3Dc/ATI2";
        case CompressFormat.RGBA:
          return "RGBA";
        default:
          return "";
      }
    }

    /// <summary>
    /// An unlisted value leaves e.Value unchanged, so the default text conversion applies.
    /// </summary>
    private void overwriteComboBox_Format(object sender, ListControlConvertEventArgs e)
    {
      switch ((FileOverwrite)e.ListItem)
      {
        case FileOverwrite.Overwrite:
          e.Value = Properties.Resources.Overwrite;
          break;
        case FileOverwrite.Skip:
          e.Value = Properties.Resources.Skip;
          break;
        case FileOverwrite.Conform:
          e.Value = Properties.Resources.Conform;
          break;
        default:
          break;
      }
    }

    private void fileListView_KeyDown(object sender, KeyEventArgs e)
    {
      // KeyData holds the key plus every modifier, so Ctrl+A matches but Ctrl+Shift+A does not.
      switch (e.KeyData)
      {
        case Keys.A | Keys.Control:
          SelectAllItems();
          break;
        case Keys.Delete:
          DeleteSelectedItem();
          break;
        default:
          break;
      }
    }
  }
}
