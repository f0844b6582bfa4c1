// Stand-in for the phone's camera (Microsoft.WindowsMobile.Forms; a device this machine has not):
// a small modal window whose 撮影 saves a blank placeholder frame as JPEG in My Pictures.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.WindowsMobile.Forms {
	public enum CameraCaptureMode { Still }

	public enum CameraCaptureStillQuality { Default, Low, Normal, High }

	public class CameraCaptureDialog {
		private static readonly long[] jpegQuality = { 85, 50, 75, 95 };

		public Size Resolution { get; set; }
		public string Title { get; set; }
		public CameraCaptureStillQuality StillQuality { get; set; }
		public CameraCaptureMode Mode { get; set; }
		public string FileName { get; private set; }

		public DialogResult ShowDialog() {
			using (Form window = new Form()) {
				Button shoot = new Button { Text = "撮影", DialogResult = DialogResult.OK, Dock = DockStyle.Left };
				Button cancel = new Button { Text = "キャンセル", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
				window.Text = Title;
				window.ClientSize = new Size(240, 40);
				window.FormBorderStyle = FormBorderStyle.FixedDialog;
				window.Controls.Add(shoot);
				window.Controls.Add(cancel);
				window.AcceptButton = shoot;
				window.CancelButton = cancel;
				if (window.ShowDialog() != DialogResult.OK) {
					return DialogResult.Cancel;
				}
			}
			string folder = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
			Directory.CreateDirectory(folder);
			// Named by the capture time to the millisecond, so a name never comes back.
			FileName = Path.Combine(folder, DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".jpg");
			using (Bitmap frame = new Bitmap(Resolution.Width, Resolution.Height))
			using (Graphics g = Graphics.FromImage(frame))
			using (EncoderParameters quality = new EncoderParameters(1)) {
				g.Clear(Color.Gray);
				quality.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, jpegQuality[(int)StillQuality]);
				frame.Save(FileName, ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid), quality);
			}
			return DialogResult.OK;
		}
	}
}
