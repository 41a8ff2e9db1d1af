/*
 * Main window that gathers the input image paths and the conversion options. When the make button
 * is pressed, it checks that there are files, that at least one character set is chosen, and that
 * a folder is given when one is required. It copies every setting into an infoStruct and hands it
 * to a modal makingDialog. The controls and their defaults are set in InitializeComponent:
 * symbols, letters and digits checked, gray search, image and text output, PNG, and saving beside
 * the source.
 */
using System;
using System.Windows.Forms;

namespace bmp2ascii {
    /// <summary>
    /// 入力ファイルと作成の設定を選び、makingDialogでファイル作成を行うメインウィンドウ
    /// </summary>
    public class mainForm : Form {

        /// <summary>
        /// Container for designer components. It is disposed together with the form when disposing
        /// is true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBoxFile;
        private System.Windows.Forms.ListBox listBoxFiles;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonClear;
        private System.Windows.Forms.GroupBox groupBoxUse;
        private System.Windows.Forms.CheckBox checkBoxSymbol;
        private System.Windows.Forms.CheckBox checkBoxAlphbet;
        private System.Windows.Forms.CheckBox checkBoxNumber;
        private System.Windows.Forms.CheckBox checkBoxRusGrs;
        private System.Windows.Forms.CheckBox checkBoxKana;
        private System.Windows.Forms.CheckBox checkBoxKanji;
        private System.Windows.Forms.GroupBox groupBoxSearch;
        private System.Windows.Forms.RadioButton radioButtonGray;
        private System.Windows.Forms.RadioButton radioButtonBinary;
        private System.Windows.Forms.GroupBox groupBoxOutput;
        private System.Windows.Forms.CheckBox checkBoxImage;
        private System.Windows.Forms.CheckBox checkBoxText;
        private System.Windows.Forms.RadioButton radioButtonBmp;
        private System.Windows.Forms.RadioButton radioButtonPng;
        private System.Windows.Forms.GroupBox groupBoxName;
        private System.Windows.Forms.TextBox textBoxTopTag;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxLastTag;
        private System.Windows.Forms.GroupBox groupBoxSave;
        private System.Windows.Forms.RadioButton radioButtonSorce;
        private System.Windows.Forms.RadioButton radioButtonDesktop;
        private System.Windows.Forms.RadioButton radioButtonFolder;
        private System.Windows.Forms.TextBox textBoxFolder;
        private System.Windows.Forms.Button buttonFolder;
        private System.Windows.Forms.Button buttonMake;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codes
        /// <summary>
        /// 設計者サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.groupBoxFile = new System.Windows.Forms.GroupBox();
            this.listBoxFiles = new System.Windows.Forms.ListBox();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonClear = new System.Windows.Forms.Button();
            this.groupBoxUse = new System.Windows.Forms.GroupBox();
            this.checkBoxSymbol = new System.Windows.Forms.CheckBox();
            this.checkBoxAlphbet = new System.Windows.Forms.CheckBox();
            this.checkBoxNumber = new System.Windows.Forms.CheckBox();
            this.checkBoxRusGrs = new System.Windows.Forms.CheckBox();
            this.checkBoxKana = new System.Windows.Forms.CheckBox();
            this.checkBoxKanji = new System.Windows.Forms.CheckBox();
            this.groupBoxSearch = new System.Windows.Forms.GroupBox();
            this.radioButtonGray = new System.Windows.Forms.RadioButton();
            this.radioButtonBinary = new System.Windows.Forms.RadioButton();
            this.groupBoxOutput = new System.Windows.Forms.GroupBox();
            this.checkBoxImage = new System.Windows.Forms.CheckBox();
            this.checkBoxText = new System.Windows.Forms.CheckBox();
            this.radioButtonBmp = new System.Windows.Forms.RadioButton();
            this.radioButtonPng = new System.Windows.Forms.RadioButton();
            this.groupBoxName = new System.Windows.Forms.GroupBox();
            this.textBoxTopTag = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxLastTag = new System.Windows.Forms.TextBox();
            this.groupBoxSave = new System.Windows.Forms.GroupBox();
            this.radioButtonSorce = new System.Windows.Forms.RadioButton();
            this.radioButtonDesktop = new System.Windows.Forms.RadioButton();
            this.radioButtonFolder = new System.Windows.Forms.RadioButton();
            this.textBoxFolder = new System.Windows.Forms.TextBox();
            this.buttonFolder = new System.Windows.Forms.Button();
            this.buttonMake = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.groupBoxFile.SuspendLayout();
            this.groupBoxUse.SuspendLayout();
            this.groupBoxSearch.SuspendLayout();
            this.groupBoxOutput.SuspendLayout();
            this.groupBoxName.SuspendLayout();
            this.groupBoxSave.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxFile
            // 
            this.groupBoxFile.Controls.Add(this.listBoxFiles);
            this.groupBoxFile.Controls.Add(this.buttonAdd);
            this.groupBoxFile.Controls.Add(this.buttonClear);
            this.groupBoxFile.Location = new System.Drawing.Point(12, 12);
            this.groupBoxFile.Name = "groupBoxFile";
            this.groupBoxFile.Size = new System.Drawing.Size(280, 262);
            this.groupBoxFile.TabIndex = 0;
            this.groupBoxFile.TabStop = false;
            this.groupBoxFile.Text = "入力ファイル";
            // 
            // listBoxFiles
            // 
            this.listBoxFiles.HorizontalScrollbar = true;
            this.listBoxFiles.Location = new System.Drawing.Point(10, 20);
            this.listBoxFiles.Name = "listBoxFiles";
            this.listBoxFiles.Size = new System.Drawing.Size(260, 196);
            this.listBoxFiles.TabIndex = 0;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(10, 226);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(80, 26);
            this.buttonAdd.TabIndex = 1;
            this.buttonAdd.Text = "追加...";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonClear
            // 
            this.buttonClear.Location = new System.Drawing.Point(96, 226);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(80, 26);
            this.buttonClear.TabIndex = 2;
            this.buttonClear.Text = "クリア";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // groupBoxUse
            // 
            this.groupBoxUse.Controls.Add(this.checkBoxSymbol);
            this.groupBoxUse.Controls.Add(this.checkBoxAlphbet);
            this.groupBoxUse.Controls.Add(this.checkBoxNumber);
            this.groupBoxUse.Controls.Add(this.checkBoxRusGrs);
            this.groupBoxUse.Controls.Add(this.checkBoxKana);
            this.groupBoxUse.Controls.Add(this.checkBoxKanji);
            this.groupBoxUse.Location = new System.Drawing.Point(304, 12);
            this.groupBoxUse.Name = "groupBoxUse";
            this.groupBoxUse.Size = new System.Drawing.Size(284, 76);
            this.groupBoxUse.TabIndex = 1;
            this.groupBoxUse.TabStop = false;
            this.groupBoxUse.Text = "使用する文字";
            // 
            // checkBoxSymbol
            // 
            this.checkBoxSymbol.AutoSize = true;
            this.checkBoxSymbol.Checked = true;
            this.checkBoxSymbol.Location = new System.Drawing.Point(12, 22);
            this.checkBoxSymbol.Name = "checkBoxSymbol";
            this.checkBoxSymbol.Size = new System.Drawing.Size(48, 16);
            this.checkBoxSymbol.TabIndex = 0;
            this.checkBoxSymbol.Text = "記号";
            this.checkBoxSymbol.UseVisualStyleBackColor = true;
            // 
            // checkBoxAlphbet
            // 
            this.checkBoxAlphbet.AutoSize = true;
            this.checkBoxAlphbet.Checked = true;
            this.checkBoxAlphbet.Location = new System.Drawing.Point(80, 22);
            this.checkBoxAlphbet.Name = "checkBoxAlphbet";
            this.checkBoxAlphbet.Size = new System.Drawing.Size(100, 16);
            this.checkBoxAlphbet.TabIndex = 1;
            this.checkBoxAlphbet.Text = "アルファベット";
            this.checkBoxAlphbet.UseVisualStyleBackColor = true;
            // 
            // checkBoxNumber
            // 
            this.checkBoxNumber.AutoSize = true;
            this.checkBoxNumber.Checked = true;
            this.checkBoxNumber.Location = new System.Drawing.Point(196, 22);
            this.checkBoxNumber.Name = "checkBoxNumber";
            this.checkBoxNumber.Size = new System.Drawing.Size(48, 16);
            this.checkBoxNumber.TabIndex = 2;
            this.checkBoxNumber.Text = "数字";
            this.checkBoxNumber.UseVisualStyleBackColor = true;
            // 
            // checkBoxRusGrs
            // 
            this.checkBoxRusGrs.AutoSize = true;
            this.checkBoxRusGrs.Location = new System.Drawing.Point(12, 46);
            this.checkBoxRusGrs.Name = "checkBoxRusGrs";
            this.checkBoxRusGrs.Size = new System.Drawing.Size(135, 16);
            this.checkBoxRusGrs.TabIndex = 3;
            this.checkBoxRusGrs.Text = "ロシア語・ギリシャ語";
            this.checkBoxRusGrs.UseVisualStyleBackColor = true;
            // 
            // checkBoxKana
            // 
            this.checkBoxKana.AutoSize = true;
            this.checkBoxKana.Location = new System.Drawing.Point(160, 46);
            this.checkBoxKana.Name = "checkBoxKana";
            this.checkBoxKana.Size = new System.Drawing.Size(48, 16);
            this.checkBoxKana.TabIndex = 4;
            this.checkBoxKana.Text = "仮名";
            this.checkBoxKana.UseVisualStyleBackColor = true;
            // 
            // checkBoxKanji
            // 
            this.checkBoxKanji.AutoSize = true;
            this.checkBoxKanji.Location = new System.Drawing.Point(220, 46);
            this.checkBoxKanji.Name = "checkBoxKanji";
            this.checkBoxKanji.Size = new System.Drawing.Size(48, 16);
            this.checkBoxKanji.TabIndex = 5;
            this.checkBoxKanji.Text = "漢字";
            this.checkBoxKanji.UseVisualStyleBackColor = true;
            // 
            // groupBoxSearch
            // 
            this.groupBoxSearch.Controls.Add(this.radioButtonGray);
            this.groupBoxSearch.Controls.Add(this.radioButtonBinary);
            this.groupBoxSearch.Location = new System.Drawing.Point(304, 94);
            this.groupBoxSearch.Name = "groupBoxSearch";
            this.groupBoxSearch.Size = new System.Drawing.Size(284, 52);
            this.groupBoxSearch.TabIndex = 2;
            this.groupBoxSearch.TabStop = false;
            this.groupBoxSearch.Text = "探索方法";
            // 
            // radioButtonGray
            // 
            this.radioButtonGray.AutoSize = true;
            this.radioButtonGray.Checked = true;
            this.radioButtonGray.Location = new System.Drawing.Point(12, 22);
            this.radioButtonGray.Name = "radioButtonGray";
            this.radioButtonGray.Size = new System.Drawing.Size(56, 16);
            this.radioButtonGray.TabIndex = 0;
            this.radioButtonGray.TabStop = true;
            this.radioButtonGray.Text = "グレー";
            this.radioButtonGray.UseVisualStyleBackColor = true;
            // 
            // radioButtonBinary
            // 
            this.radioButtonBinary.AutoSize = true;
            this.radioButtonBinary.Location = new System.Drawing.Point(100, 22);
            this.radioButtonBinary.Name = "radioButtonBinary";
            this.radioButtonBinary.Size = new System.Drawing.Size(39, 16);
            this.radioButtonBinary.TabIndex = 1;
            this.radioButtonBinary.Text = "2値";
            this.radioButtonBinary.UseVisualStyleBackColor = true;
            // 
            // groupBoxOutput
            // 
            this.groupBoxOutput.Controls.Add(this.checkBoxImage);
            this.groupBoxOutput.Controls.Add(this.checkBoxText);
            this.groupBoxOutput.Controls.Add(this.radioButtonBmp);
            this.groupBoxOutput.Controls.Add(this.radioButtonPng);
            this.groupBoxOutput.Location = new System.Drawing.Point(304, 152);
            this.groupBoxOutput.Name = "groupBoxOutput";
            this.groupBoxOutput.Size = new System.Drawing.Size(284, 52);
            this.groupBoxOutput.TabIndex = 3;
            this.groupBoxOutput.TabStop = false;
            this.groupBoxOutput.Text = "出力";
            // 
            // checkBoxImage
            // 
            this.checkBoxImage.AutoSize = true;
            this.checkBoxImage.Checked = true;
            this.checkBoxImage.Location = new System.Drawing.Point(12, 22);
            this.checkBoxImage.Name = "checkBoxImage";
            this.checkBoxImage.Size = new System.Drawing.Size(48, 16);
            this.checkBoxImage.TabIndex = 0;
            this.checkBoxImage.Text = "画像";
            this.checkBoxImage.UseVisualStyleBackColor = true;
            // 
            // checkBoxText
            // 
            this.checkBoxText.AutoSize = true;
            this.checkBoxText.Checked = true;
            this.checkBoxText.Location = new System.Drawing.Point(72, 22);
            this.checkBoxText.Name = "checkBoxText";
            this.checkBoxText.Size = new System.Drawing.Size(64, 16);
            this.checkBoxText.TabIndex = 1;
            this.checkBoxText.Text = "テキスト";
            this.checkBoxText.UseVisualStyleBackColor = true;
            // 
            // radioButtonBmp
            // 
            this.radioButtonBmp.AutoSize = true;
            this.radioButtonBmp.Location = new System.Drawing.Point(160, 22);
            this.radioButtonBmp.Name = "radioButtonBmp";
            this.radioButtonBmp.Size = new System.Drawing.Size(45, 16);
            this.radioButtonBmp.TabIndex = 2;
            this.radioButtonBmp.Text = "BMP";
            this.radioButtonBmp.UseVisualStyleBackColor = true;
            // 
            // radioButtonPng
            // 
            this.radioButtonPng.AutoSize = true;
            this.radioButtonPng.Checked = true;
            this.radioButtonPng.Location = new System.Drawing.Point(220, 22);
            this.radioButtonPng.Name = "radioButtonPng";
            this.radioButtonPng.Size = new System.Drawing.Size(45, 16);
            this.radioButtonPng.TabIndex = 3;
            this.radioButtonPng.TabStop = true;
            this.radioButtonPng.Text = "PNG";
            this.radioButtonPng.UseVisualStyleBackColor = true;
            // 
            // groupBoxName
            // 
            this.groupBoxName.Controls.Add(this.textBoxTopTag);
            this.groupBoxName.Controls.Add(this.label1);
            this.groupBoxName.Controls.Add(this.textBoxLastTag);
            this.groupBoxName.Location = new System.Drawing.Point(304, 210);
            this.groupBoxName.Name = "groupBoxName";
            this.groupBoxName.Size = new System.Drawing.Size(284, 64);
            this.groupBoxName.TabIndex = 4;
            this.groupBoxName.TabStop = false;
            this.groupBoxName.Text = "ファイル名（前のタグ＋入力ファイル名＋後のタグ）";
            // 
            // textBoxTopTag
            // 
            this.textBoxTopTag.Location = new System.Drawing.Point(12, 26);
            this.textBoxTopTag.Name = "textBoxTopTag";
            this.textBoxTopTag.Size = new System.Drawing.Size(80, 19);
            this.textBoxTopTag.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(96, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(92, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "＋ファイル名＋";
            // 
            // textBoxLastTag
            // 
            this.textBoxLastTag.Location = new System.Drawing.Point(192, 26);
            this.textBoxLastTag.Name = "textBoxLastTag";
            this.textBoxLastTag.Size = new System.Drawing.Size(80, 19);
            this.textBoxLastTag.TabIndex = 2;
            // 
            // groupBoxSave
            // 
            this.groupBoxSave.Controls.Add(this.radioButtonSorce);
            this.groupBoxSave.Controls.Add(this.radioButtonDesktop);
            this.groupBoxSave.Controls.Add(this.radioButtonFolder);
            this.groupBoxSave.Controls.Add(this.textBoxFolder);
            this.groupBoxSave.Controls.Add(this.buttonFolder);
            this.groupBoxSave.Location = new System.Drawing.Point(12, 282);
            this.groupBoxSave.Name = "groupBoxSave";
            this.groupBoxSave.Size = new System.Drawing.Size(576, 80);
            this.groupBoxSave.TabIndex = 5;
            this.groupBoxSave.TabStop = false;
            this.groupBoxSave.Text = "保存場所";
            // 
            // radioButtonSorce
            // 
            this.radioButtonSorce.AutoSize = true;
            this.radioButtonSorce.Checked = true;
            this.radioButtonSorce.Location = new System.Drawing.Point(12, 20);
            this.radioButtonSorce.Name = "radioButtonSorce";
            this.radioButtonSorce.Size = new System.Drawing.Size(102, 16);
            this.radioButtonSorce.TabIndex = 0;
            this.radioButtonSorce.TabStop = true;
            this.radioButtonSorce.Text = "入力と同じ場所";
            this.radioButtonSorce.UseVisualStyleBackColor = true;
            // 
            // radioButtonDesktop
            // 
            this.radioButtonDesktop.AutoSize = true;
            this.radioButtonDesktop.Location = new System.Drawing.Point(150, 20);
            this.radioButtonDesktop.Name = "radioButtonDesktop";
            this.radioButtonDesktop.Size = new System.Drawing.Size(90, 16);
            this.radioButtonDesktop.TabIndex = 1;
            this.radioButtonDesktop.Text = "デスクトップ";
            this.radioButtonDesktop.UseVisualStyleBackColor = true;
            // 
            // radioButtonFolder
            // 
            this.radioButtonFolder.AutoSize = true;
            this.radioButtonFolder.Location = new System.Drawing.Point(270, 20);
            this.radioButtonFolder.Name = "radioButtonFolder";
            this.radioButtonFolder.Size = new System.Drawing.Size(102, 16);
            this.radioButtonFolder.TabIndex = 2;
            this.radioButtonFolder.Text = "指定のフォルダ";
            this.radioButtonFolder.UseVisualStyleBackColor = true;
            // 
            // textBoxFolder
            // 
            this.textBoxFolder.Location = new System.Drawing.Point(12, 48);
            this.textBoxFolder.Name = "textBoxFolder";
            this.textBoxFolder.Size = new System.Drawing.Size(460, 19);
            this.textBoxFolder.TabIndex = 3;
            // 
            // buttonFolder
            // 
            this.buttonFolder.Location = new System.Drawing.Point(480, 45);
            this.buttonFolder.Name = "buttonFolder";
            this.buttonFolder.Size = new System.Drawing.Size(84, 24);
            this.buttonFolder.TabIndex = 4;
            this.buttonFolder.Text = "参照...";
            this.buttonFolder.UseVisualStyleBackColor = true;
            this.buttonFolder.Click += new System.EventHandler(this.buttonFolder_Click);
            // 
            // buttonMake
            // 
            this.buttonMake.Location = new System.Drawing.Point(461, 372);
            this.buttonMake.Name = "buttonMake";
            this.buttonMake.Size = new System.Drawing.Size(127, 32);
            this.buttonMake.TabIndex = 6;
            this.buttonMake.Text = "作成";
            this.buttonMake.UseVisualStyleBackColor = true;
            this.buttonMake.Click += new System.EventHandler(this.buttonMake_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "画像ファイル (*.bmp;*.png;*.jpg;*.gif)|*.bmp;*.png;*.jpg;*.gif";
            this.openFileDialog1.Multiselect = true;
            // 
            // mainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 416);
            this.Controls.Add(this.groupBoxFile);
            this.Controls.Add(this.groupBoxUse);
            this.Controls.Add(this.groupBoxSearch);
            this.Controls.Add(this.groupBoxOutput);
            this.Controls.Add(this.groupBoxName);
            this.Controls.Add(this.groupBoxSave);
            this.Controls.Add(this.buttonMake);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "mainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BMP⇒アスキーアート";
            this.groupBoxFile.ResumeLayout(false);
            this.groupBoxUse.ResumeLayout(false);
            this.groupBoxUse.PerformLayout();
            this.groupBoxSearch.ResumeLayout(false);
            this.groupBoxSearch.PerformLayout();
            this.groupBoxOutput.ResumeLayout(false);
            this.groupBoxOutput.PerformLayout();
            this.groupBoxName.ResumeLayout(false);
            this.groupBoxName.PerformLayout();
            this.groupBoxSave.ResumeLayout(false);
            this.groupBoxSave.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// InitializeComponent must run first, because it creates the controls and attaches the
        /// Click handlers that the rest of the form uses.
        /// </summary>
        public mainForm() {
            InitializeComponent();
        }

        //選んだ画像ファイルを入力ファイルの一覧に加える
        private void buttonAdd_Click(object sender, System.EventArgs e) {
            if (this.openFileDialog1.ShowDialog(this) == DialogResult.OK) {
                // Every selected path is appended as a string. Paths already in the list are not
                // filtered, so the same file can appear more than once.
                this.listBoxFiles.Items.AddRange(this.openFileDialog1.FileNames);
            }
        }

        private void buttonClear_Click(object sender, System.EventArgs e) {
            this.listBoxFiles.Items.Clear();
        }

        private void buttonFolder_Click(object sender, System.EventArgs e) {
            if (this.folderBrowserDialog1.ShowDialog(this) == DialogResult.OK) {
                this.textBoxFolder.Text = this.folderBrowserDialog1.SelectedPath;
            }
        }

        //設定をまとめてmakingDialogに渡し、ファイル作成を行う
        private void buttonMake_Click(object sender, System.EventArgs e) {
            //入力ファイルが無いとmakingDialogの進捗の計算が0で割ることになる
            if (this.listBoxFiles.Items.Count == 0) {
                MessageBox.Show("入力ファイルを追加してください。", "エラー");
                return;
            }
            //使用する文字が無いと探索する文字の配列が空になる
            if (!(this.checkBoxSymbol.Checked || this.checkBoxAlphbet.Checked || this.checkBoxNumber.Checked
                || this.checkBoxRusGrs.Checked || this.checkBoxKana.Checked || this.checkBoxKanji.Checked)) {
                MessageBox.Show("使用する文字を選んでください。", "エラー");
                return;
            }
            // Only an empty path is rejected here; the text is passed on exactly as typed.
            if (this.radioButtonFolder.Checked && this.textBoxFolder.Text.Length == 0) {
                MessageBox.Show("保存フォルダを指定してください。", "エラー");
                return;
            }

            infoStruct info = new infoStruct();
            info.sorceFilePths = new string[this.listBoxFiles.Items.Count];
            // The items were added from FileNames as strings, so they copy into the string array
            // in list order.
            this.listBoxFiles.Items.CopyTo(info.sorceFilePths, 0);
            info.useSymbol = this.checkBoxSymbol.Checked;
            info.useAlphbet = this.checkBoxAlphbet.Checked;
            info.useNumber = this.checkBoxNumber.Checked;
            info.useRusGrs = this.checkBoxRusGrs.Checked;
            info.useKana = this.checkBoxKana.Checked;
            info.useKanji = this.checkBoxKanji.Checked;
            info.makeImage = this.checkBoxImage.Checked;
            info.makeText = this.checkBoxText.Checked;
            // Both buttons sit in one group box, so exactly one of them is checked and exactly one
            // assignment runs. The same holds for the image type and for the save location below.
            if (this.radioButtonGray.Checked) { info.searchType = SearchType.GrayType; }
            if (this.radioButtonBinary.Checked) { info.searchType = SearchType.BinaryType; }
            if (this.radioButtonBmp.Checked) { info.imTyp = ImageTyp.BMP; }
            if (this.radioButtonPng.Checked) { info.imTyp = ImageTyp.PNG; }
            info.topTag = this.textBoxTopTag.Text;
            info.lastTag = this.textBoxLastTag.Text;
            if (this.radioButtonSorce.Checked) { info.svTyp = SaveType.SORCEDIRECTRY; }
            if (this.radioButtonDesktop.Checked) { info.svTyp = SaveType.DESKTOP; }
            if (this.radioButtonFolder.Checked) { info.svTyp = SaveType.CHOOSE_FOLDER; }
            // The folder text and the desktop path are always filled in, whichever save location
            // is chosen.
            info.svFldPath = this.textBoxFolder.Text;
            info.desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

            makingDialog dialog = new makingDialog();
            dialog.setParameter(info);
            // ShowDialog blocks until the dialog closes. A form shown modally is not disposed when
            // it closes, so Dispose is called explicitly afterwards.
            dialog.ShowDialog(this);
            dialog.Dispose();
        }

    }
}
