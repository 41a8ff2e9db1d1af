/*
 * Holds a grayscale image as a width×height array of doubles from 0 to 1, indexed [x, y]. It
 * converts that array to and from System.Drawing bitmaps and offers per-pixel filters. setBMP
 * fills the array from a bitmap and the getBMP methods render it back. Each filter leaves this
 * instance untouched and returns a new Gray of the same size, with every result clamped to 0..1.
 * searchNearest12 and replace12 treat the array as a grid of 12×12 cells: the first finds which
 * template block best matches a cell, the second copies a template block into a cell.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace bmp2ascii {
    /// <summary>
    /// グレー配列（0から1までの値をとるwidth×height配列）を扱うクラス
    /// </summary>
    public class Gray {
        /// <summary>
        /// Column count; every loop runs x from 0 to width-1 and indexes gray[x, y], so width is
        /// the first array dimension.
        /// </summary>
        public int width;
        public int height;
        /// <summary>
        /// Pixel values, normally 0 for black to 1 for white; hist256, contrast and getBMP cast
        /// these values to 0..255 levels and rely on them staying in that range.
        /// </summary>
        public double[,] gray;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public Gray(int width, int height) {
            // The new array is zero-filled, so a fresh Gray is all black until setBMP or a filter
            // writes it.
            this.width = width;
            this.height = height;
            this.gray = new double[width, height];
        }

        public void Dispose() {
            // Only drops the array reference; any later call that reads gray on this instance
            // throws NullReferenceException.
            this.gray = null;
        }

        /// <summary>
        /// Bitmapからグレー配列を設定する
        /// </summary>
        /// <param name="bm"></param>
        unsafe public void setBMP(Bitmap bm) {
            //bmとしてこの関数に渡った画像をthis.grayに変換する

            BitmapData bd = bm.LockBits(new Rectangle(0, 0, this.width, this.height), ImageLockMode.ReadWrite, bm.PixelFormat); //引数としてBMP画像が来るときに入力された画像のフォーマットで書き込みを許可する
            // The lock above covers this.width × this.height, so this Gray must be built with the
            // bitmap's size or smaller. In the 8-bit indexed format each pixel is one byte holding
            // a palette index, not a color.
            if (bm.PixelFormat == PixelFormat.Format8bppIndexed) { //引数としてBMP画像が来るとき且つフォーマットがPixelFormat.Format8bppIndexedだった場合
                //PixelFormat.Format8bppIndexedかPixelFormat.Format32bppArgbが多い
                byte* p = (byte*)bd.Scan0; //画素値の取得
                // The palette is read once; each pixel byte below looks its color up here.
                Color[] co = bm.Palette.Entries;//パレットの取得
                for (int x = 0; x < this.width; x++) {//横方向へ　画像主導
                    for (int y = 0; y < this.height; y++) {//縦方向へ　画像主導
                        // One byte per pixel, so the offset is x plus Stride bytes per row; Stride
                        // can include padding past width, which is why it is used for the row
                        // step.
                        int pos = x + bd.Stride * y;//pは配列になっているので同じピクセルの(x,y)でもパレット（＝色の列）によって値か異なる。だからposを計算しそれをindexとしてポインタを使いco内の特定のパレットを取り出している
                        Color c = co[p[pos]];//cで特定のパレットを保存し続ける
                        //このcには画素値が入っている
                        this.gray[x, y] = 0.3 * c.R + 0.59 * c.G + 0.11 * c.B;//R,G,Bの重み付けgray値を発見
                        this.gray[x, y] /= 255;//さらに重み付けgray値の 被除数／除数　を求め値をスケール化して値をとっている
                    }
                    
                }
                // The lock must be released before returning, or the bitmap stays locked for the
                // caller.
                bm.UnlockBits(bd);
                //以上までで、bmをグレー化して、変数：this.grayに代入完了

                return;
            }
            if (bm.PixelFormat == PixelFormat.Format24bppRgb) {//引数としてBMP画像が来るとき且つフォーマットがPixelFormat.Format24bppRgbだった場合
                byte* p = (byte*)bd.Scan0; //画素値の取得
                for (int x = 0; x < this.width; x++) {//横方向へ　画像主導
                    for (int y = 0; y < this.height; y++) {//縦方向へ　画像主導
                        // Three bytes per pixel, stored in memory as blue, green, red, so pos+2 is
                        // red and pos is blue in the weighting below.
                        int pos = x * 3 + bd.Stride * y;//pは配列になっているのでindexを計算しそれで取り出すことができる
                        this.gray[x, y] = 0.3 * p[pos + 2] + 0.59 * p[pos + 1] + 0.11 * p[pos];//R,G,Bの重み付けgray値を発見
                        this.gray[x, y] /= 255;//さらに重み付けgray値の 被除数／除数　を求め値をスケール化して値をとっている
                    }
                    
                }

                bm.UnlockBits(bd);
                //以上までで、bmをグレー化して、変数：this.grayに代入完了

                return;

            }

            //以下コード　if文で処理されなかった時

            bm.UnlockBits(bd);
            // Any other pixel format is read through GetPixel, which is slower but works for every
            // format; the lock is released first because GetPixel cannot read a bitmap whose bits
            // are locked.
            Color c2;
            for (int x = 0; x < this.width; x++) {//横方向へ　画像主導
                for (int y = 0; y < this.height; y++) {//縦方向へ　画像主導
                    c2 = bm.GetPixel(x, y);//GetPixel　xyで画素ごとの画素値を取得する
                    this.gray[x, y] = 0.3 * c2.R + 0.59 * c2.G + 0.11 * c2.B;//重みづけしたグレー値に変換
                    this.gray[x, y] /= 255;//さらに重み付けgray値の 被除数／除数　を求め値をスケール化して値をとっている
                }
            }
            //以上までで、bmをグレー化して、変数：this.grayに代入完了

        }

        /// <summary>
        /// グレー配列からBitmapを作成する
        /// </summary>
        /// <returns></returns>
        public Bitmap getBMP() {
            // Writes with SetPixel into a 24-bit RGB bitmap; the caller owns the returned bitmap
            // and must dispose it.
            Bitmap bmp = new Bitmap(this.width, this.height, PixelFormat.Format24bppRgb);
            int r;
            for (int x = 0; x < this.width; x++) {//横方向へ　画像主導
                for (int y = 0; y < this.height; y++) {//縦方向へ　画像主導
                    // Truncates rather than rounds: 0.5 becomes 127, and only exactly 1.0 reaches
                    // 255. A value outside 0..1 makes Color.FromArgb throw.
                    r = (int)(this.gray[x, y] * 255);//Gray値から画素値に変換
                    bmp.SetPixel(x, y, Color.FromArgb(r, r, r));//画像をGray値どおりの色の画像に書き換え
                }
            }
            return bmp;//作成したGray値に基づいた画像bmpを返却
        }
        /// <summary>
        /// Builds a 32-bit ARGB bitmap by writing the bytes directly, stored as B, G, R, A for each
        /// pixel.
        /// </summary>
        unsafe public Bitmap getBMP32() {
            Bitmap bmp = new Bitmap(this.width, this.height, PixelFormat.Format32bppArgb);
            BitmapData bd = bmp.LockBits(new Rectangle(0, 0, this.width, this.height), ImageLockMode.ReadWrite, bmp.PixelFormat);
            byte* ptr = (byte*)bd.Scan0;
            for (int x = 0; x < this.width; x++) {//横方向へ　画像主導
                for (int y = 0; y < this.height; y++) {//縦方向へ　画像主導
                    // Four bytes per pixel, so x is scaled by 4.
                    int posi = x * 4 + bd.Stride * y;//32bitはbit数が多いのでその分bit数を掛けて計算している
                    ptr[posi + 2] = ptr[posi + 1] = ptr[posi] = (byte)(this.gray[x, y] * 255);//RGBそれぞれにGray値から変換した画像値を代入
                    // Alpha is the inverse of brightness: a black pixel (0) is fully opaque at
                    // 255, and a white pixel (1.0) becomes fully transparent at 0.
                    ptr[posi + 3] = (byte)(255 - (int)(this.gray[x, y] * 255));//それぞれに255－GRay値から変換した画像値を代入
                }
            }
            bmp.UnlockBits(bd);
            //bmpを初めに作ったのでは、this.grayの値に基づいたRGB＋ａのパラメータに変換する
            return bmp;
        }

        /// <summary>
        /// ４近傍型ラプラシアン
        /// </summary>
        /// <returns></returns>
        public Gray laplacian4() {
            // Returns a new image; this one is not modified.
            Gray op = new Gray(this.width, this.height);//新しいGrayの作成
            for (int x = 0; x < this.width; x++) {
                for (int y = 0; y < this.height; y++) {
                    // Edge pixels lack one or more neighbours, so they are copied unchanged
                    // instead of filtered, which keeps the neighbour indices in range.
                    if (x != 0 && x != this.width - 1 && y != 0 && y != this.height - 1) {//外周の画素値を０や１にするのを防ぐことで後の加算での処理に支障をきたすことを防止する（ここではx,yのどちらかが0かthis.width,heightだと処理をしない）
                        // The sum of the four neighbours minus four times the centre. A flat area
                        // gives 0, and a centre of 0 with four neighbours at 0.25 gives 1.
                        op.gray[x, y] = -4 * this.gray[x, y] + this.gray[x - 1, y] + this.gray[x + 1, y] + this.gray[x, y - 1] + this.gray[x, y + 1];//４近傍型ラプラシアンフィルターを適用
                    }
                    else {
                        op.gray[x, y] = this.gray[x, y];//上記で除けた外周だけそのままthis.grayの値をopに入れる
                    }
                    // Negative responses clamp to 0. A bright centre among darker neighbours is
                    // one such case, so only pixels darker than their surroundings show up.
                    if (op.gray[x, y] > 1) { op.gray[x, y] = 1; }//クリッピング（４近傍型ラプラシアンの値が１以上だったら１にする）
                    else if (op.gray[x, y] < 0) { op.gray[x, y] = 0; }//クリッピング（４近傍型ラプラシアンの値が０未満だったら０にする）
                }
            }
            return op;
        }

        /// <summary>
        /// ８近傍型ラプラシアン
        /// </summary>
        /// <returns></returns>
        public Gray laplacian8() {

            // Same scheme as laplacian4, but all eight neighbours, diagonals included, are weighed
            // against eight times the centre; edge pixels are again copied unchanged and results
            // clamped to 0..1.
            Gray op = new Gray(this.width, this.height);
            for (int x = 0; x < this.width; x++) {
                for (int y = 0; y < this.height; y++) {
                    if (x != 0 && x != this.width - 1 && y != 0 && y != this.height - 1) {
                        op.gray[x, y] = -8 * this.gray[x, y] + this.gray[x - 1, y] + this.gray[x + 1, y] + this.gray[x, y - 1] + this.gray[x, y + 1] + this.gray[x - 1, y - 1] + this.gray[x - 1, y + 1] + this.gray[x + 1, y - 1] + this.gray[x + 1, y + 1];
                    }
                    else {
                        op.gray[x, y] = this.gray[x, y];
                    }
                    if (op.gray[x, y] > 1) { op.gray[x, y] = 1; }
                    else if (op.gray[x, y] < 0) { op.gray[x, y] = 0; }
                }
            }
            return op;

        }

        /// <summary>
        /// ポジネガ反転
        /// </summary>
        /// <returns></returns>
        public Gray reverseWB() {
            Gray op = new Gray(this.width, this.height);
            for (int x = 0; x < this.width; x++) {
                for (int y = 0; y < this.height; y++) {
                    // Inverts brightness, so 0.2 becomes 0.8; the clamp matters only if the input
                    // was already outside 0..1.
                    op.gray[x, y] = 1 - this.gray[x, y];
                    if (op.gray[x, y] > 1) { op.gray[x, y] = 1; }
                    else if (op.gray[x, y] < 0) { op.gray[x, y] = 0; }
                }
            }

            return op;
        }

        /// <summary>
        /// 画像平滑化・移動平均値
        /// </summary>
        /// <param name="tap"></param>
        /// <returns></returns>
        public Gray movingAve(int tap) {
            // Box blur: each output pixel is the mean of the (2·tap+1)² window around it, with the
            // window cut off at the image border.
            Gray op = new Gray(this.width, this.height);
            for (int x = 0; x < this.width; x++) {//画像主導
                for (int y = 0; y < this.height; y++) {//画像主導
                    // Only window pixels inside the image are counted, so border averages divide
                    // by fewer samples. With tap 1, a corner averages 4 pixels and an interior
                    // pixel averages 9.
                    int cnt = 0;//操作を行った回数をcntに保存する
                    op.gray[x, y] = 0;
                    for (int dx = -tap; dx <= tap; dx++) {//dx＝-tap～tapまで一つずつずらしながら行う
                        for (int dy = -tap; dy <= tap; dy++) {//dy＝-tap～tapまで一つずつずらしながら行う
                            int op2 = x + dx;
                            int pp2 = y + dy;
                            if (op2 >= 0 && op2 < this.width && pp2 >= 0 && pp2 < this.height)//op2とpp2が範囲内だったら
                            {
                                op.gray[x, y] += this.gray[op2, pp2];//左辺はthis.gray[x,y]の値から+でブレてしまった画像での平均を求める
                                cnt++;
                            }
                        }
                    }
                    // cnt is at least 1 for tap ≥ 0 because the centre is always in range; a
                    // negative tap leaves the loops empty, and 0.0/0 yields NaN.
                    op.gray[x, y] /= cnt;
                    if (op.gray[x, y] > 1) { op.gray[x, y] = 1; }
                    else if (op.gray[x, y] < 0) { op.gray[x, y] = 0; }
                }
            }
            return op;
        }

        /// <summary>
        /// 画像平滑化・メディアンフィルタ
        /// </summary>
        /// <param name="tap"></param>
        /// <returns></returns>
        public Gray median(int tap) {
            // Scratch buffer sized for a full window and reused for every pixel; only its first
            // cnt entries are valid each time.
            double[] tmp = new double[(2 * tap + 1) * (2 * tap + 1)];
            Gray op = new Gray(this.width, this.height);
            for (int x = 0; x < this.width; x++) {//画像主導
                for (int y = 0; y < this.height; y++) {//画像主導
                    int cnt = 0;
                    op.gray[x, y] = 0;
                    //-tap～tapのレンジで周りをうろつき画素値を調べる
                    for (int dx = -tap; dx <= tap; dx++) {
                        for (int dy = -tap; dy <= tap; dy++) {
                            int xp = x + dx;
                            int yp = y + dy;
                            if (xp >= 0 && xp < this.width && yp >= 0 && yp < this.height)//xpとypが範囲内だったら
                            {
                                // Collects the in-range window values; at the border fewer than a
                                // full window are gathered.
                                tmp[cnt] = this.gray[xp, yp];//tmpにその画素値を代入
                                cnt++;
                            }
                        }
                    }

                    //tmpに入っている画素値を昇順に並び変える
                    for (int i = 0; i < cnt; i++) {
                        // Bubble sort of the first cnt values into ascending order; after pass i,
                        // the largest i+1 values sit at the end.
                        for (int j = 0; j < cnt - i - 1; j++) {
                            if (tmp[j] > tmp[j + 1]) {
                                double tt = tmp[j];
                                tmp[j] = tmp[j + 1];
                                tmp[j + 1] = tt;
                            }
                        }
                    }

                    // The middle of the sorted values. For an even count, such as 4 at a corner
                    // with tap 1, index 2 picks the upper of the two middle values.
                    op.gray[x, y] = tmp[cnt / 2];//並び変えた値の中間のそのものの値をop.gray[x,y]とする
                    if (op.gray[x, y] > 1) { op.gray[x, y] = 1; }
                    else if (op.gray[x, y] < 0) { op.gray[x, y] = 0; }
                }
            }

            return op;
        }

        /// <summary>
        /// 高域通過フィルター
        /// </summary>
        /// <param name="tap"></param>
        /// <returns></returns>
        public Gray highPass(int tap) {
            // op.gray starts at zero from the constructor, so the subtractions below accumulate
            // from 0.
            Gray op = new Gray(this.width, this.height);
            for (int x = 0; x < this.width; x++) {//画像主導
                for (int y = 0; y < this.height; y++) {//画像主導
                    int cnt = 0;
                    //操作を行った回数をcntに保存しながら、
                    //範囲内の画素値を引いていき、最後に(cnt - 1) * this.gray[x, y]を足す
                    //ロウパスフィルターの逆の操作を行うことで明確化を図る
                    for (int dx = -tap; dx <= tap; dx++) {
                        for (int dy = -tap; dy <= tap; dy++) {
                            int xp = x + dx;
                            int yp = y + dy;
                            if (xp >= 0 && xp < this.width && yp >= 0 && yp < this.height)//xpとypが範囲内だったら
                            {
                                // Subtracts every in-range window value, the centre included.
                                op.gray[x, y] -= this.gray[xp, yp];
                                cnt++;
                            }
                        }
                    }
                    // The result is (cnt−1)·centre minus the window sum. A flat area of 0.5 with
                    // tap 1 (cnt 9) gives 4.0 − 4.5 = −0.5, clamped to 0; a centre of 1 among
                    // neighbours of 0 gives 7, clamped to 1.
                    op.gray[x, y] += (cnt - 1) * this.gray[x, y];

                    if (op.gray[x, y] > 1) { op.gray[x, y] = 1; }
                    else if (op.gray[x, y] < 0) { op.gray[x, y] = 0; }
                }
            }

            return op;

        }

        /// <summary>
        /// ２値化
        /// </summary>
        /// <param name="sh"></param>
        /// <returns></returns>
        public Gray binary(double sh) {//shはthresholdのこと　閾値
            Gray op = new Gray(this.width, this.height);
            for (int x = 0; x < this.width; x++) {//画像主導
                for (int y = 0; y < this.height; y++) {//画像主導
                    // A value strictly greater than sh becomes white, and a value equal to sh
                    // becomes black. With sh 0.5, 0.5 maps to 0 and 0.51 maps to 1.
                    if (this.gray[x, y] > sh) { op.gray[x, y] = 1; }
                    else { op.gray[x, y] = 0; }
                    if (op.gray[x, y] > 1) { op.gray[x, y] = 1; }
                    else if (op.gray[x, y] < 0) { op.gray[x, y] = 0; }
                }
            }

            return op;
        }

        /// <summary>
        /// ハイレベルカット
        /// </summary>
        /// <param name="sh"></param>
        /// <returns></returns>
        public Gray hightLevelCut(double sh) {
            Gray op = new Gray(this.width, this.height);
            for (int x = 0; x < this.width; x++) {//画像主導
                for (int y = 0; y < this.height; y++) {//画像主導
                    // Pixels brighter than sh are pushed to pure white and the rest keep their
                    // value. With sh 0.6, 0.7 becomes 1 while 0.4 stays 0.4.
                    if (this.gray[x, y] > sh) { op.gray[x, y] = 1; }
                    else { op.gray[x, y] = this.gray[x, y]; }
                    if (op.gray[x, y] > 1) { op.gray[x, y] = 1; }
                    else if (op.gray[x, y] < 0) { op.gray[x, y] = 0; }
                }
            }

            return op;
        }

        /// <summary>
        /// スクリーントーン化用マスク
        /// </summary>
        /// <param name="mask"></param>
        /// <returns></returns>
        public Gray GrayMask(Gray mask) {
            Gray op = new Gray(this.width, this.height);
            for (int x = 0; x < this.width; x++) {//画像主導
                for (int y = 0; y < this.height; y++) {//画像主導
                    // Blends toward white by the mask amount: m 0 keeps the pixel, m 1 makes it
                    // white, and g 0.4 with m 0.5 gives 0.4 + 0.6·0.5 = 0.7. mask must be at least
                    // as large as this image.
                    op.gray[x, y] = this.gray[x, y] + (1 - this.gray[x, y]) * mask.gray[x, y];
                    if (op.gray[x, y] > 1) { op.gray[x, y] = 1; }
                    else if (op.gray[x, y] < 0) { op.gray[x, y] = 0; }
                }
            }

            return op;
        }

        /// <summary>
        /// コントラストの調整
        /// </summary>
        /// <param name="bias"></param>
        /// <returns></returns>
        public Gray contrast(int bias) {
            Gray op = new Gray(this.width, this.height);
            //コントラストを調整するための値bias値は
            //　０≦bias≦127でなければならない
            if (bias < 0) { bias = 0; }
            else if (127 < bias) { bias = 127; }
            // Lookup table from 0..255 levels to 0..1. With bias clamped to 0..127 above, the
            // denominator 255 − 2·bias never falls below 1.
            double[] table = new double[256];//変換用の配列tableを作成

            //tableは0から255までの256個の要素を持つ配列になっており、それぞれに0以上1以下の数値が入る
            for (int i = 0; i < 256; i++) {//0から255までのiをループさせる
                // Linear stretch between bias and 255−bias. With bias 64, levels below 64 map to
                // 0, levels above 191 map to 1, and 128 maps to (128−64)/127 ≈ 0.504; bias 0 gives
                // i/255, the identity.
                if (i < bias) { table[i] = 0; }
                else if (255 - bias < i) { table[i] = 1; }
                else { table[i] = (i - bias) * 1.0 / (255.0 - 2.0 * bias); }//bias未満は0、255-biasより大きいと1、その間は直線的に増加する　biasの値によって傾きを変えられる
            }
            //以上で変換用の配列tableの完成

            for (int x = 0; x < this.width; x++) {//画像主導
                for (int y = 0; y < this.height; y++) {//画像主導
                    // (int)(255·g) truncates, so g must lie in 0..1 or the table index falls
                    // outside 0..255.
                    op.gray[x, y] = table[(int)(255 * this.gray[x, y])];//配列tableから0から1の数値を取得して、それをopに記録
                    if (op.gray[x, y] > 1) { op.gray[x, y] = 1; }
                    else if (op.gray[x, y] < 0) { op.gray[x, y] = 0; }
                }
            }

            return op;
        }

        /// <summary>
        /// 画像の明るさを変更します
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public Gray inflate(int level) {
            Gray op = new Gray(this.width, this.height);

            //明るさの変更に使用するlevelの値は-255≦level≦255でないといけないため、範囲外の値をとった場合の対策として以下のif文を記載
            if (level < -255) { level = -255; }
            else if (level > 255) { level = 255; }

            for (int x = 0; x < this.width; x++) {//画像主導
                for (int y = 0; y < this.height; y++) {//画像主導
                    // After the clamp, level is a shift of −255..255 in 1/255 steps. Level 51 adds
                    // 0.2, so 0.9 becomes 1.1 and is clamped to 1.
                    op.gray[x, y] = this.gray[x, y] + level / 255.0;
                    if (op.gray[x, y] > 1) { op.gray[x, y] = 1; }
                    else if (op.gray[x, y] < 0) { op.gray[x, y] = 0; }
                }
            }


            return op;
        }

        /// <summary>
        /// ヒストグラム
        /// </summary>
        /// <returns></returns>
        public long[] hist256() {
            long[] ret = new long[256];
            for (int x = 0; x < this.width; x++) {//画像主導
                for (int y = 0; y < this.height; y++) {//画像主導
                    // Bins by truncated level: 0.5 goes to bin 127, and only exactly 1.0 reaches
                    // bin 255; a value outside 0..1 indexes out of range.
                    ret[(int)(this.gray[x, y] * 255)]++;
                }
            }
            return ret;
        }

        /// <summary>
        /// 画像の平均を求める
        /// </summary>
        /// <returns></returns>
        public int mean256() {
            long am = 0;
            for (int x = 0; x < this.width; x++) {//画像主導
                for (int y = 0; y < this.height; y++) {//画像主導
                    // Truncated 0..255 levels are summed in a long, so the total does not overflow
                    // for large images.
                    am += (int)(this.gray[x, y] * 255);
                }
            }
            // Integer division floors the mean; an image with width or height 0 throws
            // DivideByZeroException.
            return (int)(am / (this.width * this.height));
        }
        
        /// <summary>
        /// (pX*12+x,pY*12+y)が最も似ている文字chs[x]のindexを探す(xは0から11、yは0から11)
        /// </summary>
        /// <param name="chs"></param>
        /// <param name="pX"></param>
        /// <param name="pY"></param>
        /// <returns></returns>
        public int searchNearest12(Gray[] chs, int pX, int pY) {
            // Stays 0 when chs is empty, so the caller then receives index 0.
            int idx = 0;//最も似ている文字chs[x]のindex
            double minDeff = double.MaxValue;//これまでで最も小さい差　初期値はdoubleの最大値
            for (int x = 0; x < chs.Length; x++) {
                double dif = 0;
                for (int i = 0; i < 12; i++) {
                    for (int j = 0; j < 12; j++) {
                        // Sum of absolute differences over the 12×12 cell whose top-left pixel is
                        // (pX·12, pY·12). Each template must be at least 12×12 and the cell must
                        // lie inside this image. Identical blocks score 0, and the largest
                        // possible score is 144.
                        dif += Math.Abs(this.gray[pX * 12 + i, pY * 12 + j] - chs[x].gray[i, j]);//画素値(pX*12+i,pY*12+j)と文字chs[x]の差をdifに足していく（差が少ないほど似ている文字）
                    }
                }
                // The strict comparison keeps the earliest template on ties, so the order of chs
                // decides between equal scores.
                if (dif < minDeff) {//最も似ている文字chs[x]を探すために比較
                    minDeff = dif;
                    idx = x;
                }
            }
            return idx;
        }

        /// <summary>
        /// (pX*12+x,pY*12+y)にchのGrayに基づいた画素値を代入して書き換える
        /// </summary>
        /// <param name="ch"></param>
        /// <param name="pX"></param>
        /// <param name="pY"></param>
        public void replace12(Gray ch, int pX, int pY) {
            for (int i = 0; i < 12; i++) {
                for (int j = 0; j < 12; j++) {
                    // Overwrites the whole cell with the template. Cells do not overlap, so cell
                    // (1, 0) covers x 12..23.
                    this.gray[pX * 12 + i, pY * 12 + j] = ch.gray[i, j];
                }
            }
        }

    }

}
