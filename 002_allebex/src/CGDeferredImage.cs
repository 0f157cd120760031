/*
 * An Image that postpones decoding its bitmap until the element is loaded. The source given to the
 * constructor may be a file path or a byte array. When a callback is supplied, it receives that
 * source cast to string, and its result replaces the source. Decoding goes through one stream
 * routine that caps the decoded pixel size by the configured limits. Failures are traced instead
 * of thrown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.IO;
using System.Windows.Media;

namespace allebex {

  internal class CGDeferredImage : Image {

    private object m_File;
    private int m_MaxWidth;
    private int m_MaxHeight;
    private CGBitmapImageConverterCallback m_Callback;

    public CGDeferredImage(object file, int maxwidth, int maxheight, CGBitmapImageConverterCallback callback) {
      m_File = file;
      m_MaxWidth = maxwidth;
      m_MaxHeight = maxheight;
      m_Callback = callback;
      RenderOptions.SetBitmapScalingMode(this, BitmapScalingMode.HighQuality);
      // Limits of zero or less leave the layout size unconstrained, and they also skip the decode
      // cap.
      if (maxwidth > 0) MaxWidth = maxwidth;
      if (maxheight > 0) MaxHeight = maxheight;
      Loaded += CGDeferredImage_Loaded;
    }

    private void CGDeferredImage_Loaded(object sender, RoutedEventArgs e) {
      object file = m_File;
      if (m_Callback != null) file = m_Callback(file as string);
      // A null or empty result leaves Source unset.
      if (file == null || file is string && string.IsNullOrEmpty(file as string)) return;
      try {
        BitmapImage bi = new BitmapImage();
        if (file is string) {
          LoadFromFile(bi, file as string);
        } else if (file is byte[]) {
          LoadFromMemory(bi, file as byte[]);
        }else throw new InvalidCastException();
        Source = bi;
      } catch (Exception ex) {
        CGHelper.CGWPFTrace("CGBitmapImageConverter.Convert", ex);
      }
    }

    private void LoadFromFile(BitmapImage bi, string file) {
      using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read)) {
        LoadFromStream(bi, fs);
      }

    }

    private void LoadFromMemory(BitmapImage bi, byte[] file) {
      using (MemoryStream ms = new MemoryStream(file)) {
        LoadFromStream(bi, ms);
      }
    }

    private void LoadFromStream(BitmapImage bi, Stream fs) {
      bi.BeginInit();
      // OnLoad decodes everything during EndInit, so the callers' using blocks can close the
      // stream right afterwards.
      bi.CacheOption = BitmapCacheOption.OnLoad;
      bi.StreamSource = fs;
      // Only one decode dimension is set, so the aspect ratio is kept, and when both limits are
      // set the larger one wins. For example, 200x300 decodes to height 300, and 300x300 to width
      // 300.
      if (m_MaxWidth > 0) {
        if (m_MaxHeight > 0 && m_MaxHeight > m_MaxWidth) {
          bi.DecodePixelHeight = m_MaxHeight;
        } else {
          bi.DecodePixelWidth = m_MaxWidth;
        }
      } else {
        if (m_MaxHeight > 0) {
          bi.DecodePixelHeight = m_MaxHeight;
        }
      }
      bi.EndInit();
    }
  }
}
