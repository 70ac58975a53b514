/*
 * Starts the whole application with a port name written into the settings and checks how the port
 * behaves. With a socat pseudo-terminal pair, bytes written through the main window's port arrive
 * at the other end, and closing after the device is gone gives no warning. With a path that
 * doesn't exist, a warning appears and the main window still opens.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace LCRLinkSoft.Tests
{
    /// <summary>
    /// LCR メータの代わりに socat の疑似端末の組を使う。
    /// mono には stubs/ptymodem.so を LD_PRELOAD で読み込ませておくこと(README のテストコマンド)。
    /// </summary>
    public class SerialPortTests : WorkFolder
    {
        // ComName を書いた設定ファイルで起動し、メインウインドウが開いている間に steps を実行する
        private void Start(string comName, params Action[] steps)
        {
            // The port name is written to the config file and the in-memory settings are cleared,
            // so Main reads it back from the file as a normal start would.
            SettingData.LoadFromXmlFile();
            SettingData.Instance.ComName = comName;
            SettingData.SaveToXmlFile();
            SettingData.Instance = null;

            Ui.Drive(() => typeof(MainForm).Assembly.EntryPoint.Invoke(null, null), steps);
        }

        private static MainForm Main()
        {
            return Application.OpenForms.OfType<MainForm>().Single();
        }

        [Fact]
        public void MainWindowOpensTheMeterPortAndClosesItAfterTheDeviceIsGone()
        {
            string meter = Path.Combine(Folder, "meter");
            string other = Path.Combine(Folder, "other");
            Process socat = Process.Start("socat", "pty,raw,echo=0,link=" + meter + " pty,raw,echo=0,link=" + other);
            // Waits up to 5 seconds, 50 polls of 100 ms, for socat to create both links.
            for (int i = 0; i < 50 && !(File.Exists(meter) && File.Exists(other)); i++)
            {
                System.Threading.Thread.Sleep(100);
            }

            Start(meter,
                () =>
                {
                    SafeSerialPort port = Ui.Field<SafeSerialPort>(Main(), "serialPort");
                    Assert.True(port.IsOpen);
                    using (StreamReader reader = new StreamReader(other))
                    {
                        Task<string> line = reader.ReadLineAsync();
                        port.Write("MEAS?\n");
                        Assert.True(line.Wait(5000));
                        Assert.Equal("MEAS?", line.Result);
                    }
                    // Killing socat removes the meter's device while the port is still open.
                    socat.Kill();
                    socat.WaitForExit();
                },
                // デバイスが無くなってもウインドウを閉じるときに警告は出ない
                () => Main().Close());
        }

        [Fact]
        public void PortThatCannotOpenShowsAWarningAndTheMainWindowStillOpens()
        {
            Start(Path.Combine(Folder, "none"),
                () => Assert.StartsWith(APP.NAME + ": ", Ui.CloseMessageBox()),
                () => Main().Close());
        }
    }
}
