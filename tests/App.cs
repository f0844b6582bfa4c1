using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using _3Camera;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace _3Camera.Tests {
	/// <summary>
	/// Drives MainForm as a user does: settings files beside the exe, the window shown, its button
	/// and menus pressed, and each modal window it opens answered in turn by a step.
	/// </summary>
	sealed class App : IDisposable {
		public static readonly string ExeDir = Path.GetDirectoryName(typeof(MainForm).Assembly.Location);
		public readonly string Pictures = Path.Combine(Path.GetTempPath(), "3camera-" + Guid.NewGuid());
		public MainForm Form;

		public App(AppSetting aset, ExifSetting eset = null) {
			Directory.CreateDirectory(Pictures);
			// The camera saves into My Pictures, which Mono takes from XDG_PICTURES_DIR.
			Environment.SetEnvironmentVariable("XDG_PICTURES_DIR", Pictures);
			Environment.SetEnvironmentVariable("WSIM_LOCATION", null);
			if (aset != null) {
				Save("Z3LPAppSetting.xml", aset);
			}
			Save("Z3LocationPhoto.xml", eset ?? new ExifSetting());
		}

		public static void Save(string name, object value) {
			using (TextWriter tw = new StreamWriter(Path.Combine(ExeDir, name))) {
				new XmlSerializer(value.GetType()).Serialize(tw, value);
			}
		}

		public static T Load<T>(string name) {
			using (TextReader tr = new StreamReader(Path.Combine(ExeDir, name))) {
				return (T)new XmlSerializer(typeof(T)).Deserialize(tr);
			}
		}

		public void Start(params Action<Form>[] steps) {
			Answer(() => {
				Form = new MainForm();
				Form.Show();
				// A shown window is activated by the window manager; Xvfb alone has none.
				typeof(MainForm).GetMethod("MainForm_Activated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, new object[] { Form, EventArgs.Empty });
			}, steps);
		}

		public T Field<T>(string name) {
			return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
		}

		public void Shoot(params Action<Form>[] steps) {
			Answer(() => Field<Button>("CameraButton").PerformClick(), steps);
		}

		public void Menu(string item, params Action<Form>[] steps) {
			Answer(() => Field<MenuItem>(item).PerformClick(), steps);
		}

		public string[] Photos {
			get { return Directory.GetFiles(Pictures).Select(Path.GetFileName).OrderBy(n => n).ToArray(); }
		}

		public string Photo(string suffix) {
			return Directory.GetFiles(Pictures, "*" + suffix).Single();
		}

		/// <summary>
		/// Runs the action while a timer gives each modal window that opens the next step, then
		/// waits until every step is used. A window no step is left for is cancelled and fails.
		/// </summary>
		public static void Answer(Action action, params Action<Form>[] steps) {
			Queue<Action<Form>> queue = new Queue<Action<Form>>(steps);
			List<string> unexpected = new List<string>();
			Form answered = null;
			using (Timer timer = new Timer { Interval = 100 }) {
				timer.Tick += delegate {
					Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && f != answered);
					if (modal == null) {
						return;
					}
					answered = modal;
					if (queue.Count > 0) {
						queue.Dequeue()(modal);
					} else {
						unexpected.Add(modal.Text);
						modal.DialogResult = DialogResult.Cancel;
					}
				};
				timer.Start();
				action();
				Stopwatch waited = Stopwatch.StartNew();
				while (queue.Count > 0 && waited.Elapsed.TotalSeconds < 30) {
					Application.DoEvents();
				}
			}
			Assert.Empty(unexpected);
			Assert.Empty(queue);
		}

		public static Action<Form> Press(string text) {
			return f => Controls(f).OfType<Button>().First(b => b.Text == text).PerformClick();
		}

		public static IEnumerable<Control> Controls(Control parent) {
			return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
		}

		public static T Find<T>(Form form, string name) where T : Control {
			return Controls(form).OfType<T>().Single(c => c.Name == name);
		}

		/// <summary>
		/// The tags of the Exif APP1 segment that must follow SOI: IFD0, Exif IFD and GPS IFD in one
		/// map, each IFD ended by a next-IFD offset of zero; text as string, rationals as double[],
		/// other types as their bytes.
		/// </summary>
		public static Dictionary<int, object> Exif(string path) {
			byte[] b = File.ReadAllBytes(path);
			Assert.Equal(new byte[] { 0xFF, 0xD8, 0xFF, 0xE1 }, b.Take(4));
			Assert.Equal("Exif\0\0", Encoding.ASCII.GetString(b, 6, 6));
			const int tiff = 12;
			Func<int, int> u16 = at => BitConverter.ToUInt16(b, at);
			Func<int, long> u32 = at => BitConverter.ToUInt32(b, at);
			Dictionary<int, object> tags = new Dictionary<int, object>();
			Action<int> ifd = null;
			ifd = at => {
				Assert.Equal(0, u32(at + 2 + 12 * u16(at)));
				for (int i = 0; i < u16(at); i++) {
					int e = at + 2 + 12 * i, tag = u16(e), type = u16(e + 2), count = (int)u32(e + 4);
					int size = count * (type == 5 ? 8 : type == 4 ? 4 : type == 3 ? 2 : 1);
					int v = size <= 4 ? e + 8 : tiff + (int)u32(e + 8);
					if (tag == 0x8769 || tag == 0x8825) {
						ifd(tiff + (int)u32(e + 8));
					} else if (type == 2) {
						tags[tag] = Encoding.ASCII.GetString(b, v, count).TrimEnd('\0');
					} else if (type == 5) {
						tags[tag] = Enumerable.Range(0, count).Select(k => (double)u32(v + 8 * k) / u32(v + 8 * k + 4)).ToArray();
					} else {
						tags[tag] = b.Skip(v).Take(size).ToArray();
					}
				}
			};
			ifd(tiff + (int)u32(tiff + 4));
			return tags;
		}

		/// <summary>UserComment without its 8-byte character-code header.</summary>
		public static string Comment(Dictionary<int, object> tags) {
			return tags.ContainsKey(0x9286) ? Encoding.Default.GetString(((byte[])tags[0x9286]).Skip(8).ToArray()).TrimEnd('\0') : null;
		}

		public void Dispose() {
			if (Form != null) {
				Form.Dispose();
			}
			Directory.Delete(Pictures, true);
		}
	}
}
