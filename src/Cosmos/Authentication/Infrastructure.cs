/*
 * Persists a login's refresh token as an encrypted file and routes logging to AppUtils.
 * RefreshTokenClass.ToFile serializes itself to JSON and hands the bytes to
 * MemoryProtection.WriteProtectedData, which encrypts them with ProtectedData under the current
 * user, using entropy hashed from GetDeviceID and SEQUENCE. FromFile reverses this path. Because
 * both directions rebuild the same entropy, a file can be read back only by the same Windows user
 * with the same GetDeviceID result and SEQUENCE. AppUtilsLogger lets Microsoft.Extensions.Logging
 * callers write through AppUtils.
 */
using Microsoft.Extensions.Logging;

using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Calnoza.WinForms;
using Newtonsoft.Json;
using Cosmos.Security.Contracts.Get;

namespace Cosmos.Authentication {
    /// <summary>
    /// Acts as both provider and logger, so every category shares this single stateless instance.
    /// </summary>
    public class AppUtilsLogger : ILoggerProvider, IDisposable, ILogger {
        public ILogger CreateLogger(string categoryName) {
            return this;
        }

        public void Dispose() {

        }

        /// <summary>
        /// Scopes are not supported; callers get null back.
        /// </summary>
        public IDisposable BeginScope<TState>(TState state) {
            return null;
        }

        /// <summary>
        /// Every level reports as enabled, so filtering happens only in the switch below.
        /// </summary>
        public bool IsEnabled(LogLevel logLevel) {
            return true;
        }

