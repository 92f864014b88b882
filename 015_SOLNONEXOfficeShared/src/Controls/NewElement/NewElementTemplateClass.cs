/*
 * Represents a row of the new-element list, which is either a type heading built from a
 * TypeInterpreter or a template built from a name and a stereotype. IsTemplate decides the look:
 * headings get a grey background, bold text and no indent, while templates get a transparent
 * background and a 16-unit left indent. IsTemplateUnderType links the two kinds by stereotype.
 * Image loads the icon through GetCorrespondingBitmap, which subclasses override.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Media;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Converters;
using SOLNONEX.Office.Shared.Interfaces;
using Brush = System.Windows.Media.Brush;
using Brushes = System.Windows.Media.Brushes;

namespace SOLNONEX.Office.Shared.Controls.NewElement
{
    /// <summary>
    /// One entry of the new-element window: an element type (a heading over its templates) or a
    /// creation template of one stereotype.
    /// </summary>
    public class NewElementTemplateClass : INewElementTemplateClass
    {
        private ImageSource _image;

        /// <summary>An element type: it groups the templates of its stereotypes.</summary>
        public NewElementTemplateClass(TypeInterpreter type)
        {
            Name = type.Name;
            ImageName = type.AssociatedImage;
            // The list is copied so later edits to the type's stereotypes don't reach this entry;
            // a null list becomes empty.
            AllSupportedStereotypes = new List<string>(type.Stereotypes ?? new List<string>());
            IsTemplate = false;
        }

        /// <summary>A creation template of the stereotype; without a name it is a placeholder.</summary>
        public NewElementTemplateClass(string name, string stereotype)
        {
            Name = name;
            StereotypeUuid = stereotype;
            AllSupportedStereotypes = new List<string>();
            if (stereotype != null) { AllSupportedStereotypes.Add(stereotype); }
            // IsTemplate depends only on the name, so a nameless entry is styled and treated like
            // a heading; a null stereotype just leaves the list empty.
            IsTemplate = name != null;
        }

        public List<string> AllSupportedStereotypes { get; set; }
        public string ImageName { get; set; }
        public bool IsTemplate { get; set; }
        public string Name { get; set; }
        public string StereotypeUuid { get; set; }

        public Brush BackgroundColor
        {
            get { return IsTemplate ? Brushes.Transparent : Brushes.Gainsboro; }
        }

        public FontWeight Bold
        {
            get { return IsTemplate ? FontWeights.Normal : FontWeights.Bold; }
        }

        public Thickness Margin
        {
            get { return IsTemplate ? new Thickness(16, 0, 0, 0) : new Thickness(0); }
        }

        public bool IsTemplateValid
        {
            // A template whose stereotype is null or empty is not valid.
            get { return IsTemplate && !string.IsNullOrEmpty(StereotypeUuid); }
        }

        public bool IsTemplateUnderType(INewElementTemplateClass template)
        {
            // Only headings can contain templates. A template belongs to a heading when its
            // stereotype is in the heading's list: for example, a heading with [A, B] and a
            // template with A gives true. Called on a template, this always gives false.
            return !IsTemplate && template != null && AllSupportedStereotypes.Contains(template.StereotypeUuid);
        }

        public ImageSource Image
        {
            get
            {
                // The image is built once and cached. A null bitmap leaves the cache empty, so the
                // lookup is tried again on the next read.
                if (_image == null && !string.IsNullOrEmpty(ImageName))
                {
                    Bitmap bitmap = GetCorrespondingBitmap(ImageName);
                    if (bitmap != null)
                    {
                        _image = ImageProvider.ToImageSource(bitmap);
                    }
                }
                return _image;
            }
        }

        /// <summary>The add-ins look the image up in their icon store.</summary>
        protected virtual Bitmap GetCorrespondingBitmap(string imageName)
        {
            // The base returns null, so without an override Image stays null.
            return null;
        }
    }
}
