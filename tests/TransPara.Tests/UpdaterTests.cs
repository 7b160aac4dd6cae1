using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Pelnenix.Updater;
using Xunit;

namespace Pelnenix.TransPara.Tests
{
    public class UpdaterTests
    {
        private const string UpdateInfo = "APPLICATION Setup.exe\r\nVERSION 2.1.0.0\r\nDOWNLOAD http://127.0.0.1/dl\r\nREDIRECT http://127.0.0.1/\r\n";

        [Fact]
        public void CheckApplicationReadsALocalFile()
        {
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllText(file, UpdateInfo);
                CheckUpdate.UpdateInfoTyp info;
                Assert.True(CheckUpdate.CheckApplication(file, new Version("1.0.0.0"), out info));
                Assert.Equal("Setup.exe", info.ApplicationName.TrimEnd(null));
                Assert.Equal(new Version(2, 1, 0, 0), info.UpdateVersion);
                Assert.Equal("http://127.0.0.1/dl", info.DownloadURL.TrimEnd(null));

                Assert.False(CheckUpdate.CheckApplication(file, new Version("2.1.0.0")));
            }
            finally
            {
                File.Delete(file);
            }
            Assert.False(CheckUpdate.CheckApplication(file, new Version("1.0.0.0")));
        }

        [Fact]
        public async Task CheckApplicationReadsAnHttpUrl()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();

            using (HttpListener server = new HttpListener())
            {
                server.Prefixes.Add("http://127.0.0.1:" + port + "/");
                server.Start();
                Task serve = Task.Run(() =>
                {
                    HttpListenerContext context = server.GetContext();
                    byte[] body = Encoding.ASCII.GetBytes(context.Request.Url.AbsolutePath == "/update.txt" ? UpdateInfo : "");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                });
                CheckUpdate.UpdateInfoTyp info;
                Assert.True(CheckUpdate.CheckApplication("http://127.0.0.1:" + port + "/update.txt", new Version("2.0.9.9"), out info));
                Assert.Equal(new Version(2, 1, 0, 0), info.UpdateVersion);
                await serve;
            }
            Assert.False(CheckUpdate.CheckApplication("http://127.0.0.1:" + port + "/update.txt", new Version("1.0.0.0")));
        }

        [Fact]
        public void CommandLineOptions()
        {
            CommandLineParser options = new CommandLineParser(new[] { "Updater2.exe", "-lan", "DE", "-url", "/tmp/update.txt", "-app", "TransPara", "-old_version", "1.0.0.0", "-new_version", "1.2.0.0" });
            Assert.False(options.Error);
            Assert.Equal("de", options.Language);
            Assert.Equal("/tmp/update.txt", options.UpdateInfoFile);
            Assert.Equal("TransPara", options.UpdateApplication);
            Assert.Equal(new Version(1, 0, 0, 0), options.UpdateOldVersion);
            Assert.Equal(new Version(1, 2, 0, 0), options.UpdateNewVersion);

            options = new CommandLineParser(new[] { "Updater2.exe", "-lan", "en", "-foo", "1" });
            Assert.True(options.Error);
            Assert.Equal("-lan en -foo 1 ", options.CommandLine);
        }
    }
}
