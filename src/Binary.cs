/*
 * Thresholds a Gray into a grid of booleans indexed [x, y], with true for white, then finds which
 * character bitmap best matches a 12×12 block of that grid by counting the pixels whose colour
 * differs.
 */
namespace bmp2ascii {
    /// <summary>
    /// 2値配列（白か黒かの値をとるwidth×height配列）を扱うクラス
    /// </summary>
    public class Binary {
        private bool[,] binary;//白ならtrue、黒ならfalse　添え字は[x, y]

        /// <summary>
        /// コンストラクタ　Gray.binaryと同じく閾値より大きい画素を白、それ以外を黒とする
        /// </summary>
        /// <param name="gr"></param>
        /// <param name="sh"></param>
        public Binary(Gray gr, double sh) {//shはthresholdのこと　閾値
            this.binary = new bool[gr.width, gr.height];
            for (int x = 0; x < gr.width; x++) {//画像主導
                for (int y = 0; y < gr.height; y++) {//画像主導
                    // The comparison is strict, so a value equal to the threshold is black: 0.5
                    // with sh 0.5 gives false.
                    this.binary[x, y] = gr.gray[x, y] > sh;
                }
            }
        }

        /// <summary>
        /// (pX*12+x,pY*12+y)が最も似ている文字chs[x]のindexを探す(xは0から11、yは0から11)
        /// </summary>
        /// <param name="chs"></param>
        /// <param name="pX"></param>
        /// <param name="pY"></param>
        /// <returns></returns>
        public int searchNearest12(Binary[] chs, int pX, int pY) {
            int idx = 0;//最も似ている文字chs[x]のindex
            int minDeff = int.MaxValue;//これまでで最も少ない異なる画素数
            for (int x = 0; x < chs.Length; x++) {
                int dif = 0;
                for (int i = 0; i < 12; i++) {
                    for (int j = 0; j < 12; j++) {
                        // Block (pX, pY) starts at pixel (pX*12, pY*12). With pX = 1 it reads x
                        // from 12 to 23, so both this grid and every character must be large
                        // enough.
                        if (this.binary[pX * 12 + i, pY * 12 + j] != chs[x].binary[i, j]) { dif++; }//白黒が異なる画素を数える
                    }
                }
                // Because the comparison is strict, a tie keeps the earlier index. An empty chs
                // returns 0.
                if (dif < minDeff) {//同じ差なら先の文字を残す
                    minDeff = dif;
                    idx = x;
                }
            }
            return idx;
        }

    }

}
