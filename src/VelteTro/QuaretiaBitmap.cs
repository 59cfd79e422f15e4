using System;
using System.Drawing;

namespace VelteTro {
	/// <summary>Represents a VelteTro bitmap.</summary>
	public class QuaretiaBitmap {
		/// <summary>Bitmap data in column-wise raster format.</summary>
		public Byte[] Data;
		/// <summary>Bitmap width.</summary>
		public readonly Int32 Width;
		/// <summary>Bitmap height.</summary>
		public readonly Int32 Height;
		/// <summary>Bitmap size.</summary>
		public virtual Size Size { get { return new Size(Width, Height); } }

		/// <summary>Create a new instance of the <see cref="QuaretiaBitmap"/> class.</summary>
		public QuaretiaBitmap(Int32 width, Int32 height) {
			// Height is rounded down to whole 8-pixel bands, e.g. 20 becomes 16, because each data
			// byte holds 8 vertical pixels.
			Width = width; Height = height / 8 * 8;
			Data = new Byte[(width * height) / 8];
		}
		/// <summary>Create a new instance of the <see cref="QuaretiaBitmap"/> class.</summary>
		public QuaretiaBitmap(Size size) : this(size.Width, size.Height) { }

		/// <summary>Create a new instance of the <see cref="QuaretiaBitmap"/> class, decoding a Windows Bitmap.</summary>
		public QuaretiaBitmap(Bitmap src) : this(src, false) { }

		/// <summary>Create a new instance of the <see cref="QuaretiaBitmap"/> class, decoding a Windows Bitmap.</summary>
		public QuaretiaBitmap(Bitmap src, Boolean invert) : this(src.Width, src.Height, DataFromImage(src, src.Width, src.Height, invert)) { }

		/// <summary>Create a new instance of the <see cref="QuaretiaBitmap"/> class, decoding a Windows Bitmap.</summary>
		public QuaretiaBitmap(Bitmap src, Int32 width, Int32 height, Boolean invert) : this(width, height, DataFromImage(src, width, height, invert)) { }
		/// <summary>Create a new instance of the <see cref="QuaretiaBitmap"/> class from data.</summary>
		public QuaretiaBitmap(Int32 width, Int32 height, Byte[] data) {
			Width = width; Height = height / 8 * 8; Data = data;
			// Data may be longer than needed; only a shorter array is rejected.
			if (data.Length < Width * Height / 8) { throw new ArgumentException("Data must be at least Width * Height / 8 bytes."); }
		}
		/// <summary>Create a new instance of the <see cref="QuaretiaBitmap"/> class from data.</summary>
		public QuaretiaBitmap(Size size, Byte[] data) : this(size.Width, size.Height, data) { }

		/// <summary>Gets value of the specified pixel.</summary>
		/// <param name="x">Pixel x.</param>
		/// <param name="y">Pixel y.</param>
		public virtual Boolean GetPixel(Int32 x, Int32 y) {
			// Column-major layout: each column takes Height / 8 bytes, and the top pixel of a band
			// is the most significant bit. With Height 16, pixel (3,10) is in byte 3*16/8 + 10/8 =
			// 7 under mask 128 >> 2 = 32.
			int pos = x * Height / 8 + y / 8;
			// Positions past the end of the data read as off instead of throwing.
			if (Data.Length <= pos) { return false; }
			return (Data[pos] & (128 >> (y % 8))) != 0;
		}
		/// <summary>Sets value of the specified pixel.</summary>
		/// <param name="x">Pixel x.</param>
		/// <param name="y">Pixel y.</param>
		/// <param name="on">Pixel on value.</param>
		public virtual void SetPixel(Int32 x, Int32 y, Boolean on) {
			// Out-of-range coordinates are ignored silently.
			if (x < 0 || x >= Width || y < 0 || y >= Height) { return; }
			int pos = x * Height / 8 + y / 8;
			if (pos < Data.Length) {
				if (on) { Data[pos] |= (Byte)(1 << (7 - (y % 8))); } else { Data[pos] &= (Byte)~(1 << (7 - (y % 8))); }
			}
		}

		/// <summary>Gets value of the specified pixel.</summary>
		public static bool GetWindowsBmpPixel(Bitmap src, Int32 x, Int32 y) {
			// Pixels outside the source image read as off. A target size larger than the source
			// therefore pads with off pixels, or with on pixels when inverted.
			if (src.Width <= x || src.Height <= y || x < 0 || y < 0) { return false; }
			// A pixel is on when its HSB brightness is at least 0.5, so light colours light the
			// segment.
			return src.GetPixel(x, y).GetBrightness() >= 0.5;
		}

		/// <summary>Creates a new <see cref="QuaretiaBitmap"/> object with the specified width and height, from a Windows Bitmap.</summary>
		public static QuaretiaBitmap FromImage(Bitmap src, Int32 width, Int32 height, Boolean invert) {
			return new QuaretiaBitmap(width, height, DataFromImage(src, width, height, invert));
		}

		/// <summary>Encodes Windows Bitmap to VFD raster data.</summary>
		public static Byte[] DataFromImage(Bitmap src, Int32 width, Int32 height, Boolean invert) {
			// The XOR mask 0xFF flips all eight bits of each byte when inverting; 0x00 leaves them
			// unchanged.
			Int32 v = invert ? 0xFF : 0x00; height = (height / 8) * 8;
			Int32 i = 0; var bm = new Byte[(width * height / 8)];
			for (int x = 0; x < width; x++) {
				// One byte is written per 8-row band of each column in turn, matching the layout
				// GetPixel reads.
				for (int y = 0; y < height; y += 8) {
					int c =
						(GetWindowsBmpPixel(src, x, y) ? 128 : 0) +
						(GetWindowsBmpPixel(src, x, y + 1) ? 64 : 0) +
						(GetWindowsBmpPixel(src, x, y + 2) ? 32 : 0) +
						(GetWindowsBmpPixel(src, x, y + 3) ? 16 : 0) +
						(GetWindowsBmpPixel(src, x, y + 4) ? 8 : 0) +
						(GetWindowsBmpPixel(src, x, y + 5) ? 4 : 0) +
						(GetWindowsBmpPixel(src, x, y + 6) ? 2 : 0) +
						(GetWindowsBmpPixel(src, x, y + 7) ? 1 : 0);
					bm[i++] = (byte)(c ^ v);
				}
			}
			return bm;
		}

		/// <summary>Creates a new array where all pixels are inverted.</summary>
		public static byte[] InvertData(byte[] input) {
			// Works on a copy; the input array is left unchanged.
			byte[] bytes = (byte[])input.Clone();
			for (int i = 0; i < bytes.Length; i++) { bytes[i] = (byte)(bytes[i] ^ 0xFF); }
			return bytes;
		}

		/// <summary>Returns a black and white Windows Bitmap.</summary>
		/// <param name="invert">Indicates if colors needs to be swapped.</param>
		public virtual Bitmap ToWindowsBmp(Boolean invert) {
			var bitmap = new Bitmap(Width, Height);
			// By default on pixels are drawn white on black, and invert swaps the two colours.
			var onColor = (invert) ? Color.Black : Color.White;
			var offColor = (invert) ? Color.White : Color.Black;
			for (int i = 0; i < Height; i++) {
				for (int j = 0; j < Width; j++) {
					bitmap.SetPixel(j, i, GetPixel(j, i) ? onColor : offColor);
				}
			}
			return bitmap;
		}
	}
}
