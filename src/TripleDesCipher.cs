/// <summary>
/// Converts strings to and from Triple DES ciphertext, using the UTF-8 bytes of a key string, ECB
/// mode and PKCS7 padding. EncryptText turns UTF-8 text into Base64 ciphertext. DecryptText
/// reverses this, first passing its input through NormalizeBase64. A round trip needs the same key
/// string in both calls. Each call builds and clears its own provider, so no state is shared.
/// </summary>
public class TripleDesCipher {
    public static string DecryptText(string text, string key) {
        System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
        byte[] keyBytes = System.Text.Encoding.UTF8.GetBytes(key);
        System.Security.Cryptography.TripleDESCryptoServiceProvider tripleDes = new System.Security.Cryptography.TripleDESCryptoServiceProvider();
        // The key string must encode to 16 or 24 bytes, or the Key setter throws.
        tripleDes.Key = keyBytes;
        tripleDes.Mode = System.Security.Cryptography.CipherMode.ECB;
        tripleDes.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
        byte[] input = NormalizeBase64(text);
        byte[] result;
        try {
            System.Security.Cryptography.ICryptoTransform transform = tripleDes.CreateDecryptor();
            result = transform.TransformFinalBlock(input, 0, input.Length);
        } finally {
            // Runs even when a wrong key makes the padding check throw.
            tripleDes.Clear();
        }
        return encoding.GetString(result);
    }
    private static byte[] NormalizeBase64(string text) {
        // Treats spaces as '+'.
        string normalized = text.Trim().Replace(" ", "+");
        if (normalized.Length % 4 > 0) {
            // Pads to a multiple of four, e.g. length 10 gives 10 + 4 - 2 = 12 with two '='.
            normalized = normalized.PadRight(normalized.Length + 4 - normalized.Length % 4, '=');
        }
        return System.Convert.FromBase64String(normalized);
    }
    public static string EncryptText(string text, string key) {
        System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
        byte[] keyBytes = System.Text.Encoding.UTF8.GetBytes(key);
        System.Security.Cryptography.TripleDESCryptoServiceProvider tripleDes = new System.Security.Cryptography.TripleDESCryptoServiceProvider();
        tripleDes.Key = keyBytes;
        tripleDes.Mode = System.Security.Cryptography.CipherMode.ECB;
        tripleDes.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
        byte[] input = encoding.GetBytes(text);
        byte[] result;
        try {
            System.Security.Cryptography.ICryptoTransform transform = tripleDes.CreateEncryptor();
            result = transform.TransformFinalBlock(input, 0, input.Length);
        } finally {
            tripleDes.Clear();
        }
        return System.Convert.ToBase64String(result);
    }
}
