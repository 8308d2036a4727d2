/*
 * One guide entry holds text, a Show flag written as an XML attribute, and a picture.
 * XmlSerializer ignores the bitmap itself. PictureSerialized carries it as Base64-encoded PNG
 * text, converting through ToString and ToBitmap on every get and set.
 */
using System;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using System.Xml.Serialization;

namespace ZALNERO.SuiteCommon.SuiteUi.UserGuide
{
  [System.Serializable]
  [XmlRoot("UserGuideItem")]
  public class UserGuideItem
  {
    [XmlIgnore]
    public Bitmap Picture { get; set; }
    /// <summary>
    /// A null picture is written as no element, and a null element read back leaves Picture null.
    /// </summary>
    [XmlElement("Picture")]
    public String PictureSerialized
    {
      get { return Picture == null ? null : ToString(Picture); }
      set { Picture = value == null ? null : ToBitmap(value); }
    }
    public string Text { get; set; }
    [XmlAttribute]
    public bool Show { get; set; }

    public UserGuideItem()
    {
      Picture = null;
      Text = "";
      Show = true;
    }

    /// <summary>
    /// Shrinks an image to fit maxSize while keeping its aspect ratio. For example, 800x400 into
    /// 200x200 keeps width 200 and gets height 400/(800/200) = 100. An image smaller than maxSize
    /// in both dimensions is returned as the same object, not copied.
    /// </summary>
    static public Image ResizeImage(Image image, Size maxSize)
    {
      var aspectSize = (SizeF)maxSize;
      if (image == null)
        return null;
      if (image.Width < maxSize.Width && image.Height < maxSize.Height)
        return image;

      if (image.Width >= image.Height)
        aspectSize.Height = image.Height / ((float)image.Width / maxSize.Width);
      else
        aspectSize.Width = image.Width / ((float)image.Height / maxSize.Height);
      var resized = new Bitmap(((int)aspectSize.Width), ((int)aspectSize.Height));
      var graphics = Graphics.FromImage(resized);
      graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
      graphics.DrawImage(image, 0, 0, ((int)aspectSize.Width), ((int)aspectSize.Height));
      return resized;
    }

    /// <summary>
    /// Saves the bitmap as PNG bytes, then Base64-encodes them; null gives null.
    /// </summary>
    public static string ToString(Bitmap bitmap)
    {
      if (bitmap != null)
      {
        MemoryStream ms = new MemoryStream();
        bitmap.Save(ms, ImageFormat.Png);
        return Convert.ToBase64String(ms.ToArray());
      }
      else
        return null;
    }

    /// <summary>
    /// Reverses ToString by decoding Base64 into the stream behind the new Bitmap. Null or empty
    /// text gives null, and malformed Base64 throws FormatException.
    /// </summary>
    public static Bitmap ToBitmap(string bitmapString)
    {
      if (bitmapString != null && bitmapString.Length > 0)
        return new Bitmap(new MemoryStream(Convert.FromBase64String(bitmapString)));
      else
        return null;
    }
  }
}
