/*
 * Modal dialog that asks which parameters to send, turning the choice into the form's
 * DialogResult. OK sends everything and overwrites the ADC and DAC calibration, Retry keeps the
 * DAC calibration, Yes keeps both, and Cancel aborts. The control box is hidden, so Escape or the
 * Cancel button is the only way out without choosing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Pelnenix.TransPara
{
    public class FormSendeoptionen : Form
    {
        private System.Windows.Forms.Button buttonSendeAll;
        private System.Windows.Forms.Button buttonSendAllOhneDAC;
        private System.Windows.Forms.Button buttonSendAllOhneADC_DAC;
        private System.Windows.Forms.Label labelSetSendOption;
        private System.Windows.Forms.Button buttonCancel;
        /// <summary>
        /// Stays null here, so Dispose only calls the base.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonSendeAll = new System.Windows.Forms.Button();
            this.buttonSendAllOhneDAC = new System.Windows.Forms.Button();
            this.buttonSendAllOhneADC_DAC = new System.Windows.Forms.Button();
            this.labelSetSendOption = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // buttonSendeAll
            //
            this.buttonSendeAll.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonSendeAll.Location = new System.Drawing.Point(27, 54);
            this.buttonSendeAll.Name = "buttonSendeAll";
            this.buttonSendeAll.Size = new System.Drawing.Size(221, 51);
            this.buttonSendeAll.TabIndex = 3;
            this.buttonSendeAll.Text = "Sendet alle Parameter. \r\nADC- und DAC-Abgleich wird überschrieben!";
            this.buttonSendeAll.UseVisualStyleBackColor = true;
            //
            // buttonSendAllOhneDAC
            //
            this.buttonSendAllOhneDAC.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.buttonSendAllOhneDAC.Location = new System.Drawing.Point(27, 112);
            this.buttonSendAllOhneDAC.Name = "buttonSendAllOhneDAC";
            this.buttonSendAllOhneDAC.Size = new System.Drawing.Size(221, 51);
            this.buttonSendAllOhneDAC.TabIndex = 0;
            this.buttonSendAllOhneDAC.Text = "Sendet alle Parameter bis \r\nauf den DAC-Ablgeich.\r\nDer DAC-Abgleich bleibt erhalte" +
                "n!\r\n";
            this.buttonSendAllOhneDAC.UseVisualStyleBackColor = true;
            //
            // buttonSendAllOhneADC_DAC
            //
            this.buttonSendAllOhneADC_DAC.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.buttonSendAllOhneADC_DAC.Location = new System.Drawing.Point(27, 170);
            this.buttonSendAllOhneADC_DAC.Name = "buttonSendAllOhneADC_DAC";
            this.buttonSendAllOhneADC_DAC.Size = new System.Drawing.Size(221, 51);
            this.buttonSendAllOhneADC_DAC.TabIndex = 1;
            this.buttonSendAllOhneADC_DAC.Text = "Sendet alle Parameter, bis \r\nauf den ADC- und DAC-Abgleich.\r\nADC- und DAC-Abgleich" +
                " bleiben erhalten!\r\n";
            this.buttonSendAllOhneADC_DAC.UseVisualStyleBackColor = true;
            //
            // labelSetSendOption
            //
            this.labelSetSendOption.AutoSize = true;
            this.labelSetSendOption.Location = new System.Drawing.Point(72, 26);
            this.labelSetSendOption.Name = "labelSetSendOption";
            this.labelSetSendOption.Size = new System.Drawing.Size(75, 13);
            this.labelSetSendOption.TabIndex = 1;
            this.labelSetSendOption.Text = "Option wählen";
            //
            // buttonCancel
            //
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(27, 257);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(218, 51);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Abbrechen";
            this.buttonCancel.UseVisualStyleBackColor = true;
            //
            // FormSendeoptionen
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(284, 329);
            this.ControlBox = false;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelSetSendOption);
            this.Controls.Add(this.buttonSendAllOhneADC_DAC);
            this.Controls.Add(this.buttonSendAllOhneDAC);
            this.Controls.Add(this.buttonSendeAll);
            this.Name = "FormSendeoptionen";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Sendeoptionen";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// The dialog keeps no state of its own beyond the DialogResult set by the button that
        /// closed it.
        /// </summary>
        public FormSendeoptionen()
        {
            InitializeComponent();
        }

        private void FormSendeoptionen_Load(object sender, EventArgs e)
        {

        }
    }
}
