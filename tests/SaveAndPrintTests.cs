using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Windows_Product_Key_Retriever;
using Xunit;

public class SaveAndPrintTests
{
    /// <summary>
    /// Clicks the item while a timer answers the save dialog it opens: with the file name and
    /// Save, or with Cancel when the file name is null.
    /// </summary>
    static void SaveThrough(Func<AeroForm, ToolStripMenuItem> item, string fileName)
    {
        using (var form = ProductKeyTests.ShowForm())
        using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
        {
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Save Windows Product Key");
                if (dialog == null)
                    return;
                timer.Stop();
                var controls = dialog.Controls.Cast<Control>();
                if (fileName != null)
                    controls.OfType<ComboBox>().First(c => c.Text == "My Windows Product Key").Text = fileName;
                controls.OfType<Button>().First(b => b.Text == (fileName != null ? "Save" : "Cancel")).PerformClick();
            };
            timer.Start();
            item(form).PerformClick();
        }
    }

    [Fact]
    public void BothSaveItemsWriteTheHeadingAndKeyAndCancelWritesNothing()
    {
        var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(folder);
        var menuBarFile = Path.Combine(folder, "menu-bar.txt");
        var rightClickFile = Path.Combine(folder, "right-click.txt");
        SaveThrough(f => f.SaveToolStripMenuItem, menuBarFile);
        SaveThrough(f => f.SaveTheWIndowsProductKeyToolStripMenuItem, rightClickFile);
        SaveThrough(f => f.SaveToolStripMenuItem, null);
        var expected = "Windows Product Key:  \n   \n" + ProductKeyTests.SampleKey;
        Assert.Equal(expected, File.ReadAllText(menuBarFile));
        Assert.Equal(expected, File.ReadAllText(rightClickFile));
        Assert.Equal(2, Directory.GetFiles(folder).Length);
    }

    [Fact]
    public void BothPrintItemsPrintTheKeyOnTheDefaultPrinter()
    {
        var spool = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
        using (var form = ProductKeyTests.ShowForm())
        {
            foreach (var item in new[] { form.PrintMyWindowsProductKeyToolStripMenuItem, form.PrintMyWindowsProductKeyToolStripMenuItem1 })
            {
                var before = Directory.Exists(spool) ? Directory.GetFiles(spool, "*.pdf") : new string[0];
                item.PerformClick();
                string[] printed = new string[0];
                for (var waited = 0; printed.Length == 0 && waited < 30000; waited += 200)
                {
                    Thread.Sleep(200);
                    if (Directory.Exists(spool))
                        printed = Directory.GetFiles(spool, "*.pdf").Except(before).ToArray();
                }
                Assert.Single(printed);
                Thread.Sleep(500);
                var text = Process.Start(new ProcessStartInfo("pdftotext", "\"" + printed[0] + "\" -") { UseShellExecute = false, RedirectStandardOutput = true }).StandardOutput.ReadToEnd();
                Assert.Contains(ProductKeyTests.SampleKey, text);
            }
        }
    }
}
