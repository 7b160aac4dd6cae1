/*
 * Tests the Updater2 program: CheckUpdate reading an update-info file from disk or over HTTP, the
 * command-line parser, and the main window's install path. That path copies or downloads the
 * installer into the download folder and starts it. Window tests run the form on a thread of their
 * own, whose SynchronizationContext posts back to that same thread as the program's main thread
 * would. Buttons are pressed in code, and timers close the message and progress windows.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Pelnenix.Updater;
using Xunit;

namespace Pelnenix.TransPara.Tests
{
    [Collection("Fenster")]     // Mono's WinForms makes windows on one thread at a time
    public class UpdaterTests
    {
        /// <summary>
        /// Each line is a keyword and a value separated by a space. Every check compares the given
        /// version against VERSION 2.1.0.0.
        /// </summary>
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
                Assert.Equal("Setup.exe", info.ApplicationName);
                Assert.Equal(new Version(2, 1, 0, 0), info.UpdateVersion);
                Assert.Equal("http://127.0.0.1/dl", info.DownloadURL);
                Assert.Equal("http://127.0.0.1/", info.RedirectURL);

                Assert.False(CheckUpdate.CheckApplication(file, new Version("2.1.0.0")));
            }
            finally
            {
                File.Delete(file);
            }
            // A file that no longer exists gives false, not an exception.
            Assert.False(CheckUpdate.CheckApplication(file, new Version("1.0.0.0")));
        }

        [Fact]
        public async Task CheckApplicationReadsAnHttpUrl()
        {
            // The listener answers exactly three requests. Any path other than /update.txt gets an
            // empty body.
            int port = FreierPort();
            using (HttpListener server = new HttpListener())
            {
                server.Prefixes.Add("http://127.0.0.1:" + port + "/");
                server.Start();
                Task serve = Task.Run(() =>
                {
                    for (int i = 0; i < 3; i++)
                    {
                        HttpListenerContext context = server.GetContext();
                        byte[] body = Encoding.ASCII.GetBytes(context.Request.Url.AbsolutePath == "/update.txt" ? UpdateInfo : "");
                        context.Response.ContentLength64 = body.Length;
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                });
                // each check releases its connection, so the next ones get one
                for (int i = 0; i < 3; i++)
                {
                    CheckUpdate.UpdateInfoTyp info;
                    Assert.True(CheckUpdate.CheckApplication("http://127.0.0.1:" + port + "/update.txt", new Version("2.0.9.9"), out info));
                    Assert.Equal(new Version(2, 1, 0, 0), info.UpdateVersion);
                }
                // Waiting for the server task confirms that all three requests arrived and were
                // answered.
                await serve;
            }
            // Once the listener is disposed, nothing serves the port and the check returns false.
            Assert.False(CheckUpdate.CheckApplication("http://127.0.0.1:" + port + "/update.txt", new Version("1.0.0.0")));
        }

        private static int FreierPort()
        {
            // Port 0 lets the system pick a free port, which is read and then released for the
            // HttpListener to take.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return port;
        }

        // Updater2's main window as started with this command line, not yet shown.
        private static FormMainForm MitOptionen(params string[] commandLine)
        {
            // The field is private, so reflection puts the parsed command line into it before Show
            // runs Load. The program name comes first, as in the process's own argument list.
            FormMainForm form = new FormMainForm();
            typeof(FormMainForm).GetField("MyProgrammOptions", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form,
                new CommandLineParser(commandLine));
            return form;
        }

        // Updater2's main window with these options, shown: its Load checks the update-info file.
        private static FormMainForm Updater(string updateInfo)
        {
            FormMainForm form = MitOptionen("Updater2.exe", "-lan", "en", "-url", updateInfo, "-app", "NoSuchApp", "-old_version", "1.0.0.0");
            form.Show();
            Assert.True(form.Controls["buttonInstall"].Enabled);
            return form;
        }

        private static string Install(FormMainForm form)
        {
            ((Button)form.Controls["buttonInstall"]).PerformClick();
            // A started installer leaves the window disposed, so null means success; otherwise the
            // message text box's text is returned.
            return form.IsDisposed ? null : form.Controls["textBoxMessage"].Text;
        }

        // Answers one request with the status and body, 32 KB at a time; true when all of it went out.
        private static Task<bool> Antworten(HttpListener server, int status, byte[] body, int pause)
        {
            return Task.Run(() =>
            {
                HttpListenerResponse response = server.GetContext().Response;
                try
                {
                    response.StatusCode = status;
                    response.ContentLength64 = body.Length;
                    // Writes in 32768-byte pieces with a pause after each. 3000000 bytes make 92
                    // pieces, which at 20 ms apiece take about 1.8 s, long enough for a cancel to
                    // arrive partway.
                    for (int i = 0; i < body.Length; i += 32768)
                    {
                        response.OutputStream.Write(body, i, Math.Min(32768, body.Length - i));
                        Thread.Sleep(pause);
                    }
                    response.Close();
                    return true;
                }
                catch (Exception)
                {
                    // A write fails once the client has dropped the connection, and that comes
                    // back here as false.
                    return false;
                }
            });
        }

        // The installer: any program that ends at once; the download folder: <ApplicationData>\Download.
        // Updater2 joins its paths with '\' (MONO_IOMAP=all maps it), so the paths here are joined the same way.
        private static readonly string Installer = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceStandIn.exe");

        // Sends what is posted to a window of this thread, as Application.Run does for Updater2's main thread.
        // (Mono's WindowsFormsSynchronizationContext sends it to the thread of the process's first window,
        // in a test run maybe another test's.)
        private sealed class Hauptthread : SynchronizationContext
        {
            /// <summary>
            /// The control's handle belongs to the thread that creates it, so BeginInvoke queues
            /// each posted callback on that thread's message loop.
            /// </summary>
            private readonly Control fenster = new Control();
            public Hauptthread() { fenster.CreateControl(); }
            public override void Post(SendOrPostCallback d, object state) { fenster.BeginInvoke(d, state); }
        }

        // Runs the steps on a thread of their own, like Updater2's main thread: the download's events come back to it.
        private static void AlsProgramm(Action schritte)
        {
            ExceptionDispatchInfo fehler = null;
            Thread thread = new Thread(() =>
            {
                // With AutoInstall off, creating the first window does not replace this context
                // with Mono's own.
                WindowsFormsSynchronizationContext.AutoInstall = false;
                SynchronizationContext.SetSynchronizationContext(new Hauptthread());
                try { schritte(); }
                catch (Exception e) { fehler = ExceptionDispatchInfo.Capture(e); }
            });
            // STA, as in Updater2's Main. Join holds the test until the steps end, and Throw
            // rethrows any failure with its original stack.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (fehler != null) fehler.Throw();
        }

        private static string NeuerOrdner()
        {
            string ordner = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(ordner);
            // On Mono, ApplicationData follows XDG_CONFIG_HOME, so the download folder lands under
            // ordner/cfg and is deleted along with ordner.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(ordner, "cfg"));
            return ordner;
        }

        [Fact]
        public void InstallCopiesTheInstallerAndStartsIt()
        {
            AlsProgramm(() =>
            {
                string ordner = NeuerOrdner();
                try
                {
                    File.Copy(Installer, ordner + "\\Setup.exe");
                    // DOWNLOAD names a local folder, so the installer is copied from it.
                    // missing.txt names an application file that the folder does not contain.
                    File.WriteAllText(Path.Combine(ordner, "update.txt"), "APPLICATION Setup.exe\nVERSION 2.1.0.0\nDOWNLOAD " + ordner + "\n");
                    File.WriteAllText(Path.Combine(ordner, "missing.txt"), "APPLICATION Missing.exe\nVERSION 2.1.0.0\nDOWNLOAD " + ordner + "\n");

                    // the copy fails: nothing is started, the window stays for another try
                    FormMainForm form = Updater(Path.Combine(ordner, "missing.txt"));
                    Assert.Equal(Localisation.Localisation.GetString("MsgURLUpdate"), Install(form));
                    form.Close();

                    // the installer has started and the window has closed: no check runs after it
                    form = Updater(Path.Combine(ordner, "update.txt"));
                    Control message = form.Controls["textBoxMessage"];
                    Assert.Null(Install(form));
                    Assert.Equal(Localisation.Localisation.GetString("UpdateMessageStart"), message.Text);
                    // The copy in the download folder must match the source byte for byte.
                    Assert.Equal(File.ReadAllBytes(Installer), File.ReadAllBytes(Path.Combine(ordner, "cfg") + "\\Download\\Setup.exe"));
                }
                finally
                {
                    Directory.Delete(ordner, true);
                }
            });
        }

        [Fact]
        public void InstallDownloadsTheInstaller()
        {
            AlsProgramm(() =>
            {
                string ordner = NeuerOrdner();
                int port = FreierPort();
                try
                {
                    File.WriteAllText(Path.Combine(ordner, "update.txt"), "APPLICATION Setup.exe\nVERSION 2.1.0.0\nDOWNLOAD http://127.0.0.1:" + port + "/dl\n");
                    using (HttpListener server = new HttpListener())
                    {
                        server.Prefixes.Add("http://127.0.0.1:" + port + "/");
                        server.Start();

                        // a failed download starts nothing; the next try downloads and starts the installer
                        FormMainForm form = Updater(Path.Combine(ordner, "update.txt"));
                        // The answer task starts before the click, because the click handles the
                        // whole download before it returns. A 404 gives the same message as a
                        // missing file.
                        Task<bool> antwort = Antworten(server, 404, new byte[0], 0);
                        Assert.Equal(Localisation.Localisation.GetString("MsgURLUpdate"), Install(form));
                        // True means the server wrote its full response.
                        Assert.True(antwort.Result);
                        antwort = Antworten(server, 200, File.ReadAllBytes(Installer), 0);
                        Assert.Null(Install(form));
                        Assert.True(antwort.Result);
                        Assert.Equal(File.ReadAllBytes(Installer), File.ReadAllBytes(Path.Combine(ordner, "cfg") + "\\Download\\Setup.exe"));

                        // Cancel in the progress window stops the download
                        form = Updater(Path.Combine(ordner, "update.txt"));
                        // The timer runs on this thread's message loop while the download is in
                        // progress. After 500 ms it clicks Cancel in the window named
                        // FormProgress, well before the 1.8 s body has been sent.
                        System.Windows.Forms.Timer abbrechen = new System.Windows.Forms.Timer { Interval = 500 };
                        abbrechen.Tick += (s, e) => ((Button)Application.OpenForms["FormProgress"].Controls["buttonCancel"]).PerformClick();
                        abbrechen.Start();
                        antwort = Antworten(server, 200, new byte[3000000], 20);
                        Assert.Equal(Localisation.Localisation.GetString("MsgURLUpdate"), Install(form));
                        abbrechen.Stop();
                        // False: the connection closed before the whole body was written.
                        Assert.False(antwort.Result);
                        form.Close();
                    }
                }
                finally
                {
                    Directory.Delete(ordner, true);
                }
            });
        }

        [Fact]
        public void AnInvalidOptionIsShownAndTheWindowCloses()
        {
            AlsProgramm(() =>
            {
                FormMainForm form = MitOptionen("Updater2.exe", "-lan", "en", "-foo", "1");
                int gezeigt = 0;
                // Every 300 ms the timer closes the first open form other than the main window and
                // counts it. Exactly one such window must appear.
                System.Windows.Forms.Timer ok = new System.Windows.Forms.Timer { Interval = 300 };
                ok.Tick += (s, e) =>
                {
                    foreach (Form meldung in Application.OpenForms)
                    {
                        if (meldung != form) { gezeigt++; meldung.Close(); break; }
                    }
                };
                // an exception in Load goes to Application.ThreadException
                Exception fehler = null;
                ThreadExceptionEventHandler merken = (s, e) => fehler = e.Exception;
                Application.ThreadException += merken;
                ok.Start();
                // Show runs Load, whose message window blocks until the timer closes it.
                // Afterwards the main window must be disposed, with no exception raised.
                form.Show();
                ok.Stop();
                Application.ThreadException -= merken;
                Assert.Equal(1, gezeigt);
                Assert.True(form.IsDisposed);
                Assert.Null(fehler);
            });
        }

        [Fact]
        public void CommandLineOptions()
        {
            CommandLineParser options = new CommandLineParser(new[] { "Updater2.exe", "-lan", "DE", "-url", "/tmp/update.txt", "-app", "TransPara", "-old_version", "1.0.0.0", "-new_version", "1.2.0.0" });
            Assert.False(options.Error);
            // The language comes back lower-cased, and both versions are parsed into Version
            // objects.
            Assert.Equal("de", options.Language);
            Assert.Equal("/tmp/update.txt", options.UpdateInfoFile);
            Assert.Equal("TransPara", options.UpdateApplication);
            Assert.Equal(new Version(1, 0, 0, 0), options.UpdateOldVersion);
            Assert.Equal(new Version(1, 2, 0, 0), options.UpdateNewVersion);

            options = new CommandLineParser(new[] { "Updater2.exe", "-lan", "en", "-foo", "1" });
            Assert.True(options.Error);
            // An unknown option sets Error. CommandLine rebuilds the arguments after the program
            // name, each one followed by a space.
            Assert.Equal("-lan en -foo 1 ", options.CommandLine);
        }
    }
}
