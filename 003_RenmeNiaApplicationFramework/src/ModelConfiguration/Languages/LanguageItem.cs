using System;
using System.Runtime.CompilerServices;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.IconLibrary;
using RenmeNia.Nls;
using RenmeNia.Nls.IcwModel;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.Util.RegistryManager;
using System.ComponentModel;
using System.Windows.Media.Imaging;

namespace RenmeNia.ApplicationFramework.ModelConfiguration.Languages
{
    /// <summary>
    /// This class report information about languages
    /// </summary>
    public class LanguageItem : INotifyPropertyChanged, IComparable
    {
        #region Fields

        private bool _isModelLanguage;
        private BitmapImage _bitmap;
        private BitmapImage _smallBitmap;
        private string _bitmapName;

        #endregion

        #region Properties

        /// <summary>
        /// Get/Set for the language name for the user interface localized
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Indicate if language is the model Locale
        /// </summary>
        public bool IsModelLanguage
        {
            get { return _isModelLanguage; }
            set
            {
                // This skips notifying when the value is unchanged, which avoids redundant UI
                // refreshes.
                if (value == _isModelLanguage)
                    return;
                _isModelLanguage = value;
                OnPropertyChanged(nameof(IsModelLanguage));
            }
        }
      
        /// <summary>
        /// Get/Set bitmap for the language in large format
        /// </summary>
        public BitmapImage Bitmap
        {
            get { return _bitmap; }
            set
            {
                // This compares references, so assigning a different image with identical content
                // still notifies.
                if (value == _bitmap)
                    return;
                _bitmap = value;
                OnPropertyChanged(nameof(Bitmap));
            }
        }

        /// <summary>
        /// Get/Set bitmap for the language in small format
        /// </summary>
        public BitmapImage SmallBitmap
        {
            get { return _smallBitmap; }
            set
            {
                if (value == _smallBitmap)
                    return;
                _smallBitmap = value;
                OnPropertyChanged(nameof(SmallBitmap));
            }
        }

        /// <summary>
        /// Get/Set bitmap name for the language in small format
        /// </summary>
        public string BitmapName
        {
            get { return _bitmapName; }
            set
            {
                // The static Equals handles null on either side without throwing.
                if (Equals(value, _bitmapName))
                    return;
                _bitmapName = value;
                OnPropertyChanged(nameof(BitmapName));
            }
        }

        /// <summary>
        /// Get the LOCALE_MASTER element for the language
        /// </summary>
        public K_LOCALE IdLocale { get; private set; }

        /// <summary>
        /// Get the LOACALE element for the language
        /// </summary>
        public MM2Locale OhLocale { get; private set; }

        /// <summary>
        /// Get the AD element for the language
        /// </summary>
        public ADTranslationAble OhTrans { get; private set; }

        /// <summary>
        /// Get/Set the Locale code
        /// It's red by the locale property
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Get the Iso short code
        /// For example: En_UK -> en
        /// </summary>
        public string ShortCode { get { return Code?.ToLower().Split('_')[0]; } }


        #endregion

        #region OnPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // With no subscribers, nothing is raised.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region private functions
        private BitmapImage BitmapFromLocale(K_LOCALE loc, out string bitmapName)
        {            
            // The icon name is the locale enum name lowercased with an "lng_" prefix. The caller
            // reuses the same name for the small icon.
            bitmapName = $"lng_{loc.ToString().ToLower()}";
            return IconLoader.Instance.GetLargeIcon(bitmapName);
        }

        #endregion

        #region Construct

        /// <summary>
        /// Create an instance by a arg_M2LocaleDetails containring informations about the language
        /// </summary>
        /// <param name="arg">arg_M2LocaleDetails containing informations</param>
        /// <param name="checkModelLanguage">If TRUE, search the current model language and save the result</param>
        public LanguageItem(ARG_M2LocaleDetails arg, bool checkModelLanguage = true)
        {
            DisplayName = arg.Name;
            IdLocale = arg.KLocale;
            OhLocale = arg.OhLocale;
            // This is null when arg.OhTrans is not an ADTranslationAble.
            OhTrans = arg.OhTrans as ADTranslationAble;
            Code = arg.Code;
            
            if(checkModelLanguage)
                IsModelLanguage = arg.IsModelLocale;

            // An explicit bitmap name from the details wins over the name derived from the locale.
            if (!string.IsNullOrEmpty(arg.Bitmap))
            {
                Bitmap = IconLoader.Instance.GetLargeIcon(arg.Bitmap);
                SmallBitmap = IconLoader.Instance.GetSmallIcon(arg.Bitmap);
                BitmapName = arg.Bitmap;
                // Returning here skips the locale-derived fallback below.
                return;
            }
            
            Bitmap = BitmapFromLocale(IdLocale, out string btmName);
            SmallBitmap = IconLoader.Instance.GetSmallIcon(btmName);
            BitmapName = btmName;
        }


