/*
 * Caches decoded bitmaps in one static dictionary shared by every caller. The key is the
 * repository name plus either a picture id or an attachment's display name and hash. Both
 * GetBitmap overloads build the key, return a cached entry if one exists, and otherwise load raw
 * data for AddToPictureDictionary to decode and store. A null result is stored as well, so a key
 * that produced no image is not loaded again.
 */
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2model;
using RenmeNia.API.srv;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media.Imaging;

namespace RenmeNia.Util.Server
{
    public static class PictureManager
    {
        /// <summary>
        /// Entries are only ever added or overwritten, never removed, so the cache grows with every
        /// distinct key requested.
        /// </summary>
        private static readonly Dictionary<string, BitmapImage> PictureDictionary = new Dictionary<string, BitmapImage>();

        public static BitmapImage GetBitmap(SrvContext srvContext, int id)
        {
            string dictKey = GetDictKey(srvContext, id);
            if (dictKey == null)
            {
                return null;
            }

            // A key stored with a null value still matches here, so an earlier missing picture or
            // failed decode returns null without reloading.
            if (PictureDictionary.TryGetValue(dictKey, out BitmapImage pictureAsBitmapImage))
            {
                return pictureAsBitmapImage;
            }

            try
            {
                // Only the first picture of the returned list is used. An empty list, or a picture
                // whose data is null, leads to a null stream, which is cached as null.
                var collectionOfPictures = ELPictureAbleHelper.GetPictureList(srvContext, new List<int> { id });
                var firstPicture = collectionOfPictures.Count > 0 ? collectionOfPictures[0] : null;
                var pictureAsRawByteArray = firstPicture?.SeqData;
                Stream stream = pictureAsRawByteArray != null ? new MemoryStream(pictureAsRawByteArray) : null;

                return AddToPictureDictionary(dictKey, stream);
            }
            catch
            {
                // An exception while fetching the list lands here before anything is stored, so
                // the next call for the same id tries again.
                return null;
            }            
        }

        public static BitmapImage GetBitmap(SrvContext srvContext, MEAttachment attachment, string md5Hash)
        {
            string dictKey = GetDictKey(srvContext, attachment, md5Hash);
            if (dictKey == null)
            {
                return null;
            };

            if (PictureDictionary.TryGetValue(dictKey, out BitmapImage value))
            {
                return value;
            }
            return SetBitmap(dictKey, attachment);
        }

        private static BitmapImage SetBitmap(string key, MEAttachment attachment)
        {
            try
            {
                Stream value = attachment.GetAttachment()?.ValFile?.File;
                return AddToPictureDictionary(key, stream: value);
            }
            catch
            {
                // As in the id overload, a failure while reading the attachment is not cached.
                return null;
            }
        }

        private static BitmapImage AddToPictureDictionary(string key, Stream stream)
        {
            BitmapImage result = null;
            if (stream != null)
            {
                try
                {
                    // Decoding errors from a bad stream are caught below and stored as a null
                    // result.
                    result = new BitmapImage();
                    result.BeginInit();
                    result.StreamSource = stream;
                    result.EndInit();
                }
                catch
                {
                    result = null;
                }
            }
            PictureDictionary[key] = result;
            return result;
        }

        private static string GetDictKey(SrvContext srvContext, MEAttachment attachment, string md5Hash)
        {
            if (srvContext == null || srvContext.Connection?.RepositoryFullName == null)
            {
                return null;
            }
            if (attachment == null)
            {
                return null;
            }

            // Example: repository "Repo", attachment display name "logo.png" and hash "ab12" give
            // "Repo | logo.png | ab12".
            return srvContext.Connection.RepositoryFullName + " | "
                    + ((ELElement)attachment).DisplayName + " | "
                    + md5Hash;
        }

        private static string GetDictKey(SrvContext srvContext, int id)
        {
            if (srvContext == null || srvContext.Connection?.RepositoryFullName == null)
            {
                return null;
            }

            // Example: repository "Repo" and id 42 give "Repo | 42".
            return String.Format("{0} | {1}",
                   srvContext.Connection.RepositoryFullName,
                   id);
        }
    }
}
