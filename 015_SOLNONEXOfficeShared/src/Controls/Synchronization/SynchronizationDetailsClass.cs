/*
 * Describes one row of the synchronisation result. Message and Tooltip raise PropertyChanged when
 * set, so a bound view updates, while the other properties don't notify. Image turns the bitmap
 * from a subclass's GetImage into an ImageSource on first read and caches it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Media;
using SOLNONEX.Office.Shared.Converters;

namespace SOLNONEX.Office.Shared.Controls.Synchronization{
	/// <summary>
	/// One line of the synchronisation details: the element, what was done with it and its icon,
	/// which the add-ins look up.
	/// </summary>
	public abstract class SynchronizationDetailsClass : INotifyPropertyChanged {
		private string _message;
		private string _tooltip;
		private ImageSource _image;

		public event PropertyChangedEventHandler PropertyChanged;

		public string Name { get; set; }
		public string UUID { get; set; }
		public string ImageName { get; set; }
		public bool IsConflict { get; set; }

		public string Message {
			get { return _message; }
			set { _message = value; OnPropertyChanged("Message"); }
		}

		public string Tooltip {
			get { return _tooltip; }
			set { _tooltip = value; OnPropertyChanged("Tooltip"); }
		}

		public ImageSource Image {
			get {
				// A null bitmap isn't cached, so GetImage is called again on the next read. Once
				// an image has loaded, changing ImageName no longer changes it.
				if (_image == null && !string.IsNullOrEmpty(ImageName)) {
					Bitmap bitmap = GetImage(ImageName);
					if (bitmap != null) {
						_image = ImageProvider.ToImageSource(bitmap);
					}
				}
				return _image;
			}
		}

		protected abstract Bitmap GetImage(string imageName);

		protected void OnPropertyChanged(string propertyName) {
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
