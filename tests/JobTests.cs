/*
 * Runs the program's user-facing jobs end to end through the App harness: start-up, shooting,
 * location lookup, comments, the stamp, file naming, the settings screen and exit. Each test
 * builds an App with its own AppSetting (and sometimes ExifSetting), calls Start, then drives
 * dialogs with Press handlers or lambdas that edit controls before pressing. Results are read back
 * from the written _loc.jpg by its EXIF tags and pixels, or from the saved settings XML. Location
 * input comes from the WSIM_LOCATION environment variable, which holds a seven-digit code followed
 * by N and E degree:minute:second values.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;
using static _3Camera.Tests.App;

namespace _3Camera.Tests {
	/// <summary>The jobs of the program, each driven through MainForm as a user drives it.</summary>
	public class JobTests {
		/// <summary>
		/// Its seven-digit code resolves to an address in zip.sdf, and its coordinates are checked
		/// again in the GPS tags.
		/// </summary>
		private const string Chiyoda = "1000001 N35:41:22 E139:45:30";

		/// <summary>
		/// Turns off the completion dialog, so a shot needs no extra handler to dismiss it.
		/// </summary>
		private static AppSetting Quiet() {
			return new AppSetting { CompliteDialogVisible = false };
		}

		[Fact]
		public void StartShowsTheWindowAndWritesTheDefaultSettings() {
			File.Delete(Path.Combine(ExeDir, "Z3LPAppSetting.xml"));
			using (App app = new App(null)) {
				app.Start();
				Assert.Equal("撮影", app.Field<Button>("CameraButton").Text);
				Assert.NotEmpty(app.Field<Label>("infoLabel").Text);
				Assert.Equal(new[] { "設定", "機能" }, app.Form.Menu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
				Assert.Equal(new AppSetting().FSize, Load<AppSetting>("Z3LPAppSetting.xml").FSize);
			}
		}

		[Fact]
		public void PhotoGetsExifRightAfterSoiAndCancelWritesNothing() {
			DateTime before = DateTime.Now.AddSeconds(-1);
			using (App app = new App(Quiet(), new ExifSetting { ImageDescription = "desc", Make = "MAKER", Model = "MODEL" })) {
				app.Start();
				app.Shoot(Press("撮影"));
				// The original keeps its base name and the stamped copy adds _loc, so both are
				// expected, original first.
				string original = app.Photos.Single(n => !n.EndsWith("_loc.jpg"));
				Assert.Equal(new[] { original, Path.GetFileNameWithoutExtension(original) + "_loc.jpg" }, app.Photos);
				// The keys are standard EXIF/TIFF tag numbers: 270 ImageDescription, 271 Make, 272
				// Model, 305 Software, 36867 DateTimeOriginal, 36864 ExifVersion.
				var tags = Exif(app.Photo("_loc.jpg"));
				Assert.Equal("desc", tags[270]);
				Assert.Equal("MAKER", tags[271]);
				Assert.Equal("MODEL", tags[272]);
				Assert.Equal("SAMPLE LAB1.2", tags[305]);
				// DateTimeOriginal keeps only whole seconds, so the start bound is taken one
				// second early to keep a truncated time in range.
				Assert.InRange(DateTime.ParseExact((string)tags[36867], "yyyy:MM:dd HH:mm:ss", null), before, DateTime.Now);
				// ExifVersion is stored as four ASCII bytes, not as a string.
				Assert.Equal("0210", Encoding.ASCII.GetString((byte[])tags[36864]));
				// GPS tag 1 (LatitudeRef) is missing because location getting is off in this
				// setup.
				Assert.False(tags.ContainsKey(1));
				Assert.Null(Comment(tags));
				using (Image written = Image.FromFile(app.Photo("_loc.jpg"))) {
					Assert.Equal(1024, written.Width);
				}

				// Cancelling the camera writes no third file and puts the button and settings menu
				// back into use.
				app.Shoot(Press("キャンセル"));
				Assert.Equal(2, app.Photos.Length);
				Assert.True(app.Field<Button>("CameraButton").Enabled);
				Assert.True(app.Field<MenuItem>("settingButton").Enabled);
			}
		}

		[Fact]
		public void LocationFromTheWsimEndsInTheGpsIfd() {
			using (App app = new App(new AppSetting { CompliteDialogVisible = false, EnableLocationGet = true })) {
				Environment.SetEnvironmentVariable("WSIM_LOCATION", Chiyoda);
				app.Start();
				app.Shoot(Press("撮影"));
				var tags = Exif(app.Photo("_loc.jpg"));
				Assert.Equal("N", tags[1]);
				// N35:41:22 comes back as three rationals, read here as 35, 41 and 22.
				Assert.Equal(new[] { 35.0, 41, 22 }, tags[2]);
				Assert.Equal("E", tags[3]);
				Assert.Equal(new[] { 139.0, 45, 30 }, tags[4]);
				Assert.Equal("Tokyo", tags[18]);
				Assert.Null(Comment(tags));
			}
		}

		[Fact]
		public void NoWsimAsksToRetryAndCancelWritesWithoutGpsOrPlaceComment() {
			using (App app = new App(new AppSetting { CompliteDialogVisible = false, EnableLocationGet = true, DefComment = "at [PLACE]" })) {
				app.Start();
				// The first press shoots; with no WSIM_LOCATION the location prompt appears, is
				// retried once, then cancelled, and the photo is still written.
				app.Shoot(Press("撮影"), Press("Retry"), Press("Cancel"));
				var tags = Exif(app.Photo("_loc.jpg"));
				Assert.False(tags.ContainsKey(1));
				Assert.Null(Comment(tags));
			}
		}

		[Fact]
		public void BadAnswerFromTheWsimTimesOutToTheRetryPrompt() {
			using (App app = new App(new AppSetting { CompliteDialogVisible = false, EnableLocationGet = true })) {
				// Only six digits in the code; the test expects this answer to end at the retry
				// prompt, where Cancel leaves the GPS tags out.
				Environment.SetEnvironmentVariable("WSIM_LOCATION", "100001 N35:41:22 E139:45:30");
				app.Start();
				app.Shoot(Press("撮影"), Press("Cancel"));
				Assert.False(Exif(app.Photo("_loc.jpg")).ContainsKey(1));
			}
		}

		[Fact]
		public void PostalCodeGivesTheAddressAndAnUnknownOneItself() {
			using (App app = new App(new AppSetting { CompliteDialogVisible = false, EnableLocationGet = true, DefComment = "at [PLACE]" })) {
				Environment.SetEnvironmentVariable("WSIM_LOCATION", Chiyoda);
				app.Start();
				app.Shoot(Press("撮影"));
				Assert.Equal("at 東京都千代田区千代田", Comment(Exif(app.Photo("_loc.jpg"))));
				// Deleting the copy lets the next shot's _loc.jpg be found on its own.
				File.Delete(app.Photo("_loc.jpg"));

				// An unknown code has no address, so [PLACE] is filled with the code itself: "at
				// 9999999".
				Environment.SetEnvironmentVariable("WSIM_LOCATION", "9999999 N35:41:22 E139:45:30");
				app.Shoot(Press("撮影"));
				Assert.Equal("at 9999999", Comment(Exif(app.Photo("_loc.jpg"))));
				File.Delete(app.Photo("_loc.jpg"));

				Environment.SetEnvironmentVariable("WSIM_LOCATION", Chiyoda);
				string zip = Path.Combine(ExeDir, "zip.sdf");
				// With zip.sdf moved away no address can be looked up and the code is used again;
				// finally moves it back even if the shot throws, so later tests still find it.
				File.Move(zip, zip + ".away");
				try {
					app.Shoot(Press("撮影"));
				} finally {
					File.Move(zip + ".away", zip);
				}
				Assert.Equal("at 1000001", Comment(Exif(app.Photo("_loc.jpg"))));
			}
		}

		[Fact]
		public void CommentDialogFillsUserCommentAndDecidesLocation() {
			using (App app = new App(new AppSetting { CompliteDialogVisible = false, EnableComment = true, EnableLocationGet = true, DefComment = "def" })) {
				Environment.SetEnvironmentVariable("WSIM_LOCATION", Chiyoda);
				app.Start();
				bool locEnabled = true;
				string shown = null;
				// The lambda reads the comment dialog's state before changing it, then presses OK,
				// so the asserts below see what the dialog first showed.
				app.Shoot(Press("撮影"), f => {
					CheckBox loc = Find<CheckBox>(f, "locCheckBox");
					locEnabled = loc.Enabled;
					shown = Find<TextBox>(f, "commentTextBox").Text;
					Find<TextBox>(f, "commentTextBox").Text = "場所 [PLACE]";
					Press("OK")(f);
				});
				// With EnableLocationGet on, the location box is shown but cannot be changed, and
				// location is still taken (tag 1 below).
				Assert.False(locEnabled);
				Assert.Equal("def", shown);
				var tags = Exif(app.Photo("_loc.jpg"));
				Assert.Equal("場所 東京都千代田区千代田", Comment(tags));
				Assert.Equal("N", tags[1]);
			}
		}

		[Fact]
		public void SelectableLocationAsksWhetherToGetIt() {
			using (App app = new App(new AppSetting { CompliteDialogVisible = false, SelectableLocationGet = true, EnableLocationGet = true })) {
				Environment.SetEnvironmentVariable("WSIM_LOCATION", Chiyoda);
				app.Start();
				// Answering No to the location question writes the photo without GPS tags.
				app.Shoot(Press("撮影"), Press("No"));
				Assert.False(Exif(app.Photo("_loc.jpg")).ContainsKey(1));
			}
		}

		[Fact]
		public void StampStandsWholeNearTheBottomRight() {
			using (App app = new App(new AppSetting { CompliteDialogVisible = false, EnableLocationGet = true, PhotoInPrintng = AppSetting.phType.Both })) {
				Environment.SetEnvironmentVariable("WSIM_LOCATION", "8120011 N33:35:23 E130:25:14");
				app.Start();
				app.Shoot(Press("撮影"));
				Assert.Equal(2, app.Photos.Length);
				using (Bitmap photo = new Bitmap(app.Photo("_loc.jpg"))) {
					// The frame is plain grey; the stamp's white text is the only bright ink.
					var ink = (from y in Enumerable.Range(0, photo.Height) from x in Enumerable.Range(0, photo.Width)
						where photo.GetPixel(x, y).R > 200 select new Point(x, y)).ToList();
					// Min X in the left half and max X in the right half mean the text spans the
					// middle; the edge bounds mean nothing is cut off at the sides or bottom, and
					// the top lies within 60 pixels of the bottom.
					Assert.NotEmpty(ink);
					Assert.InRange(ink.Min(p => p.X), 1, photo.Width / 2);
					Assert.InRange(ink.Max(p => p.X), photo.Width / 2, photo.Width - 2);
					Assert.InRange(ink.Min(p => p.Y), photo.Height - 60, photo.Height - 2);
					Assert.True(ink.Max(p => p.Y) < photo.Height - 1);
				}
			}
		}

		[Fact]
		public void TimeBasedNamesCountOnWithoutOverwriting() {
			// The single quotes make "photo_" a literal in the .NET time format, so every shot
			// gets the same stem and only the 001, 002 counter keeps them apart.
			using (App app = new App(new AppSetting { CompliteDialogVisible = false, TimeFileName = true, TimeFileNameFormat = "'photo_'" })) {
				app.Start();
				app.Shoot(Press("撮影"));
				app.Shoot(Press("撮影"));
				Assert.Equal(new[] { "photo_001.jpg", "photo_002.jpg" }, app.Photos.Where(n => n.StartsWith("photo_")));
			}
		}

		[Fact]
		public void AfterSavingTellsDeletesTheOriginalAndShootsAgainInAutoMode() {
			using (App app = new App(new AppSetting { DefPhotoDelete = true })) {
				app.Start();
				// With the completion dialog shown, OK dismisses it and DefPhotoDelete removes the
				// original, leaving only the _loc copy.
				app.Shoot(Press("撮影"), Press("OK"));
				Assert.EndsWith("_loc.jpg", app.Photos.Single());
			}
			using (App app = new App(new AppSetting { CompliteDialogVisible = false, AutoCameraMode = true })) {
				// In auto mode the camera opens again after each save; two shots then a cancel end
				// the loop with two stamped photos.
				app.Start(Press("撮影"), Press("撮影"), Press("キャンセル"));
				Assert.Equal(2, app.Photos.Count(n => n.EndsWith("_loc.jpg")));
				Assert.True(app.Field<Button>("CameraButton").Enabled);
			}
		}

		[Fact]
		public void SettingsScreenSavesOnOkAndChangesNothingOnCancel() {
			using (App app = new App(Quiet())) {
				app.Start();
				app.Menu("settingButton", f => {
					Find<TextBox>(f, "makeTextBox").Text = "NEWMAKE";
					Find<CheckBox>(f, "timeNameCheckBox").Checked = true;
					Press("OK")(f);
				});
				Assert.Equal("NEWMAKE", Load<ExifSetting>("Z3LocationPhoto.xml").Make);
				Assert.True(Load<AppSetting>("Z3LPAppSetting.xml").TimeFileName);
				// Kept to show byte for byte that Cancel does not rewrite the file.
				string saved = File.ReadAllText(Path.Combine(ExeDir, "Z3LPAppSetting.xml"));

				app.Menu("settingButton", f => {
					Assert.Equal("NEWMAKE", Find<TextBox>(f, "makeTextBox").Text);
					Find<TextBox>(f, "makeTextBox").Text = "OTHER";
					Find<CheckBox>(f, "timeNameCheckBox").Checked = false;
					Press("キャンセル")(f);
				});
				Assert.Equal("NEWMAKE", Load<ExifSetting>("Z3LocationPhoto.xml").Make);
				Assert.Equal(saved, File.ReadAllText(Path.Combine(ExeDir, "Z3LPAppSetting.xml")));

				app.Shoot(Press("撮影"));
				string written = app.Photos.Single(n => n.EndsWith("001.jpg"));
				// Only the first eight characters are compared, so the rest of the name, including
				// the counter, is left out of the check.
				Assert.Equal(DateTime.Now.ToString(new AppSetting().TimeFileNameFormat).Substring(0, 8), written.Substring(0, 8));
				Assert.Equal("NEWMAKE", Exif(Path.Combine(app.Pictures, written))[271]);
			}
		}

		[Fact]
		public void ExitClosesTheProgram() {
			using (App app = new App(Quiet())) {
				app.Start();
				app.Menu("endButton");
				// Either a disposed or a hidden form counts as closed.
				Assert.True(app.Form.IsDisposed || !app.Form.Visible);
			}
		}
	}
}
