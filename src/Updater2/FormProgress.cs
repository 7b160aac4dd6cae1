/*
 * Progress window for the updater: MinValue, MaxValue and Value pass straight through to the
 * progress bar, and ActionText to the label. Cancel becomes true when the Cancel button is
 * clicked, and the code driving the window reads it to stop its work.
 */
using System;
using System.Windows.Forms;

namespace Pelnenix.Updater
{
    public partial class FormProgress : Form
    {
        public FormProgress()
        {
            InitializeComponent();
        }

        public int MinValue
        {
            get { return (progressBar.Minimum); }
            set { progressBar.Minimum = value; }
        }

        public int MaxValue
        {
            get { return (progressBar.Maximum); }
            set { progressBar.Maximum = value; }
        }

        public int Value
        {
            get { return (progressBar.Value); }
            set { progressBar.Value = value; }
        }

        public string ActionText
        {
            get { return (labelAction.Text); }
            set { labelAction.Text = value; }
        }

        /// <summary>
        /// Only the button handler sets this, and nothing here resets it to false, so one window
        /// stays cancelled for the rest of its life.
        /// </summary>
        public bool Cancel { get; private set; }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Cancel = true;
        }
    }
}
