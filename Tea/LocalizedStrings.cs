namespace Tea
{
    /// <summary>
    /// Gives XAML bindings access to the localized resources, declared once in App.xaml.
    /// </summary>
    public class LocalizedStrings
    {
        private static Tea.Localization.Tea m_localizedResources = new Tea.Localization.Tea();

        public Tea.Localization.Tea LocalizedResources
        {
            get
            {
                return m_localizedResources;
            }
        }
    }
}
