/*
 * Checks UnicodeEncryptor: encrypting the same text twice gives different outputs, each of which
 * decrypts back to the text, and input that is not Base64, or is Base64 but not in the encryptor's
 * format, throws FormatException.
 */
using GALREVAN.Butterfish.Services.Helpers;

namespace GALREVAN.Butterfish.Services.Tests;

public class UnicodeEncryptorTests
{
    [Fact]
    public void EncryptionRoundTripsWithAFreshIvEachTime()
    {
        const string text = "Mẫu prompt: trả lời ngắn gọn";

        var first = UnicodeEncryptor.Encrypt(text);

        Assert.NotEqual(first, UnicodeEncryptor.Encrypt(text));
        Assert.Equal(text, UnicodeEncryptor.Decrypt(first));
    }

    [Fact]
    public void InputNotInItsFormatGivesFormatException()
    {
        Assert.Throws<FormatException>(() => UnicodeEncryptor.Decrypt("not base64!"));
        Assert.Throws<FormatException>(() => UnicodeEncryptor.Decrypt("AAAA"));
    }
}
