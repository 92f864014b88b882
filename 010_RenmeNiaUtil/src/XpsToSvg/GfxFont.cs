/*
 * Loads a font part of an XPS package into a WPF GlyphTypeface so its family, weight and style can
 * be read. The constructor writes the font bytes to filePath, XORing the first 32 with a key from
 * the GUID in the part name when the package marks the font so, and then opens that file. If
 * opening fails the typeface stays null; Free also clears it, and Family, Weight and IsItalics
 * need it set.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Xps.Packaging;
using System.Windows.Media;

namespace RenmeNia.Util.XpsToSvg
{
  class GfxFont
  {
    private readonly XpsFont _xpsFont;
    private GlyphTypeface _ttfFont;

    internal GfxFont(string filePath, XpsFont xpsFont)
    {
      _xpsFont = xpsFont;
      _ttfFont = GetDeobfuscatedFont(filePath);
    }

    internal void Free()
    {
      _ttfFont = null;
    }

    internal static string GetID(string fontRsrc)
    {
      // "/Resources/abc.odttf" gives "abc": the prefix is removed and only the text before the
      // first dot is kept.
      return fontRsrc.Replace("/Resources/", "").Split('.')[0];
    }

    internal string ID
    {
      get
      {
        return GetID(_xpsFont.Uri.ToString());
      }
    }

    internal string Family
    {
      get
      {
        return _ttfFont.FamilyNames?.Values?.First();
      }
    }

    internal int Weight
    {
      get
      {
        return _ttfFont.Weight.ToOpenTypeWeight();
      }
    }

    internal bool IsItalics
    {
      get
      {
        return _ttfFont.Style.ToString().ToLower() != "normal";
      }
    }

    private GlyphTypeface GetDeobfuscatedFont(string filePath)
    {
      FileStream fileStream = new FileStream(filePath, FileMode.Create);
      using (Stream winStream = _xpsFont.GetStream())
      {
        byte[] buffer = new byte[winStream.Length];
        int bufferSize = 16;
        byte[] buf = new byte[bufferSize];
        int offset = 0;
        // Reads in 16-byte chunks, shortening the last so the copy ends at Length: a 40-byte
        // stream is read as 16, 16 and 8.
        while (offset < winStream.Length)
        {
          if (bufferSize + offset > winStream.Length)
            bufferSize = (int)winStream.Length - offset;
          int count = winStream.Read(buf, 0, bufferSize);
          if (count < bufferSize)
            Array.Copy(buf, 0, buffer, offset, count);
          else
            Array.Copy(buf, 0, buffer, offset, bufferSize);
          offset += count;
        }

        if (_xpsFont.IsObfuscated)
        {
          // ID must parse as a GUID or this throws. The "N" form has 32 hex digits, giving 16 key
          // bytes in order; byte i is XORed with key byte 15 - (i mod 16), so bytes 0 and 16 use
          // key byte 15.
          string guid = new Guid(ID).ToString("N");
          byte[] m_Key = new byte[16];
          for (int i = 0; i < m_Key.Length; i++)
          {
            m_Key[i] = Convert.ToByte(guid.Substring(i * 2, 2), 16);
          }
          for (int i = 0; i < 32; i++)
          {
            int keyIndex = m_Key.Length - (i % m_Key.Length) - 1;
            buffer[i] ^= m_Key[keyIndex];
          }
        }

        fileStream.Write(buffer, 0, buffer.Length);
        fileStream.Flush(true);
        fileStream.Close();

        try
        {
          return new GlyphTypeface(new Uri(filePath));
        }
        catch (Exception)
        {
          // Do nothing
        }
      }

      return null;
    }
  }
}
