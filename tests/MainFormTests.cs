using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using bmp2ascii;
using Xunit;

public class MainFormTests {
    private static T Find<T>(Form form, string name) where T : Control {
        return (T)form.Controls.Find(name, true)[0];
    }

    [Fact]
    public void MakeWritesEveryListedImageBesideItsSource() {
        string dir = ConversionTests.TempDir();
        using (mainForm form = new mainForm()) {
            form.Show();
            ListBox list = Find<ListBox>(form, "listBoxFiles");
            list.Items.Add(ConversionTests.MakeImage(dir, "a.png", 255));
            list.Items.Add(ConversionTests.MakeImage(dir, "b.png", 0, 255));

            Find<Button>(form, "buttonMake").PerformClick();
        }

        Assert.True(File.Exists(Path.Combine(dir, "BMP2ASCII_Image", "a.png")));
        Assert.True(File.Exists(Path.Combine(dir, "BMP2ASCII_Image", "b.png")));
        Assert.True(File.Exists(Path.Combine(dir, "BMP2ASCII_Text", "a.txt")));
        Assert.True(File.Exists(Path.Combine(dir, "BMP2ASCII_Text", "b.txt")));
    }

    [Theory]
    [InlineData("list")]
    [InlineData("sets")]
    [InlineData("folder")]
    public void MakeRefusesWithAnErrorMessage(string lack) {
        string dir = ConversionTests.TempDir();
        List<string> shown = new List<string>();
        using (mainForm form = new mainForm())
        using (Timer timer = new Timer()) {
            form.Show();
            if (lack != "list") {
                Find<ListBox>(form, "listBoxFiles").Items.Add(ConversionTests.MakeImage(dir, "a.png", 255));
            }
            if (lack == "sets") {
                foreach (string name in new[] { "checkBoxSymbol", "checkBoxAlphbet", "checkBoxNumber", "checkBoxRusGrs", "checkBoxKana", "checkBoxKanji" }) {
                    Find<CheckBox>(form, name).Checked = false;
                }
            }
            if (lack == "folder") {
                Find<RadioButton>(form, "radioButtonFolder").Checked = true;
            }
            //開いたウィンドウを記録して閉じる
            timer.Interval = 200;
            timer.Tick += (s, e) => {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) {
                    if (f != form && f.Visible) {
                        shown.Add(f.Text);
                        f.Close();
                    }
                }
            };
            timer.Start();
            Find<Button>(form, "buttonMake").PerformClick();
        }

        Assert.Equal(new[] { "エラー" }, shown);
        Assert.False(Directory.Exists(Path.Combine(dir, "BMP2ASCII_Image")));
    }
}
