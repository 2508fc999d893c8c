namespace Framework.UIComponent
{
    /// <summary>
    /// A row of the framework's ListView
    /// </summary>
    public class ListViewItem : System.Windows.Forms.ListViewItem
    {
        public ListViewItem(string text)
            : base(text)
        {
        }
    }
}
