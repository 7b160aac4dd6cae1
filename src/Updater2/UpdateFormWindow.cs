/*
 * Drives the update dialog. On load it checks the parsed command line and switches the UI
 * language. It then asks CheckUpdate whether the info file names a version newer than
 * -old_version, enabling Install only in that case. Install copies or downloads the installer into
 * a Download folder under the user's application data, waits until the application named by -app
 * has exited, then launches the installer and closes the form. The download runs asynchronously,
 * but the click handler blocks in a message-pumping loop until the WebClient callback sets two
 * flags.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Pelnenix.TransPara.Localisation;
using System.Runtime.CompilerServices;

namespace Pelnenix.Updater
{
    public partial class FormMainForm : Form
    {
        private string FilenameToUpdate = "";
        private string download_url = "";
        private string redirect_url = "";
        private string UpdateVersionString = "";

        /// <summary>
        /// A new progress window is created for each download, because DownloadCompleted closes the
        /// previous one.
        /// </summary>
        private FormProgress MyProgress = new FormProgress();

        public FormMainForm()
        {
            MyProgrammOptions = new CommandLineParser(Environment.GetCommandLineArgs());
            InitializeComponent();
        }

        private void InitFormText()
        {
            this.labelApplication.Text = Localisation.GetString("UpdateLabelApplication");
            this.labelVersion.Text = Localisation.GetString("UpdateLabelVersion");
            this.buttonInstall.Text = Localisation.GetString("UpdateButtonInstall");
            this.buttonCancel.Text = Localisation.GetString("UpdateButtonCancel");
            this.Text = Localisation.GetString("UpdateTitle");
        }

        /// <summary>
        /// Localisation is switched first so that InitFormText reads strings in the new language;
        /// Invalidate then repaints the form.
        /// </summary>
        private void UpdateSprache(string sp_main, string sp_default)
        {
            Localisation.UpdateLanguage(sp_main, sp_default);
            InitFormText();
            Invalidate();
        }

        private void FormMainForm_Load(object sender, EventArgs e)
        {
            // Options are parsed in the constructor, so errors are reported here, before any
            // language setup or network access.
            if (MyProgrammOptions.Error)
            {
                MessageBox.Show("Invalid Program option: " + MyProgrammOptions.CommandLine);
                Close();
                return;
            }
            UpdateSprache(MyProgrammOptions.Language, "en");

            CheckVersion();
        }

        private bool CheckVersion()
        {
            CheckUpdate.CheckApplication(MyProgrammOptions.UpdateInfoFile, MyProgrammOptions.UpdateOldVersion, out AppUpdateInfo);

            string Message = Localisation.GetString("UpdateMessageNoUpdate");
            bool Aktiv = false;

            if (AppUpdateInfo.UpdateVersion > MyProgrammOptions.UpdateOldVersion)
            {
                Message = Localisation.GetString("UpdateMessageUpdateAvailable");
                Aktiv = true;
            }
            buttonInstall.Enabled = Aktiv;
            textBoxMessage.Text = Message;
            textBoxApplication.Text = AppUpdateInfo.ApplicationName;
            textBoxVersion.Text = AppUpdateInfo.UpdateVersion.ToString();
            textBoxURL.Text = AppUpdateInfo.DownloadURL;
            return Aktiv;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private bool CheckIfAProcessIsRunning(string processname)
        {
            return (Process.GetProcessesByName(processname).Length > 0);
        }

        /// <summary>
        /// Polls the process list once a second until no process with that name remains, pumping
        /// messages between polls so the dialog keeps repainting. There is no timeout. The name
        /// must be in the form Process.GetProcessesByName expects, without path or .exe extension.
        /// </summary>
        private bool WaitForCloseApplication(string app_name)
        {
            bool isRunning = true;
            bool WaitFinish = false;

            while (WaitFinish == false)
            {
                isRunning = CheckIfAProcessIsRunning(app_name);
                if (isRunning == false)
                {
                    WaitFinish = true;
                }
                else
                {
                    Application.DoEvents();
                    Thread.Sleep(1000);
                }
            }
            return (!isRunning);
        }

        /// <summary>
        /// Starts the given file as a process and closes this form; an exception from Start returns
        /// false and leaves the form open.
        /// </summary>
        private bool StartUpdate(string fn)
        {
            bool result = true;
            try
            {
                Process myProcess = new Process();
                myProcess.StartInfo.FileName = fn;
                result = myProcess.Start();
                Close();
                result = true;
            }
            catch
            {
                result = false;
            }
            return (result);
        }

        private bool IsLocalFile(string url)
        {
            Uri new_url = new Uri(url);

            return (new_url.IsFile);
        }

        private void DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            MyProgress.Value = e.ProgressPercentage;
            MyProgress.Update();
        }

        //  Download Completed.
        private bool DownloadCompleteFlag = false;
        private bool DownloadErrorFlag = false;
        /// <summary>
        /// Raised when the download finishes, fails or is cancelled; the flags it sets end the wait
        /// loop in CopyUpdateFile.
        /// </summary>
        private void DownloadCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            MyProgress.Close();
            DownloadErrorFlag = (e.Error != null);
            DownloadCompleteFlag = true;
        }

        /// <summary>
        /// A local source is copied with overwrite; otherwise it is downloaded while a progress
        /// window is shown. Returns false on an exception, a download error or a cancel by the
        /// user.
        /// </summary>
        private bool CopyUpdateFile(string src, string dest)
        {
            bool result = true;
            try
            {
                if (IsLocalFile(src))
                {
                    File.Copy(src, dest, true);
                }
                else
                {
                    DownloadCompleteFlag = false;
                    MyProgress = new FormProgress();
                    MyProgress.MinValue = 0;
                    MyProgress.MaxValue = 100;
                    MyProgress.Value = 0;
                    MyProgress.ActionText = "Download...";
                    MyProgress.TopMost = true;
                    MyProgress.Show();
                    MyProgress.Update();
                    Application.DoEvents();

                    WebClient MyWebClient = new WebClient();
                    MyWebClient.DownloadFileCompleted += new AsyncCompletedEventHandler(DownloadCompleted);
                    MyWebClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(DownloadProgressChanged);
                    MyWebClient.DownloadFileAsync(new Uri(src), dest);
                    // Busy-waits with Application.DoEvents so progress and completion events and
                    // the progress window's Cancel are processed on this thread.
                    while (DownloadCompleteFlag == false)
                    {
                        Application.DoEvents();
                        if (MyProgress.Cancel == true)
                        {
                            // After CancelAsync the loop ends at once, without waiting for the
                            // completion callback.
                            MyWebClient.CancelAsync();
                            DownloadCompleteFlag = true;
                            result = false;
                        }
                    }
                    MyWebClient.Dispose();
                    result = result && (DownloadErrorFlag == false);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("CopyUpdateFile Exception: " + e.Message);
                result = false;
            }
            return (result);
        }

        private void buttonInstall_Click(object sender, EventArgs e)
        {
            string src_path = AppUpdateInfo.DownloadURL.TrimEnd();
            string src_filename = AppUpdateInfo.ApplicationName.TrimEnd();
            string dest_updatepath = GetDownloadPath();
            string dest_filename = dest_updatepath + "\\" + GetUpdateInstaller();

            if (CopyUpdateFile(src_path + "\\" + src_filename, dest_filename) == false)
            {
                textBoxMessage.Text = Localisation.GetString("MsgURLUpdate");
                return;
            }

            textBoxMessage.Text = Localisation.GetString("UpdateWait1") + " " + MyProgrammOptions.UpdateApplication + Localisation.GetString("UpdateWait2");
            textBoxMessage.Update();
            // The installer is started only after no process named by -app is left running.
            if (WaitForCloseApplication(MyProgrammOptions.UpdateApplication) == true)
            {
                textBoxMessage.Text = Localisation.GetString("UpdateMessageStart");
                textBoxMessage.Update();
                if (StartUpdate(dest_filename) == false)
                {
                    textBoxMessage.Text = Localisation.GetString("MsgURLUpdate");
                }
                return;
            }
            textBoxMessage.Text = Localisation.GetString("UpdateMessageStart");
            textBoxMessage.Update();
            CheckVersion();
        }

        /// <summary>
        /// Returns the Download folder inside the current user's roaming application data folder,
        /// creating it on first use.
        /// </summary>
        private string GetDownloadPath()
        {
            string app_data_path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            app_data_path += "\\Download";
            if (!Directory.Exists(app_data_path))
            {
                Directory.CreateDirectory(app_data_path);
            }
            return (app_data_path);
        }

        private string GetUpdateInstaller()
        {
            string result = AppUpdateInfo.ApplicationName.TrimEnd();
            return (result);
        }
    }
}
