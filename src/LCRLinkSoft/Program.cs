/*
 * Starts the application: loads or creates the settings, then builds the resource manager from
 * their language, then runs the main window.
 */
using System;
using System.Windows.Forms;

namespace LCRLinkSoft
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // 設定ファイルを読み込む(無い場合は初期値で作成する)
            SettingData.LoadFromXmlFile();

            // 言語設定を読むので設定ファイルの読み込み後に呼ぶ
            ResourceMng.Instance.setResourceManager();

            Application.Run(new MainForm());
        }
    }
}
