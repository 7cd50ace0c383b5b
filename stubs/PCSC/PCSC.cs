// Stand-in for the GS PC/SC library (GS.PCSC, GS.SCard, GS.Apdu, GS.Util.Hex) together with the card
// readers and CNS cards it reaches, which this machine lacks. Only the members LibCNS.SmartCard calls.
// The readers are the sub-folders of the folder that the environment variable PCSC_READERS_DIR names
// (no such folder: the PC/SC service is not running). A reader holds a card while its folder has a
// file "ATR" (the answer to reset in hex); the card's files are the other files, found by their path
// of file ids from the master file, e.g. "1000/1003" for the select of 1000 1003. Exchange answers
// SELECT (by path, P1 08) and READ BINARY from those files with ISO 7816-4 status words.
using GS.Apdu;
using GS.SCard;
using GS.SCard.Const;

namespace GS.SCard.Const
{
    public enum SCARD_SCOPE { SCARD_SCOPE_USER = 0 }
}

namespace GS.SCard
{
    public class WinSCardException : Exception
    {
        public WinSCardException(string function, uint status, string name)
            : base($"{function}: {name} (0x{status:X08})")
        {
            WinSCardFunctionName = function;
            Status = status;
        }

        public string WinSCardFunctionName { get; }
        public uint Status { get; }
    }

    public class WinSCard
    {
        public const string ReadersFolderVariable = "PCSC_READERS_DIR";
        private string _folder;

        public string[] ReaderNames { get; private set; }
        public string AtrString { get; private set; }
        /// <summary>Folder of the reader connected to, null when not connected.</summary>
        internal string Reader { get; private set; }

        public void EstablishContext(SCARD_SCOPE scope)
        {
            string folder = Environment.GetEnvironmentVariable(ReadersFolderVariable);
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                throw new WinSCardException("SCardEstablishContext", 0x8010001D, "SCARD_E_NO_SERVICE");
            _folder = folder;
        }

        public void ReleaseContext() => _folder = null;

        public void ListReaders()
        {
            ReaderNames = Directory.GetDirectories(Context("SCardListReaders")).Select(Path.GetFileName).Order().ToArray();
        }

        public void Connect(string readerName)
        {
            string reader = Path.Combine(Context("SCardConnect"), readerName);
            if (!Directory.Exists(reader))
                throw new WinSCardException("SCardConnect", 0x80100009, "SCARD_E_UNKNOWN_READER");
            if (!GetCardPresentState(readerName))
                throw new WinSCardException("SCardConnect", 0x8010000C, "SCARD_E_NO_SMARTCARD");
            AtrString = File.ReadAllText(Path.Combine(reader, "ATR")).Replace(" ", "").Trim().ToUpperInvariant();
            Reader = reader;
        }

        public bool GetCardPresentState(string readerName) => File.Exists(Path.Combine(Context("SCardGetStatusChange"), readerName, "ATR"));

        public void Disconnect() => Reader = null;

        private string Context(string function) =>
            _folder ?? throw new WinSCardException(function, 0x80100003, "SCARD_E_INVALID_HANDLE");
    }
}

namespace GS.PCSC
{
    public class PCSCReader
    {
        private string _currentFile;

        public WinSCard SCard { get; } = new WinSCard();

        public RespApdu Exchange(CmdApdu cmd)
        {
            string reader = SCard.Reader ?? throw new WinSCardException("SCardTransmit", 0x80100003, "SCARD_E_INVALID_HANDLE");
            if (!File.Exists(Path.Combine(reader, "ATR")))
                throw new WinSCardException("SCardTransmit", 0x80100069, "SCARD_W_REMOVED_CARD");
            if (cmd.CLA != 0x00) return new RespApdu(0x6E00);
            switch (cmd.INS)
            {
                case 0xA4: return Select(reader, cmd);
                case 0xB0: return ReadBinary(cmd);
                default: return new RespApdu(0x6D00);
            }
        }

        private RespApdu Select(string reader, CmdApdu cmd)
        {
            if (cmd.P1 != 0x08) return new RespApdu(0x6A86);
            if (cmd.Data == null || cmd.Data.Length == 0 || cmd.Data.Length % 2 != 0 || cmd.Lc != cmd.Data.Length)
                return new RespApdu(0x6700);
            string path = Path.Combine(new[] { reader }.Concat(cmd.Data.Chunk(2).Select(id => Convert.ToHexString(id))).ToArray());
            if (File.Exists(path)) _currentFile = path;
            else if (Directory.Exists(path)) _currentFile = null;
            else return new RespApdu(0x6A82);
            return new RespApdu(0x9000);
        }

        private RespApdu ReadBinary(CmdApdu cmd)
        {
            if (_currentFile == null) return new RespApdu(0x6986);
            byte[] content = File.ReadAllBytes(_currentFile);
            int offset = (cmd.P1 << 8) | cmd.P2, expected = cmd.Le is null or 0 ? 256 : cmd.Le.Value;
            if ((cmd.P1 & 0x80) != 0 || offset >= content.Length) return new RespApdu(0x6B00);
            byte[] data = content.Skip(offset).Take(expected).ToArray();
            return new RespApdu(data.Length < expected ? (ushort)0x6282 : (ushort)0x9000, data);
        }
    }
}

namespace GS.Apdu
{
    public class CmdApdu
    {
        public byte CLA { get; set; }
        public byte INS { get; set; }
        public byte P1 { get; set; }
        public byte P2 { get; set; }
        public int? Lc { get; set; }
        public byte[] Data { get; set; }
        public int? Le { get; set; }
    }

    public class RespApdu
    {
        public RespApdu(ushort sw1sw2, byte[] data = null)
        {
            SW1SW2 = sw1sw2;
            Data = data ?? Array.Empty<byte>();
        }

        public byte[] Data { get; }
        public ushort? SW1SW2 { get; }
    }
}

namespace GS.Util.Hex
{
    public static class HexFormatting
    {
        public static string ToHexString(byte[] data, bool spaced) =>
            string.Join(spaced ? " " : "", (data ?? Array.Empty<byte>()).Select(b => b.ToString("X2")));

        public static string ToHexString(ushort value, bool spaced) => ToHexString(new[] { (byte)(value >> 8), (byte)value }, spaced);
    }
}
