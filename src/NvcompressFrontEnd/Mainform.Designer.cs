namespace Dorbevia.NvcompressFrontEnd
{
  partial class Mainform
  {
    /// <summary>
    /// 必要なデザイン変数です。
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// 使用中のリソースをすべてクリーンアップします。
    /// </summary>
    /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows フォーム デザイナーで生成されたコード

    /// <summary>
    /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
    /// コード エディターで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Mainform));
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.panel1 = new System.Windows.Forms.Panel();
      this.convertButton = new System.Windows.Forms.Button();
      this.label2 = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.overwriteComboBox = new System.Windows.Forms.ComboBox();
      this.defaultCompressFormatComboBox = new System.Windows.Forms.ComboBox();
      this.fileListView = new System.Windows.Forms.ListView();
      this.fileListViewContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
      this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
      this.ChangeFormatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.tableLayoutPanel1.SuspendLayout();
      this.panel1.SuspendLayout();
      this.fileListViewContextMenuStrip.SuspendLayout();
      this.SuspendLayout();
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.AllowDrop = true;
      resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
      this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.fileListView, 0, 1);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      // 
      // panel1
      // 
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Controls.Add(this.convertButton);
      this.panel1.Controls.Add(this.label2);
      this.panel1.Controls.Add(this.label1);
      this.panel1.Controls.Add(this.overwriteComboBox);
      this.panel1.Controls.Add(this.defaultCompressFormatComboBox);
      this.panel1.Name = "panel1";
      // 
      // convertButton
      // 
      resources.ApplyResources(this.convertButton, "convertButton");
      this.convertButton.Name = "convertButton";
      this.convertButton.UseVisualStyleBackColor = true;
      this.convertButton.Click += new System.EventHandler(this.convertButton_Click);
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // overwriteComboBox
      // 
      this.overwriteComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.overwriteComboBox.FormattingEnabled = true;
      resources.ApplyResources(this.overwriteComboBox, "overwriteComboBox");
      this.overwriteComboBox.Name = "overwriteComboBox";
      this.overwriteComboBox.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.overwriteComboBox_Format);
      // 
      // defaultCompressFormatComboBox
      // 
      resources.ApplyResources(this.defaultCompressFormatComboBox, "defaultCompressFormatComboBox");
      this.defaultCompressFormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.defaultCompressFormatComboBox.FormattingEnabled = true;
      this.defaultCompressFormatComboBox.Name = "defaultCompressFormatComboBox";
      this.defaultCompressFormatComboBox.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.defaultCompressFormatComboBox_Format);
      // 
      // fileListView
      // 
      this.fileListView.AllowDrop = true;
      this.fileListView.ContextMenuStrip = this.fileListViewContextMenuStrip;
      resources.ApplyResources(this.fileListView, "fileListView");
      this.fileListView.FullRowSelect = true;
      this.fileListView.GridLines = true;
      this.fileListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
      this.fileListView.HideSelection = false;
      this.fileListView.Name = "fileListView";
      this.fileListView.UseCompatibleStateImageBehavior = false;
      this.fileListView.View = System.Windows.Forms.View.Details;
      this.fileListView.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.fileListView_AfterLabelEdit);
      this.fileListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.fileListView_DragDrop);
      this.fileListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.fileListView_DragEnter);
      this.fileListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.fileListView_KeyDown);
      // 
      // fileListViewContextMenuStrip
      // 
      this.fileListViewContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteToolStripMenuItem,
            this.toolStripMenuItem1,
            this.selectAllToolStripMenuItem,
            this.toolStripMenuItem2,
            this.ChangeFormatToolStripMenuItem});
      this.fileListViewContextMenuStrip.Name = "fileListViewContextMenuStrip";
      resources.ApplyResources(this.fileListViewContextMenuStrip, "fileListViewContextMenuStrip");
      // 
      // deleteToolStripMenuItem
      // 
      this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
      resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
      this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
      // 
      // toolStripMenuItem1
      // 
      this.toolStripMenuItem1.Name = "toolStripMenuItem1";
      resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
      // 
      // selectAllToolStripMenuItem
      // 
      this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
      resources.ApplyResources(this.selectAllToolStripMenuItem, "selectAllToolStripMenuItem");
      this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
      // 
      // toolStripMenuItem2
      // 
      this.toolStripMenuItem2.Name = "toolStripMenuItem2";
      resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
      // 
      // ChangeFormatToolStripMenuItem
      // 
      this.ChangeFormatToolStripMenuItem.Name = "ChangeFormatToolStripMenuItem";
      resources.ApplyResources(this.ChangeFormatToolStripMenuItem, "ChangeFormatToolStripMenuItem");
      // 
      // Mainform
      // 
      this.AllowDrop = true;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.tableLayoutPanel1);
      this.Name = "Mainform";
      this.ResizeEnd += new System.EventHandler(this.Mainform_ResizeEnd);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.fileListViewContextMenuStrip.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Button convertButton;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ComboBox overwriteComboBox;
    private System.Windows.Forms.ComboBox defaultCompressFormatComboBox;
    private System.Windows.Forms.ListView fileListView;
    private System.Windows.Forms.ContextMenuStrip fileListViewContextMenuStrip;
    private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
    private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
    private System.Windows.Forms.ToolStripMenuItem ChangeFormatToolStripMenuItem;
  }
}
