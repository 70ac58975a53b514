/*
 * Runs the real entry point in an empty settings folder. It checks the title, that the menu opens
 * the event record dialog centred on the main window, and that both settings files hold the
 * defaults. A second test points the settings folder at a directory that doesn't exist and expects
 * a warning before the main window opens with Japanese texts.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LCRLinkSoft.Tests
{
    public class StartTests : WorkFolder
    {
        [Fact]
        public void StartWritesDefaultSettingsAndMenuOpensEventRecordDialog()
        {
            MainForm main = null;
            Ui.Drive(() => typeof(MainForm).Assembly.EntryPoint.Invoke(null, null),
                () =>
                {
                    main = Application.OpenForms.OfType<MainForm>().Single();
                    Assert.Equal("LCRLink 1.03", main.Text);
                    Ui.Field<ToolStripMenuItem>(main, "eventRecordMenuItem").PerformClick();
                },
                () =>
                {
                    EventLogForm dialog = Application.OpenForms.OfType<EventLogForm>().Single();
                    Assert.Equal("イベント記録", dialog.Text);
                    // The centres must match within 4 pixels, which allows for integer halving.
                    Assert.Equal(main.Left + main.Width / 2, dialog.Left + dialog.Width / 2, 4.0);
                    Assert.Equal(main.Top + main.Height / 2, dialog.Top + dialog.Height / 2, 4.0);
                    Ui.Field<Button>(dialog, "buttonCancel").PerformClick();
                },
                () => main.Close());

            // Both files must hold the same defaults after a first start.
            foreach (string name in new[] { "LCRLink_default", "LCRLink_config" })
            {
                SettingData saved = ReadSettings(name);
                Assert.Equal(LANGUAGE.JAPANESE, saved.Language);
                Assert.Equal(1, saved.IntervalValue);
                Assert.True(saved.UpperOver && saved.LowerBelow);
                Assert.False(saved.UpperValid || saved.LowerValid || saved.UpperBelow || saved.LowerOver);
                Assert.Null(saved.ComName);
            }
        }

        [Fact]
        public void StartWhereTheSettingsCannotBeWrittenWarnsAndRunsOnTheDefaults()
        {
            // The folder is never created, so writing the settings fails and the start falls back
            // to the defaults.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Folder, "missing"));

            Ui.Drive(() => typeof(MainForm).Assembly.EntryPoint.Invoke(null, null),
                () => Assert.StartsWith(APP.NAME + ": ", Ui.CloseMessageBox()),
                () =>
                {
                    MainForm main = Application.OpenForms.OfType<MainForm>().Single();
                    Assert.Equal("イベント記録", Ui.Field<ToolStripMenuItem>(main, "eventRecordMenuItem").Text);
                    main.Close();
                });
        }
    }
}
