using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace Galmevo.Common.Net
{
    /// <summary>
    /// Every call opens its own request with the same host and credentials.
    /// </summary>
    public class FtpClient
    {
        private String host;
        private NetworkCredential cred;
        /// <summary>
        /// When set, the FtpWebRequest uses TLS through EnableSsl.
        /// </summary>
        private bool useFtpes;

        public FtpClient(String host, String username, String password, bool useFtpes = false)
        {
            this.host = host;
            this.cred = new NetworkCredential(username, password);
            this.useFtpes = useFtpes;
        }

        /// <summary>
        /// Reads a whole directory including sub directories.
        /// </summary>
        /// <param name="dirPath">Absolute or relative directory path.</param>
        /// <returns>Readonly list of all child files and directories.</returns>
        public IList<FtpFileInfo> ReadDirectory(String dirPath)
        {
            var files = new List<FtpFileInfo>();
            // Only top-level entries go into the returned list. Each subdirectory's contents hang
            // off its own Files.
            this.ReadDirectory(dirPath, line =>
            {
                var file = FtpFileInfo.Parse(line);
                if (file is FtpDirectoryInfo)
                {
                    // This recursion runs inside the callback while the parent listing is still
                    // open. Each level of depth adds one more open connection.
                    this.ReadDirectory(dirPath, file as FtpDirectoryInfo);
                }
                files.Add(file);
            });
            return files;
        }

        private void ReadDirectory(String parent, FtpDirectoryInfo dirInfo)
        {
            // Child paths join with '/', so parent "pub" and directory "docs" give "pub/docs".
            String path = parent + Path.AltDirectorySeparatorChar + dirInfo.Name;
            this.ReadDirectory(path, line =>
            {
                var file = FtpFileInfo.Parse(line);
                if (file is FtpDirectoryInfo)
                {
                    this.ReadDirectory(path, file as FtpDirectoryInfo);
                }
                dirInfo.Add(file);
            });
        }

        private void ReadDirectory(String dirPath, Action<String> handle)
        {
            var request = WebRequest.Create(String.Format("ftp://{0}/{1}/", this.host, dirPath));
            // LIST returns the detailed lines that FtpFileInfo.Parse needs, not bare names.
            request.Method = "LIST";
            request.Credentials = this.cred;

            // WebRequest.Create returns an FtpWebRequest for the ftp scheme, so this cast
            // succeeds.
            if (this.useFtpes)
            {
                (request as FtpWebRequest).EnableSsl = true;
            }
            
            WebResponse response = null;
            try
            {
                response = request.GetResponse();
                using (var responseStream = response.GetResponseStream())
                using (TextReader reader = new StreamReader(responseStream, Encoding.UTF8))
                {
                    String line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        handle(line);
                    }
                }
            }
            finally
            {
                if (response != null)
                {
                    // The response is closed even when the handler or Parse throws partway through
                    // the listing.
                    response.Close();
                }
            }
        }

        /// <summary>
        /// Reads a file and streams it to the handlers.
        /// </summary>
        /// <param name="filePath">The absolute or relative file path to read.</param>
        /// <param name="handle">The action to perform when the first bytes are read.</param>
        public void ReadFile(String filePath, Action<Stream> handle)
        {
            var request = WebRequest.Create(String.Format("ftp://{0}/{1}", this.host, filePath));
            request.Method = "RETR";
            request.Credentials = this.cred;

            if (this.useFtpes)
            {
                (request as FtpWebRequest).EnableSsl = true;
            }
            
            WebResponse response = null;
            try
            {
                response = request.GetResponse();
                using (var responseStream = response.GetResponseStream())
                {
                    // The stream is disposed when the handler returns, so the handler must not
                    // keep it.
                    handle(responseStream);
                }
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }
            }
        }

        /// <summary>
        /// Reads a file and streams it to the handlers.
        /// </summary>
        /// <param name="filePath">The absolute or relative file path to read.</param>
        /// <returns>The content of the file.</returns>
        public String ReadFile(String filePath)
        {
            String result = null;
            this.ReadFile(filePath, stream =>
            {
                // StreamReader decodes as UTF-8 unless a byte order mark says otherwise.
                using (TextReader reader = new StreamReader(stream))
                {
                    result = reader.ReadToEnd();
                }
            });
            return result;
        }

        /// <summary>
        /// Downloads a file.
        /// </summary>
        /// <param name="src">The absolute or relative file path to read.</param>
        /// <param name="dest">The destination file to create/overwrite.</param>
        public void DownloadFile(String src, String dest)
        {
            this.ReadFile(src, inStream =>
            {
                // The destination is created or truncated only once the server has answered. A
                // failure mid-transfer leaves a partial file.
                using (Stream outStream = new FileStream(dest, FileMode.Create, FileAccess.Write))
                {
                    Byte[] buffer = new Byte[1024];
                    while (true)
                    {
                        int read = inStream.Read(buffer, 0, buffer.Length);
                        // Read returns 0 at the end of the stream.
                        if (read <= 0) break;
                        outStream.Write(buffer, 0, read);
                    }
                }
            });
        }
    }
}
