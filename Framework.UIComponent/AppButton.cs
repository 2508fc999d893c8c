namespace Framework.UIComponent
{
    /// <summary>
    /// The bar's button of one eAP: its ID, its program and whether it has a menu plug-in
    /// </summary>
    public class AppButton : ImageButton
    {
        public int AppID { get; set; }
        public string FilePath { get; set; }
        public bool HasMenu { get; set; }

        public AppButton()
        {
            TextVisible = false;
            SetTransparency = true;
        }
    }
}
