/*
 * Lets the user set an image's width either in pixels or as a percentage of the original width.
 * Each field's ValueChanged and GotFocus handlers recompute the other value under one shared Flag,
 * which keeps the pair in step. Apply hands the width and the caller's data to the ApplyAction
 * delegate, and the dialog does no resizing itself.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using ActiproSoftware.Windows.Controls.Editors;
using RenmeNia.Util;
using RenmeNia.Util.UndoRedo.RakHistory;

namespace RenmeNia.Windows.Controls.RichText.Dialog
{
  public partial class ImageSizeDlg : ModalDialog, INotifyPropertyChanged
  {
    private readonly Flag _isPropertyChangeInProgress = new Flag();
    private readonly ApplyAction _applyAction;
    private readonly object _actionData;
    private readonly int _orgWidth;

    public ImageSizeDlg(int width, int orgWidth, int orgHeight, ApplyAction applyAction, object actionData)
    {
      _orgWidth = orgWidth;
      _applyAction = applyAction;
      _actionData = actionData;

      // Set before InitializeComponent so that bindings created while the XAML loads resolve
      // against this dialog.
      DataContext = this;

      InitializeComponent();

      UxCurrentSize.Text = orgWidth + " x " + orgHeight;
      ImageWidth = width;
      // Integer division truncates: width 150 and orgWidth 400 give 15000 / 400 = 37. An orgWidth
      // of zero throws DivideByZeroException here.
      ZoomFactor = width * 100 / orgWidth;

      Loaded += OnLoaded;

      // The width range is 1% to 400% of the original, truncated, so an orgWidth of 400 allows 4
      // to 1600.
      UxFixedWidthValue.Minimum = (int)(orgWidth * 0.01);
      UxFixedWidthValue.Maximum = orgWidth * 4;
    }

    public int ImageWidth
    {
      get { return _imageWidth; }
      set
      {
        _imageWidth = value; 
        OnPropertyChanged(); 
      }
    }

    public int ZoomFactor
    {
      get { return _zoomFactor; }
      set
      {
        _zoomFactor = value; 
        OnPropertyChanged(); 
      }
    }

    public delegate void ApplyAction(int width, object actionData);

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
      // Unsubscribing means the delayed focus is set only on the first Loaded.
      Loaded -= OnLoaded;
      FocusHelper.SetDelayed(UxFixedWidthValue);
    }
    private void ApplyOnClick(object sender, RoutedEventArgs e)
    {
      _applyAction(ImageWidth, _actionData);
    }

    private void UxFixedWidthValue_OnValueChanged(object sender, EventArgs e)
    {
      // Skips the event raised when the zoom handler sets ImageWidth, so that width is not turned
      // back into a zoom value.
      if (_isPropertyChangeInProgress.IsTrue) return;

      _isPropertyChangeInProgress.Run(() =>
        {
          ZoomFactor = ZoomFactorFrimImageWidth();
        });
    }

    private void UxZoomFactorValue_OnValueChanged(object sender, EventArgs e)
    {
      if (_isPropertyChangeInProgress.IsTrue) return;

      _isPropertyChangeInProgress.Run(() =>
        {
          ImageWidth = ImageWidthFromZoomFactor();
        });
    }

    private void UxFixedWidthValue_OnGotFocus(object sender, RoutedEventArgs e)
    {
      // Focusing a field makes its value the source, so entering the width field recomputes the
      // zoom from the width shown.
      if (_isPropertyChangeInProgress.IsTrue) return;

      _isPropertyChangeInProgress.Run(() =>
      {
        ZoomFactor = ZoomFactorFrimImageWidth();
      });
    }

    private void UxZoomFactorValue_OnGotFocus(object sender, RoutedEventArgs e)
    {
      if (_isPropertyChangeInProgress.IsTrue) return;

      _isPropertyChangeInProgress.Run(() =>
      {
        ImageWidth = ImageWidthFromZoomFactor();
      });
    }

    private int ImageWidthFromZoomFactor()
    {
      // Truncates, so round trips drift: zoom 37 with orgWidth 400 gives 148, not the 150 it came
      // from.
      return (ZoomFactor * _orgWidth) / 100;
    }
    private int ZoomFactorFrimImageWidth()
    {
      return (ImageWidth * 100) / _orgWidth;
    }

    public event PropertyChangedEventHandler PropertyChanged;
    private int _imageWidth;
    private int _zoomFactor;

    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
