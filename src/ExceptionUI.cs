using System;
using System.Windows.Forms;

namespace Perversy
{
	/// <summary>
	/// Shows an exception's message and stack trace until the user closes it.
	/// </summary>
	public partial class ExceptionUI : Form
	{
		public ExceptionUI(Exception e)
		{
			InitializeComponent();
			this.textBoxException.Text = e.ToString();
		}
	}
}
