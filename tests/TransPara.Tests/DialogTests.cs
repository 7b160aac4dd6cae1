/*
 * Checks the two choice dialogs. Each of their buttons ends ShowDialog with its own DialogResult,
 * and FormStandardparameter shows English texts, with the user-parameter button disabled when it
 * is built with false.
 */
using System.Windows.Forms;
using Xunit;

namespace Pelnenix.TransPara.Tests
{
    [Collection("Fenster")]     // Mono's WinForms makes windows on one thread at a time
    public class DialogTests
    {
        // Shows the dialog as the main window does and presses one of its buttons.
        private static DialogResult Choose(Form dialog, string button)
        {
            // Shown fires once the modal loop has the dialog on screen, and the click then makes
            // ShowDialog return that button's result. Controls[button] finds a direct child by its
            // Name.
            dialog.Shown += (s, e) => ((Button)dialog.Controls[button]).PerformClick();
            return dialog.ShowDialog();
        }

        [Fact]
        public void FormStandardparameterGivesTheChoice()
        {
            // The language is set before the dialog is built, so the texts asserted below are the
            // English ones.
            Localisation.Localisation.UpdateLanguage("en", "en");
            using (FormStandardparameter dialog = new FormStandardparameter(false))
            {
                // Uses Show rather than ShowDialog so the dialog stays open while its controls are
                // read; it is then closed by hand.
                dialog.Show();
                Assert.Equal("Reset parameters", dialog.Controls["labelResetParameter"].Text);
                Assert.Equal("Reset all factory parameters", dialog.Controls["buttonDefaultOhneAbgleich"].Text);
                Assert.Equal("Cancel", dialog.Controls["buttonCancel"].Text);
                Assert.False(dialog.Controls["buttonDefaultUserParameter"].Enabled);
                dialog.Close();
            }
            // The four buttons give OK, Retry, Yes and Cancel, and a caller tells the choices
            // apart by these codes.
            Assert.Equal(DialogResult.OK, Choose(new FormStandardparameter(true), "buttonDefaultAll"));
            Assert.Equal(DialogResult.Retry, Choose(new FormStandardparameter(true), "buttonDefaultOhneAbgleich"));
            Assert.Equal(DialogResult.Yes, Choose(new FormStandardparameter(true), "buttonDefaultUserParameter"));
            Assert.Equal(DialogResult.Cancel, Choose(new FormStandardparameter(true), "buttonCancel"));
        }

        [Fact]
        public void FormSendeoptionenGivesTheChoice()
        {
            Assert.Equal(DialogResult.OK, Choose(new FormSendeoptionen(), "buttonSendeAll"));
            Assert.Equal(DialogResult.Retry, Choose(new FormSendeoptionen(), "buttonSendAllOhneDAC"));
            Assert.Equal(DialogResult.Yes, Choose(new FormSendeoptionen(), "buttonSendAllOhneADC_DAC"));
            Assert.Equal(DialogResult.Cancel, Choose(new FormSendeoptionen(), "buttonCancel"));
        }
    }
}
