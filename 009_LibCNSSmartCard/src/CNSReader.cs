/*
 * Enumerates the PC/SC readers, connects to each in turn, and reads a serial-number file and a
 * personal-data file from the card in it. The personal data is decoded from length-prefixed ASCII
 * hex fields. A card is kept only if its serial could be read, and from that serial a 20-digit
 * identifier is built with a doubling check digit. All card access goes through one shared
 * PCSCInterface, so the order is FindReaders, then per reader Connect, SELECT and READ BINARY
 * exchanges, and Disconnect. Read failures are logged and swallowed step by step, leaving partly
 * filled results instead of exceptions.
 */
using LibCNS.Common;
using LibCNS.Domain;
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace LibCNS.SmartCard
{
    /// <summary>
    /// cns api
    /// </summary>
    public class CNSReader : ISmartCardReader<CNSCardData>
    {
        /// <summary>
        /// Single PC/SC session shared by every read; one reader at a time is connected, from
        /// Connect to the Disconnect in ReadSmartCardData.
        /// </summary>
        private readonly PCSCInterface _pcscInterface;
        private readonly ILog _log;

        public CNSReader()
        {
            _log = LogManager.GetLogger(GetType().Name);

            _pcscInterface = new PCSCInterface();
        }

        /// <summary>
        /// get smart card data
        /// </summary>
        /// <returns></returns>
        public List<CNSCardData> GetSmartCardData()
        {
            // Throws before any card is touched when no reader is found; otherwise it fills the
            // ReaderNames that the loop below walks.
            _pcscInterface.FindReaders();

            var result = GetDataFromAllReaders();

            // Readers whose serial could not be read are already dropped, so an empty list means
            // no usable card in any reader.
            if (result.Count == 0)
            {
                throw new SmartCardException("Nessuna Tessera inserita o Tessera non valida.");
            }

            return result;
        }

        /// <summary>
        /// get data from all readers
        /// </summary>
        /// <returns></returns>
        private List<CNSCardData> GetDataFromAllReaders()
        {
            var result = new List<CNSCardData>();

            foreach (var readerName in _pcscInterface.ReaderNames)
            {
                // SerialNumber (iccid) è il dato più importante, se non presente nulla ne vale la pena leggere altri dati dalla card
                var cnsCardData = ReadSmartCardData(readerName);
                // A failed Connect leaves SerialNumber null, so that reader is filtered out here
                // even though ReaderName is set.
                if (!string.IsNullOrEmpty(cnsCardData.SerialNumber))
                {
                    result.Add(cnsCardData);
                }
            }

            return result;
        }

        /// <summary>
        /// get data from single reader
        /// </summary>
        /// <param name="readerName"></param>
        /// <returns></returns>
        private CNSCardData ReadSmartCardData(string readerName)
        {
            var result = new CNSCardData()
            {
                ReaderName = readerName,
            };

            // The read helpers catch their own errors, so mostly Connect and DatiPersonaliCNS
            // failures land in these handlers; they stop the remaining steps, keep the fields
            // already set, and are only logged.
            try
            {
                _pcscInterface.Connect(readerName);

                result.SerialNumber = ReadSerialNumber(readerName);
                // Runs even when the serial is null, since ReadSerialNumber reports failure by
                // returning null rather than throwing.
                result.DatiPersonali = new DatiPersonaliCNS(ReadDatiPersonali(readerName));
                // A null or short serial yields an empty string here instead of an identifier.
                result.NumeroIdentificativo = GetNumeroIdentificativo(result.SerialNumber);
            }
            catch (GS.SCard.WinSCardException winscard)
            {
                _log.DebugFormat("### WinSCardException: {0} ({1}): {2}", winscard.WinSCardFunctionName, "0x"+winscard.Status.ToString("X08"), winscard.Message);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("ReadSmartCardData(): readerName[{0}] {1}", readerName, ex.Message);
            }
            finally
            {
                // Runs on every path, so the connection is closed before the next reader is tried
                // with the same PCSCInterface.
                _pcscInterface.Disconnect();
            }

            return result;
        }

        /// <summary>
        /// read serial number
        /// </summary>
        /// <param name="readerName"></param>
        /// <returns></returns>
        private string ReadSerialNumber(string readerName)
        {
            string result = null;

            try
            {
                var respApdu = _pcscInterface.SendAPDU_SELECT(readerName, new byte[] { 0x10, 0x00, 0x10, 0x03 });
                // 0x9000 is the ISO 7816 success status; any other status leaves the result null.
                if (respApdu.SW1SW2 == 0x9000)
                {
                    // Reads 0x10 = 16 bytes from offset 0, which is also the minimum length
                    // GetNumeroIdentificativo accepts.
                    respApdu = _pcscInterface.SendAPDU_READBINARY(readerName, 0x10, 0);
                    result = ASCIIEncoding.ASCII.GetString(respApdu.Data);

                    _log.DebugFormat("ReadSerialNumber(): result[{0}]", result);
                }
            }
            catch (GS.SCard.WinSCardException winscard)
            {
                _log.DebugFormat("### WinSCardException: {0} ({1}): {2}", winscard.WinSCardFunctionName, "0x"+winscard.Status.ToString("X08"), winscard.Message);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("ReadSerialNumber(): readerName[{0}] {1}", readerName, ex.Message);
            }

            // Null means the file could not be selected or read.
            return result;
        }

        /// <summary>
        /// read dati personali
        /// </summary>
        /// <param name="readerName"></param>
        /// <returns></returns>
        private string[] ReadDatiPersonali(string readerName)
        {
            var result = new List<string>();

            try
            {
                var respApdu = _pcscInterface.SendAPDU_SELECT(readerName, new byte[] { 0x11, 0x00, 0x11, 0x02 });
                if (respApdu.SW1SW2 == 0x9000)
                {
                    using (var stream = new MemoryStream())
                    {
                        // The file is read as two 255-byte chunks at offsets 0 and 255, so at most
                        // 510 bytes reach the decoder.
                        respApdu = _pcscInterface.SendAPDU_READBINARY(readerName, 0xff, 0);
                        stream.Write(respApdu.Data, 0, respApdu.Data.Length);

                        respApdu = _pcscInterface.SendAPDU_READBINARY(readerName, 0xff, 0xff);
                        stream.Write(respApdu.Data, 0, respApdu.Data.Length);

                        // result is replaced only after decoding succeeds, so a malformed record
                        // gives an empty array rather than a partial one.
                        result = DecodeDatiPersonali(stream.ToArray());

                        _log.DebugFormat("ReadDatiPersonali(): listValues[{0}]", string.Join("|", result.ToArray()));
                    }
                }
            }
            catch (GS.SCard.WinSCardException winscard)
            {
                _log.DebugFormat("### WinSCardException: {0} ({1}): {2}", winscard.WinSCardFunctionName, "0x" + winscard.Status.ToString("X08"), winscard.Message);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("ReadDatiPersonali(): readerName[{0}] {1}", readerName, ex.Message);
            }

            return result.ToArray();
        }

        /// <summary>
        /// Parses an ASCII record: six hex characters give the total length including themselves,
        /// then each field is two hex characters of length followed by that many characters. Bytes
        /// past the total length are ignored. Example: "00000E04ROSS00" has total 0x0E = 14 and
        /// yields "ROSS" (index 6 to 12) then an empty string (index 12 to 14), stopping at 14.
        /// </summary>
        private List<string> DecodeDatiPersonali(byte[] data)
        {
            var listValues = new List<string>();

            int totallen = int.Parse(ASCIIEncoding.ASCII.GetString(data, 0, 6), System.Globalization.NumberStyles.HexNumber);

            var str = ASCIIEncoding.ASCII.GetString(data, 0, totallen);
            int index = 6; // start offset
            // A field length that runs past the total makes Substring throw, which
            // ReadDatiPersonali catches and logs.
            while (index < str.Length)
            {
                var larr = str.Substring(index, 2);
                int len = int.Parse(larr, System.Globalization.NumberStyles.HexNumber);
                var val = str.Substring(index + 2, len);

                index += 2 + len;

                listValues.Add(val);
            }

            return listValues;
        }

        /// <summary>
        /// Reads a file in 255-byte steps at offsets 0, 255, up to 2040, which is nine reads of up
        /// to 2295 bytes in all. It parses the concatenated bytes as one X509Certificate2 and
        /// returns null on a non-success status or any exception.
        /// </summary>
        private X509Certificate2 ReadCertificate(string readerName)
        {
            try
            {
                var respApdu = _pcscInterface.SendAPDU_SELECT(readerName, new byte[] { 0x11, 0x00, 0x11, 0x01 });
                if (respApdu.SW1SW2 == 0x9000)
                {
                    using (var stream = new MemoryStream())
                    {
                        int offset = 0;
                        byte bytesToRead = 0xff;
                        while (offset < 2048)
                        {
                            respApdu = _pcscInterface.SendAPDU_READBINARY(readerName, bytesToRead, offset);
                            stream.Write(respApdu.Data, 0, respApdu.Data.Length);

                            offset += bytesToRead;
                        }

                        X509Certificate2 cert = new X509Certificate2(stream.ToArray());

                        _log.DebugFormat("ReadCertificate(): Common Name[{0}]", cert.GetNameInfo(X509NameType.DnsName, false));

                        return cert;
                    }
                }
            }
            catch (GS.SCard.WinSCardException winscard)
            {
                _log.DebugFormat("### WinSCardException: {0} ({1}): {2}", winscard.WinSCardFunctionName, "0x" + winscard.Status.ToString("X08"), winscard.Message);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("ReadCertificate(): readerName[{0}] {1}", readerName, ex.Message);
            }

            return null;
        }

        /// <summary>
        /// get numero identificativo da serial number
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        /// <remarks>
        /// https://www.crs.lombardia.it/HtmlPage.aspx?theme=linee-guida&htmlType=cns-numero-identificativo-cns
        /// </remarks>
        private string GetNumeroIdentificativo(string serialNumber)
        {
            // Serials shorter than the 16 characters ReadSerialNumber requests give an empty
            // identifier.
            if (string.IsNullOrEmpty(serialNumber) || serialNumber.Length < 16)
                return string.Empty;

            string result = "80"; // tre cifre complete di inizio

            // A-E-T = CNS
            result += "380";
            // For serial "0123456789012345", characters 1 to 3 give "00123" here and characters 4
            // to 12 give "456789012" below. Before the check digit the result is then
            // "8038000123456789012", 19 digits; characters 0 and 13 to 15 are not used.
            result += "00" + serialNumber.Substring(1, 3); // 000Maaa 
            result += serialNumber.Substring(4, 9);  // numero a 9 cifre

            // cifra di controllo
            result += CalculateCNSCheckDigit(result);

            return result;
        }

        /// <summary>
        /// calcola check digit numero identificativo
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private string CalculateCNSCheckDigit(string input)
        {
            if (string.IsNullOrEmpty(input))
                return string.Empty;

            // Each character becomes its numeric value by subtracting '0'.
            var digits = input.Select((c, i) => c - '0').ToList();
            // Digits at even positions, counting from 0 at the left, are doubled, and 9 is taken
            // off when the double exceeds 9; odd positions are added unchanged. Example: "79"
            // gives 14 - 9 = 5, plus 9, for a sum of 14.
            int sum = digits.Where((item, index) => index % 2 == 0)
                            .Sum(n => n * 2 < 10 ? n * 2 : n * 2 - 9);
            sum += digits.Where((item, index) => index % 2 != 0).Sum();

            // Returns the amount that lifts the sum to a multiple of 10: 6 for a sum of 14, and 0
            // for a sum of 20.
            return (sum % 10 == 0 ? 0 : (10 - sum % 10)).ToString();
        }

    }
}
