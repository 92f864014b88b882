using System;
using System.Windows;
using System.Windows.Documents;
using RenmeNia.Util.FrameworkWrapper;
using RenmeNia.Util.Url;

namespace RenmeNia.Util.Document
{
    /// <summary>
    /// Addresses of the hyperlinks in documents. A link to a model element is an <see cref="InnoUrl"/>; its parameter
    /// "linktype" names its <see cref="HyperlinkType"/>, "width" the shown width of an image.
    /// </summary>
    public static class HyperlinkExtensions
    {
        private const string PARAM_LINK_TYPE = "linktype";
        private const string PARAM_WIDTH = "width";

        public static string GetHyperlinkUri(this Hyperlink hyperlink)
        {
            return hyperlink.NavigateUri?.OriginalString;
        }

        /// <summary> sets the address; null or "" removes it </summary>
        public static void SetHyperlinkUri(this Hyperlink hyperlink, string uri)
        {
            hyperlink.NavigateUri = string.IsNullOrWhiteSpace(uri) ? null : new ExtUri(uri.Trim());
        }

        /// <summary> shows the address as tool tip; with onlyIfMissing, a tool tip that is set stays </summary>
        public static void UpdateAttributes(this Hyperlink hyperlink, bool onlyIfMissing)
        {
            if (!onlyIfMissing || hyperlink.ToolTip == null)
                hyperlink.ToolTip = hyperlink.GetHyperlinkUri();
        }

        /// <summary> a click opens the address (<see cref="FrameworkAccess.JumpToUrl(string, string)"/>) </summary>
        public static void InstallClickAction(this Hyperlink hyperlink)
        {
            hyperlink.RequestNavigate -= OnRequestNavigate;
            hyperlink.RequestNavigate += OnRequestNavigate;
        }

        private static void OnRequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            FrameworkAccess.JumpToUrl(((Hyperlink)sender).GetHyperlinkUri());
            e.Handled = true;
        }

        /// <summary> the link as model link, or null </summary>
        public static InnoUrl GetInternInnoUrl(this Hyperlink hyperlink)
        {
            return InnoUrl.Parse(hyperlink.GetHyperlinkUri());
        }

        public static HyperlinkType GetLinkType(this Hyperlink hyperlink)
        {
            var uri = hyperlink.GetHyperlinkUri();
            if (string.IsNullOrEmpty(uri))
                return HyperlinkType.None;
            var innoUrl = InnoUrl.Parse(uri);
            if (innoUrl == null)
                return HyperlinkType.Other;
            if (Enum.TryParse(innoUrl.GetParameter(PARAM_LINK_TYPE), out HyperlinkType type))
                return type;
            if (hyperlink.GetImageWidthFromURL() != -1)
                return HyperlinkType.Image;
            return innoUrl.Uuid != null ? HyperlinkType.IntElement : HyperlinkType.ExtElement;
        }

        /// <summary> the width of the shown image, -1 for links that show no image </summary>
        public static int GetImageWidthFromURL(this Hyperlink hyperlink)
        {
            var width = InnoUrl.Parse(hyperlink.GetHyperlinkUri())?.GetParameter(PARAM_WIDTH);
            return int.TryParse(width, out var result) ? result : -1;
        }
    }

    public static class HyperlinkUtils
    {
        /// <summary> the hyperlink that holds the position, or null </summary>
        public static Hyperlink GetParentHyperlink(this TextPointer position)
        {
            return position?.Parent is TextElement element ? element.GetParentHyperlink() : null;
        }

        public static Hyperlink GetParentHyperlink(this TextElement element)
        {
            DependencyObject current = element;
            while (current is TextElement textElement)
            {
                if (textElement is Hyperlink hyperlink)
                    return hyperlink;
                current = textElement.Parent;
            }
            return null;
        }
    }
}
