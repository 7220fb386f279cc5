/*
 * Drives the password dialog with real WinForms timers. The dialog is shown modally, and a timer
 * tick on its message loop types both boxes, clicks OK, records the DialogResult and closes the
 * form. A result of None means OK was refused and the dialog stayed open. A second timer keeps
 * closing any other open form, so a refusal's message box cannot block the test. Settings are
 * reset once, before the first test of the class runs.
 */
using System.Linq;
using System.Windows.Forms;
using Mars.inPhoto.Core.Controls;
using Xunit;

namespace Mars.Tests
{
    /// <summary>
    /// Rules of Mars.inPhoto.Core: the password dialog's checks.
    /// </summary>
    public class CoreTests
    {
        static CoreTests()
        {
            TestEnv.ResetSettings();
        }

        [Fact]
        public void PasswordDialogRefusesMismatchAndForbiddenEmpty()
        {
            // Cases in order: a match is accepted, a mismatch is refused even when empty is
            // allowed, and an empty password is refused unless allowed.
            Assert.Equal(DialogResult.OK, EnterNewPassword("abc", "abc", false));
            Assert.Equal(DialogResult.None, EnterNewPassword("abc", "abd", true));
            Assert.Equal(DialogResult.None, EnterNewPassword("", "", false));
            Assert.Equal(DialogResult.OK, EnterNewPassword("", "", true));
        }

        /// <summary>
        /// Types both boxes, clicks OK and returns the dialog's result then. A second timer closes
        /// a refusal's message box (a busy timer does not tick again under Mono).
        /// </summary>
        private static DialogResult EnterNewPassword(string password, string confirm, bool allowEmpty)
        {
            using (var form = new FormPassword())
            using (var clicker = new System.Windows.Forms.Timer { Interval = 100 })
            using (var closer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                form.SetPasswordMode(true, "old");
                form.AllowEmptyPassword = allowEmpty;
                // Abort is returned only if the clicker's tick never ran before the dialog closed.
                var result = DialogResult.Abort;
                closer.Tick += (s, e) =>
                {
                    // Any open form other than the dialog is taken as the message box; the closer
                    // never stops, so it also closes boxes that appear later.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form);
                    if (box != null)
                        box.Close();
                };
                clicker.Tick += (s, e) =>
                {
                    // Stopped first so that the entry and click run exactly once.
                    clicker.Stop();
                    form.Controls["txtPassword"].Text = password;
                    form.Controls["txtConfirm"].Text = confirm;
                    ((Button) form.Controls["btnOK"]).PerformClick();
                    // Read right after the click: OK when the dialog accepted the input, None when
                    // it refused and stayed open.
                    result = form.DialogResult;
                    form.Close();
                };
                closer.Start();
                clicker.Start();
                form.ShowDialog();
                return result;
            }
        }
    }
}
