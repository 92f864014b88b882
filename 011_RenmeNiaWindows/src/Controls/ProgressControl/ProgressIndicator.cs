using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace RenmeNia.Windows.Controls.ProgressControl
{
    /// <summary>
    /// What the progress window shows while a job runs.
    /// </summary>
    public class ProgressWindowDescription
    {
        /// <summary>
        /// Shown over the parent window without a frame, instead of as a dialog of its own.
        /// </summary>
        public bool IsEmbedded { get; set; }
        public Brush TextColor { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public Window Parent { get; set; }
        /// <summary>
        /// The file being written; shown below the text.
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// Text of the link and the folder or address it opens.
        /// </summary>
        public string LinkText { get; set; }
        public string LinkLink { get; set; }
    }

    /// <summary>
    /// Runs a job on a background thread while a modal progress window is shown; returns when the
    /// job has ended.
    /// </summary>
    public static class ProgressIndicator
    {
        /// <summary>
        /// The handler gets the argument in DoWorkEventArgs.Argument. An exception it does not catch
        /// is thrown again here, on the calling thread.
        /// </summary>
        public static void DoWork(ProgressWindowDescription description, DoWorkEventHandler doWork, object argument = null)
        {
            var window = new ProgressWindow(description);
            Exception error = null;
            var worker = new BackgroundWorker();
            worker.DoWork += doWork;
            worker.RunWorkerCompleted += (s, e) =>
            {
                error = e.Error;
                window.Finished = true;
                window.Close();
            };
            window.Loaded += (s, e) => worker.RunWorkerAsync(argument);
            window.ShowDialog();
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }
    }

    /// <summary>
    /// The window of ProgressIndicator; it cannot be closed by the user while the job runs.
    /// </summary>
    internal class ProgressWindow : ModalDialog
    {
        internal bool Finished;

        public ProgressWindow(ProgressWindowDescription description)
            : base(true)
        {
            Title = description.Title ?? string.Empty;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            MinWidth = 360;
            Brush textBrush = description.TextColor ?? Brushes.Black;

            var panel = new StackPanel { Margin = new Thickness(16) };
            if (!string.IsNullOrEmpty(description.Text))
                panel.Children.Add(new TextBlock { Text = description.Text, Foreground = textBrush, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 0, 0, 8) });
            if (!string.IsNullOrEmpty(description.FileName))
                panel.Children.Add(new TextBlock { Text = description.FileName, Foreground = textBrush, FontWeight = FontWeights.Bold, Margin = new Thickness(0, 0, 0, 8) });
            panel.Children.Add(new ProgressBar { IsIndeterminate = true, Height = 16 });
            if (!string.IsNullOrEmpty(description.LinkText))
            {
                var text = new TextBlock { Foreground = textBrush, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 8, 0, 0) };
                text.Inlines.Add(new Run(description.LinkText + " "));
                if (!string.IsNullOrEmpty(description.LinkLink))
                {
                    var link = new Hyperlink(new Run(description.LinkLink));
                    string target = description.LinkLink;
                    link.Click += (s, e) => Process.Start(target);
                    text.Inlines.Add(link);
                }
                panel.Children.Add(text);
            }
            Content = panel;

            Window parent = description.Parent;
            if (parent != null && parent.IsVisible)
            {
                Owner = parent;
                WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            if (description.IsEmbedded)
            {
                WindowStyle = WindowStyle.None;
                AllowsTransparency = true;
                Background = new SolidColorBrush(Color.FromArgb(0xC0, 0x20, 0x20, 0x20));
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            if (!Finished)
                e.Cancel = true;
            base.OnClosing(e);
        }
    }
}
