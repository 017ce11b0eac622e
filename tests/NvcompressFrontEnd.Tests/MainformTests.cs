using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dorbevia.Utilities;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dorbevia.NvcompressFrontEnd.Tests
{
    /// <summary>
    /// Run one at a time: each test shows a real Mainform, and Ui's timer scans every open form.
    /// </summary>
    public class MainformTests
    {
        [Fact]
        public void StartListsFormatsOverwriteModesAndColumns()
        {
            using (var form = Ui.Start())
            {
                var formats = Ui.Field<ComboBox>(form, "defaultCompressFormatComboBox");
                // Display texts differ from enum names only for ATI2.
                Assert.Equal(new[] { "DXT1", "DXT1a", "DXT1nm", "DXT3", "DXT5", "DXT5nm", "ATI1", "3Dc/ATI2", "RGBA" }, formats.Items.Cast<object>().Select(formats.GetItemText));
                Assert.Equal(CompressFormat.DXT5, formats.SelectedItem);
                var overwrite = Ui.Field<ComboBox>(form, "overwriteComboBox");
                Assert.Equal(new[] { "Overwrite", "Skip", "Ask for each file" }, overwrite.Items.Cast<object>().Select(overwrite.GetItemText));
                Assert.Equal(FileOverwrite.Overwrite, overwrite.SelectedItem);
                var list = Ui.List(form);
                Assert.Equal(new[] { "Output file", "Input file", "Format", "Input folder" }, list.Columns.Cast<ColumnHeader>().Select(c => c.Text));
                Assert.Equal("Convert", Ui.Field<Button>(form, "convertButton").Text);

                // A shrunken last column is stretched again on ResizeEnd.
                list.Columns[3].Width = 5;
                Ui.Call(form, "Mainform_ResizeEnd", form, EventArgs.Empty);
                Assert.True(list.Columns[3].Width > 5);
            }
        }

        [Fact]
        public void DropAddsImagesFromFoldersRecursivelyAndOnce()
        {
            using (var dir = new TempDir())
            using (var form = Ui.Start())
            {
                var png = dir.File(Path.Combine("in", "a.png"));
                dir.File(Path.Combine("in", "b.txt"));
                dir.File(Path.Combine("in", "sub", "C.TGA"));
                var psd = dir.File(Path.Combine("more", "x.psd"));
                var gif = dir.File(Path.Combine("more", "y.gif"));

                // The folder is read recursively; b.txt and y.gif are not listed, and a.png,
                // dropped twice here, appears once.
                Ui.Drop(form, Path.Combine(dir.Root, "in"), png, psd, gif);
                // A path already listed is not added again.
                Ui.Drop(form, png);

                // Culture-aware ordering puts "C.dds" between "a.dds" and "x.dds", independent of
                // drop or enumeration order.
                var rows = Ui.List(form).Items.Cast<ListViewItem>().Select(Ui.Row).OrderBy(r => r[0]).ToArray();
                Assert.Equal(new[]
                {
                    new[] { "a.dds", "a.png", "DXT5", Path.Combine(dir.Root, "in") },
                    new[] { "C.dds", "C.TGA", "DXT5", Path.Combine(dir.Root, "in", "sub") },
                    new[] { "x.dds", "x.psd", "DXT5", Path.Combine(dir.Root, "more") },
                }, rows);
            }
        }

        [Fact]
        public void RenameRefusesBadNamesAndTakesAGoodOne()
        {
            using (var dir = new TempDir())
            using (var form = Ui.Start())
            {
                Ui.Drop(form, dir.File("a.png"));
                var info = ((DDSConvertInfoListViewItem)Ui.List(form).Items[0]).DDSConvertInfo;
                // Refused: a path separator, an empty name, and 256 characters, one over the 255
                // limit.
                var refused = new[] { "a/b.dds", string.Empty, new string('x', 256) }.Select(label => new LabelEditEventArgs(0, label)).ToList();

                string log;
                var messages = Ui.Answering(() => refused.ForEach(e => Ui.Call(form, "fileListView_AfterLabelEdit", null, e)), out log);

                Assert.Equal(new[] { "The file name contains characters that are not allowed.", "Enter a file name.", "The file name is longer than 255 characters." }, messages);
                // Cancelling the edit keeps the old label, so the output name stays "a.dds".
                Assert.All(refused, e => Assert.True(e.CancelEdit));
                Assert.Equal("a.dds", info.OutFileName);

                Ui.Call(form, "fileListView_AfterLabelEdit", null, new LabelEditEventArgs(0, "good.dds"));
                // A renamed output stays in the input's folder.
                Assert.Equal(Path.Combine(dir.Root, "good.dds"), info.OutFilePath);
            }
        }

        [Fact]
        public void ChangeFormatSetsTheSelectedRows()
        {
            using (var dir = new TempDir())
            using (var form = Ui.Start())
            {
                Ui.Drop(form, dir.File("a.png"), dir.File("b.png"), dir.File("c.png"));
                var items = Ui.List(form).Items.Cast<DDSConvertInfoListViewItem>().ToList();
                items[0].Selected = true;
                items[2].Selected = true;

                // The menu item is found by its display text, not the enum name.
                Ui.Field<ToolStripMenuItem>(form, "ChangeFormatToolStripMenuItem").DropDownItems.Cast<ToolStripItem>().Single(m => m.Text == "3Dc/ATI2").PerformClick();

                // The unselected middle row keeps DXT5; both the cell text and the info change
                // together.
                Assert.Equal(new[] { "ATI2", "DXT5", "ATI2" }, items.Select(i => i.SubItems[2].Text));
                Assert.Equal(new[] { "ATI2", "DXT5", "ATI2" }, items.Select(i => i.DDSConvertInfo.CompressFormat.ToString()));
            }
        }

        [Fact]
        public void DeleteRemovesTheSelectedRowsByMenuAndKey()
        {
            using (var dir = new TempDir())
            using (var form = Ui.Start())
            {
                Ui.Drop(form, dir.File("a.png"), dir.File("b.png"), dir.File("c.png"));
                var list = Ui.List(form);

                list.Items.Cast<ListViewItem>().Single(i => i.Text == "b.dds").Selected = true;
                Ui.Field<ToolStripMenuItem>(form, "deleteToolStripMenuItem").PerformClick();
                Assert.Equal(new[] { "a.dds", "c.dds" }, list.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t));

                list.Items.Cast<ListViewItem>().Single(i => i.Text == "a.dds").Selected = true;
                // The key handler is called directly; only the selected row goes.
                Ui.Call(form, "fileListView_KeyDown", list, new KeyEventArgs(Keys.Delete));
                Assert.Equal(new[] { "c.dds" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
            }
        }

        [Fact]
        public void SelectAllSelectsEveryRowByMenuAndKey()
        {
            using (var dir = new TempDir())
            using (var form = Ui.Start())
            {
                Ui.Drop(form, dir.File("a.png"), dir.File("b.png"));
                var list = Ui.List(form);

                Ui.Field<ToolStripMenuItem>(form, "selectAllToolStripMenuItem").PerformClick();
                Assert.Equal(2, list.SelectedItems.Count);

                // Cleared first, so the count shows the Ctrl+A handler alone selects both rows.
                list.SelectedItems.Clear();
                Ui.Call(form, "fileListView_KeyDown", list, new KeyEventArgs(Keys.Control | Keys.A));
                Assert.Equal(2, list.SelectedItems.Count);
            }
        }
    }
}
