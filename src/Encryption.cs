/*
 * Encrypts and decrypts UTF-8 text with AES-CBC and PKCS7 padding, using a key and IV that
 * GenerateKeyMaterial derives by PBKDF2-SHA256 from a password and salt. Encrypt and Decrypt each
 * run the same derivation with the same iteration count, so a ciphertext decrypts only with the
 * exact password and salt strings it was made with. Ciphertext is passed around as Base64, and
 * GenerateRandomData separately supplies random hex strings.
 */
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Text;
using Windows.Storage.Streams;
using Windows.Security.Cryptography;
using Windows.Security.Cryptography.Core;

namespace UniversalApp
{
    class Encryption
    {
        // data hexadecimal encoding
        public static string p = "REPLACE_WITH_HEX_PASSWORD";
        public static string s = "REPLACE_WITH_HEX_SALT";

        /// <summary>
        /// Returns 32 random bytes as 64 hex characters.
        /// </summary>
        public static string GenerateRandomData()
        {
            uint capacity = 32;

            IBuffer randomBuffer;

            // Generate a random number.
            randomBuffer = CryptographicBuffer.GenerateRandom(capacity);

            // Encode the buffer to a hexadecimal string (for display).
            return CryptographicBuffer.EncodeToHexString(randomBuffer);

        }

        public static string Encrypt(string dataToEncrypt, string password, string salt)
        {
            IBuffer keyMaterial, iv;
            // Decrypt uses the same 10000; changing one count without the other derives a
            // different key and IV, so existing ciphertexts would no longer decrypt.
            uint count = 10000; // recommended minimum

            GenerateKeyMaterial(password, salt, count, out keyMaterial, out iv);

            IBuffer data = CryptographicBuffer.ConvertStringToBinary(dataToEncrypt, BinaryStringEncoding.Utf8);

            SymmetricKeyAlgorithmProvider aes = SymmetricKeyAlgorithmProvider.OpenAlgorithm(SymmetricAlgorithmNames.AesCbcPkcs7);
            CryptographicKey aesKey = aes.CreateSymmetricKey(keyMaterial);

            // PKCS7 pads to whole 16-byte blocks: 5 input bytes become 16 (24 Base64 characters),
            // and exactly 16 input bytes become 32 because a full padding block is added.
            IBuffer encryptedBuffer = CryptographicEngine.Encrypt(aesKey, data, iv);

            return CryptographicBuffer.EncodeToBase64String(encryptedBuffer);
        }

        public static string Decrypt(string dataToDecrypt, string password, string salt)
        {
            IBuffer keyMaterial, iv;
            uint count = 10000; // recommended minimum

            GenerateKeyMaterial(password, salt, count, out keyMaterial, out iv);

            SymmetricKeyAlgorithmProvider aes = SymmetricKeyAlgorithmProvider.OpenAlgorithm(SymmetricAlgorithmNames.AesCbcPkcs7);
            CryptographicKey aesKey = aes.CreateSymmetricKey(keyMaterial);

            IBuffer data = CryptographicBuffer.DecodeFromBase64String(dataToDecrypt);
            IBuffer decryptedBuffer = CryptographicEngine.Decrypt(aesKey, data, iv);

            // returned value should be the same as dataToEncrypt (assuming we have the same inputs)
            byte[] result = decryptedBuffer.ToArray();
            // Decodes as UTF-8, the encoding Encrypt used when it turned the input into bytes.
            return System.Text.Encoding.UTF8.GetString(result, 0, result.Length);
        }

        private static void GenerateKeyMaterial(
            string password, string salt, uint iterationCount, out IBuffer keyMaterial, out IBuffer iv)
        {
            // The salt string is taken as its UTF-8 characters, not decoded from hex, so a
            // 64-character hex salt supplies 64 bytes rather than 32.
            IBuffer saltBinary = CryptographicBuffer.ConvertStringToBinary(salt, BinaryStringEncoding.Utf8);
            KeyDerivationParameters pbkdf2Params = KeyDerivationParameters.BuildForPbkdf2(saltBinary, iterationCount);

            KeyDerivationAlgorithmProvider pbkdf2 = KeyDerivationAlgorithmProvider.OpenAlgorithm(KeyDerivationAlgorithmNames.Pbkdf2Sha256);
            IBuffer passwordBuffer = CryptographicBuffer.ConvertStringToBinary(password, BinaryStringEncoding.Utf8);

            CryptographicKey pbkdf2Key = pbkdf2.CreateKey(passwordBuffer);

            int sizeKey = 32;  // 256-bit
            int sizeVector = 16; // 128-bit
            uint totalSize = (uint)(sizeKey + sizeVector);
            // One 48-byte derivation feeds both outputs: bytes 0 to 31 become the AES-256 key and
            // bytes 32 to 47 the IV, so the same password and salt always yield the same IV.
            IBuffer keyIv = CryptographicEngine.DeriveKeyMaterial(pbkdf2Key, pbkdf2Params, totalSize);
            byte[] keyIvBytes = keyIv.ToArray();

            keyMaterial = CryptographicBuffer.CreateFromByteArray(
                keyIvBytes.Take(sizeKey).ToArray());
            iv = CryptographicBuffer.CreateFromByteArray(
                keyIvBytes.Skip(sizeKey).Take(sizeVector).ToArray());
        }
    }
}
