using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Windows_Product_Key_Retriever.My;

namespace Windows_Product_Key_Retriever
{
    [DesignerGenerated()]
    public class AeroForm : Form
    {

        // Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            // The base class is disposed in finally so it still runs if disposing the components
            // throws.
            try
            {
                if (disposing && components is object)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        private System.ComponentModel.IContainer components;

        private ToolStripMenuItem _SaveToolStripMenuItem;
        private ToolStripMenuItem _SaveTheWIndowsProductKeyToolStripMenuItem;
        private ToolStripMenuItem _PrintMyWindowsProductKeyToolStripMenuItem;
        private ToolStripMenuItem _PrintMyWindowsProductKeyToolStripMenuItem1;
        private System.Drawing.Printing.PrintDocument _PrintDocument1;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(AeroForm));
            Label1 = new Label();
            Label2 = new Label();
            MenuStrip1 = new MenuStrip();
            SaveToolStripMenuItem = new ToolStripMenuItem();
            PrintMyWindowsProductKeyToolStripMenuItem = new ToolStripMenuItem();
            RichTextBox1 = new RichTextBox();
            ContextMenuStrip1 = new ContextMenuStrip(components);
            SaveTheWIndowsProductKeyToolStripMenuItem = new ToolStripMenuItem();
            PrintMyWindowsProductKeyToolStripMenuItem1 = new ToolStripMenuItem();
            PrintDocument1 = new System.Drawing.Printing.PrintDocument();
            MenuStrip1.SuspendLayout();
            ContextMenuStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // Label1
            // 
            Label1.AutoSize = true;
            Label1.BackColor = Color.Transparent;
            Label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 48.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            Label1.ForeColor = Color.Black;
            Label1.Location = new System.Drawing.Point(-2, 28);
            Label1.Name = "Label1";
            Label1.Size = new System.Drawing.Size(855, 73);
            Label1.TabIndex = 0;
            Label1.Text = "Your Windows Product Key:";
            // 
            // Label2
            // 
            Label2.AutoSize = true;
            Label2.BackColor = Color.Transparent;
            Label2.Font = new System.Drawing.Font("Arial Narrow", 27.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            Label2.ForeColor = Color.Black;
            Label2.Location = new System.Drawing.Point(24, 131);
            Label2.Name = "Label2";
            Label2.Size = new System.Drawing.Size(559, 43);
            Label2.TabIndex = 1;
            Label2.Text = "XXXXX-XXXXX-XXXXX-XXXXX-XXXXX";
            // 
            // MenuStrip1
            // 
            MenuStrip1.BackColor = Color.Transparent;
            MenuStrip1.Items.AddRange(new ToolStripItem[] { SaveToolStripMenuItem, PrintMyWindowsProductKeyToolStripMenuItem });
            MenuStrip1.Location = new System.Drawing.Point(0, 0);
            MenuStrip1.Name = "MenuStrip1";
            MenuStrip1.Size = new System.Drawing.Size(863, 33);
            MenuStrip1.TabIndex = 2;
            MenuStrip1.Text = "MenuStrip1";
            // 
            // SaveToolStripMenuItem
            // 
            SaveToolStripMenuItem.BackColor = Color.Transparent;
            SaveToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 14.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            SaveToolStripMenuItem.ForeColor = Color.White;
            SaveToolStripMenuItem.Name = "SaveToolStripMenuItem";
            SaveToolStripMenuItem.Size = new System.Drawing.Size(299, 29);
            SaveToolStripMenuItem.Text = "Save my Windows Product Key";
            // 
            // PrintMyWindowsProductKeyToolStripMenuItem
            // 
            PrintMyWindowsProductKeyToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 14.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            PrintMyWindowsProductKeyToolStripMenuItem.ForeColor = Color.Red;
            PrintMyWindowsProductKeyToolStripMenuItem.Name = "PrintMyWindowsProductKeyToolStripMenuItem";
            PrintMyWindowsProductKeyToolStripMenuItem.Size = new System.Drawing.Size(302, 29);
            PrintMyWindowsProductKeyToolStripMenuItem.Text = "Print my Windows Product Key";
            // 
            // RichTextBox1
            // 
            RichTextBox1.Location = new System.Drawing.Point(48, 104);
            RichTextBox1.Name = "RichTextBox1";
            RichTextBox1.Size = new System.Drawing.Size(124, 109);
            RichTextBox1.TabIndex = 4;
            RichTextBox1.Text = "Windows Product Key:  \n   \n";
            RichTextBox1.Visible = false;
            // 
            // ContextMenuStrip1
            // 
            ContextMenuStrip1.Items.AddRange(new ToolStripItem[] { SaveTheWIndowsProductKeyToolStripMenuItem, PrintMyWindowsProductKeyToolStripMenuItem1 });
            ContextMenuStrip1.Name = "ContextMenuStrip1";
            ContextMenuStrip1.Size = new System.Drawing.Size(239, 48);
            // 
            // SaveTheWIndowsProductKeyToolStripMenuItem
            // 
            SaveTheWIndowsProductKeyToolStripMenuItem.Name = "SaveTheWIndowsProductKeyToolStripMenuItem";
            SaveTheWIndowsProductKeyToolStripMenuItem.Size = new System.Drawing.Size(238, 22);
            SaveTheWIndowsProductKeyToolStripMenuItem.Text = "Save the Windows Product key";
            // 
            // PrintMyWindowsProductKeyToolStripMenuItem1
            // 
            PrintMyWindowsProductKeyToolStripMenuItem1.Name = "PrintMyWindowsProductKeyToolStripMenuItem1";
            PrintMyWindowsProductKeyToolStripMenuItem1.Size = new System.Drawing.Size(238, 22);
            PrintMyWindowsProductKeyToolStripMenuItem1.Text = "Print my Windows Product Key";
            // AeroForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            BackColor = Color.Black;
            ClientSize = new System.Drawing.Size(863, 244);
            ContextMenuStrip = ContextMenuStrip1;
            Controls.Add(RichTextBox1);
            Controls.Add(MenuStrip1);
            Controls.Add(Label1);
            Controls.Add(Label2);
            ForeColor = Color.White;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MainMenuStrip = MenuStrip1;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AeroForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Windows Product key Retriever";
            MenuStrip1.ResumeLayout(false);
            MenuStrip1.PerformLayout();
            ContextMenuStrip1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        internal virtual Label Label1 { [DebuggerNonUserCode()] get; [DebuggerNonUserCode()] [MethodImpl(MethodImplOptions.Synchronized)] set; }
        internal virtual Label Label2 { [DebuggerNonUserCode()] get; [DebuggerNonUserCode()] [MethodImpl(MethodImplOptions.Synchronized)] set; }
        internal virtual MenuStrip MenuStrip1 { [DebuggerNonUserCode()] get; [DebuggerNonUserCode()] [MethodImpl(MethodImplOptions.Synchronized)] set; }

        /// <summary>
        /// The setter moves the Click handler from the old item to the new one, so reassigning the
        /// item keeps exactly one subscription.
        /// </summary>
        internal virtual ToolStripMenuItem SaveToolStripMenuItem
        {
            [DebuggerNonUserCode()]
            get
            {
                return _SaveToolStripMenuItem;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler aHandler = SaveToolStripMenuItem_Click;
                if (_SaveToolStripMenuItem != null)
                {
                    _SaveToolStripMenuItem.Click -= aHandler;
                }

                _SaveToolStripMenuItem = value;
                if (_SaveToolStripMenuItem != null)
                {
                    _SaveToolStripMenuItem.Click += aHandler;
                }
            }
        }

        internal virtual RichTextBox RichTextBox1 { [DebuggerNonUserCode()] get; [DebuggerNonUserCode()] [MethodImpl(MethodImplOptions.Synchronized)] set; }
        internal virtual ContextMenuStrip ContextMenuStrip1 { [DebuggerNonUserCode()] get; [DebuggerNonUserCode()] [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual ToolStripMenuItem SaveTheWIndowsProductKeyToolStripMenuItem
        {
            [DebuggerNonUserCode()]
            get
            {
                return _SaveTheWIndowsProductKeyToolStripMenuItem;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler aHandler = SaveTheWIndowsProductKeyToolStripMenuItem_Click;
                if (_SaveTheWIndowsProductKeyToolStripMenuItem != null)
                {
                    _SaveTheWIndowsProductKeyToolStripMenuItem.Click -= aHandler;
                }

                _SaveTheWIndowsProductKeyToolStripMenuItem = value;
                if (_SaveTheWIndowsProductKeyToolStripMenuItem != null)
                {
                    _SaveTheWIndowsProductKeyToolStripMenuItem.Click += aHandler;
                }
            }
        }

        internal virtual ToolStripMenuItem PrintMyWindowsProductKeyToolStripMenuItem
        {
            [DebuggerNonUserCode()]
            get
            {
                return _PrintMyWindowsProductKeyToolStripMenuItem;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler aHandler = PrintMyWindowsProductKeyToolStripMenuItem_Click;
                if (_PrintMyWindowsProductKeyToolStripMenuItem != null)
                {
                    _PrintMyWindowsProductKeyToolStripMenuItem.Click -= aHandler;
                }

                _PrintMyWindowsProductKeyToolStripMenuItem = value;
                if (_PrintMyWindowsProductKeyToolStripMenuItem != null)
                {
                    _PrintMyWindowsProductKeyToolStripMenuItem.Click += aHandler;
                }
            }
        }

        internal virtual ToolStripMenuItem PrintMyWindowsProductKeyToolStripMenuItem1
        {
            [DebuggerNonUserCode()]
            get
            {
                return _PrintMyWindowsProductKeyToolStripMenuItem1;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler aHandler = PrintMyWindowsProductKeyToolStripMenuItem_Click;
                if (_PrintMyWindowsProductKeyToolStripMenuItem1 != null)
                {
                    _PrintMyWindowsProductKeyToolStripMenuItem1.Click -= aHandler;
                }

                _PrintMyWindowsProductKeyToolStripMenuItem1 = value;
                if (_PrintMyWindowsProductKeyToolStripMenuItem1 != null)
                {
                    _PrintMyWindowsProductKeyToolStripMenuItem1.Click += aHandler;
                }
            }
        }

        /// <summary>
        /// The setter moves the PrintPage handler along with the document, as the menu item
        /// properties do.
        /// </summary>
        internal virtual System.Drawing.Printing.PrintDocument PrintDocument1
        {
            [DebuggerNonUserCode()]
            get
            {
                return _PrintDocument1;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.Drawing.Printing.PrintPageEventHandler aHandler = PrintDocument1_PrintPage;
                if (_PrintDocument1 != null)
                {
                    _PrintDocument1.PrintPage -= aHandler;
                }

                _PrintDocument1 = value;
                if (_PrintDocument1 != null)
                {
                    _PrintDocument1.PrintPage += aHandler;
                }
            }
        }

        private Image RealBackGroundImage = default;

        /// <summary>
        /// Reads the binary registry value and decodes 16 of its bytes into a 29-character key of
        /// five groups of five separated by dashes. Returns "N/A" only when the registry key itself
        /// is missing.
        /// </summary>
        public string GetProductKey(string KeyPath, string ValueName)
        {
            object arr = MyProject.Computer.Registry.GetValue(KeyPath, ValueName, 0);
            if (arr is null)
                return "N/A";
            var sb = default(string);
            int I;
            {
                var withBlock = (Array)arr;
                int loopTo = withBlock.GetUpperBound(0);
                for (I = withBlock.GetLowerBound(0); I <= loopTo; I++)
                    sb = sb + " " + Conversion.Hex(withBlock.GetValue(I));
            }
            // Start Offset
            int Start = 52;
            // Must keep exactly 24 entries to match the divisor 24 used below.
            int [] Table = new[] { 66, 67, 68, 70, 71, 72, 74, 75, 77, 80, 81, 82, 84, 86, 87, 88, 89, 50, 51, 52, 54, 55, 56, 57 };
            int End = Start + 15;
            int[] a = new int[31];
            string[] b = new string[16];
            string Key = "";
            int L;
            // Copies the bytes at offsets Start..End inclusive (52 through 67, 16 entries) into b,
            // as decimal strings, so the division below can rewrite them in place.
            for (L = Start; L <= End; L++)
            {
                b[L - Start] = Conversions.ToString(((Array)arr).GetValue(L));
                Key = Key + " " + Conversion.Hex(b[L - Start]);
            }

            string Target = "";
            // Fills the 29 output positions from index 28 down to 0. Positions 23, 17, 11 and 5
            // (where I1 + 1 is a multiple of 6) become dashes, leaving 25 decoded characters.
            for (int I1 = 28;
                I1 >= 0;
                I1 -= 1)
            {
                if ((I1 + 1) % 6 == 0)
                {
                    a[I1] = (int)Strings.Asc("-");
                    Target = Target + "-";
                }
                else
                {
                    int Cur = 0;
                    // Starts at End - Start - 1 = 14, so only b[0]..b[14] take part; b[15] is
                    // copied but never divided. Each pass is a long division of that 15-byte
                    // number by 24, most significant byte first.
                    for (int X = End - Start - 1; X >= 0; X -= 1)
                    {
                        // Cur is always below 24 before the shift, so the largest value here is 23
                        // * 256 + 255 = 6143, well inside int.
                        Cur = (int)((long)(Cur * 256) | Conversions.ToLong(b[X]));
                        // Stores the quotient back so the next output character divides what is
                        // left. For example, with b[0] = 50 and all higher bytes zero, b[0]
                        // becomes 2 and the remainder is 2.
                        b[X] = Conversions.ToString(Cur / 24);
                        Cur = Cur % 24;
                    }

                    // The remainder is always in 0..23, so it indexes one of the 24 Table entries
                    // and can never go out of range.
                    a[I1] = Table[Cur];
                    Target = Target + Strings.Chr(Table[Cur]);
                }
            }

            // Characters come out least significant first, so the string is reversed to put them
            // in reading order.
            return Strings.StrReverse(Target);
        }

        private AeroEffectEnabledEventHandler AeroEffectEnabledEvent;
        private AeroEffectDisabledEventHandler AeroEffectDisabledEvent;

        public delegate void AeroEffectEnabledEventHandler(object sender, EventArgs e);
        public delegate void AeroEffectDisabledEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Event wiring and defaults are set before InitializeComponent so the Load and Paint
        /// handlers find a ready listener and a non-null Labels array.
        /// </summary>
        public AeroForm() : base()
        {
            Paint += (Parent_Paint);
            Load += (AeroForm_Load);
            AeroEffectDisabled += (FrmHyperGrahic_AeroEffectDisabled);
            AeroEffectEnabled += (FrmHyperGrahic_AeroEffectEnabled);

            {
                AutoAeroChange = true;
                GlowValue = 9;
                AutoShowLabels = true;
                // Creates the hidden message window at construction, so colour and composition
                // broadcasts arrive for the form's whole lifetime.
                WindowListener = new HookWindow();
                // Starts empty rather than null so Parent_Paint can loop over it before any label
                // is registered.
                Labels = new Label[0] { };
                TextDrawAlign = TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix | TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
            }

            InitializeComponent();
        }

        [Description("Is Automatical change AeroBackgound to True when Aero is Enable?")]
        [Category("Aero")]
        [DefaultValue(true)]
        public bool AutoAeroChange { [DebuggerNonUserCode()] get; [DebuggerNonUserCode()] set; }

        private void FrmHyperGrahic_AeroEffectDisabled(object sender, EventArgs e)
        {
            if (DesignMode)
                return;
            // Restores the image captured in AeroForm_Load, because ResetAeroGlass clears
            // BackgroundImage when glass turns on.
            if (AutoAeroChange)
                BackgroundImage = RealBackGroundImage;
        }

        private void FrmHyperGrahic_AeroEffectEnabled(object sender, EventArgs e)
        {
            if (DesignMode)
                return;
            if (AutoAeroChange)
                ResetAeroGlass();
        }

        [DefaultValue(true)]
        [Category("Aero")]
        [Description("Is Aero Glass Enabled?")]
        public bool AeroEnabled
        {
            get
            {
                // The desktop composition API exists only from major version 6 on; earlier systems
                // report no glass instead of calling into dwmapi.
                if (Environment.OSVersion.Version.Major >= 6)
                {
                    bool r = default;
                    AeroAPIs.DwmIsCompositionEnabled(ref r);
                    return r;
                }
                else
                {
                    return false;
                }
            }

            set
            {
                if (DesignMode)
                    return;
                {
                    try
                    {
                        // Declared with PreserveSig = false, so a failing HRESULT surfaces as an
                        // exception; it is dropped here and the setting stays unchanged.
                        AeroAPIs.DwmEnableComposition(value);
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
        }

        [Description("Sets Labels Glow Value.")]
        [Category("Aero")]
        [DefaultValue(9)]
        public int GlowValue { [DebuggerNonUserCode()] get; [DebuggerNonUserCode()] set; }

        [Category("Aero")]
        [Description("Is Automatical call ShowLabel for Labels?" + ControlChars.CrLf + "It can be slow in big forms.")]
        [DefaultValue(true)]
        public bool AutoShowLabels { [DebuggerNonUserCode()] get; [DebuggerNonUserCode()] set; }

        [Description("Occurs when Areo Turn on.")]
        [Category("Aero")]
        public event AeroEffectEnabledEventHandler AeroEffectEnabled
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            add
            {
                AeroEffectEnabledEvent = (AeroEffectEnabledEventHandler)Delegate.Combine(AeroEffectEnabledEvent, value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            remove
            {
                AeroEffectEnabledEvent = (AeroEffectEnabledEventHandler)Delegate.Remove(AeroEffectEnabledEvent, value);
            }
        }

        [Category("Aero")]
        [Description("Occurs when Areo Turn off.")]
        public event AeroEffectDisabledEventHandler AeroEffectDisabled
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            add
            {
                AeroEffectDisabledEvent = (AeroEffectDisabledEventHandler)Delegate.Combine(AeroEffectDisabledEvent, value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            remove
            {
                AeroEffectDisabledEvent = (AeroEffectDisabledEventHandler)Delegate.Remove(AeroEffectDisabledEvent, value);
            }
        }

        public delegate void AeroColorOrGlassChangedEventHandler(object Sender, Color NewColor, bool GlassEnabled);
        private AeroColorOrGlassChangedEventHandler AeroColorOrGlassChangedEvent;

        [Description("Current Aero Color.")]
        [Category("Aero")]
        public static Color CurrentAeroColor
        {
            get
            {
                // The default string is used only when the value is absent; the stored number is
                // read as a packed ARGB value.
                object value = MyProject.Computer.Registry.GetValue("HKEY_CURRENT_USER\\Software\\Microsoft\\Windows\\DWM", "ColorizationColor", "00000000");
                int aInt = Convert.ToInt32(Conversions.ToLong(value.ToString()).ToString(), 10);
                return Color.FromArgb(aInt);
            }
        }

        [DefaultValue(true)]
        [Category("Aero")]
        [Description("Aero Glass Enabled.")]
        public bool AeroGlassEnabled
        {
            get
            {
                object value = MyProject.Computer.Registry.GetValue("HKEY_CURRENT_USER\\Software\\Microsoft\\Windows\\DWM", "ColorizationOpaqueBlend", "00000001");
                // A stored 0 means glass (non-opaque blend) is on; any other value, including the
                // default, means it is off.
                if (Operators.ConditionalCompareObjectEqual(value, 0, false))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            set
            {
                string strValue;
                // Writes the inverse mapping of the getter: true stores 0, false stores 1, as a
                // DWORD.
                if (value)
                {
                    strValue = "00000000";
                }
                else
                {
                    strValue = "00000001";
                }

                MyProject.Computer.Registry.SetValue("HKEY_CURRENT_USER\\Software\\Microsoft\\Windows\\DWM", "ColorizationOpaqueBlend", strValue, RegistryValueKind.DWord);
            }
        }

        [Description("Occurs when Aero Color changed.")]
        [Category("Aero")]
        public event AeroColorOrGlassChangedEventHandler AeroColorOrGlassChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            add
            {
                AeroColorOrGlassChangedEvent = (AeroColorOrGlassChangedEventHandler)Delegate.Combine(AeroColorOrGlassChangedEvent, value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            remove
            {
                AeroColorOrGlassChangedEvent = (AeroColorOrGlassChangedEventHandler)Delegate.Remove(AeroColorOrGlassChangedEvent, value);
            }
        }

        /// <summary>
        /// Invisible native window used only to receive system broadcasts about colour and
        /// composition changes, raised here as .NET events.
        /// </summary>
        public class HookWindow : NativeWindow
        {
            public delegate void MessageArrivedEventHandler(object sender, EventArgs e);
            public delegate void ColorChangedEventHandler();
            private MessageArrivedEventHandler MessageArrivedEvent;
            private ColorChangedEventHandler ColorChangedEvent;
            private const int WM_SYSCOLORCHANGE = 0x31e;
            private const int WM_DWMNCRENDERINGCHANGED = 0x31f;
            private const int WM_DWMCOLORIZATIONCOLORCHANGED = 0x320;
            public HookWindow() : base()
            {
                var cp = new CreateParams();
                cp.Caption = "";
                // Create the actual window
                CreateHandle(cp);
            }

            public event MessageArrivedEventHandler MessageArrived
            {
                [MethodImpl(MethodImplOptions.Synchronized)]
                [DebuggerNonUserCode()]
                add
                {
                    MessageArrivedEvent = (MessageArrivedEventHandler)Delegate.Combine(MessageArrivedEvent, value);
                }

                [MethodImpl(MethodImplOptions.Synchronized)]
                [DebuggerNonUserCode()]
                remove
                {
                    MessageArrivedEvent = (MessageArrivedEventHandler)Delegate.Remove(MessageArrivedEvent, value);
                }
            }

            public event ColorChangedEventHandler ColorChanged
            {
                [MethodImpl(MethodImplOptions.Synchronized)]
                [DebuggerNonUserCode()]
                add
                {
                    ColorChangedEvent = (ColorChangedEventHandler)Delegate.Combine(ColorChangedEvent, value);
                }

                [MethodImpl(MethodImplOptions.Synchronized)]
                [DebuggerNonUserCode()]
                remove
                {
                    ColorChangedEvent = (ColorChangedEventHandler)Delegate.Remove(ColorChangedEvent, value);
                }
            }

            protected override void WndProc(ref Message m)
            {
                // Both system colour and non-client rendering changes funnel into MessageArrived;
                // the receiver then checks the real composition state itself.
                if (m.Msg == WM_SYSCOLORCHANGE | m.Msg == WM_DWMNCRENDERINGCHANGED)
                {
                    // Copies the delegate first so a handler removed on another thread cannot null
                    // it between the check and the call.
                    var tempLocal = MessageArrivedEvent;
                    if (tempLocal != null)
                    {
                        tempLocal(this, new EventArgs());
                    }
                }

                if (m.Msg == WM_DWMCOLORIZATIONCOLORCHANGED)
                {
                    var tempLocal1 = ColorChangedEvent;
                    if (tempLocal1 != null)
                    {
                        tempLocal1();
                    }
                }

                // Passes every message on, including the ones handled, so default window
                // processing still runs.
                base.WndProc(ref m);
            }
        }

        private HookWindow WindowListener
        {
            [DebuggerNonUserCode()]
            get
            {
                return _WindowListener;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Detaches from the old listener before attaching to the new one, so replacing it
                // never leaves duplicate or dangling subscriptions.
                HookWindow.MessageArrivedEventHandler aHandler = WindowListener_MessageArrived;
                HookWindow.ColorChangedEventHandler aHandler1 = WindowListener_ColorChanged;
                if (_WindowListener != null)
                {
                    _WindowListener.MessageArrived -= aHandler;
                    _WindowListener.ColorChanged -= aHandler1;
                }

                _WindowListener = value;
                if (_WindowListener != null)
                {
                    _WindowListener.MessageArrived += aHandler;
                    _WindowListener.ColorChanged += aHandler1;
                }
            }
        }

        private void WindowListener_ColorChanged()
        {
            object value;
            var NewColor = CurrentAeroColor;
            value = MyProject.Computer.Registry.GetValue("HKEY_CURRENT_USER\\Software\\Microsoft\\Windows\\DWM", "ColorizationOpaqueBlend", "00000001");

            bool GlassEnabled;
            if (Operators.ConditionalCompareObjectEqual(value, 0, false))
            {
                GlassEnabled = true;
            }
            else
            {
                GlassEnabled = false;
            }

            var tempLocal = AeroColorOrGlassChangedEvent;
            if (tempLocal != null)
            {
                tempLocal(this, NewColor, GlassEnabled);
            }
        }

        private bool IsGlassEnabled = default;

        /// <summary>
        /// Raises Enabled or Disabled only on a change of state. IsGlassEnabled starts false, so
        /// the first message with composition on raises Enabled even if it was already on at
        /// startup.
        /// </summary>
        private void WindowListener_MessageArrived(object sender, EventArgs e)
        {
            bool H = AeroEnabled;
            if (H & !IsGlassEnabled)
            {
                var tempLocal = AeroEffectEnabledEvent;
                if (tempLocal != null)
                {
                    tempLocal(this, new EventArgs());
                }
            }
            else if (!H & IsGlassEnabled)
            {
                var tempLocal1 = AeroEffectDisabledEvent;
                if (tempLocal1 != null)
                {
                    tempLocal1(this, new EventArgs());
                }
            }

            // Updated after the comparison so the next message compares against this one.
            IsGlassEnabled = H;
        }

        private HookWindow _WindowListener;

        /// <summary>
        /// Margins of -1 on all sides extend the glass frame over the whole client area. The black
        /// BackColor is what DWM then renders as glass.
        /// </summary>
        public void ResetAeroGlass()
        {
            long iResult;
            if (!AeroEnabled)
                return;
            // An image would cover the glass, so it is removed; AeroEffectDisabled puts the saved
            // one back.
            BackgroundImage = null;
            AeroAPIs.MARGINS tm = default;
            tm.Left = -1;
            tm.Right = -1;
            tm.Top = -1;
            tm.Bottom = -1;
            IntPtr handle = Handle;
            iResult = AeroAPIs.DwmExtendFrameIntoClientArea(handle, ref tm);
            BackColor = Color.Black;
        }

        /// <summary>
        /// Extends glass from each form edge up to the control, stopping InValue pixels into it.
        /// For example, with the client left at 100, the control left at 130 and InValue 3, the
        /// left margin is 33.
        /// </summary>
        public void ExceptFromAero(Control Control, int InValue = 3)
        {
            long iResult;
            if (!AeroEnabled)
                return;
            BackgroundImage = null;
            // Both rectangles are in screen coordinates, so the differences are pure client-area
            // offsets.
            var form = RectangleToScreen(ClientRectangle);
            var Rect = Control.RectangleToScreen(Control.ClientRectangle);
            AeroAPIs.MARGINS tm = default;
            tm.Left = Rect.Left - form.Left + InValue;
            tm.Right = form.Right - Rect.Right + InValue;
            tm.Top = Rect.Top - form.Top + InValue;
            tm.Bottom = form.Bottom - Rect.Bottom + InValue;
            IntPtr handle = Handle;
            iResult = AeroAPIs.DwmExtendFrameIntoClientArea(handle, ref tm);
            BackColor = Color.Black;
        }

        /// <summary>
        /// Draws glowing text through an offscreen 32-bit bitmap, because theme glow needs a
        /// composited DC with alpha. The result is copied onto the form.
        /// </summary>
        public void DrawTextGlow(Graphics Graphics, string text, System.Drawing.Font fnt, Rectangle bounds, Color Clr, TextFormatFlags flags)
        {
            AeroAPIs.BITMAPINFO dib = default;
            var MemDC = IntPtr.Zero;
            IntPtr hbitmap;
            var HDC = Graphics.GetHdc();
            var hdc = AeroAPIs.CreateCompatibleDC(HDC);
            AeroAPIs.RECT rc;
            // The paint rectangle is 30 pixels wider and taller than the text bounds, leaving 15
            // pixels each side for the glow; rc is the same size placed back around the original
            // bounds.
            AeroAPIs.RECT rc_paint = new AeroAPIs.RECT(0, 0, bounds.Right - bounds.Left + 30, bounds.Bottom - bounds.Top + 30);
            rc = new AeroAPIs.RECT(bounds.Left - 15, bounds.Top - 15, bounds.Right + 15, bounds.Bottom + 15);
            var normalFont = fnt.ToHfont();
            try
            {
                var renderer = new VisualStyleRenderer(VisualStyleElement.Window.Caption.Active);

                dib.bmiHeader.biSize = Marshal.SizeOf(dib.bmiHeader);
                dib.bmiHeader.biWidth = bounds.Width + 30;
                // A negative height makes the bitmap top-down, so row 0 is the top and lines up
                // with rc_paint.
                dib.bmiHeader.biHeight = 0 - bounds.Height - 30;
                dib.bmiHeader.biPlanes = 1;
                // 32 bits per pixel gives the alpha channel that DTT_COMPOSITED writes into.
                dib.bmiHeader.biBitCount = 32;
                IntPtr hbmpTmp = AeroAPIs.CreateDIBSection(HDC, ref dib, 0, 0, IntPtr.Zero, 0);
                // The previously selected bitmap and font are kept so they can be selected back
                // before the DC is deleted; GDI objects must not be deleted while selected.
                MemDC = AeroAPIs.SelectObject(hdc, hbmpTmp);
                hbitmap = AeroAPIs.SelectObject(hdc, normalFont);
                AeroAPIs.S_DTTOPTS DTTOPTS = default;
                DTTOPTS.dwSize = Marshal.SizeOf(DTTOPTS);
                DTTOPTS.dwFlags = AeroAPIs.DTT_COMPOSITED | AeroAPIs.DTT_GLOWSIZE | AeroAPIs.DTT_TEXTCOLOR;
                DTTOPTS.crText = ColorTranslator.ToWin32(Clr);
                // Glow size comes from GlowValue, which defaults to 9 and should stay within the
                // 15-pixel padding.
                DTTOPTS.iGlowSize = GlowValue;
                AeroAPIs.DrawThemeTextEx(renderer.Handle, hdc, 0, 0, text, -1, (int)flags, ref rc_paint, ref DTTOPTS);
                AeroAPIs.BitBlt(HDC, rc.Left, rc.Top, rc.Right - rc.Left, rc.Bottom - rc.Top, hdc, 0, 0, AeroAPIs.SRCCOPY);
                AeroAPIs.SelectObject(hdc, hbitmap);
                AeroAPIs.SelectObject(hdc, MemDC);
                AeroAPIs.DeleteDC(hdc);
                AeroAPIs.DeleteObject(normalFont);
                AeroAPIs.DeleteObject(hbmpTmp);
                // The HDC must be released before the Graphics object can be used again by the
                // rest of the paint.
                Graphics.ReleaseHdc(HDC);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Registers a label for glow drawing by growing the array one slot, so each call copies
        /// the whole array.
        /// </summary>
        public void ShowLabel(Label Label)
        {
            Array.Resize(ref Labels, Labels.Length + 1);
            Labels[Labels.Length - 1] = Label;
        }

        private Label[] Labels;

        public TextFormatFlags TextDrawAlign { [DebuggerNonUserCode()] get; [DebuggerNonUserCode()] set; }

        /// <summary>
        /// Only while composition is on: each registered label is hidden and its text painted with
        /// glow at the same bounds instead.
        /// </summary>
        private void Parent_Paint(object sender, PaintEventArgs e)
        {
            if (!AeroEnabled)
                return;
            foreach (Label lbl in Labels)
            {
                lbl.Visible = false;
                DrawTextGlow(e.Graphics, lbl.Text, lbl.Font, lbl.Bounds, lbl.ForeColor, TextDrawAlign);
            }
        }

        /// <summary>
        /// The background must be saved before ResetAeroGlass clears it.
        /// </summary>
        private void AeroForm_Load(object sender, EventArgs e)
        {
            RealBackGroundImage = BackgroundImage;
            ResetAeroGlass();
            if (AutoShowLabels)
            {
                // Picks up only labels placed directly on the form; labels inside containers are
                // not registered.
                foreach (object ctl in Controls)
                {
                    if (ctl is Label)
                        ShowLabel((Label)ctl);
                }
            }

            // The decoded key is appended to the hidden RichTextBox, whose text is what saving and
            // printing use.
            Label2.Text = GetProductKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\", "DigitalProductId");
            RichTextBox1.Text = RichTextBox1.Text + Label2.Text;
        }

        private void SaveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var SaveDialog = new SaveFileDialog();
            SaveDialog.Filter = "Text Files (*.txt)|*.txt|ALL FILES (*.*)|*.*";
            SaveDialog.Title = "Save Windows Product Key";
            SaveDialog.CheckPathExists = true;
            SaveDialog.FileName = "My Windows Product Key";
            if (SaveDialog.ShowDialog(this) != DialogResult.OK)
                return;
            try
            {
                // Overwrites any existing file (append is false); write errors are ignored.
                MyProject.Computer.FileSystem.WriteAllText(SaveDialog.FileName, RichTextBox1.Text, false);
            }
            catch (Exception ex)
            {
            }
        }

        private void SaveTheWIndowsProductKeyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var SaveDialog = new SaveFileDialog();
            SaveDialog.Filter = "Text Files (*.txt)|*.txt|ALL FILES (*.*)|*.*";
            SaveDialog.Title = "Save Windows Product Key";
            SaveDialog.CheckPathExists = true;
            SaveDialog.FileName = "My Windows Product Key";
            if (SaveDialog.ShowDialog(this) != DialogResult.OK)
                return;
            try
            {
                MyProject.Computer.FileSystem.WriteAllText(SaveDialog.FileName, RichTextBox1.Text, false);
            }
            catch (Exception ex)
            {
            }
        }

        private void PrintMyWindowsProductKeyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Printing goes to the default printer without a dialog; output comes from
            // PrintDocument1_PrintPage.
            PrintDocument1.Print();
        }

        private void PrintDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            var PrintFont = new System.Drawing.Font("Arial", 14.0f, System.Drawing.FontStyle.Regular);
            // Prints the RichTextBox text at 100, 100 in page units, as a single page.
            e.Graphics.DrawString(RichTextBox1.Text, PrintFont, Brushes.Black, 100.0f, 100.0f);
        }

        public class AeroAPIs
        {
            public const int DTT_COMPOSITED = 8192;
            public const int DTT_GLOWSIZE = 2048;
            public const int DTT_TEXTCOLOR = 1;
            public const int SRCCOPY = 0xCC0020;
            public const int WM_SYSCOLORCHANGE = 0x15;
            /// <summary>
            /// PreserveSig = false turns a failing HRESULT into an exception rather than a return
            /// value.
            /// </summary>
            [DllImport("dwmapi.dll", PreserveSig = false)]
            public static extern object DwmEnableComposition(bool bEnable);
            public struct Dwm_BlurBehind
            {
                public ulong dwFlags;
                [MarshalAs(UnmanagedType.Bool)]
                public bool fEnable;
                public IntPtr hRegionBlur;
                [MarshalAs(UnmanagedType.Bool)]
                public bool fTransitionOnMaximized;
                public const uint DWM_BB_ENABLE = 0x1U;
                public const uint DWM_BB_BLURREGION = 0x2U;
                public const uint DWM_BB_TRANSITIONONMAXIMIZED = 0x4U;
            }

            [DllImport("dwmapi.dll", PreserveSig = false)]
            public static extern int DwmEnableBlurBehindWindow(IntPtr hWnd, Dwm_BlurBehind pBlurBehind);
            [DllImport("dwmapi.dll", PreserveSig = false)]
            public static extern object DwmGetColorizationColor(int pcrColorization, [MarshalAs(UnmanagedType.Bool)] bool pfOpaqueBlend);
            [DllImport("dwmapi.dll", PreserveSig = false)]
            public static extern IntPtr DwmRegisterThumbnail(IntPtr dest, IntPtr source);
            [DllImport("dwmapi.dll", PreserveSig = false)]
            public static extern object DwmUnregisterThumbnail(IntPtr hThumbnail);
            public struct Dwm_ThumbnailProperties
            {
                public ulong dwFlags;
                public RECT rcDestination;
                public RECT rcSource;
                public byte opacity;
                [MarshalAs(UnmanagedType.Bool)]
                public bool fVisible;
                [MarshalAs(UnmanagedType.Bool)]
                public bool fSourceClientAreaOnly;
                public const uint DWM_TNP_RECTDESTINATION = 0x1U;
                public const uint DWM_TNP_RECTSOURCE = 0x2U;
                public const uint DWM_TNP_OPACITY = 0x4U;
                public const uint DWM_TNP_VISIBLE = 0x8U;
                public const uint DWM_TNP_SOURCECLIENTAREAONLY = 0x10U;
            }

            [DllImport("dwmapi.dll", PreserveSig = false)]
            public static extern object DwmUpdateThumbnailProperties(IntPtr hThumbnail, Dwm_ThumbnailProperties props);
            [DllImport("dwmapi.dll", PreserveSig = false)]
            public static extern object DwmQueryThumbnailSourceSize(IntPtr hThumbnail, Size size);
            /// <summary>
            /// Nested variant that listens only for the AeroAPIs.WM_SYSCOLORCHANGE value declared
            /// in this class, not the form-level constants.
            /// </summary>
            public class HookWindow : NativeWindow
            {
                public delegate void MessageArrivedEventHandler(object sender, EventArgs e);
                private MessageArrivedEventHandler MessageArrivedEvent;
                public HookWindow() : base()
                {
                    var cp = new CreateParams();
                    // Create the actual window
                    CreateHandle(cp);
                }

                public event MessageArrivedEventHandler MessageArrived
                {
                    [MethodImpl(MethodImplOptions.Synchronized)]
                    [DebuggerNonUserCode()]
                    add
                    {
                        MessageArrivedEvent = (MessageArrivedEventHandler)Delegate.Combine(MessageArrivedEvent, value);
                    }

                    [MethodImpl(MethodImplOptions.Synchronized)]
                    [DebuggerNonUserCode()]
                    remove
                    {
                        MessageArrivedEvent = (MessageArrivedEventHandler)Delegate.Remove(MessageArrivedEvent, value);
                    }
                }

                protected override void WndProc(ref Message m)
                {
                    if (m.Msg == WM_SYSCOLORCHANGE)
                    {
                        var tempLocal = MessageArrivedEvent;
                        if (tempLocal != null)
                        {
                            tempLocal(this, new EventArgs());
                        }
                    }

                    base.WndProc(ref m);
                }
            }

            /// <summary>
            /// Field order must match the native RECT layout: left, top, right, bottom.
            /// </summary>
            public struct RECT
            {
                public int Left;
                public int Top;
                public int Right;
                public int Bottom;
                public RECT(int iLeft, int iTop, int iRight, int iBottom) : this()
                {
                    Left = iLeft;
                    Top = iTop;
                    Right = iRight;
                    Bottom = iBottom;
                }
            }

            public struct BITMAPINFO
            {
                public BITMAPINFOHEADER bmiHeader;
                public RGBQUAD bmiColors;
            }

            public struct RGBQUAD
            {
                public byte rgbBlue;
                public byte rgbGreen;
                public byte rgbRed;
                public byte rgbReserved;
            }

            public struct BITMAPINFOHEADER
            {
                public int biSize;
                public int biWidth;
                public int biHeight;
                public short biPlanes;
                public short biBitCount;
                public int biCompression;
                public int biSizeImage;
                public int biXPelsPerMeter;
                public int biYPelsPerMeter;
                public int biClrUsed;
                public int biClrImportant;
            }

            [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
            public static extern IntPtr CreateDIBSection(IntPtr hdc, ref BITMAPINFO pbmi, uint iUsage, int ppvBits, IntPtr hSection, uint dwOffset);
            [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
            public static extern IntPtr CreateCompatibleDC(IntPtr hDC);
            [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
            public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);
            [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
            public static extern bool DeleteObject(IntPtr hObject);
            [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
            public static extern bool DeleteDC(IntPtr hdc);
            [DllImport("gdi32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
            public static extern bool BitBlt(IntPtr hdc, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);
            /// <summary>
            /// Field order must match the native MARGINS layout: left width, right width, top
            /// height, bottom height.
            /// </summary>
            public struct MARGINS
            {
                public int Left;
                public int Right;
                public int Top;
                public int Bottom;
            }

            [DllImport("dwmapi.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
            public static extern int DwmExtendFrameIntoClientArea(IntPtr hWnd, ref MARGINS margins);
            [DllImport("dwmapi.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
            public static extern void DwmIsCompositionEnabled(ref bool IsIt);
            /// <summary>
            /// Marshalled by position, so the field order and sizes must stay as the native
            /// structure expects; dwSize is filled from Marshal.SizeOf before each call.
            /// </summary>
            public struct S_DTTOPTS
            {
                public int dwSize;
                public int dwFlags;
                public int crText;
                public int crBorder;
                public int crShadow;
                public int iTextShadowType;
                public Point ptShadowOffset;
                public int iBorderSize;
                public int iFontPropId;
                public int iColorPropId;
                public int iStateId;
                public bool fApplyOverlay;
                public int iGlowSize;
                public int pfnDrawTextCallback;
                public IntPtr lParam;
            }

            [DllImport("UxTheme.dll", CharSet = CharSet.Unicode, SetLastError = true, ExactSpelling = true)]
            public static extern int DrawThemeTextEx(IntPtr hTheme, IntPtr hdc, int iPartId, int iStateId, string text, int iCharCount, int dwFlags, ref RECT pRect, ref S_DTTOPTS pOptions);
        }
    }
}
