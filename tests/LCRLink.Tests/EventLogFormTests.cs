/*
 * Drives the event record dialog with an unshown main window as its owner. It checks the dialog's
 * texts in each language, that OK stores the limits and the dialog shows them again, and that
 * wrong limits raise a message and save nothing. It also checks that a disabled limit with bad
 * text keeps its old value. Each test starts in an empty settings folder set up by WorkFolder.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace LCRLinkSoft.Tests
{
    public class EventLogFormTests : WorkFolder
    {
        private EventLogForm dialog;

        /// <summary>
        /// Runs after the WorkFolder constructor has cleared the singletons and pointed the
        /// settings folder at an empty directory, so loading writes a fresh default config file.
        /// </summary>
        public EventLogFormTests()
        {
            // 起動と同じ順: 設定を読み込んでから言語を決める
            SettingData.LoadFromXmlFile();
            ResourceMng.Instance.setResourceManager();
        }

        private string ConfigText
        {
            // Raw file text, compared before and after a refused OK to prove that nothing was
            // written.
            get { return File.ReadAllText(Path.Combine(Folder, "LCRLink_config")); }
        }

        private T Control<T>(string name)
        {
            return Ui.Field<T>(dialog, name);
        }

        private void ShowDialog(params Action[] steps)
        {
            // The main window is never shown; it only serves as the dialog's owner and is disposed
            // once the dialog's loop ends.
            using (MainForm main = new MainForm())
            {
                dialog = new EventLogForm(main);
                Ui.Drive(() => dialog.ShowDialog(), steps);
            }
        }

        // 上限と下限を入力して OK を押す
        private void EnterLimitsAndPressOk(bool upperValid, string upper, int upperUnit, string lower, int lowerUnit)
        {
            // The upper checkbox follows upperValid, while the lower one is always turned on.
            Control<CheckBox>("upperCheckBox").Checked = upperValid;
            Control<CheckBox>("lowerCheckBox").Checked = true;
            Control<TextBox>("upperTextBox").Text = upper;
            Control<TextBox>("lowerTextBox").Text = lower;
            Control<ComboBox>("upperComboBox").SelectedIndex = upperUnit;
            Control<ComboBox>("lowerComboBox").SelectedIndex = lowerUnit;
            Control<Button>("buttonOk").PerformClick();
        }

        [Theory]
        [InlineData(LANGUAGE.JAPANESE, "イベント記録", "上限値", "下限値", "超えたとき")]
        [InlineData(LANGUAGE.ENGLISH, "Event Record", "Upper Limit", "Lower Limit", "When over")]
        [InlineData(LANGUAGE.DEFAULT, "Event Record", "Upper Limit", "Lower Limit", "When over")]
        public void TextsComeFromTheLanguagesTable(int language, string title, string upper, string lower, string over)
        {
            // The resource manager must be rebuilt after changing the language, or the dialog
            // keeps the texts loaded in the constructor.
            SettingData.Instance.Language = language;
            ResourceMng.Instance.setResourceManager();

            ShowDialog(() =>
            {
                Assert.Equal(title, dialog.Text);
                Assert.Equal(upper, Control<GroupBox>("upperGroupBox").Text);
                Assert.Equal(lower, Control<GroupBox>("lowerGroupBox").Text);
                Assert.Equal(over, Control<RadioButton>("lowerOutRadioButton").Text);
                Control<Button>("buttonCancel").PerformClick();
            });
        }

        [Fact]
        public void OkSavesTheLimitsAndTheDialogShowsThemAgain()
        {
            ShowDialog(() =>
            {
                Control<RadioButton>("upperInRadioButton").Checked = true;
                Control<RadioButton>("lowerOutRadioButton").Checked = true;
                EnterLimitsAndPressOk(true, "2", Units.kOhm, "500", Units.Ohm);
            });

            SettingData saved = ReadSettings("LCRLink_config");
            // Comparing arrays reports all four values in one failure message.
            Assert.Equal(new object[] { 2.0, Units.kOhm, 500.0, Units.Ohm },
                new object[] { saved.UpperValue, saved.UpperUnit, saved.LowerValue, saved.LowerUnit });
            Assert.True(saved.UpperValid && saved.LowerValid && saved.UpperBelow && saved.LowerOver);
            Assert.False(saved.UpperOver || saved.LowerBelow);

            // Dropping the in-memory settings forces the reload to read the saved file.
            SettingData.Instance = null;
            SettingData.LoadFromXmlFile();
            ShowDialog(() =>
            {
                Assert.Equal("2", Control<TextBox>("upperTextBox").Text);
                Assert.Equal(Units.kOhm, Control<ComboBox>("upperComboBox").SelectedIndex);
                Assert.True(Control<CheckBox>("upperCheckBox").Checked && Control<TextBox>("upperTextBox").Enabled);
                Assert.True(Control<RadioButton>("upperInRadioButton").Checked);
                Control<Button>("buttonCancel").PerformClick();
            });
        }

        /// <summary>
        /// A unit index of -1 means no unit is selected, which counts as a unit mismatch. The
        /// expected message is the resource text for what, followed by a newline and the text for
        /// must when it is given.
        /// </summary>
        [Theory]
        [InlineData("1", Units.kOhm, "1000", Units.Ohm, "UpperLimitIsSmallerThanLowerLimit", "UpperLimitMustIsLargerThanLowerLimit")]
        [InlineData("1", Units.mH, "1", Units.pF, "UnitOfUpperIsDifferentFromLower", "UnitOfUpperMustIsTheSameLower")]
        [InlineData("2", -1, "1", Units.Ohm, "UnitOfUpperIsDifferentFromLower", "UnitOfUpperMustIsTheSameLower")]
        [InlineData("abc", Units.Ohm, "1", Units.Ohm, "UpperLimitIsInvalid", null)]
        [InlineData("2", Units.Ohm, "abc", Units.Ohm, "LowerLimitIsInvalid", null)]
        public void OkRefusesWrongLimitsAndSavesNothing(string upper, int upperUnit, string lower, int lowerUnit, string what, string must)
        {
            string before = ConfigText;
            string expected = ResourceMng.Instance.resMgr.GetString(what);
            Assert.NotNull(expected);
            if (must != null)
            {
                Assert.NotNull(ResourceMng.Instance.resMgr.GetString(must));
                expected += "\n" + ResourceMng.Instance.resMgr.GetString(must);
            }

            // Three steps run in turn: enter the limits and press OK, read and close the message,
            // then check that the dialog is still open before cancelling.
            ShowDialog(() => EnterLimitsAndPressOk(true, upper, upperUnit, lower, lowerUnit),
                () => Assert.Equal(APP.NAME + ": " + expected, Ui.CloseMessageBox()),
                () =>
                {
                    Assert.True(dialog.Visible);
                    Control<Button>("buttonCancel").PerformClick();
                });

            Assert.Equal(before, ConfigText);
        }

        [Fact]
        public void OkSavesADisabledLimitWithBadTextWithoutChangingItsValue()
        {
            // A saved upper value of 3 lets the test show that bad text in an unchecked upper box
            // is ignored rather than parsed.
            SettingData.Instance.UpperValue = 3;
            SettingData.SaveToXmlFile();

            ShowDialog(() => EnterLimitsAndPressOk(false, "abc", Units.Ohm, "1", Units.pF));

            SettingData saved = ReadSettings("LCRLink_config");
            Assert.False(saved.UpperValid);
            Assert.Equal(3.0, saved.UpperValue);
            Assert.Equal(1.0, saved.LowerValue);
            Assert.Equal(Units.pF, saved.LowerUnit);
        }
    }
}
