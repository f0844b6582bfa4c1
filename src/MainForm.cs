/*
 * Drives a capture-and-tag flow for a phone camera. CameraButton_Click shows the camera dialog and
 * optionally asks for a comment. It can query a position over the COM1 serial port, where getIchi
 * sends commands and getMess parses the asynchronous replies into pIdo, pKeido and pZip while the
 * click handler busy-waits on timngCnt and errFlg. It can then stamp the address or date into the
 * image. Finally it copies the JPEG to a new file, with the APP1 segment built by AddExif spliced
 * in after the first two bytes. Settings come from two XML files beside the executable, and
 * missing or unreadable ones are rewritten with defaults.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;
using System.IO;
using Microsoft.WindowsMobile.Forms;
using System.Reflection;
using System.Xml.Serialization;
using System.Data.SqlServerCe;
using System.Data;

namespace _3Camera {
	public partial class MainForm : Form {

		/// <summary>
		/// Lets serial event threads hand received text to getMess on the UI thread via
		/// BeginInvoke.
		/// </summary>
		private delegate void msgDataDelegate(string datas);
		/// <summary>
		/// getIchi replaces this port on every attempt, and it is set to null once released;
		/// getMess checks for null, so replies after release are dropped.
		/// </summary>
		private SerialPort sr = new SerialPort();
		private bool clFlg = false;
		/// <summary>
		/// Set by the timer tick or a failed connection; either one ends the wait loop in
		/// CameraButton_Click.
		/// </summary>
		private bool errFlg = false;
		/// <summary>
		/// Replaced by the deserialized settings in MainForm_Load, or kept as defaults and written
		/// out if the file is missing or unreadable.
		/// </summary>
		private AppSetting aset = new AppSetting();

		/// <summary>
		/// Latitude, longitude and postal code strings filled by getMess. They are cleared before
		/// every attempt, so a failed attempt leaves them empty.
		/// </summary>
		protected string pIdo = string.Empty;
		protected string pKeido = string.Empty;
		protected string pZip = string.Empty;
		/// <summary>
		/// Progress of the serial exchange: 0 after open, 1 after the first command, 2 after the
		/// query, 3 and 4 once getMess accepts a reply. Values of 3 or more end the wait loop.
		/// </summary>
		private int timngCnt = 0;
		private int dcnt = 0;
        /// <summary>
        /// Set on load in auto-camera mode so that the first Activated event starts a capture once.
        /// </summary>
        protected bool ckFlg = false;

        public MainForm() {
			InitializeComponent();
		}

		private void CameraButton_Click(object sender, EventArgs e) {
			// The controls stay disabled for the whole capture, because the DoEvents loops below
			// keep pumping input and a second click, settings or exit could otherwise run
			// mid-capture. Every exit path re-enables them.
			this.CameraButton.Enabled = false;
			this.settingButton.Enabled = false;
			this.endButton.Enabled = false;

			// Directory of the executable with a trailing backslash; zip.sdf and the Exif XML are
			// looked up here.
			string proPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName) + @"\";
			string comment = string.Empty;
			bool locflg = aset.EnableLocationGet;
			int pWidth = 0;
			int pHeight = 0;

			CameraCaptureDialog ccp = new CameraCaptureDialog();

			// Resolution follows form orientation: a landscape form requests 1280x1024, a portrait
			// one 1024x1280.
			if (this.Width > this.Height) {
				ccp.Resolution = new Size(1280, 1024);
			} else {
				ccp.Resolution = new Size(1024, 1280);
			}

			ccp.Title = "ZERO3LocationPhoto";
			ccp.StillQuality = aset.CameraQuality;
			ccp.Mode = CameraCaptureMode.Still;

			if (ccp.ShowDialog() == DialogResult.OK) {

				DateTime satsuDate = DateTime.Now;

				// The output file is written into the same directory as the captured photo.
				string satsuPath = Path.GetDirectoryName(ccp.FileName) + @"\";
				string outfName = string.Empty;
				string fileExt = Path.GetExtension(ccp.FileName);
				string addressData = string.Empty;

				// A time-based name gets a three-digit counter starting at 001. If base001 and
				// base002 with the same extension exist, base003 is used. Otherwise the capture's
				// own name gets "_loc" appended before the extension.
				if (aset.TimeFileName) {
					string baseName = satsuDate.ToString(aset.TimeFileNameFormat);
					int tmpCnt = 1;
					while (File.Exists(satsuPath + baseName + tmpCnt.ToString("000") + fileExt)) {
						tmpCnt++;
					}
					outfName = baseName + tmpCnt.ToString("000") + fileExt;
				} else {
					outfName = Path.GetFileNameWithoutExtension(ccp.FileName) + "_loc" + fileExt;
				}
				string satsuName = ccp.FileName;

				//ここからコメント入力と位置情報取得----------------
				comment = aset.DefComment;
				// The comment dialog can also switch location on or off, overriding the
				// setting-based locflg; Activate brings the main form back after it closes.
				if (aset.EnableComment) {//コメント出力有
					CommentForm cf = new CommentForm(aset.SelectableLocationGet);
					cf.EnableLoc = aset.EnableLocationGet;
					cf.Comment = comment;
					cf.ShowDialog();
					comment = cf.Comment;
					locflg = cf.EnableLoc;
					this.Activate();
				} else if (aset.SelectableLocationGet) {
					// The Yes/No prompt's default button follows EnableLocationGet, so pressing
					// Enter keeps the configured choice.
					MessageBoxDefaultButton mbdb = MessageBoxDefaultButton.Button1;
					if (!aset.EnableLocationGet) {
						mbdb =  MessageBoxDefaultButton.Button2;
					}
					if (MessageBox.Show("位置情報を取得しますか？", "位置情報取得確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question, mbdb) == DialogResult.Yes) {
						locflg = true;
					} else {
						locflg = false;
					}
				}
				//-------------コメント入力と位置情報取得　ここまで
				bool loopFlg = false;
				pIdo = string.Empty;
				pKeido = string.Empty;
				pZip = string.Empty;

				//ここから住所処理と情報格納
				if (locflg) {
					// Repeats whole acquisition attempts until one succeeds or the user cancels
					// the retry prompt.
					while (loopFlg == false) {
						try {
							pIdo = string.Empty;
							pKeido = string.Empty;
							pZip = string.Empty;
							// Gives each attempt 20 seconds (20000 ms) before the tick sets
							// errFlg. The timer is restarted on each retry and disabled right
							// after the wait.
							errCheckTimer.Interval = 20000;
							errFlg = false;
							errCheckTimer.Enabled = true;
							getIchi();
							// Busy-waits while pumping messages so getMess can run through
							// BeginInvoke. It leaves when getMess sets timngCnt to 3 or more, or
							// when errFlg becomes true.
							while ((timngCnt < 3) && (errFlg == false)) {
								Application.DoEvents();
							}
							errCheckTimer.Enabled = false;
							string[] s = pIdo.Split(':');
							string[] t = pKeido.Split(':');
							// The same shape check as in getMess, repeated here because a timeout
							// leaves the fields empty; throwing sends control to the retry prompt.
							if (s.Length != 3 || t.Length != 3 || pZip.Length != 7) {
								throw new Exception("位置情報の取得に失敗しました");
							}
							// Waits for CTS to clear before closing. Setting sr to null also makes
							// getMess ignore any late replies.
							if (sr.IsOpen) {
								try {
									while (sr.CtsHolding) {
										Application.DoEvents();
									}
									Application.DoEvents();
								} catch {
								}
								sr.Close();
								sr.Dispose();
								sr = null;
							}
							loopFlg = true;
						} catch (Exception) {
							// Failure path: releases an open port the same way so the next getIchi
							// can open COM1 again.
							if (sr != null) {
								try {
									while (sr.CtsHolding) {
										Application.DoEvents();
									}
									Application.DoEvents();
								} catch {
								}
								if (sr.IsOpen) {
									sr.Close();
									sr.Dispose();
									sr = null;
								}
							}
							// Choosing Cancel gives up on location, and the photo is still written
							// without GPS data.
							if (MessageBox.Show("位置情報取得に失敗しました：リトライしますか？\r\nキャンセルの場合、位置情報無しで作成されます", "確認", MessageBoxButtons.RetryCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Retry) {
								loopFlg = true;
								locflg = false;
							}

							Application.DoEvents();
						}
					}

					// The address is only looked up when the comment uses the [PLACE] token or the
					// stamp includes the place; otherwise the raw postal code stands in as
					// addressData.
					if (comment.IndexOf("[PLACE]") >= 0 || aset.PhotoInPrintng == AppSetting.phType.Both || aset.PhotoInPrintng == AppSetting.phType.PlaceOnly) {
						if (pZip.Length > 0) {
							this.msgLabel.Text = "郵便番号から住所取得中・・・";
							Application.DoEvents();
							addressData = getAddress(pZip, proPath);
						}
					} else {
						addressData = pZip;
					}
				}
				// With no location, a comment containing [PLACE] is dropped entirely rather than
				// left with an unfilled token.
				if ((locflg == false) && comment.IndexOf("[PLACE]") >= 0) {
					comment = string.Empty;
				}
				// When stamping, the text is drawn onto a copy of the capture saved as the
				// capture's full name plus "tmp.jpg". satsuName then points at that temporary
				// file, which is deleted after the output is written or fails.
				if (aset.PhotoInPrintng!= AppSetting.phType.None) {
					using(Bitmap tmpBitmap = new Bitmap(ccp.FileName)) {
						string prtName = string.Empty;
						if (aset.PhotoInPrintng==AppSetting.phType.PlaceOnly || aset.PhotoInPrintng==AppSetting.phType.Both) {
							prtName = addressData + " ";
						}
						if (aset.PhotoInPrintng==AppSetting.phType.DateOnly || aset.PhotoInPrintng==AppSetting.phType.Both) {
							prtName += satsuDate.ToString("yyyy/MM/dd HH:mm:ss");
						}
						// The Shift_JIS byte count serves as a width estimate, since double-byte
						// characters count twice.
						Encoding stringCode = Encoding.GetEncoding("Shift_JIS");
						int byteCount = stringCode.GetByteCount(prtName);
						satsuName = satsuName + "tmp.jpg";
						using (Graphics grap = Graphics.FromImage(tmpBitmap))
						using (Font prtFont = new Font(FontFamily.GenericMonospace, aset.FSize, FontStyle.Italic))
						using (SolidBrush blackBrush = new SolidBrush(Color.Black), whiteBrush = new SolidBrush(Color.White)) {
							// Drawn in black and then in white one pixel up and left, giving a
							// shadow. With FSize 10 and 20 bytes, x is width minus 330 and y is
							// height minus 23.
							grap.DrawString(prtName, prtFont, blackBrush, tmpBitmap.Width-(int)(aset.FSize*1.6*byteCount)-10, tmpBitmap.Height-(int)(aset.FSize*1.61+7));
							grap.DrawString(prtName, prtFont, whiteBrush, tmpBitmap.Width - (int)(aset.FSize * 1.6 * byteCount) - 11, tmpBitmap.Height - (int)(aset.FSize * 1.61 + 8));
						}
						tmpBitmap.Save(satsuName, System.Drawing.Imaging.ImageFormat.Jpeg);
					}
				}
				// Reads from the stamped temporary file when stamping is on, otherwise from the
				// original capture.
				FileStream satsu = new FileStream(satsuName, FileMode.Open);
				BinaryReader satsuReader = new BinaryReader(satsu);
				FileStream fs2 = null;
				try {
					// CreateNew refuses to overwrite, so an existing output name ends here with an
					// error dialog and the buttons re-enabled.
					fs2 = new FileStream((satsuPath + outfName), FileMode.CreateNew);
				} catch {
					satsu.Close();
					MessageBox.Show("予期せぬエラーが発生しました。出力ファイルの設定を確認してください", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
					this.CameraButton.Enabled = true;
					this.settingButton.Enabled = true;
					this.endButton.Enabled = true;
					msgLabel.Text = string.Empty;
					return;
				}
				// Copies the first two bytes only if they are 255 and 216. On the third byte it
				// inserts the AddExif segment, then writes that byte and leaves the loop.
				try {
					int errCnt = 0;
					int checkCnt = 0;
					while (true) {
						byte bRead = satsuReader.ReadByte();
						if (checkCnt == 0 && bRead != 255) {
							errCnt++;
							throw new Exception("画像ファイルが不正です");
						}
						if (checkCnt == 1 && bRead != 216) {
							errCnt++;
							throw new Exception("画像ファイルが不正です");
						}
						if (checkCnt == 2) {
							this.msgLabel.Text = "Exifデータ作成中です";
							Application.DoEvents();
							AddExif(fs2, locflg, pIdo, pKeido, proPath, comment.Replace("[PLACE]", addressData), satsuDate, pWidth, pHeight);
							this.msgLabel.Text = "画像ファイルの作成中です";
							Application.DoEvents();
							fs2.WriteByte(bRead);
							break;
						}
						fs2.WriteByte(bRead);
						checkCnt++;
					}
					// Copies the rest of the source after the three bytes already consumed. The
					// buffer is sized from Length minus checkCnt and written less its last byte.
					byte[] bS = new byte[(int)satsu.Length - checkCnt];
					satsu.Read(bS, 0, (int)satsu.Length - checkCnt);
					fs2.Write(bS, 0, bS.Length - 1);
				} catch (Exception bsexc) {
					satsu.Close();
					fs2.Close();
					File.Delete(satsuPath + outfName);
					if(aset.PhotoInPrintng!=AppSetting.phType.None) {
						File.Delete(satsuName);
					}
					MessageBox.Show("処理に失敗しました：" + bsexc.Message);
					this.CameraButton.Enabled = true;
					this.settingButton.Enabled = true;
					this.endButton.Enabled = true;
					msgLabel.Text = string.Empty;
					return;
				}
				satsu.Close();
				fs2.Close();
				if (aset.CompliteDialogVisible) {
					MessageBox.Show("画像ファイル" + outfName + "を作成しました");
				}
				this.CameraButton.Enabled = true;
				this.settingButton.Enabled = true;
				this.endButton.Enabled = true;
				msgLabel.Text = string.Empty;
				// The original capture is deleted only after the tagged copy was written
				// successfully.
				if (aset.DefPhotoDelete) {
					File.Delete(ccp.FileName);
				}
				if (aset.PhotoInPrintng != AppSetting.phType.None) {
					File.Delete(satsuName);
				}

				// In auto-camera mode the handler calls itself, so the camera opens again straight
				// away until the user cancels it.
				if (aset.AutoCameraMode) {
					CameraButton_Click(sender, e);
				} else {
					this.CameraButton.Focus();
				}
			} else {
				this.CameraButton.Enabled = true;
				this.settingButton.Enabled = true;
				this.endButton.Enabled = true;
				msgLabel.Text = string.Empty;
			}
		}

		/// <summary>
		/// Writes a complete APP1 segment to fs2 and reads nothing from the image. It first loads
		/// ExifSetting from Z3LocationPhoto.xml, writing defaults if the file is missing or fails
		/// to deserialize. pWidth and pHeight are not read.
		/// </summary>
		private void AddExif(FileStream fs2, bool locget, string latitude, string longitude, string path, string comment, DateTime satsuDate, int pWidth, int pHeight) {
			string xmlPath = path+@"Z3LocationPhoto.xml";
			ExifSetting eset = new ExifSetting();
			try {
				if (File.Exists(xmlPath)) {
					TextReader tr = new StreamReader(xmlPath);
					try {
						XmlSerializer ex1 = new XmlSerializer(typeof(ExifSetting));
						eset = (ExifSetting)ex1.Deserialize(tr);
					} catch(Exception e) {
						throw e;
					} finally {
						tr.Close();
					}
				} else {
					TextWriter tw = new StreamWriter(xmlPath);
					XmlSerializer ex = new XmlSerializer(typeof(ExifSetting));
					ex.Serialize(tw, eset);
					tw.Close();
				}
			} catch {
				TextWriter tw = new StreamWriter(xmlPath);
				XmlSerializer ex = new XmlSerializer(typeof(ExifSetting));
				ex.Serialize(tw, eset);
				tw.Close();
			}
			// Segment marker bytes; the segment body collected in items follows them.
			fs2.WriteByte(255);
			fs2.WriteByte(225);
			// items holds the whole segment body. Its first two bytes are a length placeholder
			// filled at the end. Every offset patched below is items.Count - 8, so offsets are
			// relative to index 8 of items.
			System.Collections.ArrayList items = new System.Collections.ArrayList();
			items.Add((byte)0);
			items.Add((byte)0);
			items.Add((byte)69);
			items.Add((byte)120);
			items.Add((byte)105);
			items.Add((byte)102);
			items.Add((byte)0);
			items.Add((byte)0);
			items.Add((byte)73);
			items.Add((byte)73);
			items.Add((byte)42);
			items.Add((byte)0);
			items.Add((byte)8);
			items.Add((byte)0);
			items.Add((byte)0);
			items.Add((byte)0);
			// Entry count of the first directory: six 12-byte entries, or seven when the GPS
			// pointer entry is included.
			if (locget) {
				items.Add((byte)7);
			} else {
				items.Add((byte)6);
			}
			items.Add((byte)0);
			items.Add((byte)14);
			items.Add((byte)1);
			items.Add((byte)2);
			items.Add((byte)0);
			byte[] descBuff = Encoding.ASCII.GetBytes(eset.ImageDescription);
			// ASCII counts include a terminating zero, so a 5-character Make has a count of 6.
			byte[] buff = BitConverter.GetBytes(descBuff.Length + 1);
			foreach (byte b in buff) {
				items.Add(b);
			}
			// Each bkBit index remembers a four-byte offset slot that is patched once its data has
			// been appended after the directory.
			int bkBit1 = items.Count;
			items.Add((byte)0);
			items.Add((byte)0);
			items.Add((byte)0);
			items.Add((byte)0);
			items.Add((byte)15);
			items.Add((byte)1);
			items.Add((byte)2);
			items.Add((byte)0);
			byte[] makeBuff = Encoding.ASCII.GetBytes(eset.Make);
			buff = BitConverter.GetBytes(makeBuff.Length + 1);
			foreach (byte b in buff) {
				items.Add(b);
			}
			int bkBit2 = items.Count;
			items.Add((byte)0);
			items.Add((byte)0);
			items.Add((byte)0);
			items.Add((byte)0);
			items.Add((byte)16);
			items.Add((byte)1);
			items.Add((byte)2);
			items.Add((byte)0);
			byte[] modelBuff = Encoding.ASCII.GetBytes(eset.Model);
			buff = BitConverter.GetBytes(modelBuff.Length + 1);
			foreach (byte b in buff) {
				items.Add(b);
			}
			int bkBit3 = items.Count;
			items.Add((byte)0);
			items.Add((byte)0);
			items.Add((byte)0);
			items.Add((byte)0);
			items.Add((byte)49);
			items.Add((byte)1);
			items.Add((byte)2);
			items.Add((byte)0);
			byte[] softBuff = Encoding.ASCII.GetBytes("SAMPLE LAB1.2");
			buff = BitConverter.GetBytes(softBuff.Length + 1);
			foreach (byte b in buff) {
				items.Add(b);
			}
			int bkBit4 = items.Count;
			items.Add((byte)0);
			items.Add((byte)0);
			items.Add((byte)0);
			items.Add((byte)0);
			// The 19-character date string plus its terminator gives the count of 20 written with
			// this entry.
			string SatsuDateString = satsuDate.ToString("yyyy:MM:dd HH:mm:ss");
			byte[] satsuDateBytes = Encoding.ASCII.GetBytes(SatsuDateString);
			items.Add((byte)50);
			items.Add((byte)1);
			items.Add((byte)2);
			items.Add((byte)0);
			items.Add((byte)20);
			items.Add((byte)0);
			items.Add((byte)0);
			items.Add((byte)0);
			int bkBit6 = items.Count;
			items.Add((byte)0);
			items.Add((byte)0);
			items.Add((byte)0);
			items.Add((byte)0);
			// bkBitGps stays 0 without location and is only patched inside the locget branch.
			int bkBitGps = 0;
			if (locget) {
				items.Add((byte)37);
				items.Add((byte)136);
				items.Add((byte)4);
				items.Add((byte)0);
				items.Add((byte)1);
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)0);
				bkBitGps = items.Count;
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)0);
			}
			items.Add((byte)105);
			items.Add((byte)135);
			items.Add((byte)4);
			items.Add((byte)0);
			items.Add((byte)1);
			items.Add((byte)0);
			items.Add((byte)0);
			items.Add((byte)0);
			int bkBit7 = items.Count;
			items.Add((byte)0);
			items.Add((byte)0);
			items.Add((byte)0);
			items.Add((byte)0);
			// These four zero bytes end the first directory; the value data starts after them.
			items.Add((byte)0);
			items.Add((byte)0);
			items.Add((byte)0);
			items.Add((byte)0);
			// Value data is appended in the order description, make, model, date, software, so the
			// date slot (bkBit6) is patched before the software slot (bkBit4).
			buff = BitConverter.GetBytes(items.Count - 8);
			foreach (byte b in buff) {
				items[bkBit1] = b;
				bkBit1++;
			}
			foreach (byte b in descBuff) {
				items.Add(b);
			}
			items.Add((byte)0);
			buff = BitConverter.GetBytes(items.Count - 8);
			foreach (byte b in buff) {
				items[bkBit2] = b;
				bkBit2++;
			}
			foreach (byte b in makeBuff) {
				items.Add(b);
			}
			items.Add((byte)0);
			buff = BitConverter.GetBytes(items.Count - 8);
			foreach (byte b in buff) {
				items[bkBit3] = b;
				bkBit3++;
			}
			foreach (byte b in modelBuff) {
				items.Add(b);
			}
			items.Add((byte)0);
			buff = BitConverter.GetBytes(items.Count - 8);
			foreach (byte b in buff) {
				items[bkBit6] = b;
				bkBit6++;
			}
			foreach (byte b in satsuDateBytes) {
				items.Add(b);
			}
			items.Add((byte)0);
			buff = BitConverter.GetBytes(items.Count - 8);
			foreach (byte b in buff) {
				items[bkBit4] = b;
				bkBit4++;
			}
			foreach (byte b in softBuff) {
				items.Add(b);
			}
			items.Add((byte)0);
			// The GPS IFD is only written when locget is true, and bkBitGps then holds the slot
			// index of the GPS pointer.
			if (locget) {
				// The GPS directory starts right after the software string, and its offset goes
				// into the pointer slot.
				buff = BitConverter.GetBytes(items.Count - 8);
				foreach (byte b in buff) {
					items[bkBitGps] = b;
					bkBitGps++;
				}
				// Six 12-byte GPS entries follow. The two reference entries store the first
				// character of latitude and longitude inline, and three entries point at data
				// placed after the directory.
				items.Add((byte)6);
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)1);
				items.Add((byte)0);
				items.Add((byte)4);
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)2);
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)1);
				items.Add((byte)0);
				items.Add((byte)2);
				items.Add((byte)0);
				items.Add((byte)2);
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)latitude[0]);
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)2);
				items.Add((byte)0);
				items.Add((byte)5);
				items.Add((byte)0);
				items.Add((byte)3);
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)0);
				int bkBit8 = items.Count;
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)3);
				items.Add((byte)0);
				items.Add((byte)2);
				items.Add((byte)0);
				items.Add((byte)2);
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)longitude[0]);
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)4);
				items.Add((byte)0);
				items.Add((byte)5);
				items.Add((byte)0);
				items.Add((byte)3);
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)0);
				int bkBit9 = items.Count;
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)18);
				items.Add((byte)0);
				items.Add((byte)2);
				items.Add((byte)0);
				items.Add((byte)6);
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)0);
				int bkBit10 = items.Count;
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)0);
				// The next-IFD offset of zero that ends the GPS IFD.
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)0);
				buff = BitConverter.GetBytes(items.Count - 8);
				foreach (byte b in buff) {
					items[bkBit8] = b;
					bkBit8++;
				}
				// The text after the first character must be three colon-separated integers, or
				// the method throws. For example, 35:40:12 is stored as 35/1, 40/1 and 12000/1000.
				string[] ido1 = latitude.Substring(1).Split(':');
				if (ido1.Length != 3) {
					throw new Exception("位置情報取得に失敗しました");
				}
				int ido1a = int.Parse(ido1[0]);
				int ido1b = int.Parse(ido1[1]);
				int ido1c = int.Parse(ido1[2]);
				ido1c = ido1c * 1000;
				buff = BitConverter.GetBytes(ido1a);
				foreach (byte b in buff) {
					items.Add(b);
				}
				items.Add((byte)1);
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)0);
				buff = BitConverter.GetBytes(ido1b);
				foreach (byte b in buff) {
					items.Add(b);
				}
				items.Add((byte)1);
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)0);
				buff = BitConverter.GetBytes(ido1c);
				foreach (byte b in buff) {
					items.Add(b);
				}
				// The four bytes 232, 3, 0, 0 are 1000 in little-endian order, the denominator
				// matching the multiplied seconds.
				items.Add((byte)232);
				items.Add((byte)3);
				items.Add((byte)0);
				items.Add((byte)0);
				buff = BitConverter.GetBytes(items.Count - 8);
				foreach (byte b in buff) {
					items[bkBit9] = b;
					bkBit9++;
				}
				string[] ido2 = longitude.Substring(1).Split(':');
				if (ido2.Length != 3) {
					throw new Exception("位置情報取得に失敗しました");
				}
				int ido2a = int.Parse(ido2[0]);
				int ido2b = int.Parse(ido2[1]);
				int ido2c = int.Parse(ido2[2]);
				ido2c = ido2c * 1000;
				buff = BitConverter.GetBytes(ido2a);
				foreach (byte b in buff) {
					items.Add(b);
				}
				items.Add((byte)1);
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)0);
				buff = BitConverter.GetBytes(ido2b);
				foreach (byte b in buff) {
					items.Add(b);
				}
				items.Add((byte)1);
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)0);
				buff = BitConverter.GetBytes(ido2c);
				foreach (byte b in buff) {
					items.Add(b);
				}
				items.Add((byte)232);
				items.Add((byte)3);
				items.Add((byte)0);
				items.Add((byte)0);
				// The six bytes appended after this patch match the count of 6 in the last GPS
				// entry.
				buff = BitConverter.GetBytes(items.Count - 8);
				foreach (byte b in buff) {
					items[bkBit10] = b;
					bkBit10++;
				}
				items.Add((byte)84);
				items.Add((byte)111);
				items.Add((byte)107);
				items.Add((byte)121);
				items.Add((byte)111);
				items.Add((byte)0);
			}
			// The Exif sub-directory is placed after the GPS data, or after the software string
			// when there is no location.
			buff = BitConverter.GetBytes(items.Count - 8);
			foreach (byte b in buff) {
				items[bkBit7] = b;
				bkBit7++;
			}
			// Sub-directory entry count: three fixed entries, plus the comment entry when there is
			// a comment.
			if (comment.Length == 0) {
				items.Add((byte)3);
			} else {
				items.Add((byte)4);
			}
			items.Add((byte)0);
			items.Add((byte)3);
			items.Add((byte)144);
			items.Add((byte)2);
			items.Add((byte)0);
			items.Add((byte)20);
			items.Add((byte)0);
			items.Add((byte)0);
			items.Add((byte)0);
			int bkBit5 = items.Count;
			items.Add((byte)0);
			items.Add((byte)0);
			items.Add((byte)0);
			items.Add((byte)0);
			items.Add((byte)4);
			items.Add((byte)144);
			items.Add((byte)2);
			items.Add((byte)0);
			items.Add((byte)20);
			items.Add((byte)0);
			items.Add((byte)0);
			items.Add((byte)0);
			int bkBit11 = items.Count;
			items.Add((byte)0);
			items.Add((byte)0);
			items.Add((byte)0);
			items.Add((byte)0);
			// This entry's value fits in four bytes, so it is stored inline and needs no patched
			// offset.
			items.Add((byte)0);
			items.Add((byte)144);
			items.Add((byte)7);
			items.Add((byte)0);
			items.Add((byte)4);
			items.Add((byte)0);
			items.Add((byte)0);
			items.Add((byte)0);
			items.Add((byte)48);
			items.Add((byte)50);
			items.Add((byte)49);
			items.Add((byte)48);
			int bkBit12 = 0;
			byte[] commentByte = null;
			if (comment.Length != 0) {
				items.Add((byte)134);
				items.Add((byte)146);
				items.Add((byte)7);
				items.Add((byte)0);
				// Encoding.Default uses the device's ANSI code page. The count adds 1 for the
				// terminator and 8 for the zero bytes written before the text.
				commentByte = Encoding.Default.GetBytes(comment);
				buff = BitConverter.GetBytes(commentByte.Length + 1 + 8);
				foreach (byte b in buff) {
					items.Add(b);
				}
				bkBit12 = items.Count;
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)0);
			}
			// The next-IFD offset of zero that ends the Exif IFD.
			items.Add((byte)0);
			items.Add((byte)0);
			items.Add((byte)0);
			items.Add((byte)0);
			buff = BitConverter.GetBytes(items.Count - 8);
			foreach (byte b in buff) {
				items[bkBit5] = b;
				bkBit5++;
			}
			// The date string is appended twice, once for each of the two date entries patched
			// through bkBit5 and bkBit11.
			foreach (byte b in satsuDateBytes) { 
				items.Add(b);
			}
			items.Add((byte)0);
			buff = BitConverter.GetBytes(items.Count - 8);
			foreach (byte b in buff) {
				items[bkBit11] = b;
				bkBit11++;
			}
			foreach (byte b in satsuDateBytes) {
				items.Add(b);
			}
			items.Add((byte)0);
			if (comment.Length != 0) {
				buff = BitConverter.GetBytes(items.Count - 8);
				foreach (byte b in buff) {
					items[bkBit12] = b;
					bkBit12++;
				}
				// The eight zero bytes counted in the comment entry, placed before the comment
				// text.
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)0);
				items.Add((byte)0);
				foreach (byte b in commentByte) {
					items.Add(b);
				}
				items.Add((byte)0);
			}
			// The length counts items including its own two bytes. The bytes are stored swapped
			// from BitConverter's order, so on a little-endian device 300 becomes 1 followed by
			// 44.
			buff = BitConverter.GetBytes((short)(items.Count));
			items[0] = buff[1];
			items[1] = buff[0];
			foreach (var item in items) {
				fs2.WriteByte((byte)item);
			}
		}

		/// <summary>
		/// Opens COM1 at 9600 baud, 8 data bits, no parity and one stop bit. Before each write it
		/// waits for CtsHolding to clear, and timngCnt advances as each command goes out. The
		/// replies arrive later through the serial events.
		/// </summary>
		private void getIchi() {
			// If a port is still open, the method returns without sending anything, and the caller
			// then waits for the timer.
			if (sr != null) {
				if (sr.IsOpen) {
					MessageBox.Show("予期せぬエラーが発生しました");
					return;
				}
			}
			msgLabel.Text = "位置情報取得中";
			clFlg = false;
			try {
				sr = new SerialPort();
				sr.DataReceived += new SerialDataReceivedEventHandler(sr_DataReceived);
				sr.ErrorReceived += new SerialErrorReceivedEventHandler(sr_ErrorReceived);
				sr.PortName = "COM1";
				sr.BaudRate = 9600;
				sr.Parity = Parity.None;
				sr.DataBits = 8;
				sr.StopBits = StopBits.One;
				sr.ReadBufferSize = 1024;
				sr.WriteBufferSize = 512;
				sr.ParityReplace = 63;
				sr.DiscardNull = false;
				sr.RtsEnable = true;
				sr.DtrEnable = true;
				sr.NewLine = "\r\n";
				sr.Open();
				timngCnt = 0;
				msgLabel.Text = "W-SIM接続中";
				while (sr.CtsHolding) {
					Application.DoEvents();
				}
				Application.DoEvents();
				sr.WriteLine("at@lbc1");
				timngCnt = 1;
			} catch (Exception) {
				errFlg = true;
				msgLabel.Text = "W-SIMに接続できませんでした";
			}
			msgLabel.Text = "初期化中";
			while (sr.CtsHolding) {
				Application.DoEvents();
			}
			Application.DoEvents();
			sr.WriteLine("at@lbc?");
			timngCnt = 2;
			msgLabel.Text = "位置取得中";
		}

		/// <summary>
		/// Serial events arrive on another thread, so the data is read from the port that raised
		/// the event and passed to getMess through BeginInvoke on the UI thread, which may be
		/// closing that port meanwhile.
		/// </summary>
		private void sr_ErrorReceived(object sender, SerialErrorReceivedEventArgs e) {
			msgDataDelegate d = new msgDataDelegate(this.getMess);
			string ds = ((SerialPort)sender).ReadExisting();
			this.BeginInvoke(d, new object[] { ds });
		}

		/// <summary>
		/// Each chunk is forwarded on its own, so a reply split across two events fails the checks
		/// in getMess and triggers a re-query.
		/// </summary>
		private void sr_DataReceived(object sender, SerialDataReceivedEventArgs e) {
			msgDataDelegate d = new msgDataDelegate(this.getMess);
			string ds = ((SerialPort)sender).ReadExisting();
			this.BeginInvoke(d, new object[] { ds });
		}

		/// <summary>
		/// Expects the reply to at@lbc? split on line breaks: the echoed command first, then the
		/// postal code at index 2 and latitude and longitude at indices 3 and 4. Anything else
		/// re-sends the query. A reply that arrives after the port was released is ignored.
		/// </summary>
		private void getMess(string datas) {
			Application.DoEvents();
			// CRLF is reduced to CR before splitting, so lone CRs and CRLFs both separate lines.
			string[] firstSp = datas.Replace("\r\n", "\r").Split('\r');
			if (timngCnt == 2 && sr != null) {
				if (firstSp.Length > 4 && firstSp[0].Equals("at@lbc?")) {
					pIdo = firstSp[3];
					pKeido = firstSp[4];
					pZip = firstSp[2];
					if ((pIdo.Split(':').Length == 3) && (pKeido.Split(':').Length == 3) && pZip.Length == 7) {
						while (sr.CtsHolding) {
							Application.DoEvents();
						}
						msgLabel.Text = "接続解除中";
						clFlg = true;
						timngCnt = 3;
						// at@lbc2 follows a good fix; timngCnt 3 and 4 both end the waiting loop
						// in CameraButton_Click.
						sr.WriteLine("at@lbc2");
						while (sr.CtsHolding) {
							Application.DoEvents();
						}
						timngCnt = 4;
					} else {
						msgLabel.Text = "取得失敗・リトライ中";
						// Sends the query again and stays in phase 2, so the wait continues until
						// a valid reply or the timeout.
						dcnt++;
						while (sr.CtsHolding) {
							Application.DoEvents();
						}
						sr.WriteLine("at@lbc?");
						Application.DoEvents();
					}
				} else {
					while (sr.CtsHolding) {
						Application.DoEvents();
					}
					sr.WriteLine("at@lbc?");
					Application.DoEvents();
				}
			}
		}

		/// <summary>
		/// Loads Z3LPAppSetting.xml into aset. A missing file is treated like a failed deserialize,
		/// and the current defaults are written back. Errors while writing reach the outer catch
		/// and only show a message.
		/// </summary>
		private void MainForm_Load(object sender, EventArgs e) {
            setMessage();
            try {
				string xmlPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName) + @"\Z3LPAppSetting.xml";
				try {
					if (File.Exists(xmlPath)) {
						TextReader tr = new StreamReader(xmlPath);
						try {
							XmlSerializer ex1 = new XmlSerializer(typeof(AppSetting));
							aset = (AppSetting)ex1.Deserialize(tr);
						} catch (Exception e2) {
							throw e2;
						} finally {
							tr.Close();
						}
					} else {
						throw new Exception("ファイル無し");
					}
				} catch {
					TextWriter tw = new StreamWriter(xmlPath);
					XmlSerializer ex = new XmlSerializer(typeof(AppSetting));
					ex.Serialize(tw, aset);
					tw.Close();
				}
				if (aset.AutoCameraMode) {
					ckFlg = true;
				}
            } catch(Exception epk) {
                MessageBox.Show("予期せぬエラー："+epk.Message);
            }
		}
        /// <summary>
        /// Fills the info label with fixed descriptive text.
        /// </summary>
        private void setMessage() {
            StringBuilder strb = new StringBuilder();
            strb.Append("W-ZERO3 LOCATION CAMERA \r\n");
            strb.Append("このツールは、W-ZERO3で位置情報付写真を撮影します \r\n");
            strb.Append("位置情報は標準のExifで作成されますので、 \r\n");
            strb.Append("一般のツールでプロットしたり位置情報対応の画像掲示板に投稿できます \r\n");
            strb.Append("\r\n");
            strb.Append("PRESENTED BY SAMPLE LAB \r\n");
            strb.Append("http://samplelab.example \r\n");
            infoLabel.Text = strb.ToString();
        }
        private void errCheckTimer_Tick(object sender, EventArgs e) {
			errFlg = true;
		}

		/// <summary>
		/// Consumes ckFlg on the first activation, so auto-camera mode starts only one capture from
		/// here; later captures chain within CameraButton_Click.
		/// </summary>
		private void MainForm_Activated(object sender, EventArgs e) {
			if (ckFlg) {
				ckFlg = false;
				CameraButton_Click(CameraButton, e);
			}
		}

		/// <summary>
		/// Looks up the address for a postal code in zip.sdf with a parameterized query and takes
		/// the first row. Any exception during open, query or read returns the postal code
		/// unchanged.
		/// </summary>
		private string getAddress(string zipcode, string path) {
			string datasource = path + "zip.sdf";

			string connstr = "Data Source = " + datasource;
			SqlCeConnection conn = new SqlCeConnection(connstr);
			SqlCeCommand comm = new SqlCeCommand("SELECT [address] FROM zip WHERE [zipcode] = @zip", conn);
			comm.Parameters.Add("@zip", SqlDbType.NVarChar).Value = zipcode;
			SqlCeDataReader datareader = null;
			string retVal = string.Empty;
			try {
				conn.Open();
				datareader = comm.ExecuteReader();
				datareader.Read();
				retVal = (string)datareader["address"];
			} catch (Exception) {
				return zipcode;
			}
			finally {
				conn.Close();
				conn.Dispose();
			}
			return retVal;
		}

		/// <summary>
		/// Highlights the capture button while it has focus; LostFocus restores the system color.
		/// </summary>
		private void CameraButton_GotFocus(object sender, EventArgs e) {
			((Button)sender).BackColor = Color.SlateBlue;
		}

		private void CameraButton_LostFocus(object sender, EventArgs e) {
			((Button)sender).BackColor = SystemColors.Control;
		}

		private void menuItem1_Click(object sender, EventArgs e) {
        }

		private void endButton_Click(object sender, EventArgs e) {
			this.Close();
		}

		/// <summary>
		/// Loads Exif settings the same way AddExif does, rewriting defaults if the file is missing
		/// or unreadable. It then hands them and aset to the settings dialog and calls setDefault
		/// before showing it.
		/// </summary>
		private void settingButton_Click(object sender, EventArgs e) {
			Setting sf = new Setting();
			sf.aset = this.aset;
			string xmlPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName) + @"\Z3LocationPhoto.xml";
			ExifSetting eset = new ExifSetting();
			try {
				if (File.Exists(xmlPath)) {
					TextReader tr = new StreamReader(xmlPath);
					try {
						XmlSerializer ex1 = new XmlSerializer(typeof(ExifSetting));
						eset = (ExifSetting)ex1.Deserialize(tr);
					} catch (Exception e2) {
						throw e2;
					} finally {
						tr.Close();
					}
				} else {
					throw new Exception("err");
				}
			} catch {
				TextWriter tw = new StreamWriter(xmlPath);
				XmlSerializer ex = new XmlSerializer(typeof(ExifSetting));
				ex.Serialize(tw, eset);
				tw.Close();
			}
			sf.eset = eset;
			sf.setDefault();
			sf.ShowDialog();
		}

		private void writeButton_Click(object sender, EventArgs e) {

		}
	}
}
