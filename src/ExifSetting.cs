namespace _3Camera {
	/// <summary>
	/// Exif text fields, kept in Z3LocationPhoto.xml beside the program by XmlSerializer.
	/// </summary>
	public class ExifSetting {
		public string ImageDescription = "ZERO3LocationPhoto";
		public string Make = "SHARP";
		public string Model = "W-ZERO3";
	}
}
