/*
 * Checks searchNearest12 on a 24×24 image against four character bitmaps. One of them is a
 * duplicate, so the test also covers which index a tie keeps.
 */
using bmp2ascii;
using Xunit;

public class BinaryTests {
    private static Gray Fill(int w, int h, double v) {
        Gray g = new Gray(w, h);
        for (int x = 0; x < w; x++) {
            for (int y = 0; y < h; y++) {
                g.gray[x, y] = v;
            }
        }
        return g;
    }

    [Fact]
    public void SearchNearest12CountsDifferingPixelsOfTheBlock() {
        Gray leftHalf = Fill(12, 12, 1);
        for (int x = 0; x < 6; x++) {
            for (int y = 0; y < 12; y++) {
                leftHalf.gray[x, y] = 0;
            }
        }
        //白、黒、左半分が黒、黒（1と同じ）
        Binary[] chs = { new Binary(Fill(12, 12, 1), 0.5), new Binary(Fill(12, 12, 0), 0.5), new Binary(leftHalf, 0.5), new Binary(Fill(12, 12, 0), 0.5) };

        //ブロック(1,1)だけ左の7列が黒、(1,0)は閾値ちょうどの0.5で黒
        Gray image = Fill(24, 24, 1);
        // Columns 12 to 18 of block (1, 1) are black, 7 of its 12 columns. This differs by 12
        // pixels from the left-half character (index 2), by 60 from all-black and by 84 from
        // all-white.
        for (int x = 12; x < 19; x++) {
            for (int y = 12; y < 24; y++) {
                image.gray[x, y] = 0;
            }
        }
        // Block (1, 0) holds exactly 0.5, so thresholding makes it black. It therefore matches
        // index 1 and index 3 with no difference at all.
        for (int x = 12; x < 24; x++) {
            for (int y = 0; y < 12; y++) {
                image.gray[x, y] = 0.5;
            }
        }
        Binary bi = new Binary(image, 0.5);

        Assert.Equal(0, bi.searchNearest12(chs, 0, 0));
        // Index 1 wins because index 3 only ties it and the search keeps the earlier index.
        Assert.Equal(1, bi.searchNearest12(chs, 1, 0));//3も同じ差なので先の1
        Assert.Equal(2, bi.searchNearest12(chs, 1, 1));
        Assert.Equal(0, bi.searchNearest12(chs, 0, 1));
    }
}
