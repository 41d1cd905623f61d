using System;
using System.Windows.Forms;
using Microsoft.Win32;
using Windows_Product_Key_Retriever;
using Xunit;

// Mono's printer list and WinForms are not safe across threads.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ProductKeyTests
{
    internal const string KeyPath = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion";
    internal const string SampleKey = "C27RX-QRB4B-CGXT3-284KP-D2YDW";

    /// <summary>
    /// Writes a DigitalProductId whose bytes 52..66 encode SampleKey, then shows the form as
    /// Program does.
    /// </summary>
    internal static AeroForm ShowForm()
    {
        var id = new byte[164];
        var encoded = new byte[] { 0x3E, 0x5A, 0x2F, 0x8C, 0x91, 0xD4, 0x07, 0x6B, 0xE2, 0x38, 0x1D, 0xA9, 0xC7, 0x45, 0x1F };
        encoded.CopyTo(id, 52);
        Registry.SetValue(KeyPath, "DigitalProductId", id, RegistryValueKind.Binary);
        Application.EnableVisualStyles();
        var form = new AeroForm();
        form.Show();
        Application.DoEvents();
        return form;
    }

    [Fact]
    public void ShowsTheKeyDecodedFromTheRegistry()
    {
        using (var form = ShowForm())
        {
            Assert.Equal(SampleKey, form.Label2.Text);
            Assert.EndsWith("\n" + SampleKey, form.RichTextBox1.Text);
        }
    }

    [Fact]
    public void DecodesOnlyBytes52To66AndPlacesTheDashes()
    {
        var form = new AeroForm();
        var id = new byte[164];
        Func<string> decode = () =>
        {
            Registry.SetValue(KeyPath, "DigitalProductId", id, RegistryValueKind.Binary);
            return form.GetProductKey(KeyPath, "DigitalProductId");
        };
        id[51] = 0xFF;
        id[67] = 0xFF;
        Assert.Equal("BBBBB-BBBBB-BBBBB-BBBBB-BBBBB", decode());
        id[52] = 1;
        Assert.Equal("BBBBB-BBBBB-BBBBB-BBBBB-BBBBC", decode());
        id[52] = 24;
        Assert.Equal("BBBBB-BBBBB-BBBBB-BBBBB-BBBCB", decode());
        id[52] = 0;
        id[66] = 0x80;
        Assert.NotEqual("BBBBB-BBBBB-BBBBB-BBBBB-BBBBB", decode());
        form.Dispose();
    }
}
