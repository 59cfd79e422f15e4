using System;
using System.IO.Ports;
using VelteTro;

namespace VfdExample {
	/// <summary>Prints a text on a display module: VfdExample PORT TEXT.</summary>
	static class Program {
		static int Main(string[] args) {
			if (args.Length != 2) {
				Console.WriteLine("Usage: VfdExample PORT TEXT");
				return 2;
			}
			// The text is converted before the port opens, into the bytes of the module's
			// Multilingual charset.
			byte[] text = new VFD().DecodeCharset(args[1], VFD.Charsets.Multilingual);
			Console.WriteLine("Text as Multilingual bytes: " + BitConverter.ToString(text));
			try {
				using (var vfd = new VFD(args[0], 38400, Parity.None)) {
					vfd.Init();
					vfd.ClearScreen();
					vfd.SetCharset(VFD.Charsets.Multilingual);
					vfd.Command(text);
				}
			} catch (NotConnectedException e) {
				Console.WriteLine(e.Message);
				return 1;
			}
			return 0;
		}
	}
}
