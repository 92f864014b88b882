/*
 * Edits a hyperlink sequence cell. A HyperlinkSequenceDisplay shows the content, and a select
 * button and a delete button are docked at the right. The buttons call handleMore and handleRemove
 * on BaseTemplate. Key presses go through GetNextElement to move focus between the two buttons.
 * Options can only hide the delete button, never show it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using RenmeNia.Util.FrameworkWrapper;
using RenmeNia.Util.Public;
using RenmeNia.Windows.Controls.XceedTable.Public;
using Button = ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;

namespace RenmeNia.Windows.Controls.XceedTable.ColumnTemplates
{
    internal class HyperlinkSequenceEditor : BaseTemplate
    {
        private HyperlinkSequenceDisplay _textBox;

        protected Button SelectButton;
        protected Button DeleteButton;

        public HyperlinkSequenceEditor()
            : base()
        {
            _textBox = new HyperlinkSequenceDisplay();
            _textBox.Background = Brushes.Transparent;
            _textBox.VerticalAlignment = VerticalAlignment.Center;

            SelectButton = new Button
            {
                Label = "...",
                ToolTip = Nls.NlsWin.PropSelectElement,
                Width = 18,
                Height = 18
            };
            SelectButton.Click += this.SelectButtonClickCb;
            SelectButton.SetValue(DockPanel.DockProperty, Dock.Right);
            Container.Children.Add(SelectButton);

            DeleteButton = new Button
            {
                ImageSourceSmall = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/RenmeNia.Util;component/Command/Images/DiagramClearType_16.png")),
                ToolTip = Nls.NlsWin.PropClearValue,
                Width = 20,
                Height = 18
            };
            DeleteButton.Click += this.DeleteButtonClickCb;
            DeleteButton.SetValue(DockPanel.DockProperty, Dock.Right);
            Container.Children.Add(DeleteButton);

            // The display is added after both buttons, so the docked buttons are placed before it
            // in the container's child order.
            Container.Children.Add(_textBox);

            // Hooked in the preview phase, so navigation keys are seen before the display handles
            // them.
            this.PreviewKeyDown += PreviewKeyDownCb;
        }


        void PreviewKeyDownCb(object sender, KeyEventArgs e)
        {
            // The delete button is listed first; the key is consumed only when GetNextElement
            // returns a target and focus moves.
            var nextElement = GetNextElement(e.Key, new List<UIElement>() { DeleteButton, SelectButton });
            if (nextElement != null)
            {
                FocusHelper.Set(nextElement);
                e.Handled = true;
            }
        }

        #region Event Handlers

        protected void SelectButtonClickCb(object sender, System.Windows.RoutedEventArgs e)
        {
            this.handleMore();
        }

        protected void DeleteButtonClickCb(object sender, System.Windows.RoutedEventArgs e)
        {
            this.handleRemove();
        }

        #endregion

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == OptionsProperty)
            {
                // The test is equality, so HSeq_NullValue combined with other flags leaves the
                // button visible. Once hidden, the button stays hidden, because no later Options
                // value shows it again.
                if ((CellOptions)e.NewValue == CellOptions.HSeq_NullValue) DeleteButton.Visibility = Visibility.Hidden;
            }
        }
    }
}
