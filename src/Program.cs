using System;
using System.Windows.Forms;

namespace Windows_Product_Key_Retriever
{
    internal static class Program
    {
        /// <summary>
        /// Starts the main form as the Visual Basic application framework did, with visual styles on.
        /// </summary>
        [STAThread]
        internal static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new AeroForm());
        }
    }
}
