/*
 * Wraps one PCSCReader to list readers, open and close a card connection, and send two fixed ISO
 * 7816 commands, SELECT by path and READ BINARY, returning the raw response APDU. The code needs
 * this order: FindReaders establishes the context and fills ReaderNames, Connect attaches to a
 * reader, the command methods exchange with the card, and Disconnect closes it. Command failures
 * are logged with the full exception and then rethrown, so the caller decides how to recover.
 */
using GS.PCSC;
using GS.Util.Hex;
using log4net;
using System;

namespace LibCNS.SmartCard
{
    internal class PCSCInterface
    {
        private readonly PCSCReader _pcscReader;
        private readonly ILog _log;

        /// <summary>
        /// Reads straight from the PC/SC wrapper, so it holds the list from the last ListReaders
        /// call made in FindReaders.
        /// </summary>
        public string[] ReaderNames { get { return _pcscReader.SCard.ReaderNames; } }

        public PCSCInterface()
        {
            _log = LogManager.GetLogger(GetType().Name);

            // instantiate PCSCReader
            _pcscReader = new PCSCReader();
        }

        /// <summary>
        /// find smartcard readers
        /// </summary>
        public void FindReaders()
        {
            // establish context
            _pcscReader.SCard.EstablishContext(GS.SCard.Const.SCARD_SCOPE.SCARD_SCOPE_USER);

            // list smartcard readers
            _pcscReader.SCard.ListReaders();
            // With no reader found, the context is released before throwing; on success it stays
            // established for the later Connect and exchange calls.
            if (_pcscReader.SCard.ReaderNames == null || _pcscReader.SCard.ReaderNames.Length == 0)
            {
                // release context
                _pcscReader.SCard.ReleaseContext();

                throw new Exception("Non è stato rilevato alcun lettore di Smart Card.");
            }
        }

        /// <summary>
        /// connect to smart card using the passed reader name
        /// </summary>
        /// <param name="readerName"></param>
        public void Connect(string readerName)
        {
            _log.DebugFormat("ReaderName [{0}]", readerName);

            _pcscReader.SCard.Connect(readerName);

            // Card presence and ATR are only logged; nothing here stops on an absent card.
            _log.DebugFormat("Connected. Card present: {0}", _pcscReader.SCard.GetCardPresentState(readerName) ? "yes" : "no");
            _log.DebugFormat("ATR: 0x" + _pcscReader.SCard.AtrString);
        }

        /// <summary>
        /// disconnect.
        /// </summary>
        public void Disconnect()
        {
            _pcscReader.SCard.Disconnect();
        }

        /// <summary>
        /// send apdu for select file
        /// </summary>
        /// <param name="readerName"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public GS.Apdu.RespApdu SendAPDU_SELECT(string readerName, byte[] filePath)
        {
            try
            {
                // readerName appears only in log messages; the command itself goes through the
                // single PCSCReader.
                _log.DebugFormat("SendAPDU_SELECT(): readerName[{0}] filePath[{1}]", readerName, HexFormatting.ToHexString(filePath, false));

                // Lc is fixed at 4 to match the four-byte paths CNSReader passes, so a path of
                // another length would not match its declared length.
                GS.Apdu.CmdApdu cmdApdu = new GS.Apdu.CmdApdu()
                {
                    CLA = 0x00,
                    INS = 0xa4,
                    P1 = 0x08,
                    P2 = 0x00,
                    Lc = 0x04,
                    Data = filePath,
                    Le = 0x00,
                };

                var respApdu = _pcscReader.Exchange(cmdApdu);

                _log.DebugFormat("Response: {0}", HexFormatting.ToHexString(respApdu.SW1SW2.Value, true));
                _log.DebugFormat("Data: {0}", HexFormatting.ToHexString(respApdu.Data, true));

                return respApdu;
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("SendAPDU_SELECT(): readerName[{0}] {1}", readerName, ex);
                // Rethrown after logging, so CNSReader's handlers still receive the
                // WinSCardException or other error.
                throw;
            }
        }

        /// <summary>
        /// send apdu per read binary
        /// </summary>
        /// <param name="readerName"></param>
        /// <param name="bytesToRead"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        public GS.Apdu.RespApdu SendAPDU_READBINARY(string readerName, byte bytesToRead, int offset = 0)
        {
            try
            {
                _log.DebugFormat("SendAPDU_READBINARY(): readerName[{0}]", readerName);

                // The offset is split big-endian across P1 and P2, so only its low 16 bits are
                // sent: offset 2040 = 0x07F8 gives P1 0x07 and P2 0xF8. Le requests bytesToRead
                // bytes, at most 255 because it is a byte.
                GS.Apdu.CmdApdu cmdApdu = new GS.Apdu.CmdApdu()
                {
                    CLA = 0x00,
                    INS = 0xb0,
                    P1 = (byte)(offset >> 8), // offset high byte
                    P2 = (byte)(offset & 0xff), // offset low byte
                    Le = bytesToRead,
                };

                var respApdu = _pcscReader.Exchange(cmdApdu);

                _log.DebugFormat("Response: {0}", HexFormatting.ToHexString(respApdu.SW1SW2.Value, true));
                _log.DebugFormat("Data: {0}", HexFormatting.ToHexString(respApdu.Data, true));

                return respApdu;
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("SendAPDU_READBINARY(): readerName[{0}] {1}", readerName, ex);
                // Rethrown after logging for the same reason as in SendAPDU_SELECT: the calling
                // read method handles it.
                throw;
            }
        }
    }
}
