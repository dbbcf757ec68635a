// Stand-in for Telerik UI for WPF's drag and drop (Telerik.Windows.DragDrop): the manager keeps the
// handlers registered on each element, and payloads hold their data by format. The stand-in controls
// start no drag, so the handlers are never called.
using System;
using System.Collections.Generic;
using System.Windows;
using Telerik.Windows.DragDrop.Behaviors;

namespace Telerik.Windows.DragDrop
{
    public class DragInitializeEventArgs : RoutedEventArgs
    {
        public object Data { get; set; }
    }

    public class DragDropCompletedEventArgs : RoutedEventArgs
    {
    }

    public class DragEventArgs : RoutedEventArgs
    {
        public object Data { get; set; }

        public DragDropEffects AllowedEffects { get; set; }

        public DragDropEffects Effects { get; set; }
    }

    public delegate void DragInitializeEventHandler(object sender, DragInitializeEventArgs e);

    public delegate void DragDropCompletedEventHandler(object sender, DragDropCompletedEventArgs e);

    public delegate void DragEventHandler(object sender, DragEventArgs e);

    public interface IDragPayload
    {
        void SetData(string format, object data);

        object GetData(string format);
    }

    public static class DragDropManager
    {
        private static readonly Dictionary<(DependencyObject, string), List<Delegate>> Handlers = new Dictionary<(DependencyObject, string), List<Delegate>>();

        public static void AddDragInitializeHandler(DependencyObject element, DragInitializeEventHandler handler, bool handledEventsToo) => Add(element, "DragInitialize", handler);

        public static void AddDropHandler(DependencyObject element, DragEventHandler handler, bool handledEventsToo) => Add(element, "Drop", handler);

        public static void AddDragDropCompletedHandler(DependencyObject element, DragDropCompletedEventHandler handler, bool handledEventsToo) => Add(element, "DragDropCompleted", handler);

        public static void AddDragOverHandler(DependencyObject element, DragEventHandler handler, bool handledEventsToo) => Add(element, "DragOver", handler);

        public static void RemoveDragInitializeHandler(DependencyObject element, DragInitializeEventHandler handler) => Remove(element, "DragInitialize", handler);

        public static void RemoveDropHandler(DependencyObject element, DragEventHandler handler) => Remove(element, "Drop", handler);

        public static void RemoveDragDropCompletedHandler(DependencyObject element, DragDropCompletedEventHandler handler) => Remove(element, "DragDropCompleted", handler);

        public static void RemoveDragOverHandler(DependencyObject element, DragEventHandler handler) => Remove(element, "DragOver", handler);

        private static void Add(DependencyObject element, string kind, Delegate handler)
        {
            if (!Handlers.TryGetValue((element, kind), out var list))
            {
                Handlers[(element, kind)] = list = new List<Delegate>();
            }

            list.Add(handler);
        }

        private static void Remove(DependencyObject element, string kind, Delegate handler)
        {
            if (Handlers.TryGetValue((element, kind), out var list))
            {
                list.Remove(handler);
            }
        }
    }

    public static class DragDropPayloadManager
    {
        public static IDragPayload GeneratePayload(DataConverter converter) => new Payload();

        public static void SetData(object payload, string format, object data) => ((IDragPayload)payload).SetData(format, data);

        public static object GetDataFromObject(object payload, string format) => (payload as IDragPayload)?.GetData(format);

        private class Payload : IDragPayload
        {
            private readonly Dictionary<string, object> data = new Dictionary<string, object>();

            public void SetData(string format, object value) => data[format] = value;

            public object GetData(string format) => data.TryGetValue(format, out var value) ? value : null;
        }
    }
}

namespace Telerik.Windows.DragDrop.Behaviors
{
    /// <summary>Converts the dragged data to other formats; none here.</summary>
    public class DataConverter
    {
    }
}
