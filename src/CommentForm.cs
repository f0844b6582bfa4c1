using System;
using System.Windows.Forms;

namespace _3Camera {
	/// <summary>
	/// Asks for the photo's comment and whether to get the location; the location choice can
	/// only be changed when the settings make it selectable.
	/// </summary>
	public partial class CommentForm : Form {
		public CommentForm(bool selectableLocation) {
			InitializeComponent();
			this.locCheckBox.Enabled = selectableLocation;
		}

		public string Comment {
			get { return this.commentTextBox.Text; }
			set { this.commentTextBox.Text = value; }
		}

		public bool EnableLoc {
			get { return this.locCheckBox.Checked; }
			set { this.locCheckBox.Checked = value; }
		}
	}
}
