/*
 * Encrypts and decrypts strings with AES under a fixed key, producing Base64 text that carries its
 * own IV. Encrypt writes the text through a CryptoStream, then puts the random per-call IV in
 * front of the ciphertext. Decrypt splits that prefix off by the block size, so both methods must
 * agree on this layout and key. Null or empty input passes through both unchanged.
 */
using System.Security.Cryptography;
using System.Text;

namespace GALREVAN.Butterfish.Services.Helpers;

public class UnicodeEncryptor
{
    private const string Key = "REPLACE_WITH_KEY";
    private const string IVKey = "REPLACE_WITH_IV_KEY";
    public static string Encrypt(string input)
    {
        if (String.IsNullOrEmpty(input))
        {
            return input;
        }
        using (Aes aesAlg = Aes.Create())
        {
            // The key is the UTF-8 bytes of the constant, so its byte length must be a valid AES
            // key size (16, 24 or 32) or CreateEncryptor throws.
            byte[] keyBytes = Encoding.UTF8.GetBytes(Key);
            // Aes.Create supplies a fresh random IV, so encrypting the same text twice gives
            // different output.
            byte[] ivBytes = aesAlg.IV;

            using (ICryptoTransform encryptor = aesAlg.CreateEncryptor(keyBytes, ivBytes))
            {
                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        // Disposing the writer closes the CryptoStream, which writes the final
                        // padded block; reading msEncrypt before this block ends would miss it,
                        // and ToArray still works after the stream is closed.
                        using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                        {
                            swEncrypt.Write(input);
                        }

                        var encryptedBytes = msEncrypt.ToArray();
                        // Layout is the 16-byte IV followed by the ciphertext. Example: a
                        // 5-character ASCII input pads to one 16-byte block, giving 32 bytes and
                        // 44 Base64 characters.
                        var combinedBytes = new byte[ivBytes.Length + encryptedBytes.Length];
                        Array.Copy(ivBytes, 0, combinedBytes, 0, ivBytes.Length);
                        Array.Copy(encryptedBytes, 0, combinedBytes, ivBytes.Length, encryptedBytes.Length);
                        return Convert.ToBase64String(combinedBytes);
                    }
                }
            }
        }
    }

    public static string Decrypt(string input)
    {
        if (String.IsNullOrEmpty(input))
        {
            return input;
        }
        
        // Outside the try, so malformed Base64 surfaces as Convert's own FormatException rather
        // than the wrapped one below.
        byte[] combinedBytes = Convert.FromBase64String(input);
        
        try
        {
            using (Aes aesAlg = Aes.Create())
            {
                byte[] keyBytes = Encoding.UTF8.GetBytes(Key);
                // Extract the IV and ciphertext from the combined byte array
                byte[] ivBytes = new byte[aesAlg.BlockSize / 8];
                // BlockSize is 128 bits, so the first 16 bytes are the IV; input shorter than 16
                // bytes makes this length negative and throws, which the catch turns into
                // FormatException.
                byte[] encryptedBytes = new byte[combinedBytes.Length - ivBytes.Length];
                Array.Copy(combinedBytes, ivBytes, ivBytes.Length);
                Array.Copy(combinedBytes, ivBytes.Length, encryptedBytes, 0, encryptedBytes.Length);
                
                using (ICryptoTransform decryptor = aesAlg.CreateDecryptor(keyBytes, ivBytes))
                {
                    using (MemoryStream msDecrypt = new MemoryStream(encryptedBytes))
                    {
                        using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                        {
                            using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                            {
                                // A wrong key or damaged ciphertext typically fails padding
                                // removal here; any exception is rethrown as
                                // FormatException("Invalid input") without the inner exception.
                                return srDecrypt.ReadToEnd();
                            }
                        }
                    }
                }
            }
        }
        catch (Exception)
        {
            throw new FormatException("Invalid input");
        }
    }
}
