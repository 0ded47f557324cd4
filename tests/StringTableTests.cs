/*
 * Checks StringTable only through round trips and observable behaviour. Text sealed with
 * EncryptBase64 differs from its input and decrypts back, and DecryptLineBreaks reads a carrier of
 * line breaks and spaces. The StringTable.噵 format keeps the day while dropping the time of day.
 */
using Xunit;

/// <summary>The game's hidden-string table, checked by round trips and behaviour only.</summary>
public class StringTableTests
{
    [Fact]
    public void EncryptBase64RoundTripsAnyText()
    {
        foreach (string text in new[] { "a", "coins: 150 / best 300", "Ünïcödé ✈ 飛行機" })
        {
            string sealedText = StringTable.EncryptBase64(text);
            Assert.NotEqual(text, sealedText);
            Assert.Equal(text, StringTable.DecryptBase64(sealedText));
        }
        // Empty input to EncryptBase64 and text that is not Base64 both give null instead of
        // throwing.
        Assert.Null(StringTable.EncryptBase64(""));
        Assert.Null(StringTable.DecryptBase64("not base64!"));
    }

    [Fact]
    public void DecryptLineBreaksReadsTheBitsItsSchemeCarries()
    {
        // The scheme carries one bit a character: a line break is 1, anything else 0.
        byte[] data = System.Convert.FromBase64String(StringTable.EncryptBase64("fever x3"));
        var carrier = new System.Text.StringBuilder();
        // Each byte is spread low bit first into eight characters, so a byte 5 (bits 1, 0, 1, then
        // five 0s) becomes newline, space, newline and five spaces.
        foreach (byte b in data)
            for (int bit = 0; bit < 8; bit++) carrier.Append((b >> bit & 1) == 1 ? '\n' : ' ');
        Assert.Equal("fever x3", StringTable.DecryptLineBreaks(carrier.ToString()));
    }

    [Fact]
    public void TheDayStampEntryParsesBackToItsDayAndTellsDaysApart()
    {
        var day = new System.DateTime(2026, 12, 14, 9, 30, 0);
        string stamp = day.ToString(StringTable.噵);
        // Parsing the stamp gives back only the date, so 09:30 plus 10 hours keeps the same stamp
        // while one more day changes it.
        Assert.Equal(day.Date, System.DateTime.ParseExact(stamp, StringTable.噵, null));
        Assert.Equal(stamp, day.AddHours(10).ToString(StringTable.噵));
        Assert.NotEqual(stamp, day.AddDays(1).ToString(StringTable.噵));
    }
}
