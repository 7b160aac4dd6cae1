/*
 * Decides whether a newer build is offered by reading a small text file from a local path or over
 * HTTP and parsing its keyword lines into an UpdateInfoTyp. CheckApplication uses IsLocalFile to
 * pick the reader, passes the text to AnalyseUpdateInfoFile, then compares the parsed version with
 * the caller's. All members are static, and the only shared state is the cookie field handed to
 * each web request.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.IO;

namespace Pelnenix.Updater
{
    public static class CheckUpdate
    {
        /// <summary>
        /// Parsed contents of an update info file; any key missing from the file keeps the parser's
        /// defaults, which are empty strings and version 0.0.0.0.
        /// </summary>
        public struct UpdateInfoTyp
        {
            public string ApplicationName;
            public Version UpdateVersion;
            public string DownloadURL;
            public string RedirectURL;
        }

        static CookieContainer cookie;

        /// <summary>
        /// Reads the whole file as text; any exception, such as a missing file or denied access,
        /// returns false with read_text left empty.
        /// </summary>
        private static bool ReadFileFromLocalFile(string fname, out string read_text)
        {
            read_text = "";
            try
            {
                using (StreamReader sr = new StreamReader(fname))
                {
                    read_text = sr.ReadToEnd();
                }
            }
            catch
            {
                return (false);
            }
            return (true);
        }

        private static bool ReadFileFromInternet(string url, out string read_text)
        {
            try
            {
                Random RandomNrGen = new Random();
                // A new random query value makes each request URL differ, so an HTTP cache cannot
                // serve an earlier copy of the info file.
                url = url + "?random=" + RandomNrGen.Next().ToString();
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                req.CookieContainer = cookie;
                // The text is decoded with Encoding.Default rather than a charset taken from the
                // response.
                using (WebResponse response = req.GetResponse())
                using (StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.Default))
                {
                    read_text = sr.ReadToEnd();
                }
                return (true);
            }
            catch
            {
                read_text = "";
                return (false);
            }
        }

        public static bool AnalyseUpdateInfoFile(string update_info_content, out UpdateInfoTyp updateInfo)
        {
            string[] rows = update_info_content.Split('\r', '\n');
            updateInfo.ApplicationName = "";
            updateInfo.UpdateVersion = new Version("0.0.0.0");
            updateInfo.DownloadURL = "";
            updateInfo.RedirectURL = "";

            foreach (string s in rows)
            {
                string[] split_line = s.Split(' ');
                if (split_line.Length > 0)
                {
                    if (split_line[0].ToUpper() == "APPLICATION")
                    {
                        updateInfo.ApplicationName = (split_line.Length > 1 ? split_line[1] : "");
                    }
                    if (split_line[0].ToUpper() == "VERSION")
                    {
                        updateInfo.UpdateVersion = new Version(split_line.Length > 1 ? split_line[1] : "0.0.0.0");
                    }
                    if (split_line[0].ToUpper() == "DOWNLOAD")
                    {
                        updateInfo.DownloadURL = (split_line.Length > 1 ? split_line[1] : "");
                    }
                    if (split_line[0].ToUpper() == "REDIRECT")
                    {
                        updateInfo.RedirectURL = (split_line.Length > 1 ? split_line[1] : "");
                    }
                }
            }
            return (true);
        }

        private static bool IsLocalFile(string url)
        {
            // The Uri constructor throws UriFormatException for a relative path, so an absolute
            // path or URL is required.
            Uri new_url = new Uri(url);

            return (new_url.IsFile);
        }

        public static bool CheckApplication(string path_ToUpdateInfoFile, Version AppVersion)
        {
            CheckUpdate.UpdateInfoTyp dummy;
            return (CheckApplication(path_ToUpdateInfoFile, AppVersion, out dummy));
        }

        public static bool CheckApplication(string path_ToUpdateInfoFile, Version AppVersion, out CheckUpdate.UpdateInfoTyp updateInfo)
        {
            bool result = false;
            string update_info_content = "";

            updateInfo.ApplicationName = "";
            updateInfo.DownloadURL = "";
            updateInfo.RedirectURL = "";
            updateInfo.UpdateVersion = new Version("0.0.0.0");

            if (IsLocalFile(path_ToUpdateInfoFile))
            {
                result = File.Exists(path_ToUpdateInfoFile);
                if (result == true)
                {
                    result = ReadFileFromLocalFile(path_ToUpdateInfoFile, out update_info_content);
                }
            }
            else
            {
                result = ReadFileFromInternet(path_ToUpdateInfoFile, out update_info_content);
            }
            if ((result == true) && (AnalyseUpdateInfoFile(update_info_content, out updateInfo) == true))
            {
                result = (updateInfo.UpdateVersion > AppVersion);
            }
            return (result);
        }
    }
}
