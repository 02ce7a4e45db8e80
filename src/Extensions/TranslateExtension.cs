/*
 * Markup extension returning the AppResources string whose key is Text, in AppResources.Culture;
 * an unknown key comes back unchanged and a null Text gives an empty string.
 */
using ClubManagerPRO.Resources.Languages;

namespace ClubManagerPRO.Extensions
{
    [ContentProperty(nameof(Text))]
    public class TranslateExtension : IMarkupExtension<string>
    {
        public string Text { get; set; }

        public string ProvideValue(IServiceProvider serviceProvider)
        {
            if (Text == null)
                return string.Empty;

            return AppResources.ResourceManager.GetString(Text, AppResources.Culture) ?? Text;
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }
}
