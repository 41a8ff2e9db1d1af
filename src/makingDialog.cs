/*
 * A modal progress dialog that converts each input image, on a background thread, into a grid of
 * best-matching characters and saves the result as an image, a text file or both. setParameter
 * must be called before the dialog is shown, because it stores the settings and builds the
 * candidate arrays. The Load handler then resets the counters, starts the worker thread and
 * enables the timer. The worker, run, writes its progress into shared fields and sets thState to
 * FINISH at the end. The timer polls those fields to update the bars and labels, and closes the
 * dialog with OK once it sees FINISH; any close stops the timer and aborts a started worker.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Imaging;
using System.Threading;
using System.Text;

namespace bmp2ascii {
    /// <summary>
    /// Settings handed to setParameter. Being a struct, it is copied on assignment, though
    /// sorceFilePths still refers to the caller's array.
    /// </summary>
    public struct infoStruct {
        public string[] sorceFilePths;//入力ファイルのパス
        public bool useSymbol;//記号を文字検索に使用するかどうか
        public bool useAlphbet;//アルファベットを文字検索に使用するかどうか
        public bool useNumber;//数字を文字検索に使用するかどうか
        public bool useRusGrs;//ロシア語を文字検索に使用するかどうか
        public bool useKana;//仮名を文字検索に使用するかどうか
        public bool useKanji;//漢字を文字検索に使用するかどうか
        public bool makeImage;//画像を作成するかどうか
        public bool makeText;//テキストを作成するかどうか
        public SearchType searchType;//検索タイプ
        public ImageTyp imTyp;//保存する画像のタイプ
        public string topTag;//保存するファイル名の最初の部分に付けるタグ
        public string lastTag;//保存するファイル名の最後の部分に付けるタグ
        public SaveType svTyp;//保存場所のタイプ
        public string svFldPath;//保存フォルダのパス
        /// <summary>
        /// Used as the save folder only when svTyp is DESKTOP, just as svFldPath is used only for
        /// CHOOSE_FOLDER.
        /// </summary>
        public string desktopPath;//デスクトップのパス
    }

    //スレッドの状態　RUN：スレッドが動いている状態　STOP：スレッドが止まっている状態　FINISH:スレッドが終了したがまだ結果の処理をしていない状態
    internal enum ThreadTstate { RUN, STOP, FINISH };

    public class makingDialog : Form {

        private infoStruct info;//設定
        private Gray[] useGrays;//探索に使用する画素値配列
        private Binary[] useBinarys;//探索に使用する2値データ配列
        private char[] useChars;//探索に使用する文字配列
        private Thread thread;//ファイル作成（アスキー画像の生成とその保存）を行うスレッド
        /// <summary>
        /// Written by both threads: the UI thread sets RUN before starting the worker and STOP when
        /// aborting, and the worker sets FINISH at the end; the timer reads it to decide when to
        /// close.
        /// </summary>
        private ThreadTstate thState;//スレッドの状態管理用変数
        /// <summary>
        /// Must be non-zero before the timer first ticks, because renewProgress divides by it.
        /// </summary>
        private int tolalFileLength;//入力ファイル数
        private int processedFileLength;//アスキー画像を生成済み、あるいは生成中の入力ファイル数
        /// <summary>
        /// Static, and so shared by every instance. The worker writes it for each cell, and the UI
        /// timer reads it and clamps it to 0..100 for display.
        /// </summary>
        public static int processedPercentOfFile;//現在の画像ファイルを生成している進捗度合い（単位はパーセント）

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ProgressBar progressBarFile;
        private System.Windows.Forms.Button buttonCansel;
        private System.Windows.Forms.ProgressBar progressBarTotal;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Timer timer1;

        /// <summary>
        /// Disposes the designer-created components, which include timer1.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(makingDialog));
            this.progressBarFile = new System.Windows.Forms.ProgressBar();
            this.buttonCansel = new System.Windows.Forms.Button();
            this.progressBarTotal = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // progressBarFile
            // 
            this.progressBarFile.Location = new System.Drawing.Point(15, 90);
            this.progressBarFile.Name = "progressBarFile";
            this.progressBarFile.Size = new System.Drawing.Size(368, 22);
            this.progressBarFile.TabIndex = 0;
            // 
            // buttonCansel
            // 
            this.buttonCansel.Location = new System.Drawing.Point(136, 130);
            this.buttonCansel.Name = "buttonCansel";
            this.buttonCansel.Size = new System.Drawing.Size(127, 32);
            this.buttonCansel.TabIndex = 1;
            this.buttonCansel.Text = "キャンセル";
            this.buttonCansel.UseVisualStyleBackColor = true;
            this.buttonCansel.Click += new System.EventHandler(this.buttonCansel_Click);
            // 
            // progressBarTotal
            // 
            this.progressBarTotal.Location = new System.Drawing.Point(15, 34);
            this.progressBarTotal.Name = "progressBarTotal";
            this.progressBarTotal.Size = new System.Drawing.Size(368, 22);
            this.progressBarTotal.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(13, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(95, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "  0%(0/0)：全体";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label2.Location = new System.Drawing.Point(13, 75);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(360, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "  0%：.bmp";
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // makingDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(405, 175);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBarTotal);
            this.Controls.Add(this.buttonCansel);
            this.Controls.Add(this.progressBarFile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "makingDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "0%(0/0) - ファイル作成中";
            this.Load += new System.EventHandler(this.makingDialog_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.makingDialog_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Set by the worker at the start of each file and shown in label2 by the timer.
        /// </summary>
        private string processingFilName = "";//アスキー画像を生成中の入力ファイル名

        public makingDialog() {
            InitializeComponent();
        }

        //主にスレッドを開始する前に必要な下準備のメソッドを実行する
        private void makingDialog_Load(object sender, System.EventArgs e) {
            // initialize reads info, so setParameter must have run first; the timer is enabled
            // last so its first tick already sees thState set to RUN.
            this.initialize();
            this.startThread();
            this.timer1.Enabled = true;
        }

        private void makingDialog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
            // Runs on every close, both after Cancel and after the timer's OK; stopping the timer
            // keeps renewProgress from running on the closing form.
            this.timer1.Enabled = false;
            this.abortThread();
        }

        private void buttonCansel_Click(object sender, System.EventArgs e) {
            // Setting DialogResult on a modal form closes it, which raises FormClosing and aborts
            // the worker.
            this.DialogResult = DialogResult.Cancel;
        }

        //非常に短い間隔でアスキー画像の生成状況を画面表示する
        private void timer1_Tick(object sender, System.EventArgs e) {

            // The display is updated on every tick, including the last one, so the bars show the
            // final values before the dialog closes.
            this.renewProgress();

            if (this.thState == ThreadTstate.FINISH) {
                this.timer1.Enabled = false;
                // After FINISH the dialog closes with OK; FormClosing still calls abortThread,
                // which calls Abort because the prior state was FINISH.
                this.DialogResult = DialogResult.OK;
            }

        }

        #region メソッド
        /// <summary>
        /// ファイル作成のための下準備を行う
        /// </summary>
        private void initialize() {
            this.progressBarFile.Value = 0;
            this.progressBarTotal.Value = 0;
            // Throws NullReferenceException if setParameter was never called, since
            // info.sorceFilePths is then null.
            this.tolalFileLength = info.sorceFilePths.Length;
            this.processedFileLength = 0;
            processedPercentOfFile = 0;
            // Stays STOP until startThread sets RUN, so a close before the thread exists does not
            // call Abort on a null thread.
            this.thState = ThreadTstate.STOP;
        }

        /// <summary>
        /// ファイル作成の設定を行う
        /// </summary>
        /// <param name="info"></param>
        public void setParameter(infoStruct info) {
            // info is a value type, so this stores a copy of the settings.
            this.info = info;

            //探索のための配列数を決定し、各配列を生成する
            int limit = 0;
            int startPosition = 0;
            // limit is the total number of candidate characters over all enabled groups, with each
            // group's size taken from its char array.
            if (info.useSymbol == true) { limit += Codes.symbols.Length; }
            if (info.useAlphbet == true) { limit += Codes.alphbets.Length; }
            if (info.useNumber == true) { limit += Codes.numbers.Length; }
            if (info.useRusGrs == true) { limit += Codes.rusGrs.Length; }
            if (info.useKana == true) { limit += Codes.kanas.Length; }
            if (info.useKanji == true) { limit += Codes.kanjis.Length; }

            this.useGrays = new Gray[limit];
            this.useBinarys = new Binary[limit];
            this.useChars = new char[limit];

            // Groups are appended in a fixed order (symbols, alphbets, numbers, rusGrs, kanas,
            // kanjis), each written at the same startPosition in useGrays, useBinarys and
            // useChars, so an index found by either search selects the matching char. If only
            // symbols and numbers were enabled with 10 entries each, symbols would fill 0..9 and
            // numbers 10..19.
            if (info.useSymbol == true) {
                int ps = 0;
                foreach (Gray ch in Codes.symbolGrays) {
                    this.useGrays[startPosition + ps] = ch;
                    ps++;
                }
                ps = 0;
                foreach (Binary ch in Codes.symbolBinarys) {
                    this.useBinarys[startPosition + ps] = ch;
                    ps++;
                }
                ps = 0;
                foreach (char ch in Codes.symbols) {
                    this.useChars[startPosition + ps] = ch;
                    ps++;
                }
                // Advances the offset by the group's size, so the next enabled group starts right
                // after it.
                startPosition = startPosition + Codes.symbols.Length;
            }
            if (info.useAlphbet == true) {
                int ps = 0;
                foreach (Gray ch in Codes.alphbetGrays) {
                    this.useGrays[startPosition + ps] = ch;
                    ps++;
                }
                ps = 0;
                foreach (Binary ch in Codes.alphbetBinarys) {
                    this.useBinarys[startPosition + ps] = ch;
                    ps++;
                }
                ps = 0;
                foreach (char ch in Codes.alphbets) {
                    this.useChars[startPosition + ps] = ch;
                    ps++;
                }
                startPosition = startPosition + Codes.alphbets.Length;
            }
            if (info.useNumber == true) {
                int ps = 0;
                foreach (Gray ch in Codes.numberGrays) {
                    this.useGrays[startPosition + ps] = ch;
                    ps++;
                }
                ps = 0;
                foreach (Binary ch in Codes.numberBinarys) {
                    this.useBinarys[startPosition + ps] = ch;
                    ps++;
                }
                ps = 0;
                foreach (char ch in Codes.numbers) {
                    this.useChars[startPosition + ps] = ch;
                    ps++;
                }
                startPosition += Codes.numbers.Length;
            }
            if (info.useRusGrs == true) {
                int ps = 0;
                foreach (Gray ch in Codes.rusGrsGrays) {
                    this.useGrays[startPosition + ps] = ch;
                    ps++;
                }
                ps = 0;
                foreach (Binary ch in Codes.rusGrsBinarys) {
                    this.useBinarys[startPosition + ps] = ch;
                    ps++;
                }
                ps = 0;
                foreach (char ch in Codes.rusGrs) {
                    this.useChars[startPosition + ps] = ch;
                    ps++;
                }
                startPosition = startPosition + Codes.rusGrs.Length;
            }
            if (info.useKana == true) {
                int ps = 0;
                foreach (Gray ch in Codes.kanaGrays) {
                    this.useGrays[startPosition + ps] = ch;
                    ps++;
                }
                ps = 0;
                foreach (Binary ch in Codes.kanaBinarys) {
                    this.useBinarys[startPosition + ps] = ch;
                    ps++;
                }
                ps = 0;
                foreach (char ch in Codes.kanas) {
                    this.useChars[startPosition + ps] = ch;
                    ps++;
                }
                startPosition = startPosition + Codes.kanas.Length;
            }
            if (info.useKanji == true) {
                int ps = 0;
                foreach (Gray ch in Codes.kanjiGrays) {
                    this.useGrays[startPosition + ps] = ch;
                    ps++;
                }
                ps = 0;
                foreach (Binary ch in Codes.kanjiBinarys) {
                    this.useBinarys[startPosition + ps] = ch;
                    ps++;
                }
                ps = 0;
                foreach (char ch in Codes.kanjis) {
                    this.useChars[startPosition + ps] = ch;
                    ps++;
                }
                startPosition = startPosition + Codes.kanjis.Length;
            }
        }

        /// <summary>
        /// スレッド（アスキー画像を生成するスレッド）を開始する
        /// </summary>
        private void startThread() {
            // run executes on the new thread; from then on the form and the worker communicate
            // only through the shared fields.
            this.thread = new Thread(new ThreadStart(this.run));
            this.thState = ThreadTstate.RUN;//スレッドが先に終わってFINISHを書いても上書きしないよう、開始前にRUNにする
            this.thread.Start();
        }

        /// <summary>
        /// スレッド（アスキー画像を生成するスレッド）を中止する
        /// </summary>
        private void abortThread() {
            // The prior state is kept before STOP is forced, so the decision below uses the state
            // seen at close time.
            ThreadTstate ptState = this.thState;
            this.thState = ThreadTstate.STOP;
            // Abort is attempted only if startThread has run; STOP means no thread was started or
            // it was already aborted, and this.thread may then be null.
            if (ptState == ThreadTstate.RUN || ptState == ThreadTstate.FINISH) {
                // Thread.Abort raises ThreadAbortException on the worker, ending run wherever it
                // is, possibly between saving a file's image and its text.
                this.thread.Abort();
            }
        }

        /// <summary>
        /// コントロール（進捗度合いを表示するバーやラベル）の表示を
        /// スレッド（アスキー画像を生成するスレッド）の処理の状況に合わせて更新する
        /// </summary>
        private void renewProgress() {
            int fp = 0;//アスキー画像生成中の入力画像の進捗度合い（パーセント） 0～100
            int tp = 0;//全体の進捗度合い（パーセント） 0～100

            // Integer percentage of finished files: 3 of 4 files gives 300/4 = 75.
            tp = 100 * this.processedFileLength / this.tolalFileLength;//全体の進捗度合い（パーセント）の更新

            // Clamped because ProgressBar.Value throws ArgumentOutOfRangeException outside the
            // bar's default 0..100 range.
            if (processedPercentOfFile > 100) {
                fp = 100;
            }
            else if (processedPercentOfFile < 0) {
                fp = 0;
            }
            else {
                fp = processedPercentOfFile;
            }
            if (tp > 100) {
                tp = 100;
            }
            else if (tp < 0) {
                tp = 0;
            }
            this.progressBarFile.Value = fp;
            this.progressBarTotal.Value = tp;
            // Refresh repaints at once instead of waiting for the next paint message.
            this.progressBarFile.Refresh();
            this.progressBarTotal.Refresh();
            // For 3 of 4 files, label1 starts with 75%(3/4).
            this.label1.Text = tp + "%(" + this.processedFileLength + "/" + this.tolalFileLength + ")：全体";
            this.label2.Text = fp + "%：" + this.processingFilName;
            this.label1.Refresh();
            this.label2.Refresh();
            // The window title repeats the overall progress.
            this.Text = tp + "%(" + this.processedFileLength + "/" + this.tolalFileLength + ") - BMP⇒アスキーアート";
        }

        //スレッドで実行
        //引数を何も持っていない
        //アスキー画像の作成と保存をひたすら行うメソッド
        private void run() {
            // i caches the file count, and cnp is the index of the current file.
            for (int i = info.sorceFilePths.Length, cnp = 0; cnp < i; cnp++) {
                this.processingFilName = Path.GetFileName(info.sorceFilePths[cnp]);//アスキー画像を生成中の入力ファイル名を取得
                string sorceFilePath = info.sorceFilePths[cnp];//入力ファイルのフルパスを取得
                string sorceFilePath_DirectoryName = Path.GetDirectoryName(info.sorceFilePths[cnp]);//入力ファイルが存在するフォルダのフルパスを取得
                string sorceFilePath_GetFileNameWithoutExtension = Path.GetFileNameWithoutExtension(info.sorceFilePths[cnp]);//入力ファイル名（拡張子なし）を取得

                //展開した情報から保存設定等について局所化する
                ImageTyp imTyp = info.imTyp;//保存する画像のタイプ
                bool makeImage = info.makeImage;//画像を作成するかどうか
                bool makeText = info.makeText;//テキストを作成するかどうか
                // Defaults to the input file's folder; the checks below override it according to
                // svTyp.
                string saveDirectory = sorceFilePath_DirectoryName; //保存フォルダのフルパス
                if (info.svTyp == SaveType.SORCEDIRECTRY) { saveDirectory = sorceFilePath_DirectoryName; }
                if (info.svTyp == SaveType.DESKTOP) { saveDirectory = info.desktopPath; }
                if (info.svTyp == SaveType.CHOOSE_FOLDER) { saveDirectory = info.svFldPath; }

                //保存画像のファイル名を決定
                string imageFileName = "";
                // The output name is topTag + base name + lastTag + extension. topTag aa_, file
                // cat.jpg and lastTag _x give aa_cat_x.bmp, or aa_cat_x.png below.
                if (imTyp == ImageTyp.BMP) { imageFileName = info.topTag + sorceFilePath_GetFileNameWithoutExtension + info.lastTag + ".bmp"; }
                if (imTyp == ImageTyp.PNG) { imageFileName = info.topTag + sorceFilePath_GetFileNameWithoutExtension + info.lastTag + ".png"; }
                //保存テキストのファイル名を決定
                string textFileName = info.topTag + sorceFilePath_GetFileNameWithoutExtension + info.lastTag + ".txt";


                //保存画像の保存先及び保存テキストの保存先を決定
                string imageSavePath = Path.Combine(saveDirectory, "BMP2ASCII_Image");
                if (makeImage == true) {
                    try {
                        if (makeImage == true) {
                            // CreateDirectory succeeds when the folder already exists, so repeated
                            // runs reuse BMP2ASCII_Image.
                            DirectoryInfo di = Directory.CreateDirectory(imageSavePath);
                        }
                    }
                    catch {
                        MessageBox.Show("アスキー画像用フォルダが作成できませんでした。\n" + saveDirectory + "\\BMP2ASCII_Image", "エラー");
                        // break leaves the file loop, so this file and all later ones are skipped;
                        // thState still becomes FINISH below, and the dialog closes with OK.
                        break;
                    }
                }
                string textSavePath = Path.Combine(saveDirectory, "BMP2ASCII_Text");
                if (makeText == true) {
                    try {
                        if (makeText == true) {
                            DirectoryInfo di = Directory.CreateDirectory(textSavePath);//テキスト保存用フォルダを作成
                        }
                    }
                    catch {
                        MessageBox.Show("テキスト用フォルダが作成できませんでした。\n" + saveDirectory + "\\BMP2ASCII_Text", "エラー");
                        break;
                    }
                }

                //保存画像。保存テキストのフルパスを決定
                string imageSaveFullPath = Path.Combine(imageSavePath, imageFileName);
                // Both full paths are built even when the matching output is disabled; each is
                // used only when its output is enabled.
                string textSaveFullPath = Path.Combine(textSavePath, textFileName);



                //アスキー画像を作る
                Bitmap bm;
                try {
                    // A file that cannot be loaded stops the whole batch, as the folder and save
                    // errors do.
                    bm = new Bitmap(sorceFilePath);
                }
                catch {
                    MessageBox.Show("画像を読み込めません。\n" + sorceFilePath, "エラー");
                    break;
                }

                //Bitmap-Gray変換
                Gray gr = new Gray(bm.Width, bm.Height);
                // gr must match the bitmap's size, because setBMP locks exactly width × height.
                gr.setBMP(bm);

                //アスキー画像のサイズを決定する（ピクセル単位ではなく、ブロック単位でのピクセルサイズです）
                int gridXLength = (int)(bm.Width / 12);
                int gridYLength = (int)(bm.Height / 12);
                // The bitmap is released before the search, so the input file is not kept open
                // while cells are matched.
                bm.Dispose();//読み込んだ画像はGrayに変換済みなので解放する

                // The output image covers exactly the grid (96×48 in the example above) and starts
                // black.
                Gray newGr = new Gray(gridXLength * 12, gridYLength * 12);//アスキー化されたGrayを作る（初めは空）
                // Built by repeated string concatenation: one character per cell and CRLF per row.
                string newText = "";//アスキー化された文章を作る（初めは空）

                //進捗度合いの保存に使用する
                //保存に必要な分をnewGrとnewTextにコピーした回数/ここに達したらファイル保存開始）
                int processingLimit = gridXLength * gridYLength;

                // processingLimit is zero when the image is under 12 pixels in either direction;
                // the cell loops then do not run, so it is never divided by. Rows are the outer
                // loop so that characters come out in reading order and each text line matches one
                // row of cells.
                if (info.searchType == SearchType.GrayType) {
                    for (int yp = 0; yp < gridYLength; yp++) {//グリッド化したピクセルの縦方向へ
                        for (int xp = 0; xp < gridXLength; xp++) {//グリッド化したピクセルの横方向へ
                            // Compares the cell with every candidate's gray template and returns
                            // its index in the shared candidate arrays.
                            int in2 = gr.searchNearest12(this.useGrays, xp, yp);//最も似ている文字を探す
                            newGr.replace12(this.useGrays[in2], xp, yp);//newGrに最も似ている文字を貼り付ける
                            newText = newText + this.useChars[in2];//newTextに最も似ている文字を加える
                            // Stays below 98, leaving 99 and 100 for the saving steps. In an 8×4
                            // grid, cell (0, 1) has linear index 8 and gives 98·8/32 = 24.5,
                            // stored as 24.
                            processedPercentOfFile = (int)((98.0 * (yp * gridXLength + xp)) / processingLimit);//進捗度合い（パーセント）の保存
                        }
                        newText = newText + "\r\n";//改行文字を加える
                    }
                }

                if (info.searchType == SearchType.BinaryType) {
                    // A Binary is built from gr with 0.5 once per file, and each cell is matched
                    // against useBinarys; the pasted image still uses useGrays at the found index,
                    // and the same index picks the char.
                    Binary bi = new Binary(gr, 0.5);
                    for (int yp = 0; yp < gridYLength; yp++) {//グリッド化したピクセルの縦方向へ
                        for (int xp = 0; xp < gridXLength; xp++) {//グリッド化したピクセルの横方向へ
                            int in2 = bi.searchNearest12(this.useBinarys, xp, yp);//最も似ている文字を探す
                            newGr.replace12(this.useGrays[in2], xp, yp);//newGrに最も似ている文字を貼り付ける
                            newText = newText + this.useChars[in2];//newTextに最も似ている文字を加える
                            processedPercentOfFile = (int)((98.0 * (yp * gridXLength + xp)) / processingLimit);//進捗度合い（パーセント）の保存
                        }
                        newText = newText + "\r\n";//改行文字を加える
                    }
                }

                //画像の保存
                if (makeImage == true) {
                    try {
                        if (imTyp == ImageTyp.BMP) {
                            // getBMP returns a 24-bit bitmap, which the using block disposes once
                            // saved.
                            using (Bitmap outBm = newGr.getBMP()) { outBm.Save(imageSaveFullPath, ImageFormat.Bmp); }
                        }
                        if (imTyp == ImageTyp.PNG) {
                            using (Bitmap outBm = newGr.getBMP()) { outBm.Save(imageSaveFullPath, ImageFormat.Png); }
                        }
                    }
                    catch {
                        MessageBox.Show("アスキー画像ファイルが保存できませんでした。\n" + imageSaveFullPath, "エラー");
                        break;
                    }
                }

                // 99% marks the image as saved with the text still pending.
                processedPercentOfFile = 99;

                if (makeText == true) {
                    try {
                        // Replaces any existing text file of the same name.
                        this.saveText(textSaveFullPath, newText);
                    }
                    catch {
                        MessageBox.Show("テキストファイルが保存できませんでした。\n" + textSaveFullPath, "エラー");
                        break;
                    }
                }

                processedPercentOfFile = 100;

                // Updated only after both outputs succeed, so the overall bar counts fully
                // finished files.
                this.processedFileLength = cnp + 1;//アスキー画像を生成済み、あるいは生成中の入力ファイル数の保存
            }

            // Reached after the last file and after any break, so the timer closes the dialog with
            // OK once the loop ends; an aborted worker does not get here.
            this.thState = ThreadTstate.FINISH;
        }

        private void saveText(string fullpath, string str) {
            // Code page 932 is Shift_JIS, so kana and kanji are written in that encoding; false
            // means an existing file is replaced rather than appended to.
            StreamWriter sw= new StreamWriter(fullpath, false, Encoding.GetEncoding(932));
            sw.Write(str);
            sw.Close();
        }

        #endregion


    }
}
