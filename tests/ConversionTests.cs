using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using bmp2ascii;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ConversionTests {
    //左から順にgraysの明るさの12×12ブロックを並べた画像をフォルダに作る
    internal static string MakeImage(string dir, string name, params int[] grays) {
        Directory.CreateDirectory(dir);
        string path = Path.Combine(dir, name);
        using (Bitmap bm = new Bitmap(12 * grays.Length, 12))
        using (Graphics g = Graphics.FromImage(bm)) {
            for (int n = 0; n < grays.Length; n++) {
                using (Brush b = new SolidBrush(Color.FromArgb(grays[n], grays[n], grays[n]))) {
                    g.FillRectangle(b, 12 * n, 0, 12, 12);
                }
            }
            bm.Save(path, System.Drawing.Imaging.ImageFormat.Png);
        }
        return path;
    }

    internal static string TempDir() {
        return Path.Combine(Path.GetTempPath(), "bmp2ascii-" + Guid.NewGuid().ToString("N"));
    }

    private static infoStruct Info(string image, string outDir, SearchType searchType, ImageTyp imTyp) {
        infoStruct info = new infoStruct();
        info.sorceFilePths = new[] { image };
        info.useSymbol = info.useAlphbet = info.useNumber = info.useRusGrs = info.useKana = info.useKanji = true;
        info.makeImage = info.makeText = true;
        info.searchType = searchType;
        info.imTyp = imTyp;
        info.topTag = "pre_";
        info.lastTag = "_post";
        info.svTyp = SaveType.CHOOSE_FOLDER;
        info.svFldPath = outDir;
        info.desktopPath = "";
        return info;
    }

    private static DialogResult Run(infoStruct info) {
        using (makingDialog dialog = new makingDialog()) {
            Assert.NotNull(dialog.Icon);
            dialog.setParameter(info);
            return dialog.ShowDialog();
        }
    }

    [Fact]
    public void GrayConversionWritesTextAndImageIntoTheirFolders() {
        string dir = TempDir();
        string outDir = Path.Combine(dir, "out");
        string image = MakeImage(dir, "src.png", 255, 0);

        Assert.Equal(DialogResult.OK, Run(Info(image, outDir, SearchType.GrayType, ImageTyp.PNG)));

        Assert.Equal(new[] { Path.Combine(outDir, "BMP2ASCII_Text", "pre_src_post.txt") }, Directory.GetFiles(Path.Combine(outDir, "BMP2ASCII_Text")));
        Assert.Equal(new[] { Path.Combine(outDir, "BMP2ASCII_Image", "pre_src_post.png") }, Directory.GetFiles(Path.Combine(outDir, "BMP2ASCII_Image")));
        string text = File.ReadAllText(Path.Combine(outDir, "BMP2ASCII_Text", "pre_src_post.txt"), Encoding.GetEncoding(932));
        Assert.Equal("　■\r\n", text);
        using (Bitmap saved = new Bitmap(Path.Combine(outDir, "BMP2ASCII_Image", "pre_src_post.png"))) {
            Assert.Equal(new Size(24, 12), saved.Size);
        }
    }

    [Fact]
    public void BinaryConversionMatchesTwoValuedBlocks() {
        string dir = TempDir();
        //0.35は黒、0.63は白になる
        string image = MakeImage(dir, "src.png", 90, 160);

        Assert.Equal(DialogResult.OK, Run(Info(image, dir, SearchType.BinaryType, ImageTyp.BMP)));

        Assert.Equal("■　\r\n", File.ReadAllText(Path.Combine(dir, "BMP2ASCII_Text", "pre_src_post.txt"), Encoding.GetEncoding(932)));
        using (Bitmap saved = new Bitmap(Path.Combine(dir, "BMP2ASCII_Image", "pre_src_post.bmp"))) {
            Assert.Equal(new Size(24, 12), saved.Size);
            Assert.True(saved.GetPixel(6, 6).R < 128);
            Assert.Equal(255, saved.GetPixel(18, 6).R);
        }
    }

    [Fact]
    public void EveryCharIsOneFullWidthCharOfCodePage932() {
        Encoding sjis = Encoding.GetEncoding(932);
        char[][] sets = { Codes.symbols, Codes.alphbets, Codes.numbers, Codes.rusGrs, Codes.kanas, Codes.kanjis };
        foreach (char[] set in sets) {
            foreach (char c in set) {
                string s = c.ToString();
                Assert.Equal(2, sjis.GetByteCount(s));
                Assert.Equal(s, sjis.GetString(sjis.GetBytes(s)));
            }
        }
    }
}
