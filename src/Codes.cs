/*
 * Builds six character sets once, when the class is initialized, and renders each character into a
 * 12×12 Gray and then a Binary. The three arrays of a set keep the same order, so an index
 * returned by a search names the character at that index. makeGrays draws each character in black
 * on a white 24×24 bitmap. It then cuts out a 12×12 window moved only as far as needed to keep the
 * lowest and rightmost inked pixels. makeBinarys thresholds those Grays at 0.5.
 */
using System;
using System.Drawing;

namespace bmp2ascii {
    /// <summary>
    /// 探索に使用する文字の集合と、その文字を描いた12×12のGray・Binary
    /// 各集合の文字配列・Gray配列・Binary配列は同じ長さ・同じ順番で、同じindexが同じ文字を表す
    /// 保存するテキストはShift-JIS（コードページ932）なので、文字はすべてコードページ932の全角文字
    /// </summary>
    public static class Codes {
        public static char[] symbols = "　！＃＄％＆（）＊＋，－．／：；＜＝＞？＠［＼］＾＿｀｛｜｝～・■□●○◆◇▲△▼▽※".ToCharArray();//記号（先頭は全角スペース）
        public static char[] alphbets = "ＡＢＣＤＥＦＧＨＩＪＫＬＭＮＯＰＱＲＳＴＵＶＷＸＹＺａｂｃｄｅｆｇｈｉｊｋｌｍｎｏｐｑｒｓｔｕｖｗｘｙｚ".ToCharArray();//アルファベット
        public static char[] numbers = "０１２３４５６７８９".ToCharArray();//数字
        public static char[] rusGrs = ("ΑΒΓΔΕΖΗΘΙΚΛΜΝΞΟΠΡΣΤΥΦΧΨΩαβγδεζηθικλμνξοπρστυφχψω"
            + "АБВГДЕЁЖЗИЙКЛМНОПРСТУФХЦЧШЩЪЫЬЭЮЯабвгдеёжзийклмнопрстуфхцчшщъыьэюя").ToCharArray();//ギリシャ文字・ロシア文字
        public static char[] kanas = ("ぁあぃいぅうぇえぉおかがきぎくぐけげこごさざしじすずせぜそぞただちぢっつづてでとどなにぬねのはばぱひびぴふぶぷへべぺほぼぽまみむめもゃやゅゆょよらりるれろゎわゐゑをん"
            + "ァアィイゥウェエォオカガキギクグケゲコゴサザシジスズセゼソゾタダチヂッツヅテデトドナニヌネノハバパヒビピフブプヘベペホボポマミムメモャヤュユョヨラリルレロヮワヰヱヲンヴヵヶー").ToCharArray();//平仮名・片仮名
        public static char[] kanjis = "一右雨円王音下火花貝学気九休玉金空月犬見五口校左三山子四糸字耳七車手十出女小上森人水正生青夕石赤千川先早草足村大男竹中虫町天田土二日入年白八百文木本名目立力林六".ToCharArray();//小学校一年生で習う漢字

        /// <summary>
        /// Static fields initialize in the order they are written. The Gray arrays must stay above
        /// the Binary arrays; otherwise makeBinarys would receive null.
        /// </summary>
        public static Gray[] symbolGrays = makeGrays(symbols);
        public static Gray[] alphbetGrays = makeGrays(alphbets);
        public static Gray[] numberGrays = makeGrays(numbers);
        public static Gray[] rusGrsGrays = makeGrays(rusGrs);
        public static Gray[] kanaGrays = makeGrays(kanas);
        public static Gray[] kanjiGrays = makeGrays(kanjis);

        public static Binary[] symbolBinarys = makeBinarys(symbolGrays);
        public static Binary[] alphbetBinarys = makeBinarys(alphbetGrays);
        public static Binary[] numberBinarys = makeBinarys(numberGrays);
        public static Binary[] rusGrsBinarys = makeBinarys(rusGrsGrays);
        public static Binary[] kanaBinarys = makeBinarys(kanaGrays);
        public static Binary[] kanjiBinarys = makeBinarys(kanjiGrays);

        /// <summary>
        /// 各文字を白地に黒で12×12のBitmapに描き、Grayにする
        /// </summary>
        /// <param name="chars"></param>
        /// <returns></returns>
        private static Gray[] makeGrays(char[] chars) {
            // One font is shared by every character in the set and is disposed once after the
            // loop.
            Font font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));//ダイアログのラベルと同じフォント
            Gray[] grays = new Gray[chars.Length];
            for (int n = 0; n < chars.Length; n++) {
                //大きめのBitmapに白地に黒で描いて、文字の右端と下端を調べる
                Bitmap wide = new Bitmap(24, 24);
                using (Graphics g = Graphics.FromImage(wide)) {
                    g.Clear(Color.White);
                    g.DrawString(chars[n].ToString(), font, Brushes.Black, 0, 0);
                }
                // Starting at 0 means a character that draws no ink, such as the full-width space,
                // gets the window at (0, 0). For example, if right is 13 and bottom is 9, the
                // window starts at (2, 0) and covers x from 2 to 13.
                int right = 0;
                int bottom = 0;
                for (int x = 0; x < 24; x++) {
                    for (int y = 0; y < 24; y++) {
                        // Any red value below 255 counts as ink, so light antialiased pixels also
                        // move the window.
                        if (wide.GetPixel(x, y).R < 255) {
                            right = Math.Max(right, x);
                            bottom = Math.Max(bottom, y);
                        }
                    }
                }
                //12×12からはみ出す分だけ右下へずらして切り出す
                Bitmap bm = wide.Clone(new Rectangle(Math.Max(0, right - 11), Math.Max(0, bottom - 11), 12, 12), wide.PixelFormat);
                grays[n] = new Gray(12, 12);
                grays[n].setBMP(bm);
                // Both bitmaps are disposed only after setBMP has read the cropped one.
                bm.Dispose();
                wide.Dispose();
            }
            font.Dispose();
            return grays;
        }

        /// <summary>
        /// 各文字のGrayを画像と同じ閾値0.5で2値化する
        /// </summary>
        /// <param name="grays"></param>
        /// <returns></returns>
        private static Binary[] makeBinarys(Gray[] grays) {
            Binary[] binarys = new Binary[grays.Length];
            for (int n = 0; n < grays.Length; n++) {
                // A cell becomes white only when its gray value is strictly above 0.5.
                binarys[n] = new Binary(grays[n], 0.5);
            }
            return binarys;
        }
    }
}
