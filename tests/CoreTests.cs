using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Mars.inPhoto.Core.Controls;
using Mars.inPhoto.Core.Options;
using Mars.inPhoto.Core.Protection;
using Mars.inPhoto.Voice;
using Xunit;
using CoreSettings = Mars.inPhoto.Core.Properties.Settings;

namespace Mars.Tests
{
    /// <summary>
    /// Rules of Mars.inPhoto.Core: the /reset switch, the password dialog's checks, the licence
    /// check and the voice countdown.
    /// </summary>
    public class CoreTests
    {
        static CoreTests()
        {
            TestEnv.ResetSettings();
        }

        [Fact]
        public void ResetSwitchRunsProgramResetAndResetsCoreSettings()
        {
            bool ran = false;
            CoreSettings.Default.CountdownSeconds = 9;
            CoreSettings.Default.Save();

            Assert.False(ResetOptions.Reset(new[] { "/capture" }, () => ran = true));
            Assert.False(ran);
            Assert.Equal(9, CoreSettings.Default.CountdownSeconds);

            Assert.True(ResetOptions.Reset(new[] { "/RESET" }, () => ran = true));
            Assert.True(ran);
            CoreSettings.Default.Reload();
            Assert.Equal(3, CoreSettings.Default.CountdownSeconds);
        }

        [Fact]
        public void PasswordDialogRefusesMismatchAndForbiddenEmpty()
        {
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
                var result = DialogResult.Abort;
                closer.Tick += (s, e) =>
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form);
                    if (box != null)
                        box.Close();
                };
                clicker.Tick += (s, e) =>
                {
                    clicker.Stop();
                    form.Controls["txtPassword"].Text = password;
                    form.Controls["txtConfirm"].Text = confirm;
                    ((Button) form.Controls["btnOK"]).PerformClick();
                    result = form.DialogResult;
                    form.Close();
                };
                closer.Start();
                clicker.Start();
                form.ShowDialog();
                return result;
            }
        }

        [Fact]
        public void RefusingLicenceServerKeepsDemoMode()
        {
            ProtectionStatus.DemoMode = true;
            ProtectionStatus.AppCode = (byte) ProductCode.inPhoto2;
            ActivationCheck.Handle();

            Assert.True(ProtectionStatus.DemoMode);
            Assert.Equal(1, (int) ActivationCheck.StartActivationService());
        }

        [Fact]
        public void CountdownTicksEachSecondThenFinishes()
        {
            var ticks = new List<int>();
            Action<int> onTick = n => ticks.Add(n);
            Form form = null;
            EventHandler onFinished = (s, e) => form.Close();
            CountdownInformant.Tick += onTick;
            CountdownInformant.Finished += onFinished;
            try
            {
                Stopwatch watch = Stopwatch.StartNew();
                // Under Mono a message loop without a window misses its timers once another UI
                // thread has ended, so the countdown runs on a window's thread, as in the program.
                var ui = new Thread(() =>
                                    {
                                        form = new Form();
                                        form.Shown += (s, e) => CountdownInformant.StartCountdown(3);
                                        Application.Run(form);
                                    });
                ui.Start();

                Assert.True(ui.Join(10000));
                Assert.Equal(new[] { 3, 2, 1 }, ticks);
                Assert.False(CountdownInformant.IsRunning);
                Assert.InRange(watch.Elapsed.TotalSeconds, 2.5, 4);
            }
            finally
            {
                CountdownInformant.Tick -= onTick;
                CountdownInformant.Finished -= onFinished;
            }
        }
    }
}
