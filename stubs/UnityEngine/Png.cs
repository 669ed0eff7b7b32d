// The PNG writer shared by Application.CaptureScreenshot's blank screenshot and Texture2D.EncodeToPNG:
// the signature, an 8-bit IHDR, the IDAT chunk and IEND, each chunk with its length and CRC. Each
// caller makes its own zlib stream (its header bytes, the deflated rows, adler32) for the IDAT chunk.
using System.IO;

namespace UnityEngine
{
	internal static class Png
	{
		internal static byte[] Write(int width, int height, byte colourType, byte[] zlib)
		{
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] ihdr = new byte[13];
			PutInt(ihdr, 0, width);
			PutInt(ihdr, 4, height);
			ihdr[8] = 8;  // bit depth
			ihdr[9] = colourType;
			WriteChunk(png, "IHDR", ihdr);
			WriteChunk(png, "IDAT", zlib);
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		internal static void PutInt(byte[] buf, int at, int v)
		{
			buf[at] = (byte)(v >> 24);
			buf[at + 1] = (byte)(v >> 16);
			buf[at + 2] = (byte)(v >> 8);
			buf[at + 3] = (byte)v;
		}

		static void WriteChunk(Stream s, string type, byte[] data)
		{
			byte[] len = new byte[4];
			PutInt(len, 0, data.Length);
			s.Write(len, 0, 4);
			byte[] typeBytes = System.Text.Encoding.ASCII.GetBytes(type);
			s.Write(typeBytes, 0, 4);
			s.Write(data, 0, data.Length);
			uint crc = Crc32(typeBytes, 0xFFFFFFFFu);
			crc = Crc32(data, crc) ^ 0xFFFFFFFFu;
			byte[] c = new byte[4];
			PutInt(c, 0, (int)crc);
			s.Write(c, 0, 4);
		}

		static uint[] s_crcTable;

		static uint Crc32(byte[] data, uint crc)
		{
			if (s_crcTable == null)
			{
				uint[] table = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					table[n] = c;
				}
				s_crcTable = table;
			}
			foreach (byte x in data) crc = s_crcTable[(crc ^ x) & 0xFF] ^ (crc >> 8);
			return crc;
		}
	}
}
