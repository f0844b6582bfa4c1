using Microsoft.WindowsMobile.Forms;

namespace _3Camera {
	/// <summary>
	/// Program settings, kept in Z3LPAppSetting.xml beside the program by XmlSerializer.
	/// </summary>
	public class AppSetting {
		public enum phType { None, DateOnly, PlaceOnly, Both }

		public bool EnableLocationGet = false;
		public CameraCaptureStillQuality CameraQuality = CameraCaptureStillQuality.Default;
		public bool TimeFileName = false;
		public string TimeFileNameFormat = "yyyyMMdd_HHmmss_";
		public string DefComment = string.Empty;
		public bool EnableComment = false;
		public bool SelectableLocationGet = false;
		public phType PhotoInPrintng = phType.None;
		// MainForm reserves FSize * 1.6 pixels a Shift_JIS byte, so this keeps an address and the
		// date inside a 1024-pixel-wide photo.
		public int FSize = 12;
		public bool CompliteDialogVisible = true;
		public bool DefPhotoDelete = false;
		public bool AutoCameraMode = false;
	}
}
