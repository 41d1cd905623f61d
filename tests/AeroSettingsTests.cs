using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Windows_Product_Key_Retriever;
using Xunit;

public class AeroSettingsTests
{
    [Fact]
    public void ColourBroadcastRaisesTheRegistryColourAndGlassState()
    {
        var color = Color.FromArgb(0x6B, 0x10, 0x80, 0xE0);
        Registry.SetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\DWM", "ColorizationColor", color.ToArgb(), RegistryValueKind.DWord);
        using (var form = new AeroForm())
        {
            var raised = new List<Tuple<Color, bool>>();
            form.AeroColorOrGlassChanged += (sender, newColor, glassEnabled) => raised.Add(Tuple.Create(newColor, glassEnabled));
            // Only the system sends WM_DWMCOLORIZATIONCOLORCHANGED, so it is handed to the
            // form's listener window directly.
            var listener = (NativeWindow)typeof(AeroForm).GetProperty("WindowListener", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            var wndProc = typeof(AeroForm.HookWindow).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (var glass in new[] { true, false })
            {
                form.AeroGlassEnabled = glass;
                Assert.Equal(glass, form.AeroGlassEnabled);
                wndProc.Invoke(listener, new object[] { Message.Create(listener.Handle, 0x320, IntPtr.Zero, IntPtr.Zero) });
            }
            Assert.Equal(new[] { Tuple.Create(color, true), Tuple.Create(color, false) }, raised);
        }
    }
}
