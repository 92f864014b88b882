/*
 * Asks the user for a value for each placeholder in a list of strings and writes those values back
 * into the strings. When the window loads, it builds one grid row per string: a label showing the
 * placeholder found by Finder.Instance.GetPlaceholderFromString, and a text box. Rows whose
 * placeholder already appeared are hidden. On OK, each string gets its $placeholder$ replaced by
 * the entered text. The dictionary constructor works on the keys, then stores each replaced key as
 * the value of that key.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using FocusHelper = RenmeNia.Windows.FocusHelper;
using HelpStarter = RenmeNia.Util.Help.HelpStarter;
namespace RenmeNia.ApplicationFramework.Find
{
    /// <summary>
    /// Interaction logic for FindPlaceHolderReplaceDialog.xaml
    /// </summary>
    public partial class FindPlaceHolderReplaceDialog
    {
        /// <summary>
        /// With the list constructor this is the caller's own list, so the replacements made on OK
        /// change it in place.
        /// </summary>
        public List<string> ResultString { get; set; } 
        
        public FindPlaceHolderReplaceDialog(List<string> input)
        {
            InitializeComponent();

            HelpStarter.CreateHelpStarter(this,"DLG_FIND");
            ResultString = input;
            Loaded += FindPlaceHolderReplaceDialog_Loaded;
        }

       public Dictionary<string, string> ResultDictionary { get; }

       public FindPlaceHolderReplaceDialog(Dictionary<string, string> input)
       {
           // The keys are copied to a list so that ResultString can be edited without touching the
           // dictionary's keys.
           var keys = input.Keys.ToList();
            InitializeComponent();

            HelpStarter.CreateHelpStarter(this,"DLG_FIND");
            ResultDictionary = input;
            ResultString = keys;
            Loaded += FindPlaceHolderReplaceDialog_Loaded;
        }


        private void FindPlaceHolderReplaceDialog_Loaded(object sender, RoutedEventArgs e)
        {
            // Placeholders seen so far, one entry per row, so an index into this list is also a
            // row index.
            var allanz = new List<string>();
            TextBox firstBox = null;
           for (int i = 0; i < ResultString.Count; i++)
            {
               string ph = Finder.Instance.GetPlaceholderFromString(ResultString[i]);
                var label = new TextBlock()
                {
                    Margin = new Thickness(0, 5, 5, 5),
                    VerticalAlignment = VerticalAlignment.Center,
                    Text = ph
                };
                var textbox = new TextBox()
                {
                    Margin = new Thickness(5, 5, 5, 5),
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Center
                };
                // A repeated placeholder gets a hidden row whose Tag holds the row of its first
                // occurrence. For "a $X$", "b $Y$", "c $X$", the third row is hidden with Tag 0.
                if (allanz.Contains(ph))
                {
                    textbox.Tag = allanz.IndexOf(ph);
                    label.Visibility = Visibility.Collapsed;
                    textbox.Visibility = Visibility.Collapsed;
                }
                // Added even for duplicates, so that indexes into allanz keep matching row
                // numbers.
                allanz.Add(ph);
                UxGrid.RowDefinitions.Add(new RowDefinition(){Height = GridLength.Auto});
                // Each row adds its label and then its text box, so row i's label is child 2i and
                // its box is child 2i+1. uxOK_Click relies on this layout and on the grid holding
                // no other children.
                Grid.SetRow(label,i);
                Grid.SetColumn(label,0);
                UxGrid.Children.Add(label);
                Grid.SetRow(textbox,i);
                Grid.SetColumn(textbox,1);
                UxGrid.Children.Add(textbox);
                if (i == 0)
                {
                    firstBox = textbox;
                }
            }
            // With an empty list no row is built and firstBox stays null.
            FocusHelper.Set(firstBox);
        }

        private void uxOK_Click(object sender, RoutedEventArgs e)
        {
            // Steps through the label children. A hidden row reads the text box of the row stored
            // in its Tag, so a repeated placeholder receives the value typed for its first
            // occurrence.
            for (int i = 0; i < UxGrid.Children.Count; i += 2)
            {
                string text;
                if (((TextBlock) UxGrid.Children[i]).Visibility == Visibility.Visible)
                {
                    text = ((TextBox) UxGrid.Children[i + 1]).Text;
                }
                else
                {
                    text = ((TextBox) UxGrid.Children[((int) ((TextBox) UxGrid.Children[i + 1]).Tag) * 2 + 1]).Text;
                }
                // Replaces every $name$ occurrence of the row's placeholder in its string. In the
                // example above, typing 7 turns "c $X$" into "c 7".
                ResultString[i/2] = ResultString[i/2].Replace("$" + Finder.Instance.GetPlaceholderFromString(ResultString[i/2]) + "$",text);
            }

            if (ResultDictionary != null)
            {
                var count = 0;
                // Writes the results back in the dictionary's key order. This matches ResultString
                // as long as the dictionary was not changed after the constructor took its keys.
                foreach (var key in ResultDictionary.Keys.ToList())
                {
                    ResultDictionary[key] = ResultString[count++];
                }
            }

            DialogResult = true;
            // Close is called only for a real click; with a null sender the method just sets
            // DialogResult.
            if (sender != null)
            {
                Close();
            }
        }

        private void uxAbort_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult to false tells the caller that no replacement was accepted.
            DialogResult = false;
            Close();
        }
    }
}
