namespace RotoCycle.UI.Controls
{
    /// <summary>
    /// Tells a trial user that a function needs the licensed version. It looks and acts like
    /// CommonMessagebox.
    /// </summary>
    public class UpgradeMessageBox : CommonMessagebox
    {
        public UpgradeMessageBox(string title, string message) : base(title, message)
        {
        }
    }
}
