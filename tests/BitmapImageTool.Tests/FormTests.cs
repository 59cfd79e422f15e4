/*
 * Tests the bitmap tool's main window by reading its private fields and calling its private
 * handlers through reflection, the way its buttons and boxes would. Each test gets a new window,
 * shown in the constructor and disposed afterwards. Test parallelization is off for the whole
 * assembly, so tests that touch the clipboard, the current directory and the open-forms list never
 * overlap. Images are built from column data by the library's bitmap type and tagged with a name.
 * Message boxes and file dialogs that a handler opens are answered from a timer while the handler
 * waits on them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using VelteTro;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BitmapImageTool.Tests {
	/// <summary>The main window's jobs, driven through its private members as its buttons do.</summary>
	public class FormTests : IDisposable {
		/// <summary>
		/// Covers both instance and static private members, so Get, Call and MessageOf's
		/// msgbox_text lookup reach either kind.
		/// </summary>
		const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
		static readonly byte[] Smile = { 0x00, 0x08, 0x24, 0x04, 0x04, 0x24, 0x08, 0x00 };
		const string SmileHex = "0x00,0x08,0x24,0x04,0x04,0x24,0x08,0x00";
		readonly global::BitmapImageTool.BitmapImageTool form = new global::BitmapImageTool.BitmapImageTool();

		public FormTests() { form.Show(); }
		public void Dispose() { form.Dispose(); }

		/// <summary>
		/// If the name is not found, GetField or GetMethod returns null and the next call throws,
		/// so a renamed field or handler fails the test right here.
		/// </summary>
		T Get<T>(string name) { return (T)typeof(global::BitmapImageTool.BitmapImageTool).GetField(name, Private).GetValue(form); }
		object Call(string name, params object[] args) { return typeof(global::BitmapImageTool.BitmapImageTool).GetMethod(name, Private).Invoke(form, args); }

		static Bitmap Image(string name, byte[] data, int height) {
			// The width is bytes times eight over the height: 8 bytes at height 8 give 8 columns,
			// and 32 bytes at height 16 give 16.
			var bmp = new QuaretiaBitmap(data.Length * 8 / height, height, data).ToWindowsBmp(false);
			// The name in Tag is what appears in the generated array names, such as image_smile.
			bmp.Tag = name;
			return bmp;
		}
		void Select(params Bitmap[] images) {
			// Adding to the private list skips the file dialog, so UpdateToText must be called
			// afterwards to rebuild the code box.
			Get<List<Bitmap>>("toTextImages").AddRange(images);
			Call("UpdateToText");
		}
		string Code { get { return Get<TextBox>("toTextOut").Text; } }
		Bitmap Preview { get { return (Bitmap)Get<PictureBox>("fromTextImage").Image; } }
		void SetData(string text) { Get<TextBox>("fromTextData").Text = text; }

		/// <summary>Runs an action and returns the text of the message box it shows, closing it. A file or
		/// folder dialog that the action opens is answered with OK, and with fileName where given.</summary>
		static string MessageOf(Action action, string fileName = null) {
			string text = null;
			// A Windows Forms timer ticks through the message loop, which a modal dialog opened by
			// action keeps running, so Tick fires while action is still blocked. It ticks every 50
			// ms.
			using (var timer = new Timer { Interval = 50 }) {
				timer.Tick += delegate {
					foreach (Form open in Application.OpenForms) {
						var field = open.GetType().GetField("msgbox_text", Private);
						// A form with a msgbox_text field counts as a message box: its text is
						// kept, and closing it ends the modal call.
						if (field != null) { text = (string)field.GetValue(open); open.Close(); return; }
						if (open.GetType().Name != "DialogForm") { continue; }
						foreach (Control control in open.Controls) {
							var box = control as ComboBox;
							// Only the editable drop-down combo gets fileName.
							if (box != null && fileName != null && box.DropDownStyle == ComboBoxStyle.DropDown) { box.Text = fileName; }
						}
						foreach (Control control in open.Controls) {
							// Returning after one click means each tick answers at most one
							// dialog, and a later tick catches the message box that follows.
							if (control.Text == "Open" || control.Text == "OK") { ((Button)control).PerformClick(); return; }
						}
					}
				};
				timer.Start();
				action();
			}
			// Stays null if no message box appeared before action returned.
			return text;
		}

		[Fact]
		public void StartShowsIconTabsAndTheSample() {
			Assert.NotNull(form.Icon);
			var tabs = Get<TabControl>("tabs");
			Assert.Equal(new[] { "To Text / Code", "To Bitmap" }, new[] { tabs.TabPages[0].Text, tabs.TabPages[1].Text });
			// The window starts with its sample data already decoded into an 8x8 preview.
			Assert.Equal(new Size(8, 8), Preview.Size);
			Assert.Equal("8", Get<Label>("fromTextWidth").Text);
			Assert.Equal(Color.White.ToArgb(), Preview.GetPixel(1, 4).ToArgb());
			Assert.Equal(Color.Black.ToArgb(), Preview.GetPixel(0, 4).ToArgb());
		}

		[Fact]
		public void OneImageGivesItsOwnArrayAndInvertReencodes() {
			Select(Image("smile", Smile, 8));
			Assert.Equal("/* 8x8 image \"smile\" */\r\nstatic const uint8_t image_smile[] = {\r\n    " + SmileHex + "\r\n};\r\n\r\n", Code);
			Get<CheckBox>("toTextInvert").Checked = true;
			// Checking the box rebuilds the code at once with each byte complemented, so 0x08
			// becomes 0xf7.
			Assert.Contains("    0xff,0xf7,0xdb,0xfb,0xfb,0xdb,0xf7,0xff\r\n};", Code);
			string notAnImage = Path.Combine(Path.GetTempPath(), "notAnImage.png");
			File.WriteAllText(notAnImage, "text");
			string code = Code;
			// A file that is not an image brings up a message naming it, and both the code and the
			// one-image list stay as they were.
			Assert.Contains("notAnImage.png", MessageOf(() => Call("toTextImage_Click", null, EventArgs.Empty), notAnImage));
			Assert.Equal(code, Code);
			Assert.Single(Get<List<Bitmap>>("toTextImages"));
		}

		[Fact]
		public void SeveralImagesFollowTheMultipleImageOption() {
			Select(Image("a", Smile, 8), Image("b", QuaretiaBitmap.InvertData(Smile), 8));
			// By default the images share one array, with a comment line for each image and a
			// blank line between their data.
			Assert.Equal("static const uint8_t image[] = {\r\n    /* 8x8 \"a\" */\r\n    " + SmileHex
				+ ",\r\n\r\n    /* 8x8 \"b\" */\r\n    0xff,0xf7,0xdb,0xfb,0xfb,0xdb,0xf7,0xff\r\n};\r\n", Code);
			Get<RadioButton>("toTextSeparateArrays").Checked = true;
			string separate = Code;
			Assert.StartsWith("/* 8x8 image \"a\" */\r\nstatic const uint8_t image_a[] = {", separate);
			Assert.Contains("\r\n\r\n/* 8x8 image \"b\" */\r\nstatic const uint8_t image_b[] = {", separate);
			Get<RadioButton>("toTextIndexedArrays").Checked = true;
			// The indexed option is the separate arrays plus a pointer table that lists them in
			// selection order.
			Assert.Equal(separate + "static const uint8_t* images[] = {\r\n    image_a,\r\n    image_b,\r\n};", Code);
		}

		[Fact]
		public void CopyThenPasteGoesThroughTheClipboardAndClearsTheHeight() {
			Select(Image("smile", Smile, 8));
			Call("toTextCopy_Click", null, EventArgs.Empty);
			Assert.Equal(Code, Clipboard.GetText());
			Clipboard.SetText(SmileHex + ",0x01,0x02");
			Call("fromTextPaste_Click", null, EventArgs.Empty);
			Assert.Equal(SmileHex + ",0x01,0x02", Get<TextBox>("fromTextData").Text);
			// Pasting clears the height box, and with no height the preview is empty.
			Assert.Equal("", Get<ComboBox>("fromTextHeight").Text);
			Assert.Null(Preview);
		}

		[Fact]
		public void RawDataWithItsHeaderReadsBackToTheSameImage() {
			var data = new byte[32];
			// The cast to byte wraps modulo 256, giving 0, 37 (0x25), 74 and so on.
			for (int i = 0; i < data.Length; i++) { data[i] = (byte)(i * 37); }
			var image = Image("wide", data, 16);
			Select(image);
			string raw = (string)Call("ImagesToText", false, true);
			// The raw text opens with a nine-byte header line, in which 0x10,0x00 is the width 16
			// and 0x02,0x00 counts the two eight-row bands.
			Assert.StartsWith("    0x1f,0x28,0x66,0x11,0x10,0x00,0x02,0x00,0x01," + Environment.NewLine + "    0x00,0x25,", raw);
			// Setting the data box reparses it, and the header alone fixes the width and height
			// shown.
			SetData(raw);
			Assert.Equal("16", Get<Label>("fromTextWidth").Text);
			Assert.Equal("16", Get<ComboBox>("fromTextHeight").Text);
			for (int x = 0; x < 16; x++) {
				for (int y = 0; y < 16; y++) { Assert.Equal(image.GetPixel(x, y).ToArgb(), Preview.GetPixel(x, y).ToArgb()); }
			}
		}

		[Fact]
		public void ExampleProjectGetsTheDrawingCallsAndTheTemplateHoldsBothMarkers() {
			Select(Image("smile", Smile, 8));
			Assert.Equal("    vfd.GU7000_drawImage(8,8,image_smile);\r\n", Call("ToTextDisplayCode"));
			Select(Image("b", Smile, 8));
			// Two images under the default option share the single array named image.
			Assert.Equal("    vfd.GU7000_drawImage(8,8,image);\r\n", Call("ToTextDisplayCode"));
			Get<RadioButton>("toTextIndexedArrays").Checked = true;
			Assert.Equal("    for (unsigned i = 0; i < sizeof images/sizeof images[0]; i++)\r\n"
				+ "       vfd.GU7000_drawImage(8,8,images[i]);\r\n", Call("ToTextDisplayCode"));
			Get<RadioButton>("toTextSeparateArrays").Checked = true;
			Assert.Equal("    vfd.GU7000_drawImage(8,8,image_smile);\r\n    vfd.GU7000_drawImage(8,8,image_b);\r\n", Call("ToTextDisplayCode"));
			string demo = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WinAVR Files", "Demo.cpp"));
			Assert.Contains("//XXX PASTE IMAGE DATA HERE XXX", demo);
			Assert.Contains("//XXX PASTE IMAGE CODE HERE XXX", demo);
			// With the current directory moved to the temp folder, the project source cannot be
			// found. The finally block restores the directory for later tests.
			string folder = Environment.CurrentDirectory;
			Environment.CurrentDirectory = Path.GetTempPath();
			try {
				Assert.Equal("The project source folder no longer exists. This application may need to be reinstalled.",
					MessageOf(() => Call("toTextProject_Click", null, EventArgs.Empty)));
			} finally { Environment.CurrentDirectory = folder; }
		}

		[Fact]
		public void ToBitmapTakesTheHeightInvertsAndRefusesBadData() {
			SetData(SmileHex + "," + SmileHex);
			// Sixteen bytes at the default height of 8 give 16 columns, and height 16 halves that
			// to 8.
			Assert.Equal(new Size(16, 8), Preview.Size);
			Get<ComboBox>("fromTextHeight").Text = "16";
			Assert.Equal("8", Get<Label>("fromTextWidth").Text);
			// Inverting flips the same pixel from white to black.
			Assert.Equal(Color.White.ToArgb(), Preview.GetPixel(1, 2).ToArgb());
			Get<CheckBox>("fromTextInvert").Checked = true;
			Assert.Equal(Color.Black.ToArgb(), Preview.GetPixel(1, 2).ToArgb());
			SetData("0x00,0xZZ");
			// 0xZZ does not parse, so the preview is cleared.
			Assert.Null(Preview);
			// This header asks for 8 columns by 2 bands, which needs 16 bytes, but only 8 follow.
			Assert.Equal("Dimensions too large for the given data.",
				MessageOf(() => SetData("0x1f,0x28,0x66,0x11,0x08,0x00,0x02,0x00,0x01," + SmileHex)));
			Assert.Null(Preview);
		}

		[Fact]
		public void CtrlASelectsAllInEitherBox() {
			Select(Image("smile", Smile, 8));
			foreach (string box in new[] { "toTextOut", "fromTextData" }) {
				var text = Get<TextBox>(box);
				var keys = new KeyEventArgs(Keys.Control | Keys.A);
				// The handler is called directly with the box as sender. Ctrl+A selects all of the
				// text and suppresses the key press.
				Call(box + "_KeyDown", text, keys);
				Assert.Equal(text.Text, text.SelectedText);
				Assert.True(keys.SuppressKeyPress);
			}
		}

		[Fact]
		public void ParseFromHexReadsEveryFormAndTheSizeHeader() {
			// Width and height are out parameters, and Invoke writes them back into args. Every
			// prefix, suffix and separator form is read, and 0A0B1 yields 10 and 11.
			var args = new object[] { "0x01,&h02 &H03;\\x04\t$05\r\n[06] 07h 08H 09 0A0B1 .db0C dt0D PRT0E", 0, 0 };
			Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14 }, Call("ParseFromHex", args));
			// Without a header, both sizes come back as -1.
			Assert.Equal(new object[] { -1, -1 }, new[] { args[1], args[2] });
			args[0] = "1F 28 66 11 2C 01 08 00 01 AA";
			Assert.Equal(new byte[] { 0xAA }, Call("ParseFromHex", args));
			// The width bytes 2C 01 are little-endian 300, and the height 08 00 is 8 bands, or 64
			// rows. Only the byte after the nine-byte header is returned.
			Assert.Equal(new object[] { 300, 64 }, new[] { args[1], args[2] });
			args[0] = "0x1";
			// An incomplete byte or non-hex text gives null.
			Assert.Null(Call("ParseFromHex", args));
			args[0] = "GG";
			Assert.Null(Call("ParseFromHex", args));
		}

		[Fact]
		public void OutputHexBreaksLinesAndWritesTheHeader() {
			var data = new byte[20];
			data[19] = 0xAB;
			string hex = global::BitmapImageTool.BitmapImageTool.OutputHex(data, new Size(300, 64), 16, true, "<", ">", "$", "h", " ");
			string[] lines = hex.Split(new[] { "\r\n", Environment.NewLine }, StringSplitOptions.None);
			// Twenty bytes split into the header line, a line of 16 bytes, and the last 4 bytes.
			Assert.Equal(3, lines.Length);
			Assert.Equal("<$1fh $28h $66h $11h $2ch $01h $08h $00h $01h>", lines[0]);
			Assert.Equal(16, lines[1].Split(' ').Length);
			Assert.Equal("<$00h $00h $00h $abh>", lines[2]);
		}
	}
}
