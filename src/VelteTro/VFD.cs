using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace VelteTro {
	/// <summary>Represents an RS232 serial communication with a VelteTro module.</summary>
	public class VFD : IDisposable {
		/// <summary>RS232 serial <see cref="SerialPort"/> communication endpoint.</summary>
		protected SerialPort Port;
		/// <summary>Holds command codes to be transmitted next.</summary>
		protected Queue<byte> WriteBuffer = new Queue<byte>();
		
		/// <summary>Initializes a new instance of the <see cref="VFD"/> class, without opening an endpoint.</summary>
		public VFD() { }
		/// <summary>Initializes a new instance of the <see cref="VFD"/> class, opening a RS232 serial port.</summary>
		/// <param name="port">RS232 serial port name to open.</param>
		public VFD(String port, Int32 baudRate, Parity parity) {
			Open(port, baudRate, parity, StopBits.One);
		}
		/// <summary>Initializes a new instance of the <see cref="VFD"/> class, opening a RS232 serial port.</summary>
		/// <param name="port">RS232 serial port name to open.</param>
		public VFD(String port, Int32 baudRate, Parity parity, StopBits stopBits) {
			Open(port, baudRate, parity, stopBits);
		}

		/// <summary>Gets the port names of the RS232 serial ports that exist on the current computer.</summary>
		public static String[] GetPortNames() {
			return SerialPort.GetPortNames();
		}

		/// <summary>Reset a <see cref="VFD.Port"/> to default setting.</summary>
		protected virtual void SetupPort() {
			// Applied on open and again before every command, so each transfer starts with the
			// same handshake, timeouts and DTR state, and any break condition is cleared while the
			// port is open.
			Port.Handshake = Handshake.RequestToSend;
			Port.WriteTimeout = 1000;
			Port.DiscardNull = false;
			Port.DtrEnable = true;
			Port.ReadTimeout = 1000;
			Port.ReceivedBytesThreshold = 1;
			if (Port.IsOpen) { Port.BreakState = false; }
		}

		/// <summary>Determines if a <see cref="VFD.Port"/> is open.</summary>
		public virtual bool IsOpen { get { return Port != null && Port.IsOpen; } }

		/// <summary>Opens a RS232 serial SerialPort.</summary>
		/// <param name="port">RS232 serial port name to open.</param>
		public virtual void Open(String port, Int32 baudRate, Parity parity, StopBits stopBits) {
			Port = new SerialPort(port, baudRate, parity);
			SetupPort();
			Port.StopBits = stopBits;
			Port.WriteBufferSize = 2;
			Port.Open();
			// Short pauses around the probe give the port time to settle after opening and after
			// the first byte.
			Thread.Sleep(2);

			// try communication, check module connection...
			try {
				// A single NUL byte probes the link; a write timeout here is taken to mean no
				// module is attached, and the port is closed and dropped before throwing.
				Port.Write("\0");
			} catch (TimeoutException) {
				Port.Close();
				Port = null;
				throw new NotConnectedException("Cannot communicate with the VFD module. Check connection.");
			}
			Thread.Sleep(2);
		}

		/// <summary>Closes a <see cref="VFD.Port"/> of a <see cref="VFD"/>.</summary>
		public virtual void Close() {
			// Pending bytes are discarded so nothing queued for the old port is sent after a
			// reopen.
			if (Port != null) { WriteBuffer.Clear(); Port.Close(); }
		}

		/// <summary>Closes a <see cref="VFD.Port"/> of a <see cref="VFD"/>.</summary>
		public virtual void Dispose() { Close(); }

		/// <summary>Sends a command bytes to a <see cref="VFD"/>.</summary>
		/// <param name="buffer">Command bytes to send to the module.</param>
		public virtual void Command(params Byte[] buffer) {
			Command(buffer, buffer.Length);
		}
		/// <summary>Sends a command bytes to a <see cref="VFD"/>.</summary>
		/// <param name="buffer">Command bytes to send to the module.</param>
		/// <param name="count">Number of bytes to send from the buffer.</param>
		public virtual void Command(Byte[] buffer, Int32 count) {
			Command(buffer, 0, count);
		}
		/// <summary>Sends a command bytes to a <see cref="VFD"/>.</summary>
		/// <param name="buffer">Command bytes to send to the module.</param>
		/// <param name="offset">Buffer offset where to start reading.</param>
		/// <param name="count">Number of bytes to send from the buffer.</param>
		public virtual void Command(Byte[] buffer, Int32 offset, Int32 count) {
			SetupPort();
			// Each call replaces whatever was queued; bytes from an earlier call are never sent
			// after this one.
			WriteBuffer.Clear();
			// Caller must keep offset + count within the buffer, or indexing throws before
			// anything is sent.
			for (int c = offset; c < offset + count; c++) {
				WriteBuffer.Enqueue (buffer[c]);
			}
			Byte[] writeBuf = new Byte[1];
			// Bytes go out one at a time with a flush after each, so the module receives them
			// paced rather than in one burst.
			while (WriteBuffer.Count != 0) {
				writeBuf[0] = WriteBuffer.Dequeue();
				Port.Write(writeBuf, 0, 1);
				Port.BaseStream.Flush();
			}
		}

		/// <summary>Prints a character.</summary>
		public virtual void Print(Char c) { Command((byte)c); }
		/// <summary>Prints a text string.</summary>
		public virtual void Print(String text) {
			// Each char keeps only its low 8 bits, so characters above 0xFF are not translated
			// into the module charset. Use DecodeCharset for that.
			Byte[] bytes = new Byte[text.Length];
			for (int i = 0; i < text.Length; ++i) {
				bytes[i] = (byte)(text[i] & 0xff);
			}
			Command(bytes);
		}

		/// <summary>Moves the cursor backwards one character.</summary>
		public virtual void Back() { Command(0x08); }
		/// <summary>Moves the cursor forwards one character.</summary>
		public virtual void Forward() { Command(0x09); }
		/// <summary>Line feed (vertical advance).</summary>
		public virtual void LineFeed() { Command(0x0A); }
		/// <summary>Carriage return.</summary>
		public virtual void CarriageReturn() { Command(0x0D); }
		/// <summary>Moves the cursor to the home position.</summary>
		public virtual void Home() { Command(0x0B); }
		/// <summary>Clears the display.</summary>
		public virtual void ClearScreen() { Command(0x0C); }
		/// <summary>Initializes the display!</summary>
		public virtual void Init() { Command(0x1B, 0x40); }
		/// <summary>Selects ASCII character set version.</summary>
		/// <param name="variant"><see cref="AsciiVariants"/></param>
		public virtual void SetAsciiVariant(AsciiVariants variant) { Command(0x1B, 0x52, (Byte)variant); }
		/// <summary>Selects the character set.</summary>
		/// <param name="charset"><see cref="Charsets"/></param>
		public virtual void SetCharset(Charsets charset) { Command(0x1B, 0x74, (Byte)charset); }
		/// <summary>Set window scroll mode.</summary>
		/// <param name="mode"><see cref="ScrollMode"/>.</param>
		public virtual void SetScrollMode(ScrollMode mode) { Command(0x1F, (Byte)mode); }

		/// <summary>Charset encodings supported by the module.</summary>
		public enum Charsets {
			/// <summary>USA, Europe standard.</summary>
			USAEuroStd = 0x00,
			/// <summary>Katakana.</summary>
			Katakana = 0x01,
			/// <summary>Multilingual.</summary>
			Multilingual = 0x02,
			/// <summary>Portuguese.</summary>
			Portuguese = 0x03,
			/// <summary>Canadian-French.</summary>
			CanadianFrench = 0x04,
			/// <summary>Nordic.</summary>
			Nordic = 0x05,
			/// <summary>Windows code page 1252.</summary>
			WCP1252 = 0x10,
			/// <summary>Cyrillic2.</summary>
			Cyrillic2 = 0x11,
			/// <summary>Latin2.</summary>
			Latin2 = 0x12,
			/// <summary>PC858.</summary>
			PC858 = 0x13,
			FROM = 0xFF
		}
		
		/// <summary>ASCII character set variants supported by the module.</summary>
		public enum AsciiVariants {
			America = 0,
			France = 1,
			Germany = 2,
			England = 3,
			Denmark1 = 4,
			Sweden = 5,
			Italy = 6,
			Spain1 = 7,
			Japan = 8,
			Norway = 9,
			Denmark2 = 10,
			Spain2 = 11,
			LatinAmerica = 12,
			Korea = 13
		}

		/// <summary>Module scroll modes</summary>
		public enum ScrollMode {
			/// <summary>Cursor wraps to the top line (Wrapping mode - Default mode).</summary>
			Wrapping = 0x01,
			/// <summary>Screen scrolls up one line when cursor exceeds the bottom line (Vertical scrolling mode).</summary>
			Vertical = 0x02,
			/// <summary>The displayed window scrolls to the right (Horizontal scrolling mode).</summary>
			Horizontal = 0x03
		}

		/// <summary>
		/// Converts a text string into byte[] with the appropriate character set selected
		/// </summary>
		/// <param name="text">String to encode</param>
		/// <param name="cs">Character set to use</param>
		/// <returns><c>null</c> if the string contains unsupported encodings.</returns>
		public virtual byte[] DecodeCharset(string text, VFD.Charsets cs) {
			int codepage;
			switch (cs) {
			// Each module charset maps to a Windows code page; Multilingual and PC858 both map to
			// 858.
			case Charsets.USAEuroStd: codepage = 437; break;
			case Charsets.Katakana: codepage = 932; break;
			case Charsets.Multilingual: codepage = 858; break;
			case Charsets.Portuguese: codepage = 860; break;
			case Charsets.CanadianFrench: codepage = 863; break;
			case Charsets.Nordic: codepage = 865; break;
			case Charsets.WCP1252: codepage = 1252; break;
			case Charsets.Cyrillic2: codepage = 866; break;
			case Charsets.Latin2: codepage = 852; break;
			case Charsets.PC858: codepage = 858; break;
			// Any other value, including FROM, has no code page mapping and yields null.
			default: return null;
			}
			var encoder = Encoding.GetEncoding(codepage).GetEncoder();
			// Sized from a non-flushing count, then converted with flush set, so the whole text
			// fits in a single pass.
			byte[] buffer = new byte[encoder.GetByteCount(text.ToCharArray(), 0, text.Length, false)];
			int charsUsed; int bytesUsed; Boolean completed;
			encoder.Convert(text.ToCharArray(), 0, text.Length, buffer, 0, buffer.Length,
				true, out charsUsed, out bytesUsed, out completed);
			// Code page 932 writes Shift-JIS lead bytes in 0x81-0x9F and 0xE0-0xEF followed by a
			// trail byte. Each such pair collapses to one '?', leaving one byte per character. For
			// example, bytes 41 82 A0 42 become 41 3F 42.
			if (cs == Charsets.Katakana) { // replace double-byte shift-jis characters with '?'
				int read = 0, write = 0;
				while (read < buffer.Length) {
					if ((0x81 <= buffer[read] && buffer[read] <= 0x9F) ||
						(0xe0 <= buffer[read] && buffer[read] <= 0xef)) { buffer[write++] = (byte)'?'; read += 2; } else { buffer[write++] = buffer[read++]; }
				}
				Array.Resize<byte>(ref buffer, write);
			}
			// If the encoder reports it didn't finish, null is returned rather than a truncated
			// buffer.
			return completed ? buffer : null;
		}
	}
}
