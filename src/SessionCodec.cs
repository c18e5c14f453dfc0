/*
 * Turns a hex string into bytes, XORs them in place with a keystream made by AES-encrypting
 * counter blocks under a fixed key and IV, and returns the result as uppercase hex. Encode and
 * Decode run the same steps, so running one on the other's output restores the input, since XOR
 * with the same keystream cancels out. RunAesCounter builds the keystream, Xor applies it, and the
 * Base16 helpers convert at both ends.
 */
using System;
using System.Text;

namespace PreSessionValidator
{
    class SessionCodec
    {
        internal static string Encode(string str)
        {
             // The input must already be hex: an odd length throws, and an empty string gives an
             // empty result.
             byte[] byEncrypted = Base16Decode(str);

            byte[] byKey = null;
            byte[] byIV = null;

            string StrKey = "AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA=";
            string StrIV = "AAAAAAAAAAAAAAAAAAAAAA==";

            byKey = Convert.FromBase64String(StrKey);
            byIV = Convert.FromBase64String(StrIV);

            //encrypt/decrypt the data
            RunAesCounter(ref byKey, ref byIV, byEncrypted);

            // return the encrypted data as a hex string
            return Base16Encode(byEncrypted);

        }

        internal static string Decode(string str)
        {
            byte[] byEncrypted = Base16Decode(str);

            byte[] byKey = null;
            byte[] byIV = null;

            string StrKey = "AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA=";
            string StrIV = "AAAAAAAAAAAAAAAAAAAAAA==";

            byKey = Convert.FromBase64String(StrKey);
            byIV = Convert.FromBase64String(StrIV);

            //encrypt/decrypt the data
            RunAesCounter(ref byKey, ref byIV, byEncrypted);

            // return the decrypted data as a hex string
            return Base16Encode(byEncrypted);
        }

        /// <summary>
        /// Key and IV are passed by ref so that a null one is replaced by a generated value and
        /// handed back; both callers here pass non-null arrays.
        /// </summary>
        private static void RunAesCounter(ref byte[] key, ref byte[] iv, byte[] value)
        {
            using var provider = new System.Security.Cryptography.AesManaged();
            if (key == null)
            {
                provider.GenerateKey();
                key = provider.Key;
            }
            else provider.Key = key;

            if (iv == null)
            {
                provider.GenerateIV();
                iv = provider.IV;
            }
            else provider.IV = iv;

            using var encryptor = provider.CreateEncryptor();

            // AES reports BlockSize in bits (128), and that number sets both the stride and the
            // buffer size, so 20 bytes of data take one pass.
            for (int offset = 0; offset < value.Length; offset += provider.BlockSize)
            {
                var stream = new byte[provider.BlockSize];
                // The block's first 8 bytes hold offset plus data length in machine byte order;
                // for 20 bytes the first counter is 20.
                Buffer.BlockCopy(BitConverter.GetBytes((long)(offset + value.Length)), 0, stream, 0, 8);
                stream = encryptor.TransformFinalBlock(stream, 0, stream.Length);

                Xor(value, stream, offset);
            }
        }

        private static void Xor(byte[] target, byte[] xorWith, int offset)
        {
            // The count is clipped so the last stretch never runs past either array; 20 data bytes
            // at offset 0 XOR only 20 keystream bytes.
            var count = Math.Min(target.Length - offset, xorWith.Length);
            for (var index = 0; index < count; index++)
                target[index + offset] = (byte)(target[index + offset] ^ xorWith[index]);
        }

        private static string Base16Encode(byte[] value)
        {
            if (value == null) return null;
            if (value.Length == 0) return string.Empty;

            var result = new System.Text.StringBuilder(value.Length * 2);
            for (int index = 0; index < value.Length; index++)
                result.Append(value[index].ToString("X2"));

            return result.ToString();
        }

        private static byte[] Base16Decode(string value)
        {
            if (value == null) return null;
            if (value.Length == 0) return new byte[0];
            // Two hex digits make one byte, so "0AFF" gives {0x0A, 0xFF}; a non-hex pair makes
            // int.Parse throw.
            if (value.Length % 2 != 0) throw new ArgumentOutOfRangeException("value");

            var result = new byte[value.Length / 2];
            for (int index = 0; index < value.Length; index += 2)
            {
                var substring = value.Substring(index, 2);
                result[index / 2] = (byte)int.Parse(substring, System.Globalization.NumberStyles.HexNumber);
            }

            return result;
        }

    }
}
