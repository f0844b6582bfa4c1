// Stand-in for the W-SIM on COM1 (a device): Mono's System.IO.Ports.SerialPort can't open a
// pseudo-terminal and never raises DataReceived, so this class of MainForm's own namespace takes
// its place. The device's position is the environment variable WSIM_LOCATION,
// "<postal code> <latitude> <longitude>"; while it is unset no W-SIM answers on the port.
using System;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace _3Camera {
	public class SerialPort : IDisposable {
		private readonly object sync = new object();
		private readonly StringBuilder received = new StringBuilder();
		private bool open;
		// Raised DataReceived events whose handler has not read yet; Close waits for them, so a
		// handler never finds the port gone before its ReadExisting.
		private int unread;

		public event SerialDataReceivedEventHandler DataReceived;
		public event SerialErrorReceivedEventHandler ErrorReceived;

		public string PortName { get; set; }
		public int BaudRate { get; set; } = 9600;
		public Parity Parity { get; set; }
		public int DataBits { get; set; }
		public StopBits StopBits { get; set; }
		public int ReadBufferSize { get; set; }
		public int WriteBufferSize { get; set; }
		public byte ParityReplace { get; set; }
		public bool DiscardNull { get; set; }
		public bool RtsEnable { get; set; }
		public bool DtrEnable { get; set; }
		public string NewLine { get; set; } = "\n";

		public bool IsOpen {
			get { lock (sync) { return open; } }
		}

		public bool CtsHolding {
			get {
				CheckOpen();
				return false;
			}
		}

		public void Open() {
			if (Environment.GetEnvironmentVariable("WSIM_LOCATION") == null) {
				throw new IOException("No W-SIM answers on " + PortName + ".");
			}
			lock (sync) { open = true; }
		}

		/// <summary>
		/// Answers as a modem with echo: the command and CR, then the reply lines, then OK.
		/// at@lbc? is answered with the postal code, latitude and longitude and an empty line.
		/// </summary>
		public void WriteLine(string text) {
			CheckOpen();
			StringBuilder answer = new StringBuilder(text + "\r" + NewLine);
			if (text == "at@lbc?") {
				foreach (string part in Environment.GetEnvironmentVariable("WSIM_LOCATION").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) {
					answer.Append(part + NewLine);
				}
				answer.Append(NewLine);
			}
			answer.Append("OK" + NewLine);
			lock (sync) {
				received.Append(answer);
				unread++;
			}
			// The answer arrives as fast as the line carries it, ten bits a character.
			int lineMilliseconds = answer.Length * 10 * 1000 / BaudRate;
			ThreadPool.QueueUserWorkItem(delegate {
				Thread.Sleep(lineMilliseconds);
				lock (sync) {
					if (!open || DataReceived == null) {
						unread--;
						Monitor.PulseAll(sync);
						return;
					}
				}
				DataReceived(this, null);
			});
		}

		public string ReadExisting() {
			lock (sync) {
				string text = received.ToString();
				received.Length = 0;
				if (unread > 0) {
					unread--;
				}
				Monitor.PulseAll(sync);
				return text;
			}
		}

		public void Close() {
			lock (sync) {
				open = false;
				while (unread > 0) {
					Monitor.Wait(sync);
				}
			}
		}

		public void Dispose() {
			Close();
		}

		private void CheckOpen() {
			if (!IsOpen) {
				throw new InvalidOperationException("The port is closed.");
			}
		}
	}
}
