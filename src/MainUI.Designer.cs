namespace Perversy
{
	partial class MainUI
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
			this.historyUI1 = new Perversy.HistoryUI();
			this.SuspendLayout();
			// 
			// historyUI1
			// 
			this.historyUI1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.historyUI1.Location = new System.Drawing.Point(0, 0);
			this.historyUI1.Name = "historyUI1";
			this.historyUI1.Size = new System.Drawing.Size(584, 361);
			this.historyUI1.TabIndex = 0;
			this.historyUI1.CustomEventFired += new Perversy.CustomEvent.CustomEventHandler(this.HistoryUI1CustomEventFired);
			// 
			// MainUI
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(584, 361);
			this.Controls.Add(this.historyUI1);
			this.Name = "MainUI";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Personal Versioning System";
			this.ResumeLayout(false);
		}
		
		private Perversy.HistoryUI historyUI1;
	}
}
