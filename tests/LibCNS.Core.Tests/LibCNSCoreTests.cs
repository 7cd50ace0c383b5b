/*
 * Fake smart-card readers are built as folders under a temp directory whose path reaches the card
 * layer through the readers-folder environment variable. The tests check the text from
 * GetCNSCardData: one ';'-separated entry per card, with entries joined by '|'. They also check
 * the errors for no reader at all and for a reader without a card.
 */
using GS.SCard;
using LibCNS.Common;
using LibCNS.Core;

namespace LibCNS.Core.Tests;

public class LibCNSCoreTests : IDisposable
{
    private readonly string _readers = Directory.CreateTempSubdirectory().FullName;

    public LibCNSCoreTests() => Environment.SetEnvironmentVariable(WinSCard.ReadersFolderVariable, _readers);

    public void Dispose() => Directory.Delete(_readers, true);

    /// <summary>A reader folder; with a serial and/or personal data it holds a card.</summary>
    private void Reader(string name, string serial = null, params string[] dati)
    {
        string reader = Directory.CreateDirectory(Path.Combine(_readers, name)).FullName;
        // With neither a serial nor personal data the folder gets no ATR, so it stands for a
        // reader with no card inserted.
        if (serial == null && dati.Length == 0) return;
        File.WriteAllText(Path.Combine(reader, "ATR"), "3B FF 18 00 FF 81 31 FE 55 00 6B 02 09");
        if (serial != null)
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(reader, "1000")).FullName, "1003"), serial);
        if (dati.Length == 0) return;
        // Each field is prefixed with its length as two hex digits, so "ROSSI" becomes "05ROSSI"
        // and an empty field becomes "00".
        string body = string.Concat(dati.Select(d => $"{d.Length:X2}{d}"));
        // The six-hex-digit prefix counts itself as well: a 20-character body gets "00001A" (26)
        // in front.
        File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(reader, "1100")).FullName, "1102"),
            $"{body.Length + 6:X6}{body}");
    }

    [Fact]
    public void TwoCardsGiveTheSerializedList()
    {
        // The first card has every field filled in.
        Reader("Lettore A", "8039000012345678", "12345", "01022020", "01022026", "ROSSI", "MARIO", "15031970", "M", "", "RSSMRA70C15F205X");
        // Surname and name at their longest put the codice fiscale past the first 255-byte read.
        Reader("Lettore B;2", "8039000012340567", "12345", "01022020", "31122027", new string('B', 160), new string('C', 40),
            "01011980", "F", "170", "BBBCCC80A41F205Z");
        // The empty reader is left out of the result rather than raising the error that
        // ReaderWithoutCardIsReported gets when it is the only reader.
        Reader("Lettore C");

        // In the expected text the reader name "Lettore B;2" appears as "Lettore B 2", since ';'
        // separates the fields.
        Assert.Equal("Lettore A;8039000012345678;RSSMRA70C15F205X;01022026;80380000390000123459|" +
                     "Lettore B 2;8039000012340567;BBBCCC80A41F205Z;31122027;80380000390000123400",
            new LibCNSCore().GetCNSCardData());
    }

    [Fact]
    public void NoReaderIsReported()
    {
        // The exact type Exception is required, not a subclass.
        var ex = Assert.Throws<Exception>(() => new LibCNSCore().GetCNSCardData());
        Assert.Equal("Non è stato rilevato alcun lettore di Smart Card.", ex.Message);
    }

    [Fact]
    public void ReaderWithoutCardIsReported()
    {
        Reader("Lettore vuoto");
        var ex = Assert.Throws<SmartCardException>(() => new LibCNSCore().GetCNSCardData());
        Assert.Equal("Nessuna Tessera inserita o Tessera non valida.", ex.Message);
    }

    [Fact]
    public void CardMissingAFile()
    {
        // Without personal data the card is still listed; without a serial it is dropped.
        Reader("Senza dati", "8039000012345678");
        Reader("Senza seriale", null, "12345", "01022020", "01022026", "ROSSI", "MARIO", "15031970", "M", "", "RSSMRA70C15F205X");

        Assert.Equal("Senza dati;8039000012345678;;;80380000390000123459", new LibCNSCore().GetCNSCardData());
    }
}
