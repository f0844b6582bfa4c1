/*
 * Edits the program's settings in a dialog: setDefault copies each AppSetting and ExifSetting
 * field into its control, and the OK handler copies every control back and serializes both objects
 * as XML into the program's folder. The caller must assign aset and eset before calling
 * setDefault, since both methods use them directly. Cancel closes the dialog through its
 * DialogResult without running the handler, so the objects keep their values and nothing is
 * written.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.WindowsMobile.Forms;

namespace _3Camera {
	/// <summary>
	/// Shows every AppSetting and ExifSetting value; OK writes them back and saves both to the
	/// XML files beside the program that MainForm reads, Cancel changes nothing.
	/// </summary>
	public partial class Setting : Form {
		public AppSetting aset;
		public ExifSetting eset;

		public Setting() {
			InitializeComponent();
		}

		public void setDefault() {
			this.locCheckBox.Checked = aset.EnableLocationGet;
			this.selectableCheckBox.Checked = aset.SelectableLocationGet;
			this.enableCommentCheckBox.Checked = aset.EnableComment;
			this.commentTextBox.Text = aset.DefComment;
			// The combo items follow the enum order Default, Low, Normal, High, so High (3)
			// selects 高.
			this.qualityComboBox.SelectedIndex = (int)aset.CameraQuality;
			this.timeNameCheckBox.Checked = aset.TimeFileName;
			this.timeFormatTextBox.Text = aset.TimeFileNameFormat;
			this.printComboBox.SelectedIndex = (int)aset.PhotoInPrintng;
			// Without a Maximum set, the control keeps its default range of 1 to 100, and a saved
			// FSize outside that range makes this assignment throw.
			this.fontSizeUpDown.Value = aset.FSize;
			this.compliteCheckBox.Checked = aset.CompliteDialogVisible;
			this.deleteCheckBox.Checked = aset.DefPhotoDelete;
			this.autoCheckBox.Checked = aset.AutoCameraMode;
			this.descTextBox.Text = eset.ImageDescription;
			this.makeTextBox.Text = eset.Make;
			this.modelTextBox.Text = eset.Model;
		}

		private void okButton_Click(object sender, EventArgs e) {
			aset.EnableLocationGet = this.locCheckBox.Checked;
			aset.SelectableLocationGet = this.selectableCheckBox.Checked;
			aset.EnableComment = this.enableCommentCheckBox.Checked;
			aset.DefComment = this.commentTextBox.Text;
			aset.CameraQuality = (CameraCaptureStillQuality)this.qualityComboBox.SelectedIndex;
			aset.TimeFileName = this.timeNameCheckBox.Checked;
			aset.TimeFileNameFormat = this.timeFormatTextBox.Text;
			aset.PhotoInPrintng = (AppSetting.phType)this.printComboBox.SelectedIndex;
			aset.FSize = (int)this.fontSizeUpDown.Value;
			aset.CompliteDialogVisible = this.compliteCheckBox.Checked;
			aset.DefPhotoDelete = this.deleteCheckBox.Checked;
			aset.AutoCameraMode = this.autoCheckBox.Checked;
			eset.ImageDescription = this.descTextBox.Text;
			eset.Make = this.makeTextBox.Text;
			eset.Model = this.modelTextBox.Text;
			// The folder of the running assembly, which is where MainForm reads the files.
			string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName) + @"\";
			save(path + "Z3LPAppSetting.xml", aset);
			save(path + "Z3LocationPhoto.xml", eset);
		}

		/// <summary>
		/// StreamWriter replaces any existing file.
		/// </summary>
		private static void save(string xmlPath, object value) {
			using (TextWriter tw = new StreamWriter(xmlPath)) {
				new XmlSerializer(value.GetType()).Serialize(tw, value);
			}
		}
	}
}
