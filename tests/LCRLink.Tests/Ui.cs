/*
 * Test helpers. WorkFolder gives each test an empty settings folder and working directory, and
 * restores both afterwards. Ui runs steps from timer ticks while a form's message loop runs, reads
 * and closes message boxes, and reads private fields by reflection. The tests run one at a time
 * because they share the environment, the current directory and the open-forms list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using Xunit;

// フォームを開くテストは並列に動かさない
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LCRLinkSoft.Tests
{
    /// <summary>
    /// 設定ファイルはアプリケーションデータのフォルダ(mono では XDG_CONFIG_HOME)に書かれるので、
    /// テストごとに空のフォルダをそこにして、作業フォルダはその下の別のフォルダにする
    /// </summary>
    public abstract class WorkFolder : IDisposable
    {
        /// <summary>
        /// The current directory and settings variable as they were, restored in Dispose.
        /// </summary>
        private readonly string previous = Environment.CurrentDirectory;
        private readonly string previousConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        /// <summary>
        /// A fresh GUID for each test keeps the folders apart.
        /// </summary>
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "LCRLink.Tests." + Guid.NewGuid().ToString("N"));

        protected WorkFolder()
        {
            Directory.CreateDirectory(Path.Combine(Folder, "work"));
            Environment.CurrentDirectory = Path.Combine(Folder, "work");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Folder);
            // Clearing the singletons makes the next access reload the settings and resources from
            // the new folder.
            SettingData.Instance = null;
            ResourceMng.Instance = null;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = previous;
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", previousConfig);
            Directory.Delete(Folder, true);
        }

        protected SettingData ReadSettings(string name)
        {
            using (FileStream fs = File.OpenRead(Path.Combine(Folder, name)))
            {
                // Reads a saved file straight from disk, independent of SettingData.Instance.
                return (SettingData)new XmlSerializer(typeof(SettingData)).Deserialize(fs);
            }
        }
    }

    static class Ui
    {
        /// <summary>
        /// start がメッセージループ(Application.Run, ShowDialog, MessageBox)を回している間に steps を順に実行する。
        /// 手順が尽きても開いたままのフォームは閉じて失敗にする。
        /// </summary>
        public static void Drive(Action start, params Action[] steps)
        {
            Queue<Action> pending = new Queue<Action>(steps);
            List<Timer> timers = new List<Timer>();
            Exception failure = null;
            int idleTicks = 0;
            Action arm = null;
            arm = () =>
            {
                // 実行中のタイマは再入しないので、毎回次のタイマを用意する
                Timer timer = new Timer { Interval = 100 };
                timers.Add(timer);
                timer.Tick += (s, e) =>
                {
                    // The next timer is armed before the step runs, because a step that opens a
                    // modal loop such as ShowDialog or MessageBox does not return until that loop
                    // ends. The new timer keeps ticking inside that loop.
                    timer.Stop();
                    arm();
                    if (failure == null && pending.Count > 0)
                    {
                        try
                        {
                            pending.Dequeue()();
                        }
                        catch (Exception ex)
                        {
                            failure = ex;
                        }
                    }
                    else if (failure != null || ++idleTicks > 20)
                    {
                        // 失敗したとき、または手順が尽きても開いたままのときは、上のフォームから一つずつ閉じる
                        Form[] open = OpenForms();
                        failure = failure ?? new InvalidOperationException("left open: " + String.Join(", ", open.Select(f => f.Text)));
                        if (open.Length > 0)
                        {
                            // Closing the topmost form on each tick unwinds nested loops one at a
                            // time until start returns.
                            open.Last().Close();
                        }
                    }
                };
                timer.Start();
            };
            arm();
            try
            {
                start();
            }
            finally
            {
                timers.ForEach(t => t.Dispose());
            }
            if (failure != null)
            {
                // Rethrows the step's exception with its original stack trace.
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
        }

        public static Form[] OpenForms()
        {
            return Application.OpenForms.Cast<Form>().ToArray();
        }

        /// <summary>
        /// 開いている MessageBox の見出しと本文を読んで閉じる
        /// </summary>
        public static string CloseMessageBox()
        {
            // The box is matched by type name, and the last match is the topmost box.
            Form box = OpenForms().LastOrDefault(f => f.GetType().Name == "MessageBoxForm");
            Assert.True(box != null, "no MessageBox is open");
            string text = Field<string>(box, "msgbox_text");
            box.Close();
            return box.Text + ": " + text;
        }

        public static T Field<T>(object owner, string name)
        {
            // Looks only at non-public instance fields declared on the owner's own runtime type.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }
    }
}
