/*
 * Builds screen-tip content from one hint string in which the degree sign '°' separates segments.
 * Split cuts the string at its first '°' into a trimmed description and a footer that keeps that
 * '°'. GetText splits the footer at every '°' into grid rows, and each row may start with a
 * two-character code ending in '!' that puts an icon in an Auto-width left column. GetTable
 * separately lays out newline-separated text as a grid, turning tab-separated lines into columns.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using RenmeNia.IconLibrary;
using RenmeNia.Nls;

namespace RenmeNia.Util.ScreenTip
{
    public static class ScreenTipFormatter
    {
        /// <summary>
        /// Null input yields NlsName.DummyElementDescription and a null footer. Example: "Copies
        /// the item°B!Needs write access" gives main text "Copies the item" and footer "°B!Needs
        /// write access"; the footer keeps its '°', so GetText sees an empty first segment.
        /// </summary>
        private static void Split(string text, out string mainText, out string footer)
        {
            footer = null;
            if (text == null)
            {
                mainText = NlsName.DummyElementDescription;
                return;
            }
            var pos = text.IndexOf("°", StringComparison.InvariantCulture);
            if (pos == -1)
            {
                mainText = text.Trim();
                return;
            }
            mainText = text.Substring(0, pos).Trim();
            footer = text.Substring(pos).Trim();
        }

        public static string GetDescription(string text)
        {
            Split(text, out var description, out var _);
            return description;
        }

        /// <summary>
        /// A hint without '°' has a null footer, so this returns null and no footer is shown.
        /// </summary>
        public static FrameworkElement GetFooter(string text)
        {
            Split(text, out _, out var footer);
            return GetText(footer);
        }

        /// <summary>
        /// Each '°'-separated segment becomes one Auto-height row; the Tag of the returned grid
        /// holds the longest segment length, counted before any code is removed.
        /// </summary>
        public static FrameworkElement GetText(string text)
        {
            if (text == null)
                return null;

            #region Grid
            var grid = new Grid
            {
                Margin = new Thickness(0, 2, 0, 2)
            };
            // Column 0 is Auto-sized for the 16-pixel icons; column 1 keeps the default star width
            // and takes the text.
            var cd1 = new ColumnDefinition();
            var cd2 = new ColumnDefinition();
            cd1.Width = GridLength.Auto;
            grid.ColumnDefinitions.Add(cd1);
            grid.ColumnDefinitions.Add(cd2);
            #endregion

            var lines = text.Split('°');
            int lineNr = 0;
            int maxLineLength = 0;
            foreach (var partText in lines)
            {
                // Only an empty first segment is dropped, which is the one a footer from Split
                // starts with; lineNr is not advanced, so row indexes stay aligned with the row
                // definitions, while later empty segments still produce empty rows.
                if (lineNr == 0 && string.IsNullOrEmpty(partText))
                    continue;
                maxLineLength = Math.Max(maxLineLength, partText.Length);
                #region Row Definition
                var rd = new RowDefinition();
                rd.Height = new GridLength(0, GridUnitType.Auto);
                grid.RowDefinitions.Add(rd);
                #endregion

                var image = new Image
                {
                    Width = 16,
                    Height = 16,
                    Margin = new Thickness(0, 0, 6, 0),
                    VerticalAlignment = VerticalAlignment.Top
                };
                var partTextCleaned = partText;
                bool imageProvided = false;
                // Codes are only read from segments of at least three characters, so a bare "B!"
                // stays literal text; the code must be the first two characters, so "° B!text"
                // with its leading space shows no icon.
                if (partText.Length >= 3)
                {
                    var command = partText.Substring(0, 2);
                    switch (command)
                    {
                        case "A!":
                            image.Source =
                                new BitmapImage(
                                    new Uri("pack://application:,,,/RenmeNia.Util;component/ScreenTip/images/AdminOnly_16.png"));
                            imageProvided = true;
                            break;
                        case "B!":
                            image.Source =
                                new BitmapImage(
                                    new Uri("pack://application:,,,/RenmeNia.Util;component/ScreenTip/images/Bullet_16.png"));
                            imageProvided = true;
                            break;
                        case "R!":
                            image.Source =
                                new BitmapImage(
                                    new Uri("pack://application:,,,/RenmeNia.Util;component/ScreenTip/images/Rtfm_16.png"));
                            imageProvided = true;
                            break;
                        case "S!":
                            image.Source =
                                new BitmapImage(
                                    new Uri("pack://application:,,,/RenmeNia.Util;component/ScreenTip/images/Serious_16.png"));
                            imageProvided = true;
                            break;
                        case "W!":
                            image.Source =
                                new BitmapImage(
                                    new Uri("pack://application:,,,/RenmeNia.Util;component/ScreenTip/images/Warning_16.png"));
                            imageProvided = true;
                            break;
                        case "I!":
                            image.Source =
                                new BitmapImage(
                                    new Uri("pack://application:,,,/RenmeNia.Util;component/ScreenTip/images/Information_16.png"));
                            imageProvided = true;
                            break;
                        // "0!" strips the code without an icon, so the text spans both columns
                        // like an uncoded segment.
                        case "0!":
                            imageProvided = true;
                            break;
                        // "-!name!text" loads a named icon, trying the small icon first and then
                        // the bitmap; prefix and name are removed here rather than at the
                        // imageProvided step. Without a second '!' only "-!" is removed and no
                        // icon is shown.
                        case "-!":
                            partTextCleaned = partText.Substring(2);
                            int pos = partTextCleaned.IndexOf('!');
                            if (pos > -1)
                            {
                                var iconName = partTextCleaned.Substring(0, pos);
                                partTextCleaned = partTextCleaned.Substring(pos + 1);
                                image.Source = IconLoader.Instance.GetSmallIcon(iconName);
                                if (image.Source == null)
                                    image.Source = IconLoader.Instance.GetBitmap(iconName);
                            }
                            break;
                    }
                    if (image.Source != null)
                    {
                        image.SetValue(Grid.RowProperty, lineNr);
                        image.SetValue(Grid.ColumnProperty, 0);
                        grid.Children.Add(image);
                    }
                }
                // Removes the two-character code for the fixed codes and "0!"; "-!" leaves
                // imageProvided false because its prefix is already gone.
                partTextCleaned = imageProvided ? partTextCleaned.Substring(2) : partTextCleaned;
                // The literal "&#xa;" in the hint becomes a real line break inside the segment.
                var control = new TextBlock
                {
                    Text = partTextCleaned.Replace("&#xa;", "\n"),
                    TextWrapping = TextWrapping.Wrap
                };
                control.SetValue(Grid.RowProperty, lineNr);
                // With an icon the text sits in column 1; without one it starts in column 0 and
                // spans both, using the full width.
                control.SetValue(Grid.ColumnProperty, (image.Source != null) ? 1 : 0);
                control.SetValue(Grid.ColumnSpanProperty, (image.Source != null) ? 1 : 2);

                grid.Children.Add(control);
                lineNr++;
            }
            grid.Tag = maxLineLength;   //To be used by parent limiting size
            return grid;
        }

        /// <summary>
        /// Returns Grid (optionally with given width), and writes definition (sub-elements of HelpTip 
        /// tag as compiled by Makeclass.exe) in tabular format;
        /// Multi-column table must be tab separated.
        /// </summary>
        public static Grid GetTable(string text, int width = 0)
        {
            #region Define and initialize

            if (text == null)
            {
                text = "";
            }
            var innerGrid = new Grid();

            if (width != 0)
                innerGrid.Width = width;

            // Carriage returns are removed so "\r\n" and "\n" endings split alike; every line,
            // empty ones included, gets its own row.
            var lines = text.Replace("\r", "").Split('\n');
            int numberOfLines = lines.Length;
            if (numberOfLines == 0)
                return innerGrid;

            // maxCol is the largest cell count among lines containing a tab, at least 1; lines
            // "Key\tValue\tNote" and "Heading" give 3.
            var maxCol = 1;

            foreach (var s in lines)
            {
                if (s.Contains("\t"))
                    maxCol = Math.Max(maxCol, s.Split('\t').Length);
            }

            for (var i = 0; i < numberOfLines; i++)
            {
                var rd = new RowDefinition();
                rd.Height = new GridLength(0, GridUnitType.Auto);
                innerGrid.RowDefinitions.Add(rd);
            }

            for (var i = 0; i < maxCol; i++)
            {
                var cd = new ColumnDefinition();
                // Every column is Auto except the last, which is Star and takes the remaining
                // width; for maxCol 3 that is Auto, Auto, Star.
                cd.Width = new GridLength(1, i < maxCol - 1 ? GridUnitType.Auto : GridUnitType.Star);
                innerGrid.ColumnDefinitions.Add(cd);
            }

            #endregion

            // True when the previous row held plain text or no row exists yet: a plain line then
            // gets a 4-pixel top margin, but 8 pixels right after a tabular row, setting off text
            // that follows a table.
            var zeroHeightRow = true;
            #region Add content
            for (var nrLines = 0; nrLines < numberOfLines; nrLines++)
            {
                var partText = lines[nrLines].Split('\t');
                // A line without tabs, including an empty line, becomes one TextBlock spanning
                // every column, so empty lines still add vertical space through their margins.
                if (partText.Length == 1)
                {
                    var partInFull = new TextBlock();

                    partInFull.Text = lines[nrLines];
                    // Only a fixed table width bounds and wraps full-width lines; with width 0
                    // they stay on one line.
                    if (width != 0)
                    {
                        partInFull.MaxWidth = width;
                        partInFull.TextWrapping = TextWrapping.Wrap;
                    }
                    partInFull.Margin = new Thickness(0, zeroHeightRow ? 4 : 8, 0, 4);

                    partInFull.SetValue(Grid.RowProperty, nrLines);
                    partInFull.SetValue(Grid.ColumnProperty, 0);
                    partInFull.SetValue(Grid.ColumnSpanProperty, maxCol);
                    innerGrid.Children.Add(partInFull);
                    zeroHeightRow = true;
                }
                else
                {
                    // A row with fewer cells than maxCol leaves its later columns empty; each cell
                    // after the first gets an 8-pixel left margin.
                    for (var insertWhere = 0; insertWhere < maxCol && insertWhere < partText.Length; insertWhere++)
                    {
                        var partInFull = new TextBlock();

                        partInFull.Text = partText[insertWhere];
                        partInFull.TextWrapping = TextWrapping.Wrap;
                        partInFull.Margin = new Thickness(insertWhere > 0 ? 8 : 0, 0, 0, 0);
                        partInFull.SetValue(Grid.RowProperty, nrLines);
                        partInFull.SetValue(Grid.ColumnProperty, insertWhere);

                        innerGrid.Children.Add(partInFull);
                    }
                    zeroHeightRow = false;
                }
            }
            #endregion
            return innerGrid;
        }
    }
}