        /// <summary>
        /// Create an instance by a ADTranslationAble containring informations about the language
        /// </summary>
        /// <param name="adTranslationAble">ADTranslationAble containing informations</param>
        /// <param name="checkModelLanguage">If TRUE, search the current model language and save the result</param>
        public LanguageItem(ADTranslationAble adTranslationAble, bool checkModelLanguage = true)
        {
            DisplayName = adTranslationAble.DisplayName;
            IdLocale = adTranslationAble.Locale.LocaleCode;
            // This is null when the locale is not an MM2Locale.
            OhLocale = adTranslationAble.Locale as MM2Locale;
            OhTrans = adTranslationAble;

            Code = adTranslationAble.Locale.LocaleCode.ToString();
            
            if(checkModelLanguage)
                IsModelLanguage = IdLocale.Equals(Ino.Model.AsExcellenceModel.ModelRoot.ModelLocaleCode);

            if (!string.IsNullOrEmpty(adTranslationAble.Bitmap))
            {
                Bitmap = IconLoader.Instance.GetLargeIcon(adTranslationAble.Bitmap);
                SmallBitmap = IconLoader.Instance.GetSmallIcon(adTranslationAble.Bitmap);
                BitmapName = adTranslationAble.Bitmap;
                return;
            }
            
            Bitmap = BitmapFromLocale(IdLocale, out string bitmapName);
            SmallBitmap = IconLoader.Instance.GetSmallIcon(bitmapName);
            BitmapName = bitmapName;
        }

        /// <summary>
        /// Create an instance by a K_LOCALE containring information about the language
        /// </summary>
        /// <param name="loc">K_LOCALE containing informations</param>
        /// <param name="checkModelLanguage">If TRUE, search the current model language and save the result</param>
        public LanguageItem(K_LOCALE loc, bool checkModelLanguage = true)
        {
            DisplayName = NlsK_LOCALE.ResourceManager.GetString(loc.ToString().ToLower(), RegistryManager.CultureInfo);
            IdLocale = loc;
            
            // Sets the field directly, so no PropertyChanged is raised here. When
            // checkModelLanguage is false, the item stays marked as not the model language.
            if (checkModelLanguage)
            _isModelLanguage = loc.Equals(Ino.Model.AsExcellenceModel.ModelRoot.ModelLocaleCode);

            // This constructor sets neither Code, OhLocale nor OhTrans, so they stay at their
            // defaults.
            Bitmap = BitmapFromLocale(IdLocale, out string bitmapName);
            SmallBitmap = IconLoader.Instance.GetSmallIcon(bitmapName);
            BitmapName = bitmapName;
        }

        /// <summary>
        /// Create an instance of NoModelLanguage
        /// </summary>
        public LanguageItem()
        {
            // Only the display name is set, so the bitmaps, Code and the locale elements keep
            // their defaults.
            DisplayName = NlsName.All;
            _isModelLanguage = false;
        }
        #endregion


        public override bool Equals(object obj)
        {
            // An item with a null DisplayName is unequal to everything, itself included.
            if (!(obj is LanguageItem) || DisplayName == null)
                return false;
            var other = (LanguageItem)obj;

            return IdLocale.Equals(other.IdLocale) && DisplayName.Equals(other.DisplayName);
        }

        /// <summary>
        /// This hashes only IdLocale, which stays consistent with Equals because equal items share
        /// IdLocale. Items with the same locale but different names share a hash yet remain
        /// unequal.
        /// </summary>
        public override int GetHashCode()
        {
            return IdLocale.GetHashCode();
        }

        public override string ToString()
        {
            return DisplayName;
        }

        #region IComparable Members

        public int CompareTo(object obj)
        {
            // A non-LanguageItem argument throws InvalidCastException, while null sorts this item
            // after it.
            var con = (LanguageItem)obj;

            if (con == null)
                return 1;

            // String.CompareTo uses the current culture, so the sort order can change with the UI
            // culture.
            return DisplayName.CompareTo(con.DisplayName);
        }

        #endregion
    }
}
