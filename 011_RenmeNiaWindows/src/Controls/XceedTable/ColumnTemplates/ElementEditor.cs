/*
 * Builds an editor for an element value: two buttons docked to the right, plus an ElementDisplay
 * that shows the value. The select button calls handleMore and the clear button calls
 * handleRemove, both inherited from BaseTemplate. OnPropertyChanged forwards Image and Value to
 * the display, and Options decides whether the clear button shows. Key presses are passed to
 * GetNextElement with the two buttons as candidates; when it returns a target, focus moves there
 * and the key is consumed.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using RenmeNia.Nls;
using Button = ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;

namespace RenmeNia.Windows.Controls.XceedTable.ColumnTemplates
{
#region ElementEditor

    internal class ElementEditor : BaseTemplate
    {
        /// <summary>
        /// Shows the current value; OnPropertyChanged pushes both Image and Value changes into it.
        /// </summary>
        internal ElementDisplay Display;
        protected Button NamespaceSelectButton;
        internal Button NullValueButton;

        #region ImageProperty

        /// <summary>
        /// image
        /// </summary>
        public static readonly DependencyProperty ImageProperty =
            DependencyProperty.RegisterAttached("Image", typeof(object), typeof(ElementEditor),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// Gets or sets the image
        /// </summary>
        public object Image
        {
            get { return GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        #endregion

        public ElementEditor()
        {
            NamespaceSelectButton = new Button
            {
                Label = "...",
                ToolTip = NlsWin.PropSelectElement,
                Width = 16,
                Height = 16,
                Margin = new Thickness(0, -1, 1, -1),
                HorizontalAlignment = HorizontalAlignment.Right,
            };

            NamespaceSelectButton.Click += this.NamespaceSelectButtonClickCb;
            NamespaceSelectButton.SetValue(DockPanel.DockProperty, Dock.Right);
            Container.Children.Add(NamespaceSelectButton);

            NullValueButton = new Button
            {
                ToolTip = NlsWin.PropClearValue,
                ImageSourceSmall = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/RenmeNia.Util;component/Command/Images/DiagramClearType_16.png")),
                Margin = new Thickness(0, -1, 1, -1),
                HorizontalAlignment = HorizontalAlignment.Right,
            };
            NullValueButton.SetValue(DockPanel.DockProperty, Dock.Right);
            NullValueButton.Click += NullValueButtonClickCb;
            // Starts Hidden, so it is not shown but still takes its layout space, until an Options
            // change sets it to Visible or Collapsed.
            NullValueButton.Visibility = Visibility.Hidden;
            Container.Children.Add(NullValueButton);

            Display = new ElementDisplay();
            Container.Children.Add(Display);
            Display.Background = Brushes.Transparent;
            IsHitTestVisible = true;

            // Hooked in the preview phase, so navigation keys are seen before the child controls
            // can handle them.
            this.PreviewKeyDown += PreviewKeyDownCb;
        }

        void PreviewKeyDownCb(object sender, KeyEventArgs e)
        {
            // The clear button is listed before the select button, and GetNextElement picks from
            // this list by key; e.Handled is set only when focus really moves, so other keys still
            // reach the cell.
            var nextElement = GetNextElement(e.Key, new List<UIElement>() { NullValueButton, NamespaceSelectButton });
            if (nextElement != null)
            {
                FocusHelper.Set(nextElement);
                e.Handled = true;
            }
        }

        #region Event Handlers

        void NullValueButtonClickCb(object sender, ExecuteRoutedEventArgs e)
        {
            this.handleRemove();
        }

        protected void NamespaceSelectButtonClickCb(object sender, System.Windows.RoutedEventArgs e)
        {
            this.handleMore();
        }

        #endregion

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == ImageProperty)
            {
                // The as cast turns any value that is not a WPF Image control, such as a bare
                // ImageSource, into null on the display.
                Display.Image = e.NewValue as System.Windows.Controls.Image;
            }
            else if (e.Property == ValueProperty)
            {
                Display.Value = e.NewValue;
            }
            else if (e.Property == OptionsProperty)
            {
                // The cast assumes Options always holds a CellOptions. HasFlag lets
                // Element_Nullable be combined with other flags. Collapsed, unlike the initial
                // Hidden, also frees the button's space.
                NullValueButton.Visibility = ((CellOptions)e.NewValue).HasFlag(CellOptions.Element_Nullable) ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }

#endregion
}
