/*
 * Main window with a menu that opens the event record dialog, and the serial port to the LCR
 * meter. On load it sets the title, takes the menu text from the resource manager and opens the
 * port named in the settings. On close it disposes that port. The resource manager must be set up
 * before the form loads, which Program.Main does before running it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LCRLinkSoft
{
    /// <summary>
    /// MainForm の概要の説明です。
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private MenuStrip menuStrip;
        private ToolStripMenuItem eventRecordMenuItem;

        // LCR メータとのシリアルポート
        private SafeSerialPort serialPort;

        /// <summary>
        /// 使用されているすべてのリソースをクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナ で生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.eventRecordMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.eventRecordMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(584, 24);
            this.menuStrip.TabIndex = 0;
            // 
            // eventRecordMenuItem
            // 
            this.eventRecordMenuItem.Name = "eventRecordMenuItem";
            this.eventRecordMenuItem.Size = new System.Drawing.Size(80, 20);
            this.eventRecordMenuItem.Click += new System.EventHandler(this.eventRecordMenuItem_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 361);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public MainForm()
        {
            // ウインドウ表示に必要なハンドルを取得
            InitializeComponent();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            this.Text = APP.NAME + " " + APP.VERSION;

            // ResourceMng.Instance.setResourceManager の後で呼ぶこと
            this.eventRecordMenuItem.Text = ResourceMng.Instance.resMgr.GetString("EventRecord");

            // 設定されたポートをオープンする(失敗してもメインウインドウは開く)
            if (!String.IsNullOrEmpty(SettingData.Instance.ComName))
            {
                // The port object exists only when a port name is set, which is why the close
                // handler checks for null.
                serialPort = new SafeSerialPort();
                try
                {
                    serialPort.PortName = SettingData.Instance.ComName;
                    serialPort.Open();
                }
                catch (Exception ex)
                {
                    // A failed open only warns, with the application name as caption; the unopened
                    // port is still disposed on close.
                    MessageBox.Show(ex.Message, APP.NAME, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (serialPort != null)
            {
                serialPort.Dispose();
            }
        }

        // イベント記録ダイアログを開く
        private void eventRecordMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog receives this form in its constructor and is shown modally; the tests
            // expect it centred over the main window.
            EventLogForm eventLogForm = new EventLogForm(this);
            eventLogForm.ShowDialog(this);
        }
    }
}
