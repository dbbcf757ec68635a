// Stand-in for the Prism package (Prism.Wpf): Prism.Regions' region manager and regions, the members the
// program calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CommonServiceLocator;
using Prism.Ioc;

namespace Prism.Regions
{
    /// <summary>A named place that holds views, some of them active.</summary>
    public interface IRegion
    {
        void Add(object view);

        void Activate(object view);

        void Deactivate(object view);
    }

    public interface IRegionCollection
    {
        IRegion this[string regionName] { get; }
    }

    public interface IRegionManager
    {
        IRegionCollection Regions { get; }

        IRegionManager RegisterViewWithRegion(string regionName, Type viewType);
    }

    public class Region : IRegion
    {
        public Region(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public ObservableCollection<object> Views { get; } = new ObservableCollection<object>();

        public ObservableCollection<object> ActiveViews { get; } = new ObservableCollection<object>();

        public void Add(object view)
        {
            if (Views.Contains(view))
            {
                throw new InvalidOperationException($"The view is in region {Name} already.");
            }

            Views.Add(view);
        }

        public void Activate(object view)
        {
            if (!Views.Contains(view))
            {
                throw new ArgumentException($"The view is not in region {Name}.", nameof(view));
            }

            if (!ActiveViews.Contains(view))
            {
                ActiveViews.Add(view);
            }
        }

        public void Deactivate(object view) => ActiveViews.Remove(view);
    }

    /// <summary>
    /// Holds the regions by name; a region is made when first named, and gets the views registered for it,
    /// resolved from the container.
    /// </summary>
    public class RegionManager : IRegionManager, IRegionCollection
    {
        private readonly IContainerProvider _container;
        private readonly Dictionary<string, Region> _regions = new Dictionary<string, Region>();
        private readonly Dictionary<string, List<Type>> _registeredViews = new Dictionary<string, List<Type>>();

        public RegionManager(IContainerProvider container)
        {
            _container = container;
        }

        /// <summary>
        /// Names the region that a ContentControl shows: its last active view, or else the first view it holds.
        /// </summary>
        public static readonly DependencyProperty RegionNameProperty = DependencyProperty.RegisterAttached(
            "RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(null, OnRegionNameChanged));

        public static string GetRegionName(DependencyObject element) => (string)element.GetValue(RegionNameProperty);

        public static void SetRegionName(DependencyObject element, string value) => element.SetValue(RegionNameProperty, value);

        private static void OnRegionNameChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            if (element is ContentControl host && e.NewValue is string regionName && !DesignerProperties.GetIsInDesignMode(host))
            {
                var region = (Region)ServiceLocator.Current.GetInstance<IRegionManager>().Regions[regionName];
                void Show(object sender, NotifyCollectionChangedEventArgs args) => host.Content = region.ActiveViews.LastOrDefault() ?? region.Views.FirstOrDefault();
                region.Views.CollectionChanged += Show;
                region.ActiveViews.CollectionChanged += Show;
                Show(null, null);
            }
        }

        public IRegionCollection Regions => this;

        public IRegion this[string regionName]
        {
            get
            {
                if (!_regions.TryGetValue(regionName, out Region region))
                {
                    region = new Region(regionName);
                    _regions.Add(regionName, region);
                    if (_registeredViews.TryGetValue(regionName, out List<Type> types))
                    {
                        types.ForEach(t => region.Add(_container.Resolve(t)));
                    }
                }

                return region;
            }
        }

        public IRegionManager RegisterViewWithRegion(string regionName, Type viewType)
        {
            if (!_registeredViews.TryGetValue(regionName, out List<Type> types))
            {
                types = new List<Type>();
                _registeredViews.Add(regionName, types);
            }

            types.Add(viewType);
            if (_regions.TryGetValue(regionName, out Region region))
            {
                region.Add(_container.Resolve(viewType));
            }

            return this;
        }
    }
}