        /// <summary>
        /// The message comes from state.ToString() and formatter is never called. Trace and None
        /// match no case and produce no output. Only Error, Critical and Warning pass the exception
        /// on.
        /// </summary>
        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter) {
            string message = state?.ToString();

            switch (logLevel) {
                case LogLevel.Error:
                case LogLevel.Critical:
                    AppUtils.LogError(message, exception);
                    break;

                case LogLevel.Debug:
                    AppUtils.LogDebug(message);
                    break;

                case LogLevel.Information:
                    AppUtils.LogInfo(message);
                    break;

                case LogLevel.Warning:
                    AppUtils.LogWarning(message, exception);
                    break;
            }
        }
    }

    public class LoginResult {
        public LoginResultStatus Status { get; set; }

        public ActiveLogin ActiveLogin { get; set; }

        public string Error { get; set; }
    }

    public partial class MemoryProtection {

        private const string SEQUENCE = "ENTROPY-SEQUENCE-PLACEHOLDER";

        public static void WriteProtectedData(string filename, byte[] toEncrypt) {
            WriteProtectedData(filename, toEncrypt, CreateEntropy());
        }

        public static byte[] ReadProtectedData(string filename) {
            return ReadProtectedData(filename, CreateEntropy());
        }

        /// <summary>
        /// FileMode.Create truncates any existing file, so the file ends up holding exactly one
        /// encrypted blob.
        /// </summary>
        private static void WriteProtectedData(string filename, byte[] toEncrypt, byte[] entropy) {
            int length;

            using (FileStream fs = new FileStream(filename, FileMode.Create)) {
                length = EncryptDataToStream(toEncrypt, entropy, DataProtectionScope.CurrentUser, fs);
                fs.Close();
            }
        }

        private static byte[] ReadProtectedData(string filename, byte[] entropy) {
            byte[] decrypted;

            FileInfo fi = new FileInfo(filename);

            // The whole file length is taken as the ciphertext length, which relies on
            // WriteProtectedData having written nothing else.
            using (FileStream fs = new FileStream(filename, FileMode.Open)) {
                decrypted = DecryptDataFromStream(entropy, DataProtectionScope.CurrentUser, fs, (Int32)fi.Length);
                fs.Close();
            }

            return decrypted;
        }

        public static void Run() {
            // "ThisIsSomeData16" is 16 bytes, which meets ProtectedMemory's rule that the buffer
            // length be a multiple of 16.
            ProtectedMemoryExample(Encoding.ASCII.GetBytes("ThisIsSomeData16"));
            ProtectedDataExample(Path.GetTempFileName(), Encoding.ASCII.GetBytes("This is some data of any length."));
        }
        public static string ProtectedMemoryExample(string toEncrypt) {
            return Encoding.UTF8.GetString(ProtectedMemoryExample(Encoding.ASCII.GetBytes(toEncrypt)));
        }

        /// <summary>
        /// Encrypts and decrypts the buffer in place, so the array returned is the caller's own
        /// array. Any exception, such as a length that is not a multiple of 16, is printed and
        /// turned into null.
        /// </summary>
        public static byte[] ProtectedMemoryExample(byte[] toEncrypt) {
            try {
                Console.WriteLine("Original data: " + Encoding.ASCII.GetString(toEncrypt));

                Console.WriteLine("Encrypting...");
                EncryptInMemoryData(toEncrypt, MemoryProtectionScope.SameLogon);

                Console.WriteLine("Encrypted data: " + Encoding.ASCII.GetString(toEncrypt));

                Console.WriteLine("Decrypting...");
                DecryptInMemoryData(toEncrypt, MemoryProtectionScope.SameLogon);

                return toEncrypt;
            } catch (Exception ex) {
                Console.WriteLine("ERROR: " + ex.Message);
                return null;
            }
        }

        public static string ProtectedDataExample(string toEncrypt) {
            return Encoding.UTF8.GetString(ProtectedDataExample(Path.GetTempFileName(), Encoding.ASCII.GetBytes(toEncrypt)));
        }

        /// <summary>
        /// OpenOrCreate does not truncate, but the read-back uses the length just written, so older
        /// trailing bytes are not decrypted. If the stream cannot be written, length is 0 and
        /// DecryptDataFromStream throws, which is caught and gives null.
        /// </summary>
        public static byte[] ProtectedDataExample(string filename, byte[] toEncrypt) {
            try {
                FileStream fs = new FileStream(filename, FileMode.OpenOrCreate);

                byte[] entropy = CreateEntropy();

                Console.WriteLine();
                Console.WriteLine("Original data: " + Encoding.ASCII.GetString(toEncrypt));

                Console.WriteLine("Encrypting and writing to disk...");
                int length = EncryptDataToStream(toEncrypt, entropy, DataProtectionScope.CurrentUser, fs);
                fs.Close();

                Console.WriteLine("Reading data from disk and decrypting...");
                fs = new FileStream(filename, FileMode.Open);
                byte[] decrypted = DecryptDataFromStream(entropy, DataProtectionScope.CurrentUser, fs, length);
                fs.Close();

                return decrypted;
            } catch (Exception ex) {
                Console.WriteLine("ERROR: " + ex.Message);
                return null;
            }
        }

        private static void EncryptInMemoryData(byte[] Buffer, MemoryProtectionScope Scope) {
            if (Buffer == null) {
                throw new ArgumentNullException("Buffer");
            }

            if (Buffer.Length == 0) {
                throw new ArgumentException("The buffer length was 0.", "Buffer");
            }

            // SameLogon lets any process in the same logon session unprotect the buffer.
            ProtectedMemory.Protect(Buffer, Scope);
        }

        private static void DecryptInMemoryData(byte[] Buffer, MemoryProtectionScope Scope) {
            if (Buffer == null) {
                throw new ArgumentNullException("Buffer");
            }

            if (Buffer.Length == 0) {
                throw new ArgumentException("The buffer length was 0.", "Buffer");
            }

            ProtectedMemory.Unprotect(Buffer, Scope);
        }

        private static byte[] CreateEntropy() {
            return CreateEntropy(SEQUENCE, GetDeviceID());
        }

        /// <summary>
        /// The device string comes first and the sequence is appended. The SHA-1 digest is always
        /// 20 bytes. Changing the order, SEQUENCE or the device ID makes previously written files
        /// fail to decrypt.
        /// </summary>
        private static byte[] CreateEntropy(string sequence, string machineHash) {
            string value = machineHash + sequence;

            return new SHA1Managed().ComputeHash(Encoding.UTF8.GetBytes(value));
        }

        private static byte[] CreateRandomEntropy() {
            // Create a byte array to hold the random value.
            byte[] entropy = new byte[16];

            // Create a new instance of the RNGCryptoServiceProvider.
            // Fill the array with a random value.
            new RNGCryptoServiceProvider().GetBytes(entropy);

            return entropy;
        }

        /// <summary>
        /// Returns the ciphertext length, which is the count the reader must later pass as Length.
        /// It returns 0 without throwing when the stream is not writable.
        /// </summary>
        private static int EncryptDataToStream(byte[] Buffer, byte[] Entropy, DataProtectionScope Scope, Stream S) {
            if (Buffer == null) {
                throw new ArgumentNullException("Buffer");
            }

            if (Buffer.Length == 0) {
                throw new ArgumentException("The buffer length was 0.", "Buffer");
            }

            if (Entropy == null) {
                throw new ArgumentNullException("Entropy");
            }

            if (Entropy.Length == 0) {
                throw new ArgumentException("The entropy length was 0.", "Entropy");
            }

            if (S == null) {
                throw new ArgumentNullException("S");
            }

            int length = 0;

            // Encrypt the data and store the result in a new byte array. 
            // The original data remains unchanged.
            byte[] encryptedData = ProtectedData.Protect(Buffer, Entropy, Scope);

            // Write the encrypted data to a stream.
            if (S.CanWrite && (encryptedData != null)) {
                S.Write(encryptedData, 0, encryptedData.Length);
                length = encryptedData.Length;
            }

            return length;
        }

        /// <summary>
        /// Reads from the stream's current position. Scope and Entropy must match the values used
        /// to encrypt, or Unprotect throws CryptographicException.
        /// </summary>
        private static byte[] DecryptDataFromStream(byte[] Entropy, DataProtectionScope Scope, Stream S, int Length) {
            if (S == null) {
                throw new ArgumentNullException("S");
            }

            // Zero and negative lengths are both rejected here, which also catches the 0 that
            // EncryptDataToStream returns for a stream it could not write.
            if (Length <= 0) {
                throw new ArgumentException("The given length was 0.", "Length");
            }

            if (Entropy == null) {
                throw new ArgumentNullException("Entropy");
            }

            if (Entropy.Length == 0) {
                throw new ArgumentException("The entropy length was 0.", "Entropy");
            }

            byte[] inBuffer = new byte[Length];
            byte[] outBuffer;

            // Read the encrypted data from a stream.
            if (S.CanRead) {
                S.Read(inBuffer, 0, Length);

                outBuffer = ProtectedData.Unprotect(inBuffer, Entropy, Scope);
            } else {
                throw new IOException("Could not read the stream.");
            }

            // Return the decrypted data.
            return outBuffer;
        }
    }

    public class NotificationLicenceChanged : NotificationMessage {
    }

    /// <summary>
    /// Exception thrown when specific Cosmos services aren't supported.
    /// </summary>
    /// <seealso cref="System.NotSupportedException" />
    public class NotSupportedByCosmosException : NotSupportedException {
        public NotSupportedByCosmosException() { }
        public NotSupportedByCosmosException(string message) : base(message) { }
        public NotSupportedByCosmosException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// The property names, underscores included, become the JSON keys, and FromFile relies on the
    /// "_Token" key.
    /// </summary>
    public class RefreshTokenClass {
        public string _Token { get; set; }

        public DateTime _LastUpdated { get; set; }

        public Claim[] _BaseClaims { get; set; }

        /// <summary>
        /// Newtonsoft.Json needs this parameterless constructor to deserialize.
        /// </summary>
        public RefreshTokenClass() {
        }

        public RefreshTokenClass(ActiveLogin activeLogin) {
            _Token = activeLogin.RefreshToken;
            // Local time, so the stamp is stored without conversion to UTC.
            _LastUpdated = DateTime.Now;
            _BaseClaims = activeLogin.BaseClaims;
        }

        public static RefreshTokenClass FromJson(string json) => JsonConvert.DeserializeObject<RefreshTokenClass>(json);

        /// <summary>
        /// Returns null when the file is missing, when decryption fails for another user, device or
        /// sequence, or when the text lacks "_Token". Exceptions are swallowed, so callers cannot
        /// tell these cases apart.
        /// </summary>
        static public RefreshTokenClass FromFile(string filename) {
            if (!File.Exists(filename)) {
                return null;
            }

            try {
                string json = Encoding.UTF8.GetString(MemoryProtection.ReadProtectedData(filename));

                if (!json.Contains("_Token")) // just to check this looks right!
                    return null;

                return FromJson(json);

            } catch (Exception) {
                return null;
            }
        }

        public string ToJson() => JsonConvert.SerializeObject(this, Formatting.Indented);

        public void ToFile(string filename) {
            string json = ToJson();

            MemoryProtection.WriteProtectedData(filename, Encoding.UTF8.GetBytes(json));

            // With a debugger attached, the unencrypted JSON is also written beside the file, for
            // example "token.dat" also yields "token.json".
            if (System.Diagnostics.Debugger.IsAttached) {
                File.WriteAllText(Path.ChangeExtension(filename, ".json"), json);
            }
        }
    }
}
