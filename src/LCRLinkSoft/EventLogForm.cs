/*
 * Edits the upper and lower event-trigger limits held in the SettingData singleton. The
 * constructor stores the owning MainForm, and Load centres the dialog on it, fixes the border
 * style, then builds both limit groups in code and fills them from SettingData. Each group is
 * enabled only while its check box is ticked, and the check box Click handlers keep that state in
 * step afterwards. OK validates the entered values, copies every control back into SettingData and
 * writes the file through SettingData.SaveToXmlFile before closing. Cancel closes without touching
 * the settings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LCRLinkSoft
{
    /// <summary>
    /// EventLogForm の概要の説明です。
    /// </summary>
    ///
    public class EventLogForm : Form
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components;

        private Button buttonCancel;
        private Button buttonOk;

        private Label labelComment;
        private Label label8;
        /// <summary>
        /// Owner passed to the constructor and read only in EventLogForm_Load to centre the dialog,
        /// so it must be non-null before the form is shown.
        /// </summary>
        private MainForm mainForm;

        /// <summary>
        /// These limit controls are created by buildGuiControls during Load, not by
        /// InitializeComponent, so they stay null until the form has loaded.
        /// </summary>
        private GroupBox upperGroupBox;
        private GroupBox lowerGroupBox;
        private TextBox upperTextBox;
        private TextBox lowerTextBox;
        private ComboBox upperComboBox;
        private ComboBox lowerComboBox;
        private CheckBox upperCheckBox;
        private CheckBox lowerCheckBox;
        private Label upperLabel;
        private Label lowerLabel;
        private Label unitUpperLabel;
        private Label unitLowerLabel;
        private RadioButton upperOutRadioButton;
        private RadioButton upperInRadioButton;
        private RadioButton lowerOutRadioButton;
        private RadioButton lowerInRadioButton;

        /// <summary>
        /// 使用されているすべてのリソースをクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer-owned components are released only on an explicit dispose; the base call
            // then disposes the form itself and its child controls.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EventLogForm));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.labelComment = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(257, 200);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 41;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(169, 200);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 40;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // labelComment
            // 
            this.labelComment.AutoSize = true;
            this.labelComment.Location = new System.Drawing.Point(19, 161);
            this.labelComment.Name = "labelComment";
            this.labelComment.Size = new System.Drawing.Size(0, 12);
            this.labelComment.TabIndex = 52;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(19, 176);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(0, 12);
            this.label8.TabIndex = 53;
            // 
            // EventLogForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 235);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.labelComment);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "EventLogForm";
            this.Text = "イベント記録";
            this.Load += new System.EventHandler(this.EventLogForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// mainForm is assigned before InitializeComponent, so it is already set by the time the
        /// Load event reads it.
        /// </summary>
        public EventLogForm(MainForm frm)
        {
            this.mainForm = frm;

            // ウインドウ表示に必要なハンドルを取得
            InitializeComponent();
        }

        /// <summary>
        /// Centring uses integer division on outer sizes, e.g. a main window at (100, 100) sized
        /// 800x600 and this dialog at 350x270 give X = 100 + 450 / 2 = 325 and Y = 100 + 330 / 2 =
        /// 265.
        /// </summary>
        private void EventLogForm_Load(object sender, EventArgs e)
        {
            // ウィンドウ位置をMainウインドウの中央にする
            this.Location = new Point(mainForm.Location.X + (mainForm.Width - this.Width) / 2,
                                     mainForm.Location.Y + (mainForm.Height - this.Height) / 2);
                                     
            // Applied at Load, after InitializeComponent, so these window settings take precedence
            // over any designer values.
            this.FormBorderStyle = FormBorderStyle.FixedSingle;  // フォームの周囲を固定
            this.MaximizeBox = false;       // 最大化ボタン使用禁止
            this.MinimizeBox = false;       // 最小化ボタン使用禁止

            // Resource strings are read here on every load, so the dialog shows whichever resource
            // set ResourceMng holds when it opens.
            buildGuiControls();

            // Escape runs buttonCancel_Click and Enter runs buttonOk_Click, so the keyboard goes
            // through the same validation and close steps as the buttons.
            this.CancelButton = buttonCancel;
            this.AcceptButton = buttonOk;
        }

        /// <summary>
        /// Builds two identical groups, upper at y = 5 and lower at y = 80, each 333x66 with the
        /// same inner layout. Every caption comes from ResourceMng.Instance.resMgr, so
        /// setResourceManager must have run first; otherwise resMgr is null and the first GetString
        /// throws.
        /// </summary>
        private void buildGuiControls()
        {
            // Build GUI dynamically using template control
            this.Text = ResourceMng.Instance.resMgr.GetString("EventRecord");


            upperGroupBox = new GroupBox();
            upperGroupBox .Size = new Size (333, 66);
            upperGroupBox.Location = new Point(6, 5);
            this.Controls.Add(upperGroupBox);
            upperGroupBox.Text = ResourceMng.Instance.resMgr.GetString("UpperLimit");


            upperTextBox = new TextBox();
            upperTextBox.Location = new Point (33, 27);
            upperTextBox.Size = new Size(100, 19);
            upperTextBox.TextAlign = HorizontalAlignment.Center;
            // MaxLength limits typed input to six characters, e.g. "-0.001" fits but "1000000"
            // does not. Text assigned in code from SettingData is not limited by it.
            upperTextBox.MaxLength = 6;
            upperGroupBox.Controls.Add(upperTextBox);

            
            upperComboBox = new ComboBox();
            upperComboBox.Location = new Point(137, 26);
            upperComboBox.Size = new Size(71, 20);
            upperComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            upperGroupBox.Controls.Add(upperComboBox);
            // Items are added in Units.ascii order, so SelectedIndex equals the matching Units
            // constant (0 is "Ohm", 9 is "uF"). UpperUnit and LowerUnit are stored as that index.
            foreach (String str in Units.ascii)
            {
                upperComboBox .Items.Add(str);
            }

            // The Click handler only enables or disables the rest of the group. Validation happens
            // on OK.
            upperCheckBox = new CheckBox();
            upperCheckBox .Location = new Point(12, 30);
            upperCheckBox.Size = new Size(15, 14);
            upperCheckBox.Click += new EventHandler(this.UpperCheck_Click);
            upperGroupBox.Controls.Add(upperCheckBox);

            upperLabel = new Label();
            upperLabel.Location = new Point(53,12);
            upperLabel.AutoSize = true;
            upperLabel.Text = ResourceMng.Instance.resMgr.GetString("TriggerValue");
            upperGroupBox.Controls.Add(upperLabel);

            unitUpperLabel = new Label();
            unitUpperLabel.Location = new Point(151,12);
            unitUpperLabel.Size = new Size(29, 12);
            unitUpperLabel.Text = ResourceMng.Instance.resMgr.GetString("IntervalUnit");
            upperGroupBox.Controls.Add(unitUpperLabel);
            
            // The Over and Under buttons share this group box, so the user can select only one of
            // the pair. The lower group has its own independent pair.
            upperOutRadioButton = new RadioButton();
            upperOutRadioButton.Location = new Point(227, 22);
            upperOutRadioButton.Size = new Size(94, 16);
            upperGroupBox.Controls.Add(upperOutRadioButton);
            upperOutRadioButton.Text = ResourceMng.Instance.resMgr.GetString("EventOver");

            upperInRadioButton = new RadioButton();
            upperInRadioButton.Location = new Point(227, 44);
            upperInRadioButton.Size = new Size(94, 16);
            upperGroupBox.Controls.Add(upperInRadioButton);
            upperInRadioButton.Text = ResourceMng.Instance.resMgr.GetString("EventBelow");



            lowerGroupBox = new GroupBox();
            lowerGroupBox.Size = new Size(333, 66);
            lowerGroupBox.Location = new Point(6, 80);
            this.Controls.Add(lowerGroupBox);
            lowerGroupBox.Text = ResourceMng.Instance.resMgr.GetString("LowerLimit");
            

            lowerTextBox = new TextBox();
            lowerTextBox.Location = new Point(33, 27);
            lowerTextBox.Size = new Size(100, 19);
            lowerTextBox.TextAlign = HorizontalAlignment.Center;
            lowerTextBox.MaxLength = 6;
            lowerGroupBox.Controls.Add(lowerTextBox);


            lowerComboBox = new ComboBox();
            lowerComboBox.Location = new Point(137, 26);
            lowerComboBox.Size = new Size(71, 20);
            lowerComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            lowerGroupBox.Controls.Add(lowerComboBox);
            foreach (String str in Units.ascii)
            {
                lowerComboBox.Items.Add(str);
            }

            lowerCheckBox = new CheckBox();
            lowerCheckBox.Location = new Point(12, 30);
            lowerCheckBox.Size = new Size(15, 14);
            lowerCheckBox.Click += new EventHandler(this.LowerCheck_Click);
            lowerGroupBox.Controls.Add(lowerCheckBox);
            lowerGroupBox.Text = ResourceMng.Instance.resMgr.GetString("LowerLimit");
 
            lowerLabel = new Label();
            lowerLabel.Location = new Point(53,12);
            lowerLabel.AutoSize = true;
            lowerLabel.Text = ResourceMng.Instance.resMgr.GetString("TriggerValue");
            lowerGroupBox.Controls.Add(lowerLabel);

            unitLowerLabel = new Label();
            unitLowerLabel.Location = new Point(151,12);
            unitLowerLabel.Size = new Size(29, 12);
            unitLowerLabel.Text = ResourceMng.Instance.resMgr.GetString("IntervalUnit");
            lowerGroupBox.Controls.Add(unitLowerLabel);
            
            lowerOutRadioButton = new RadioButton();
            lowerOutRadioButton.Location = new Point(227, 22);
            lowerOutRadioButton.Size = new Size(94, 16);
            lowerGroupBox.Controls.Add(lowerOutRadioButton);
            lowerOutRadioButton.Text = ResourceMng.Instance.resMgr.GetString("EventOver");

            lowerInRadioButton = new RadioButton();
            lowerInRadioButton.Location = new Point(227, 44);
            lowerInRadioButton.Size = new Size(94, 16);
            lowerGroupBox.Controls.Add(lowerInRadioButton);
            lowerInRadioButton.Text = ResourceMng.Instance.resMgr.GetString("EventBelow");


            
            // Settings are applied only after all controls exist. Assigning SelectedIndex from a
            // stored unit below -1 or above 10 throws ArgumentOutOfRangeException, while -1 leaves
            // the box empty.
            upperCheckBox .Checked = SettingData.Instance.UpperValid;
            lowerCheckBox .Checked = SettingData.Instance.LowerValid;
            upperOutRadioButton.Checked = SettingData.Instance.UpperOver;
            upperInRadioButton.Checked = SettingData.Instance.UpperBelow;
            lowerOutRadioButton.Checked = SettingData.Instance.LowerOver;
            lowerInRadioButton.Checked = SettingData.Instance.LowerBelow;
            // ToString and the later Double.TryParse both use the current culture, so a stored
            // value shows in the same format that OK accepts back.
            upperTextBox.Text = SettingData.Instance.UpperValue.ToString ();
            lowerTextBox.Text = SettingData.Instance.LowerValue.ToString();
            upperComboBox.SelectedIndex = SettingData.Instance.UpperUnit;
            lowerComboBox.SelectedIndex = SettingData.Instance.LowerUnit;

            // The initial enabled state mirrors the check box. UpperCheck_Click repeats the same
            // six assignments, so any control added to a group must be listed in both places.
            upperTextBox.Enabled = upperCheckBox.Checked;
            upperOutRadioButton.Enabled = upperCheckBox .Checked;
            upperInRadioButton.Enabled = upperCheckBox.Checked;
            upperComboBox.Enabled = upperCheckBox.Checked;
            upperLabel.Enabled = upperCheckBox.Checked;
            unitUpperLabel.Enabled = upperCheckBox.Checked;


            lowerTextBox.Enabled = lowerCheckBox.Checked;
            lowerOutRadioButton.Enabled = lowerCheckBox .Checked;
            lowerInRadioButton.Enabled = lowerCheckBox.Checked;
            lowerComboBox.Enabled = lowerCheckBox.Checked;
            lowerLabel.Enabled = lowerCheckBox.Checked;
            unitLowerLabel.Enabled = lowerCheckBox.Checked;

            this.labelComment.Text = ResourceMng.Instance.resMgr.GetString("EventNote");

        }

        /// <summary>
        /// Checks run in this order: parse, unit match, then order. The first failure shows an
        /// error and returns with the dialog still open and SettingData unchanged.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            double upperBaseValue = 0.0;
            // A parse failure is an error only when that limit is enabled. A disabled limit with
            // unreadable text passes, and its stored value is kept, because the save step below
            // writes only numbers that parse.
            if ((!Double.TryParse(this.upperTextBox.Text, out upperBaseValue)) && (this.upperCheckBox .Checked == true))
            {
                MessageBox.Show (ResourceMng.Instance.resMgr.GetString("UpperLimitIsInvalid"),
                    APP.NAME,MessageBoxButtons.OK,MessageBoxIcon.Error);
                return;
            }

            double lowerBaseValue = 0.0;
            if (!Double.TryParse(this.lowerTextBox.Text, out lowerBaseValue) && (this.lowerCheckBox.Checked == true))
            {
                MessageBox.Show(ResourceMng.Instance.resMgr.GetString("LowerLimitIsInvalid"),
                    APP.NAME,MessageBoxButtons.OK,MessageBoxIcon.Error);
                return;
            }

            // The cross-checks apply only when both limits are enabled. With one or neither
            // enabled, each value is saved without comparison.
            if ((this.upperCheckBox.Checked == true) && (this.lowerCheckBox.Checked == true))
            {
                double uBaseValue = upperBaseValue;
                double lBaseValue = lowerBaseValue;

                // Both selections must be valid indexes into Units.ascii before they can be looked
                // up.
                if ((this.upperComboBox.SelectedIndex >= 0) && (this.upperComboBox.SelectedIndex < Units.ascii.Length) && (this.lowerComboBox.SelectedIndex >= 0) && (this.lowerComboBox.SelectedIndex < Units.ascii.Length))
                {
                    String upperUnit = Units.ascii[this.upperComboBox.SelectedIndex];
                    String lowerUnit = Units.ascii[this.lowerComboBox.SelectedIndex];

                    // 同じ単位に変換する
                    CommonTools.Instance.convertValueUnit(lowerBaseValue, lowerUnit, out lBaseValue, out lowerUnit);
                    // The lower value is converted into lBaseValue and the upper into uBaseValue.
                    // Only these converted numbers and unit strings are compared, while the raw
                    // typed values are what get saved.
                    CommonTools.Instance.convertValueUnit(uBaseValue, upperUnit, out uBaseValue, out upperUnit);

                    // A null unit returned by the conversion counts as a mismatch, the same as two
                    // different units.
                    if (upperUnit == null || lowerUnit == null || !(lowerUnit == upperUnit))
                    {
                        MessageBox.Show(ResourceMng.Instance.resMgr.GetString("UnitOfUpperIsDifferentFromLower") +
                            "\n" + ResourceMng.Instance.resMgr.GetString("UnitOfUpperMustIsTheSameLower"),
                            APP.NAME,MessageBoxButtons.OK,MessageBoxIcon.Error);
                        return;
                    }
                    // Upper must be strictly greater than lower: converted values 5 and 5 give 5
                    // <= 5, so equal limits are rejected.
                    if (uBaseValue <= lBaseValue)
                    {
                        MessageBox.Show(ResourceMng.Instance.resMgr.GetString("UpperLimitIsSmallerThanLowerLimit") + 
                            "\n" +ResourceMng.Instance.resMgr.GetString("UpperLimitMustIsLargerThanLowerLimit"),
                            APP.NAME,MessageBoxButtons.OK,MessageBoxIcon.Error);
                        return;
                    }
                }
                else
                {
                    // Reached when a selection is outside Units.ascii, such as -1 with nothing
                    // chosen. Only identical indexes pass here, e.g. both -1, and no order check
                    // is made.
                    if (this.upperComboBox .SelectedIndex != this.lowerComboBox.SelectedIndex)
                    {
                        MessageBox.Show(ResourceMng.Instance.resMgr.GetString("UnitOfUpperIsDifferentFromLower") +
                        "\n" + ResourceMng.Instance.resMgr.GetString("UnitOfUpperMustIsTheSameLower"),
                        APP.NAME,MessageBoxButtons.OK,MessageBoxIcon.Error);
                        return;
                    }
                }
            }

            // Validation has passed, so every control is copied into SettingData, including those
            // in a disabled group.
            SettingData.Instance.UpperValid = upperCheckBox.Checked;
            SettingData.Instance.LowerValid = lowerCheckBox.Checked;
            SettingData.Instance.UpperOver = upperOutRadioButton.Checked;
            SettingData.Instance.UpperBelow = upperInRadioButton.Checked;
            SettingData.Instance.LowerOver = lowerOutRadioButton.Checked;
            SettingData.Instance.LowerBelow = lowerInRadioButton.Checked; 
            // The text is parsed again because TryParse sets its out value to 0 on failure.
            // Skipping the assignment keeps the previous stored value instead of overwriting it
            // with 0.
            if (Double.TryParse(this.upperTextBox.Text, out upperBaseValue))
            {
                SettingData.Instance.UpperValue = upperBaseValue;
            }
            if (Double.TryParse(this.lowerTextBox.Text, out lowerBaseValue))
            {
                SettingData.Instance.LowerValue = lowerBaseValue;
            }
            // The index is stored as is and can be -1 when no unit is selected.
            SettingData.Instance.UpperUnit = this.upperComboBox.SelectedIndex;
            SettingData.Instance.LowerUnit = this.lowerComboBox.SelectedIndex;

            // Written to the per-user config file before closing. SaveToXmlFile shows write errors
            // in a message box and returns, so the dialog still closes.
            SettingData.SaveToXmlFile();

            Close();
            base.Dispose();
        }
        /// <summary>
        /// No SettingData property is touched and no file is written, so all edits in the dialog
        /// are discarded.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
            base.Dispose();
        }

        /// <summary>
        /// Click fires after the check box has toggled Checked, so the new value is applied to the
        /// six upper-group controls.
        /// </summary>
        private void UpperCheck_Click(object sender, EventArgs e)
        {
            this.upperTextBox.Enabled = upperCheckBox.Checked;
            this.upperOutRadioButton.Enabled = upperCheckBox.Checked;
            this.upperInRadioButton.Enabled = upperCheckBox.Checked;
            this.upperComboBox.Enabled = upperCheckBox.Checked;
            this.upperLabel.Enabled = upperCheckBox.Checked;
            this.unitUpperLabel.Enabled = upperCheckBox.Checked;
        }

        /// <summary>
        /// Same as UpperCheck_Click for the lower-group controls.
        /// </summary>
        private void LowerCheck_Click(object sender, EventArgs e)
        {
            this.lowerTextBox.Enabled = lowerCheckBox.Checked;
            this.lowerOutRadioButton.Enabled = lowerCheckBox.Checked;
            this.lowerInRadioButton.Enabled = lowerCheckBox.Checked;
            this.lowerComboBox.Enabled = lowerCheckBox.Checked;
            this.lowerLabel.Enabled = lowerCheckBox.Checked;
            this.unitLowerLabel.Enabled = lowerCheckBox.Checked;
        }
    }
}
