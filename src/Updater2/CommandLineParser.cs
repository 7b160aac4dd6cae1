/*
 * Turns the process arguments into update settings: the info file URL or path, the language, the
 * application name, and the old and new versions. All parsing happens in the constructor, which
 * the main form calls once before reading the properties.
 */
using System;

namespace Pelnenix.Updater
{
    class CommandLineParser
    {
        public bool SimulationPresent;

        private bool connectionTest;
        private bool error;
        private bool simulation;
        private TRANSMITTER_TYP_LIST transmitterTyp;
        private string commandLine;
        private string url;
        private string source;
        private string application;
        private Version OldVersion;
        private Version NewVersion;
        private string language;
        private string landessprache = "";

        public enum TRANSMITTER_TYP_LIST
        {
            ET01 = 0
        }

        public string UpdateInfoFile
        {
            get { return (url); }
            set { url = value; }
        }

        public string Language
        {
            get { return (language); }
            set { language = value; }
        }

        public string UpdateApplication
        {
            get { return (application); }
            set { application = value; }
        }

        public Version UpdateOldVersion
        {
            get { return (OldVersion); }
            set { OldVersion = value; }
        }

        public Version UpdateNewVersion
        {
            get { return (NewVersion); }
            set { NewVersion = value; }
        }

        public bool Error
        {
            get { return (error); }
            set { error = value; }
        }

        public string CommandLine
        {
            get { return (commandLine); }
            set { commandLine = value; }
        }

        /// <summary>
        /// The first element is skipped, because the form passes Environment.GetCommandLineArgs,
        /// whose first element is the program path. Every later argument, values included, is
        /// appended with a trailing space to CommandLine for error reporting. An argument starting
        /// with "-" is matched case-insensitively and takes the next argument as its value; for
        /// example, "-URL x" sets UpdateInfoFile to x. A value not starting with "-" is then passed
        /// over by the switch. An unknown option prints a message and sets Error, which the form
        /// checks on load.
        /// </summary>
        public CommandLineParser(string[] commandLine)
        {
            int j = 0;
            foreach (string Option in commandLine)
            {
                if (j > 0)
                {
                    this.CommandLine += Option + " ";
                    if (Option.StartsWith("-"))
                    {
                        switch (Option.ToLower())
                        {
                            case "-lan": this.Language = commandLine[j + 1].ToLower(); break;
                            case "-url": this.UpdateInfoFile = commandLine[j + 1]; break;
                            case "-app": this.UpdateApplication = commandLine[j + 1]; break;
                            case "-old_version": this.UpdateOldVersion = new Version(commandLine[j + 1]); break;
                            case "-new_version": this.UpdateNewVersion = new Version(commandLine[j + 1]); break;
                            default: Console.WriteLine("Ungültiger Parameter: " + Option); Error = true; break;
                        }
                    }
                }
                j++;
            }
            return;
        }


    }

}
