namespace Perversy
{
	partial class HistoryUI
	{
		private System.ComponentModel.IContainer components = null;
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.labelBox = new System.Windows.Forms.Label();
			this.listViewItems = new System.Windows.Forms.ListView();
			this.columnStatus = new System.Windows.Forms.ColumnHeader();
			this.columnName = new System.Windows.Forms.ColumnHeader();
			this.columnSize = new System.Windows.Forms.ColumnHeader();
			this.columnDateModified = new System.Windows.Forms.ColumnHeader();
			this.columnVersion = new System.Windows.Forms.ColumnHeader();
			this.columnFolder = new System.Windows.Forms.ColumnHeader();
			this.contextMenuItems = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.updateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.restoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteFromPackageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.restoreToFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.diffToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.labelProjPath = new System.Windows.Forms.Label();
			this.labelStatus = new System.Windows.Forms.Label();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.contextMenuItems.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// labelBox
			// 
			this.labelBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.labelBox.BackColor = System.Drawing.Color.WhiteSmoke;
			this.labelBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.labelBox.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.labelBox.Location = new System.Drawing.Point(0, 0);
			this.labelBox.Name = "labelBox";
			this.labelBox.Size = new System.Drawing.Size(495, 178);
			this.labelBox.TabIndex = 0;
			this.labelBox.Text = "       Box";
			// 
			// listViewItems
			// 
			this.listViewItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.listViewItems.BackColor = System.Drawing.Color.White;
			this.listViewItems.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listViewItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnStatus,
			this.columnName,
			this.columnSize,
			this.columnDateModified,
			this.columnVersion,
			this.columnFolder});
			this.listViewItems.ContextMenuStrip = this.contextMenuItems;
			this.listViewItems.ForeColor = System.Drawing.Color.Black;
			this.listViewItems.FullRowSelect = true;
			this.listViewItems.Location = new System.Drawing.Point(0, 68);
			this.listViewItems.Name = "listViewItems";
			this.listViewItems.Size = new System.Drawing.Size(495, 226);
			this.listViewItems.TabIndex = 6;
			this.listViewItems.UseCompatibleStateImageBehavior = false;
			this.listViewItems.View = System.Windows.Forms.View.Details;
			this.listViewItems.Visible = false;
			this.listViewItems.DoubleClick += new System.EventHandler(this.ListViewItemsDoubleClick);
			this.listViewItems.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ListViewItemsColumnClick);
			// 
			// columnStatus
			// 
			this.columnStatus.Text = "";
			this.columnStatus.Width = 20;
			// 
			// columnName
			// 
			this.columnName.Text = "Name";
			this.columnName.Width = 170;
			// 
			// columnSize
			// 
			this.columnSize.Text = "Size";
			this.columnSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnDateModified
			// 
			this.columnDateModified.Text = "Date Modified";
			this.columnDateModified.Width = 110;
			// 
			// columnVersion
			// 
			this.columnVersion.Text = "Ver";
			this.columnVersion.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnVersion.Width = 40;
			// 
			// columnFolder
			// 
			this.columnFolder.Text = "Folder";
			this.columnFolder.Width = 200;
			// 
			// contextMenuItems
			// 
			this.contextMenuItems.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.updateToolStripMenuItem,
			this.restoreToolStripMenuItem,
			this.deleteFromPackageToolStripMenuItem,
			this.toolStripSeparator3,
			this.restoreToFolderToolStripMenuItem,
			this.toolStripSeparator1,
			this.openToolStripMenuItem,
			this.diffToolStripMenuItem,
			this.toolStripSeparator2,
			this.aboutToolStripMenuItem});
			this.contextMenuItems.Name = "contextMenuItems";
			this.contextMenuItems.Size = new System.Drawing.Size(185, 198);
			this.contextMenuItems.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuItemsOpening);
			// 
			// updateToolStripMenuItem
			// 
			this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
			this.updateToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
			this.updateToolStripMenuItem.Text = "&Add to Box";
			this.updateToolStripMenuItem.Click += new System.EventHandler(this.UpdateToolStripMenuItemClick);
			// 
			// restoreToolStripMenuItem
			// 
			this.restoreToolStripMenuItem.Name = "restoreToolStripMenuItem";
			this.restoreToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
			this.restoreToolStripMenuItem.Text = "&Restore from Box";
			this.restoreToolStripMenuItem.Click += new System.EventHandler(this.RestoreToolStripMenuItemClick);
			// 
			// deleteFromPackageToolStripMenuItem
			// 
			this.deleteFromPackageToolStripMenuItem.Name = "deleteFromPackageToolStripMenuItem";
			this.deleteFromPackageToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
			this.deleteFromPackageToolStripMenuItem.Text = "&Delete from Box";
			this.deleteFromPackageToolStripMenuItem.Click += new System.EventHandler(this.DeleteFromPackageToolStripMenuItemClick);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(181, 6);
			// 
			// restoreToFolderToolStripMenuItem
			// 
			this.restoreToFolderToolStripMenuItem.Name = "restoreToFolderToolStripMenuItem";
			this.restoreToFolderToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
			this.restoreToFolderToolStripMenuItem.Text = "Restore to Folder ...";
			this.restoreToFolderToolStripMenuItem.Click += new System.EventHandler(this.RestoreToFolderToolStripMenuItemClick);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(181, 6);
			// 
			// openToolStripMenuItem
			// 
			this.openToolStripMenuItem.Name = "openToolStripMenuItem";
			this.openToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
			this.openToolStripMenuItem.Text = "&Open";
			this.openToolStripMenuItem.Click += new System.EventHandler(this.OpenToolStripMenuItemClick);
			// 
			// diffToolStripMenuItem
			// 
			this.diffToolStripMenuItem.Enabled = false;
			this.diffToolStripMenuItem.Name = "diffToolStripMenuItem";
			this.diffToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
			this.diffToolStripMenuItem.Text = "&Diff";
			this.diffToolStripMenuItem.Click += new System.EventHandler(this.DiffToolStripMenuItemClick);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(181, 6);
			// 
			// aboutToolStripMenuItem
			// 
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			this.aboutToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
			this.aboutToolStripMenuItem.Text = "&About";
			this.aboutToolStripMenuItem.Click += new System.EventHandler(this.AboutToolStripMenuItemClick);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.WhiteSmoke;
			this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.pictureBox1.Location = new System.Drawing.Point(3, 2);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(81, 61);
			this.pictureBox1.TabIndex = 7;
			this.pictureBox1.TabStop = false;
			// 
			// labelProjPath
			// 
			this.labelProjPath.AutoSize = true;
			this.labelProjPath.BackColor = System.Drawing.Color.WhiteSmoke;
			this.labelProjPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.labelProjPath.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.labelProjPath.Location = new System.Drawing.Point(86, 31);
			this.labelProjPath.Name = "labelProjPath";
			this.labelProjPath.Size = new System.Drawing.Size(37, 13);
			this.labelProjPath.TabIndex = 13;
			this.labelProjPath.Text = "Path:";
			// 
			// labelStatus
			// 
			this.labelStatus.BackColor = System.Drawing.Color.WhiteSmoke;
			this.labelStatus.Location = new System.Drawing.Point(86, 47);
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.Size = new System.Drawing.Size(184, 23);
			this.labelStatus.TabIndex = 14;
			this.labelStatus.Text = "Changed";
			// 
			// folderBrowserDialog1
			// 
			this.folderBrowserDialog1.Description = "Choose the folder where you want Per.Ver.Sy to restore selected files.";
			// 
			// HistoryUI
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.listViewItems);
			this.Controls.Add(this.labelStatus);
			this.Controls.Add(this.labelProjPath);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.labelBox);
			this.Name = "HistoryUI";
			this.Size = new System.Drawing.Size(495, 294);
			this.Load += new System.EventHandler(this.HistoryUI_Load);
			this.contextMenuItems.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		private System.Windows.Forms.ColumnHeader columnVersion;
		private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.ToolStripMenuItem diffToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem restoreToFolderToolStripMenuItem;
		private System.Windows.Forms.ColumnHeader columnStatus;
		private System.Windows.Forms.ToolStripMenuItem deleteFromPackageToolStripMenuItem;
		private System.Windows.Forms.Label labelStatus;
		private System.Windows.Forms.Label labelProjPath;
		private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.Label labelBox;
		private System.Windows.Forms.ListView listViewItems;
		private System.Windows.Forms.ColumnHeader columnName;
		private System.Windows.Forms.ColumnHeader columnSize;
		private System.Windows.Forms.ColumnHeader columnDateModified;
		private System.Windows.Forms.ColumnHeader columnFolder;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.ContextMenuStrip contextMenuItems;
		private System.Windows.Forms.ToolStripMenuItem restoreToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem updateToolStripMenuItem;
	}
}
