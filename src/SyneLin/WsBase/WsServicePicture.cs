using System;
using System.Diagnostics;
using System.IO;

using System.Windows;
using System.Windows.Media.Imaging;

using CI.SceneDrw2D;
using CI.ControlLibraryWpf;

using System.Globalization;
using System.Threading;
using System.Collections.Generic;

namespace SyneLin.WsBase
{
	public static class WsServicePicture
	{
    /// <summary>
    /// Wraps the single scene as the drawing with a null legend, so the two-element array overloads
    /// can be reused.
    /// </summary>
    public static byte[] CreateOutput(int width, int height, Func<Scene2D> makeScene)
    {
      return CreateOutput(width, height, () => new Scene2D[] { makeScene(), null });
    }

    public static byte[] CreateOutput(int width, int height, Func<Scene2D> makeScene
      , IEnumerable<ISceneItem[]> leftOff, IEnumerable<ISceneItem[]> leftOn)
    {
      return CreateOutput(width, height, () => new Scene2D[] { makeScene(), null }, leftOff, leftOn);
    }

    /// <summary>
    /// makeScene must return at least two elements: index 0 is the drawing and index 1 the legend,
    /// which may be null.
    /// </summary>
    public static byte[] CreateOutput(int width, int height, Func<Scene2D[]> makeScene)
		{
			return CreateStream(() =>
      {
        Scene2D[] scenes = makeScene();
        return SceneToMemoryStream(width, height, scenes[0], scenes[1]);
      });
		}

    public static byte[] CreateOutput(int width, int height, Func<Scene2D[]> makeScene
      , IEnumerable<ISceneItem[]> leftOff, IEnumerable<ISceneItem[]> leftOn)
    {
      return CreateStream(() =>
      {
        Scene2D[] scenes = makeScene();
        return SceneToMemoryStream(width, height, scenes[0], scenes[1], leftOff, leftOn);
      });
    }

    /// <summary>
    /// With a dispatcher pool, makeMemStream runs there with a one-minute limit, and any exception
    /// is traced and gives null. Without a pool it runs on the calling thread, and exceptions reach
    /// the caller.
    /// </summary>
    public static byte[] CreateStream(Func<MemoryStream> makeMemStream)
    {
      MemoryStream ms = null;
      if (SharedAppData.DispatcherPool != null)
      {
        CultureInfo currentCulture = Thread.CurrentThread.CurrentUICulture;

        SharedAppData.DispatcherPool.InvokeWithTimeout(() =>
        {
          Thread.CurrentThread.CurrentUICulture = currentCulture;
          try
          {
            ms = makeMemStream();
          }
          catch (Exception exc)
          {
            Trace.TraceError(string.Format("WsServicePicture.CreateStream error - {0}, {1}, {2}"
                                            , exc.Message, exc.Source ?? string.Empty, exc.StackTrace ?? string.Empty));
          }
        }, new TimeSpan(0, 1, 0));
      }
      else
        ms = makeMemStream();

      if (ms != null)
      {
        // GetBuffer returns the whole internal array. Cutting Capacity to Length makes it exactly
        // the PNG size, e.g. 1000 bytes rather than a 1024-byte buffer with a zero tail.
        ms.Capacity = (int)ms.Length;
        return ms.GetBuffer();
      }
      return null;
    }

    /// <summary>
    /// Returns null if rendering throws, so callers must handle a missing picture.
    /// </summary>
    public static MemoryStream SceneToMemoryStream(double pictWidth, double pictHeight, Scene2D scene, Scene2D legend = null)
		{
			try
			{
				MemoryStream memStream = new MemoryStream();

				PngFromScene2D.Go(scene, legend, WpfPresenterScene2D.StatusCoordShape.None, pictWidth, pictHeight, memStream);
				// Rewound so a caller reading the stream starts at the first PNG byte.
				memStream.Position = 0;

				return memStream;
			}
			catch (Exception)
			{
				return null;
			}
		}

    public static MemoryStream SceneToMemoryStream(double pictWidth, double pictHeight, Scene2D scene, Scene2D legend
      , IEnumerable<ISceneItem[]> leftOff, IEnumerable<ISceneItem[]> leftOn)
    {
      try
      {
        MemoryStream memStream = new MemoryStream();

        PngFromScene2D.Go(scene, legend, WpfPresenterScene2D.StatusCoordShape.None
          , leftOff, leftOn, pictWidth, pictHeight, memStream);
        memStream.Position = 0;

        return memStream;
      }
      catch (Exception)
      {
        return null;
      }
    }




    /// <summary>
    /// Bitmap of actual Model view
    /// </summary>
    public static byte[] CreateOutput(Func<BitmapImage> makeBitmap)
		{
			// Stays null when building or converting the bitmap throws on the dispatcher path.
			byte[] buffer = null;
			if (SharedAppData.DispatcherPool!=null)
      {
        CultureInfo currentCulture = Thread.CurrentThread.CurrentUICulture;

        SharedAppData.DispatcherPool.InvokeWithTimeout(() =>
        {
          // The dispatcher thread takes the caller's UI culture, so culture-dependent output
          // matches the request.
          Thread.CurrentThread.CurrentUICulture = currentCulture;
          try
          {
            buffer = WsPictureHelper.BitmapImageToMemoryStream(makeBitmap());
          }
          catch (Exception exc)
          {
            Trace.TraceError(string.Format("WsServicePicture.CreateStream error - {0}, {1}, {2}"
                                            , exc.Message, exc.Source ?? string.Empty, exc.StackTrace ?? string.Empty));
          }
        }, new TimeSpan(0, 1, 0));
      }
      else
        buffer = WsPictureHelper.BitmapImageToMemoryStream(makeBitmap());

			return buffer;
		}
	}
}
