/*
 * Draws tree-style indent images in front of a StringDisplay's content, driven by a three-number
 * Data tuple. OnPropertyChanged routes Data tuples to the static HandleDataPropertyChanged, which
 * EnumEditor also calls on its own children. Every other property goes to the base class. Each
 * call first strips the old indent images from the front and then inserts new ones, so repeated
 * updates never stack.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using RenmeNia.Windows.Controls.XceedTable.Public;

namespace RenmeNia.Windows.Controls.XceedTable.ColumnTemplates
{
    internal class EnumDisplay : StringDisplay
    {
        public EnumDisplay()
        {

        }

        /// <summary>
        /// These are shared bitmap instances, one per glyph. IsIndentImage recognises indent images
        /// by reference to these exact objects, so every indent image must be built by CreateImage
        /// from them.
        /// </summary>
        private static BitmapImage ParBegin1BmpImg = new BitmapImage(new Uri("pack://application:,,,/RenmeNia.Windows;component/Controls/XceedTable/images/ParBegin1.png"));
        private static BitmapImage ParBegin2BmpImg = new BitmapImage(new Uri("pack://application:,,,/RenmeNia.Windows;component/Controls/XceedTable/images/ParBegin2.png"));
        private static BitmapImage ParBeginHorzBmpImg = new BitmapImage(new Uri("pack://application:,,,/RenmeNia.Windows;component/Controls/XceedTable/images/ParBeginHorz.png"));
        private static BitmapImage ParEnd1BmpImg = new BitmapImage(new Uri("pack://application:,,,/RenmeNia.Windows;component/Controls/XceedTable/images/ParEnd1.png"));
        private static BitmapImage ParEnd2BmpImg = new BitmapImage(new Uri("pack://application:,,,/RenmeNia.Windows;component/Controls/XceedTable/images/ParEnd2.png"));
        private static BitmapImage ParEndHorzBmpImg = new BitmapImage(new Uri("pack://application:,,,/RenmeNia.Windows;component/Controls/XceedTable/images/ParEndHorz.png"));
        private static BitmapImage ParVertBmpImg = new BitmapImage(new Uri("pack://application:,,,/RenmeNia.Windows;component/Controls/XceedTable/images/ParVert.png"));

        private static BitmapImage ParEmptyBmpImg = new BitmapImage(new Uri("pack://application:,,,/RenmeNia.Windows;component/Controls/XceedTable/images/ParEmpty.png"));

        private static System.Windows.Controls.Image CreateImage(BitmapImage bmpImg)
        {
            return new System.Windows.Controls.Image() { Source = bmpImg, Width = 6, Height = 23 };
        }

        private static bool IsIndentImage(UIElement element)
        {
            var img = element as System.Windows.Controls.Image;
            return img != null && (img.Source == ParBegin1BmpImg || img.Source == ParBegin2BmpImg || img.Source == ParBeginHorzBmpImg
                || img.Source == ParEnd1BmpImg || img.Source == ParEnd2BmpImg || img.Source == ParEndHorzBmpImg
                || img.Source == ParVertBmpImg || img.Source == ParEmptyBmpImg);
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // Data changes never reach the base class, and a Data value that is not a
            // Tuple<int,int,int> is ignored.
            if (e.Property == BaseTemplate.DataProperty)
            {
                if (e.NewValue is Tuple<int, int, int>)
                    HandleDataPropertyChanged(Container.Children, (Tuple<int, int, int>)e.NewValue);
            }
            else
                base.OnPropertyChanged(e);
        }

        /// <summary>
        /// Item1 is the total indent count, Item2 the number of vertical bars, and Item3 a signed
        /// count of begin (+) or end (-) glyphs. Every insert goes to index 0, so later loops end
        /// up further left. Example (4,2,1): one BeginHorz, then one Begin1, then two Vert, which
        /// reads left to right as Vert, Vert, Begin1, BeginHorz. If ofs is at least
        /// startHorzPar+vertPar and vertPar is at least endHorzPar, exactly ofs images are
        /// inserted.
        /// </summary>
        internal static void HandleDataPropertyChanged(UIElementCollection children, Tuple<int, int, int> d)
        {
            var ofs = d.Item1;
            var vertPar = d.Item2;
            var horzImgState = d.Item3;

            // Removes only the leading run of indent images and stops at the first other child, so
            // the cell's own content stays.
            while (children.Count > 0 && IsIndentImage(children[0]))
                children.RemoveAt(0);

            // sign of horzImgState indicates whether it is the start or end of a horizontal paragraph 
            var startHorzPar = horzImgState > 0 ? horzImgState : 0;
            var endHorzPar = horzImgState < 0 ? -horzImgState : 0;

            // Filler up to the total: for example, (3,2,-1) gives 3-0-2 = 1 EndHorz glyph.
            for (var i = 0; i < ofs - startHorzPar - vertPar; i++)
                children.Insert(0, CreateImage(startHorzPar > 0 ? ParBeginHorzBmpImg : endHorzPar > 0 ? ParEndHorzBmpImg : ParEmptyBmpImg));

            // With startHorzPar 2, i=0 inserts Begin2 and i=1 inserts Begin1 in front of it, so
            // Begin1 is leftmost.
            for (var i = 0; i < startHorzPar; i++)
                children.Insert(0, CreateImage(i != startHorzPar - 1 ? ParBegin2BmpImg : ParBegin1BmpImg));

            for (var i = 0; i < endHorzPar; i++)
                children.Insert(0, CreateImage(i == endHorzPar - 1 ? ParEnd1BmpImg : ParEnd2BmpImg));

            // These are inserted last, so the bars come out leftmost; endHorzPar of them are
            // replaced by the end glyphs. For (3,2,-1) the result is Vert, End1, EndHorz.
            for (var i = 0; i < vertPar - endHorzPar; i++) // show vertical bars up to the end of a horizontal paragraph
                children.Insert(0, CreateImage(ParVertBmpImg));
        }
    }
}
