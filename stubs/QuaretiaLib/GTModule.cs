// Stand-in for the display command library (QuaretiaLib): builds the command bytes of shared/protocol.md. Not the vendor's library.
using System.Text.RegularExpressions;

namespace QuaretiaLib
{
    public class GTModule
    {
        public enum imageFormat : byte
        {
            UseDefalt = 0x00,
            Monochrome = 0x01,
            Color6bit = 0x06,
            Color12Bit = 0x0C,
            Color16 = 0x10,
            Color16HS = 0x11,
            Color24 = 0x18,
            BMPFileFormat = 0x20,
            MonochromePacked = 0x41,
            Color6bitPacked = 0x46,
            Color12bitPacked = 0x4C,
            Color24Packed = 0x58,
            NativeFormat = 0xFF
        }

        public enum memoryType { ImageRam, FROM2, GPRAM, GPROM }

        public enum memory { RAM = 0x00, FROM2 = 0x02 }

        public enum GPMemType { GPRam = 0x00, GPFrom = 0x01, GPFrom2 = 0x02 }

        public enum characterTable { UTF8 = 0xFE }

        public enum fontSize { OutlineFont = 0x00 }

        public enum outlineFontType { UserSuppliedFont = 0x01 }

        public int X;
        public int Y;
        public float pixPitchX;
        public float pixPitchY;
        public imageFormat NativeColorFormat;
        public int colorDepth;
        public int Capacity_ImageRam = 0x400000;
        public int Capacity_FROM2 = 0x1000000;
        public int Capacity_GPRAM = 0x100000;
        public int Capacity_GPROM = 0x100000;
        public int FROM2_PageSize = 0x10000;
        public int GPFROM_PageSize = 0x1000;

        public GTModule(string model)
        {
            switch (model)
            {
                case "GT480X272C-C900":
                case "GT480X272A-C903PA":
                    X = 480; Y = 272; pixPitchX = 0.198f; pixPitchY = 0.198f;
                    NativeColorFormat = imageFormat.Color16; colorDepth = 16;
                    break;
                case "GT800X480A-C903P":
                case "GT800X480A-C903PA":
                    X = 800; Y = 480; pixPitchX = 0.1926f; pixPitchY = 0.179f;
                    NativeColorFormat = imageFormat.Color24; colorDepth = 24;
                    break;
                default:
                    Match m = Regex.Match(model ?? "", "GT([0-9]+)X([0-9]+)");
                    X = m.Success ? int.Parse(m.Groups[1].Value) : 800;
                    Y = m.Success ? int.Parse(m.Groups[2].Value) : 480;
                    pixPitchX = 0.2f; pixPitchY = 0.2f;
                    NativeColorFormat = imageFormat.Color16; colorDepth = 16;
                    break;
            }
        }

        // layout gives the byte width of each value in turn (1, 2 or 4; little-endian); spaces are ignored.
        private static byte[] build(out int length, string layout, params int[] values)
        {
            var bytes = new System.Collections.Generic.List<byte>();
            string widths = layout.Replace(" ", "");
            for (int i = 0; i < values.Length; i++)
            {
                for (int k = 0; k < widths[i] - '0'; k++) bytes.Add((byte)(values[i] >> (8 * k)));
            }
            length = bytes.Count;
            return bytes.ToArray();
        }

        public byte[] cursorSet(int x, int y, out int length)
        {
            return build(out length, "1111 22", 0x1F, 0x28, 0x61, 0x01, x, y);
        }

        public byte[] RealtimeBitImageDsiplay(int width, int height, out int length)
        {
            return build(out length, "1111 221", 0x1F, 0x28, 0x66, 0x33, width, height, colorDepth == 16 ? 0x91 : 0x98);
        }

        public byte[] RAMBitImageDefinitionHeader(int address, int size, out int length)
        {
            return build(out length, "1111 44", 0x1F, 0x28, 0x66, 0x30, address, size);
        }

        public byte[] GPMemStoreHeader(int size, GPMemType type, int address, out int length)
        {
            return build(out length, "1111 144", 0x1F, 0x28, 0x65, 0x30, (byte)type, address, size);
        }

        public byte[] TouchSettingPackageDataStoreHeader(int number, out int length)
        {
            return build(out length, "1111 1", 0x1F, 0x4B, 0x70, 0x11, number);
        }

        public byte[] downloadedBitImageDisplay(memory mem, int address, int width, int x, int y, imageFormat format, out int length)
        {
            return build(out length, "1111 142221", 0x1F, 0x28, 0x66, 0x31, (byte)mem, address, width, x, y, (byte)format);
        }

        public byte[] packagedDownloadedBitImageDisplay(memory mem, int address, int index, imageFormat format, out int length)
        {
            return build(out length, "1111 1421", 0x1F, 0x28, 0x66, 0x32, (byte)mem, address, index, (byte)format);
        }

        public byte[] characterTableType(characterTable table, out int length)
        {
            return build(out length, "111", 0x1B, 0x74, (byte)table);
        }

        public byte[] fontSizeSelect(fontSize size, out int length)
        {
            return build(out length, "1111 1", 0x1F, 0x28, 0x67, 0x01, (byte)size);
        }

        public byte[] outlineFontSize(int a, int b, int c, int d, out int length)
        {
            return build(out length, "1111 2222", 0x1F, 0x28, 0x67, 0x06, a, b, c, d);
        }

        public byte[] UserFontAddAndSize(int address, int size, out int length)
        {
            return build(out length, "1111 44", 0x1F, 0x28, 0x67, 0x07, address, size);
        }

        public byte[] outlineFontTypeSelect(outlineFontType type, out int length)
        {
            return build(out length, "1111 1", 0x1F, 0x28, 0x67, 0x08, (byte)type);
        }

        public byte[] userSetupModeIn(out int length)
        {
            return build(out length, "1111 11", 0x1F, 0x28, 0x65, 0x01, 0x49, 0x4E);
        }

        public byte[] userSetupModeOut(out int length)
        {
            return build(out length, "1111 111", 0x1F, 0x28, 0x65, 0x02, 0x4F, 0x55, 0x54);
        }

        public byte[] memorySwSetting(int sw, int data, out int length)
        {
            return build(out length, "1111 11", 0x1F, 0x28, 0x65, 0x03, sw, data);
        }

        public byte[] memorySwRead(int sw, out int length)
        {
            return build(out length, "1111 1", 0x1F, 0x28, 0x65, 0x05, sw);
        }
    }
}
