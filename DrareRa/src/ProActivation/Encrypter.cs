using System;
using System.Collections.Generic;
using System.IO;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Encodings;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.OpenSsl;

namespace DrareRa.ProActivation
{
    /// <summary>
    /// RSA with PKCS#1 padding used in reverse: encrypt with the private key, decrypt with the
    /// public key, so that only the key holder can issue licences.
    /// </summary>
    public class Encrypter
    {
        /// <summary>
        /// Performs an RSA encryption of the plaintext using the privateKey.
        /// </summary>
        /// <param name="plainText">The text to encrypt</param>
        /// <param name="rsaPrivateKey">The private key in a Pem format - openSSL generated</param>
        /// <returns>The encrypted text</returns>
        public String Encrypt(String plainText, string rsaPrivateKey)
        {
            AsymmetricCipherKeyPair keyPair;
            using (var reader = new StringReader(rsaPrivateKey))
            {
                // The PEM must hold a full key pair; a file with only a public key fails this
                // cast.
                keyPair = (AsymmetricCipherKeyPair)new PemReader(reader).ReadObject();
            }

            var processor = new Pkcs1Encoding(new RsaEngine());
            processor.Init(true, keyPair.Private);

            // RSA works on fixed-size blocks, so long text is split; with a 2048-bit key and
            // PKCS#1 each input block is at most 245 bytes.
            List<byte> outputBytes = processBlocks(System.Text.Encoding.UTF8.GetBytes(plainText), processor);
            return Convert.ToBase64String(outputBytes.ToArray());
        }

        /// <summary>
        /// Performs an RSA Decryption using the public key and the cypherText.
        /// </summary>
        /// <param name="cypherText">The encrypted text</param>
        /// <param name="rsaPublicKey">The public part of the PEM RSA key</param>
        public string Decrypt(String cypherText, string rsaPublicKey)
        {
            AsymmetricKeyParameter publicKey = (AsymmetricKeyParameter)new PemReader(new StringReader(rsaPublicKey)).ReadObject();

            var processor = new Pkcs1Encoding(new RsaEngine());
            processor.Init(false, publicKey);

            // On decryption the input block size equals the key size (256 bytes for 2048 bits), so
            // the Base64 text must be a whole number of blocks.
            List<byte> decryptedBytes = processBlocks(Convert.FromBase64String(cypherText), processor);
            return System.Text.Encoding.UTF8.GetString(decryptedBytes.ToArray());
        }

        /// <summary>
        /// Gets the publicKey from a privateKey
        /// </summary>
        public string GetPublicKeyFromPrivateKey(string privateKey)
        {
            using (TextReader tr = new StringReader(privateKey))
            {
                using (TextWriter wr = new StringWriter())
                {
                    AsymmetricCipherKeyPair keyPair = (AsymmetricCipherKeyPair)new PemReader(tr).ReadObject();
                    PemWriter pemWriter = new PemWriter(wr);
                    pemWriter.WriteObject(keyPair.Public);
                    pemWriter.Writer.Flush();
                    return wr.ToString();
                }
            }
        }

        /// <summary>
        /// For each chunk of up to GetInputBlockSize bytes, the outputs are concatenated; empty
        /// input gives empty output.
        /// </summary>
        private static List<byte> processBlocks(byte[] input, IAsymmetricBlockCipher engine)
        {
            // Process in blocks

            int totalInputSize = input.Length;
            int blockSize = engine.GetInputBlockSize();

            List<byte> outputBytes = new List<byte>();
            for (int index = 0; (index < totalInputSize); index += blockSize)
            {
                // The last block may be short, e.g. 600 bytes at 245 per block gives 245, 245,
                // 110.
                int blockInputSize = Math.Min(blockSize, totalInputSize - index);
                outputBytes.AddRange(engine.ProcessBlock(input, index, blockInputSize));
            }

            return outputBytes;
        }
    }
}
