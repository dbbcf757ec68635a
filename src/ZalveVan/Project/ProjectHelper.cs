/*
 * Maps a file path to a type by the first four characters of its extension. The switch has only a
 * default case, so every call throws, and an extension shorter than four characters fails earlier
 * in Substring.
 */
using Pelvilor.Common;
using Pelvilor.Purlins;
using ZalveVan;
using System;
using System.Windows;
using System.Windows.Controls;

namespace ZalveVan.Project {
  internal static class ProjectHelper {
    public static Type GetTypeByPath(string path) {
      return GetTypeByExt(System.IO.Path.GetExtension(path));
    }

    public static Type GetTypeByExt(string ext) {
      ext = ext.Substring(0, 4);
      switch (ext) {
        default:
          throw new NotImplementedException();
      }
    }

  }
}
