using System.Drawing.Imaging;

namespace bmp2ascii {
    //保存する画像のタイプ
    public enum ImageTyp {
        BMP, //ＢＭＰ
        PNG  //ＰＮＧ
    }

    //保存場所の場所のタイプ
    public enum SaveType {
        /// <summary>
        /// Outputs go into BMP2ASCII_Image or BMP2ASCII_Text subfolders of the chosen place.
        /// </summary>
        SORCEDIRECTRY,//入力と同じ場所に保存
        DESKTOP,      //デスクトップに保存
        CHOOSE_FOLDER //指定のフォルダに保存
    }

    //探索の方法のタイプ
    public enum SearchType {
        GrayType,  //グレーを使って文字を類推する
        BinaryType //グレーを2値化した白か黒かのデータを使って文字を類推する
    }
}
