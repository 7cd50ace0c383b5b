/*
 * Writes a work session to a fixed-width text file. WorkSessionDto copies the session's movements,
 * and ToTxt writes a header record followed by WorkSessionSerializer's output. The serializer uses
 * reflection to pick the RigaMovimentoDto properties marked with CobolParsingDataAttribute,
 * formats each to its declared length and joins them into one 256-character record per movement
 * line.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using WGCommon.Interfaces;

namespace JalriNo.PrisaVia.Dto {
    public class WorkSessionDto {
        private const int RecordVersion = 1;

        private readonly IWorkSession _workSession;
        private const int RecordLength = 256;

        /// <summary>
        /// Movements are copied once here, each linked back to this DTO; Guid, by contrast, reads
        /// through to the session on each call.
        /// </summary>
        public WorkSessionDto(IWorkSession workSession) {
            _workSession = workSession;
            Movimenti = workSession.Movimenti.Select(movimento => new MovimentoDto(movimento, this)).ToArray();
        }

        public MovimentoDto[] Movimenti { get; }
        public String Guid => _workSession.Guid;

        public void ToTxt(String filename) {
            // Header: "#I" padded to 12 columns, then the version as five digits ("#I" + 10 spaces
            // + "00001"), padded with spaces to 256.
            var header = $"{"#I".PadRight(12)}{RecordVersion:D5}".PadRight(RecordLength);
            File.WriteAllText(filename, $"{header}{Environment.NewLine}{new WorkSessionSerializer(this, RecordLength)}");
        }
    }

    public class WorkSessionSerializer {
        private readonly WorkSessionDto _workSessionDto;
        private readonly Int32 _recordLength;

        public WorkSessionSerializer(WorkSessionDto workSessionDto, Int32 recordLength) {
            _workSessionDto = workSessionDto;
            _recordLength = recordLength;
        }

        public override String ToString() {
            // Fields are placed in the order of the attribute's OrderValue, not in declaration
            // order.
            var properties =
                typeof(RigaMovimentoDto).GetProperties()
                                        .Where(p => p.GetCustomAttributes(typeof(CobolParsingDataAttribute), false).Length != 0)
                                        .OrderBy(p => ((CobolParsingDataAttribute)p.GetCustomAttributes(typeof(CobolParsingDataAttribute), false).FirstOrDefault())?.OrderValue)
                                        .ToArray();

            var line = new StringBuilder();
            var righeRecord = new System.Collections.Generic.List<String>();
            foreach (var movimento in _workSessionDto.Movimenti) {
                foreach (var rigaMovimentoDto in movimento.Righe) {
                    line = new StringBuilder();
                    foreach (var propertyInfo in properties) {
                        line.Append(StringToAscii(ValueToStr(rigaMovimentoDto, propertyInfo)));
                    }

                    righeRecord.Add(line.ToString());
                }
            }

            // Each record is padded to the record length and ends with a newline; with no movement
            // lines this returns an empty string, so the file holds only the header.
            return righeRecord.Aggregate("", (accumulator, line1) => accumulator + line1.PadRight(_recordLength) + Environment.NewLine);
        }

        private static String ValueToStr(RigaMovimentoDto rigaMovimentoDto, PropertyInfo propertyInfo) {
            var value = propertyInfo.GetValue(rigaMovimentoDto, null);
            var parsingData = (CobolParsingDataAttribute)propertyInfo.GetCustomAttributes(typeof(CobolParsingDataAttribute), false).FirstOrDefault();
            return AdaptNumericValueWithDecimal(propertyInfo, value, parsingData);
        }

        /// <summary>
        /// A non-ASCII character such as 'è' is replaced with a space rather than dropped, so a
        /// field already padded to its length keeps its width.
        /// </summary>
        private static String StringToAscii(String stringInput) {
            var sReplace = " ";
            return Encoding.ASCII.GetString(
                Encoding.Convert(
                    Encoding.UTF8,
                    Encoding.GetEncoding(Encoding.ASCII.EncodingName, new EncoderReplacementFallback(sReplace), new DecoderExceptionFallback()),
                    Encoding.UTF8.GetBytes(stringInput)));
        }

        private static String AdaptNumericValueWithDecimal(PropertyInfo propertyInfo, Object propertyValue, CobolParsingDataAttribute parsingData) {
            var ret = propertyValue.ToString();
            // Numbers get an implied decimal point, so 12.34 with DecimalLen 2 becomes 1234,
            // written as "0001234" when Len is 7; text is left-aligned and padded with spaces.
            if (IsNumeric(propertyInfo)) {
                var returnValue = Convert.ToDecimal(propertyValue);
                if (parsingData.DecimalLen != 0) {
                    for (var i = 0; i < parsingData.DecimalLen; i++) {
                        returnValue *= 10;
                    }
                }

                // The Int32 cast drops any remaining fraction, so 1.239 with two decimals gives
                // 123.
                ret = $"{(Int32)returnValue}";

                ret = ret.PadLeft(parsingData.Len, '0');
            } else {
                ret = ret.PadRight(parsingData.Len, ' ');
            }

            return ret;
        }

        /// <summary>
        /// Only these six types are formatted as numbers; any other type, nullable ones included,
        /// takes the text branch.
        /// </summary>
        private static Boolean IsNumeric(PropertyInfo property) {
            return property.PropertyType == typeof(float)
                   || property.PropertyType == typeof(double)
                   || property.PropertyType == typeof(int)
                   || property.PropertyType == typeof(decimal)
                   || property.PropertyType == typeof(short)
                   || property.PropertyType == typeof(long);
        }
    }
}
