namespace Windows_Product_Key_Retriever.My
{
    /// <summary>
    /// The part of the Visual Basic compiler's generated My namespace that AeroForm uses.
    /// </summary>
    internal static class MyProject
    {
        internal static Microsoft.VisualBasic.Devices.Computer Computer { get; } = new Microsoft.VisualBasic.Devices.Computer();
    }
}
