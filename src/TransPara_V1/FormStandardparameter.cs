/*
 * Modal dialog that lets the user choose how far to reset parameters, reported through the
 * DialogResult of the button pressed. OK resets every parameter and the calibration, Retry keeps
 * the ADC and DAC calibration, Yes resets only the user parameters, and Cancel aborts. The
 * constructor decides whether the user-parameter option is available. On load, the German designer
 * texts are replaced with localised strings.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Pelnenix.TransPara.Localisation;


namespace Pelnenix.TransPara
{
    public class FormStandardparameter : Form
    {
        private System.Windows.Forms.Button buttonDefaultAll;
        private System.Windows.Forms.Button buttonDefaultOhneAbgleich;
        private System.Windows.Forms.Button buttonDefaultUserParameter;
        private System.Windows.Forms.Label labelResetParameter;
        private System.Windows.Forms.Button buttonCancel;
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
            this.buttonDefaultAll = new System.Windows.Forms.Button();
            this.buttonDefaultOhneAbgleich = new System.Windows.Forms.Button();
            this.buttonDefaultUserParameter = new System.Windows.Forms.Button();
            this.labelResetParameter = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // buttonDefaultAll
            //
            this.buttonDefaultAll.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonDefaultAll.Location = new System.Drawing.Point(27, 54);
            this.buttonDefaultAll.Name = "buttonDefaultAll";
            this.buttonDefaultAll.Size = new System.Drawing.Size(221, 51);
            this.buttonDefaultAll.TabIndex = 3;
            this.buttonDefaultAll.Text = "Alle Parametrer und Abgleich zurücksezten";
            this.buttonDefaultAll.UseVisualStyleBackColor = true;
            //
            // buttonDefaultOhneAbgleich
            //
            this.buttonDefaultOhneAbgleich.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.buttonDefaultOhneAbgleich.Location = new System.Drawing.Point(27, 112);
            this.buttonDefaultOhneAbgleich.Name = "buttonDefaultOhneAbgleich";
            this.buttonDefaultOhneAbgleich.Size = new System.Drawing.Size(221, 51);
            this.buttonDefaultOhneAbgleich.TabIndex = 0;
            this.buttonDefaultOhneAbgleich.Text = "Alle Parameter zurücksetzen. \r\nADC- und DAC-Abgleich beleiben erhalten.";
            this.buttonDefaultOhneAbgleich.UseVisualStyleBackColor = true;
            //
            // buttonDefaultUserParameter
            //
            this.buttonDefaultUserParameter.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.buttonDefaultUserParameter.Location = new System.Drawing.Point(27, 170);
            this.buttonDefaultUserParameter.Name = "buttonDefaultUserParameter";
            this.buttonDefaultUserParameter.Size = new System.Drawing.Size(221, 51);
            this.buttonDefaultUserParameter.TabIndex = 1;
            this.buttonDefaultUserParameter.Text = "Anwenderparameter zurücksetzen. \r\nWerksabgleich, ADC- und DAC-Abgleich bleiben wer" +
                "halten.";
            this.buttonDefaultUserParameter.UseVisualStyleBackColor = true;
            //
            // labelResetParameter
            //
            this.labelResetParameter.AutoSize = true;
            this.labelResetParameter.Location = new System.Drawing.Point(72, 26);
            this.labelResetParameter.Name = "labelResetParameter";
            this.labelResetParameter.Size = new System.Drawing.Size(121, 13);
            this.labelResetParameter.TabIndex = 1;
            this.labelResetParameter.Text = "Parameter zurücksetzen";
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
            // FormStandardparameter
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(284, 329);
            this.ControlBox = false;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelResetParameter);
            this.Controls.Add(this.buttonDefaultUserParameter);
            this.Controls.Add(this.buttonDefaultOhneAbgleich);
            this.Controls.Add(this.buttonDefaultAll);
            this.Name = "FormStandardparameter";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Standardparameter";
            this.Load += new System.EventHandler(this.FormStandardparameter_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// A false dataValid greys out the user-parameter button, so Yes cannot be chosen by
        /// clicking it. The caller can then only pick a full reset, a reset that keeps calibration,
        /// or Cancel.
        /// </summary>
        public FormStandardparameter(bool dataValid)
        {
            InitializeComponent();
            this.buttonDefaultUserParameter.Enabled = dataValid;
        }

        private void FormStandardparameter_Load(object sender, EventArgs e)
        {
            // These texts are assigned at Load and so override the designer texts above. The keys
            // must exist in Localisation, or whatever GetString returns for a missing key is shown
            // instead.
            this.labelResetParameter.Text = Localisation.Localisation.GetString("ResetParameter");
            this.buttonDefaultAll.Text = Localisation.Localisation.GetString("ResetAllParameter");
            this.buttonDefaultOhneAbgleich.Text = Localisation.Localisation.GetString("ResetFactoryParameter");
            this.buttonDefaultUserParameter.Text = Localisation.Localisation.GetString("ResetUserParameter");
            this.buttonCancel.Text = Localisation.Localisation.GetString("MsgCancel");
        }
    }

}
