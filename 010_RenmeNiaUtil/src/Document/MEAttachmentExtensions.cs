/*
 * Wraps an attachment's file stream in a BitmapImage and sets it as the source of a new WPF Image;
 * any exception while reading or decoding yields null instead of an image.
 */
using RenmeNia.Util.Document;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2model;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace RenmeNia.Util.Document {
  public static class MEAttachmentExtensions {
    public static Image GetImage(this MEAttachment attachment) {
      try {
        Image img = new Image();
        var inoStreamBmp = attachment.GetAttachment().ValFile.File;
        BitmapImage bmp = new BitmapImage();
        bmp.BeginInit();
        bmp.StreamSource = inoStreamBmp;
        bmp.EndInit();
        img.Source = bmp;
        return img;
      } catch {
        return null;
      }
    }


  }

}
