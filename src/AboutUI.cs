/*
 * Dialog showing the product name and version, closed by its button.
 */
using System;
using System.Windows.Forms;

namespace Perversy
{
	public partial class AboutUI : Form
	{
		public AboutUI()
		{
			InitializeComponent();
			this.labelProduct.Text = Application.ProductName + " " + Application.ProductVersion;
		}
	}
}
