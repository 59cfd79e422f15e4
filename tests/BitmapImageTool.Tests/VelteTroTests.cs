/*
 * Checks the library's monochrome bitmap layout and the display's text conversion without a form
 * or a port. Pixels are stored in columns of eight-row bands, one byte per column per band, with
 * the top row in the high bit. Conversion from Windows bitmaps sets a pixel by its brightness.
 */
using System;
using System.Drawing;
using VelteTro;
using Xunit;

namespace BitmapImageTool.Tests {
	/// <summary>The rules of the VelteTro library: the bitmap layout and the charset conversion.</summary>
	public class VelteTroTests {
		[Fact]
		public void PixelsLieInColumnsOfEightRowBandsTopBitFirst() {
			var bmp = new QuaretiaBitmap(4, 20);
			// Size rounds height 20 down to 16, while Data holds 4*20/8 = 10 bytes.
			Assert.Equal(new Size(4, 16), bmp.Size);
			bmp.SetPixel(3, 10, true);
			bmp.SetPixel(3, 16, true);
			bmp.SetPixel(-1, 0, true);
			// Row 10 is in band 1, so column 3's byte is at 1*4+3 = 7, and row 2 of that band is
			// 0x80>>2 = 32. Points outside the 4x16 size, such as (3,16) and (-1,0), are ignored.
			Assert.Equal(new byte[] { 0, 0, 0, 0, 0, 0, 0, 32, 0, 0 }, bmp.Data);
			Assert.True(bmp.GetPixel(3, 10));
			bmp.SetPixel(3, 10, false);
			Assert.Equal(new byte[10], bmp.Data);
			bmp.Data = new byte[1];
			// Reading past the end of a shorter Data gives false instead of throwing.
			Assert.False(bmp.GetPixel(3, 10));
		}

		[Fact]
		public void ShortDataIsRefusedAndLongerDataTaken() {
			// An 8x16 bitmap needs 16 bytes: 15 throws, and 17 are kept whole.
			Assert.Throws<ArgumentException>(() => new QuaretiaBitmap(8, 16, new byte[15]));
			Assert.Equal(17, new QuaretiaBitmap(8, 16, new byte[17]).Data.Length);
		}

		[Fact]
		public void WindowsBitmapsEncodeByBrightnessAndDecodeBack() {
			var src = new Bitmap(2, 10);
			for (int x = 0; x < 2; x++) { for (int y = 0; y < 10; y++) { src.SetPixel(x, y, Color.Black); } }
			src.SetPixel(1, 1, Color.FromArgb(128, 128, 128));
			src.SetPixel(1, 2, Color.FromArgb(127, 127, 127));
			// Gray 128 is lit and 127 is not, so only column 1 gets 0x80>>1 = 0x40. A width of 3
			// adds a zero byte beyond the 2-pixel image.
			Assert.Equal(new byte[] { 0x00, 0x40, 0x00 }, QuaretiaBitmap.DataFromImage(src, 3, 8, false));
			Assert.Equal(new byte[] { 0xFF, 0xBF }, new QuaretiaBitmap(src, true).Data);
			var bmp = QuaretiaBitmap.FromImage(src, 2, 8, false);
			Assert.Equal(Color.White.ToArgb(), bmp.ToWindowsBmp(false).GetPixel(1, 1).ToArgb());
			Assert.Equal(Color.White.ToArgb(), bmp.ToWindowsBmp(true).GetPixel(1, 2).ToArgb());
			byte[] data = { 0x0F };
			// InvertData returns a new array and leaves its input unchanged.
			Assert.Equal(new byte[] { 0xF0 }, QuaretiaBitmap.InvertData(data));
			Assert.Equal(0x0F, data[0]);
		}

		[Fact]
		public void DecodeCharsetUsesEachCharsetsCodePage() {
			var vfd = new VFD();
			// Each charset maps through its own code page. A character that Katakana lacks becomes
			// 0x3F, and FROM yields null.
			Assert.Equal(new byte[] { 0x41, 0x82 }, vfd.DecodeCharset("Aé", VFD.Charsets.USAEuroStd));
			Assert.Equal(new byte[] { 0xE9 }, vfd.DecodeCharset("é", VFD.Charsets.WCP1252));
			Assert.Equal(new byte[] { 0xD5 }, vfd.DecodeCharset("€", VFD.Charsets.PC858));
			Assert.Equal(new byte[] { 0x9F }, vfd.DecodeCharset("Я", VFD.Charsets.Cyrillic2));
			Assert.Equal(new byte[] { 0x41, 0x3F, 0x42, 0xB1 }, vfd.DecodeCharset("AあBｱ", VFD.Charsets.Katakana));
			Assert.Null(vfd.DecodeCharset("A", VFD.Charsets.FROM));
		}
	}
}
