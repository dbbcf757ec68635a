using System;
using System.Collections.Generic;
using System.Linq;
using PrideZa.PropertyGrid.Common;
using PrideZa.PropertyGrid.Common.StoreActions;
using PrideZa.PropertyGrid.Core;
using PrideZa.PropertyGrid.Core.DataAccess;
using PrideZa.PropertyGrid.Core.Groups;
using PrideZa.PropertyGrid.Core.Mutators;
using PrideZa.PropertyGrid.Core.Validation;
using PrideZa.PropertyGrid.DataAccess;
using PrideZa.PropertyGrid.Events;
using PrideZa.PropertyGrid.Utils;
using Xunit;

namespace ZalveVan.Tests.Part048
{
    public class ReducerTests
    {
        private class Beam
        {
            public double Length { get; set; }

            public double Height { get; set; }
        }

        // The grid's owner hands in the data access: the beams' public properties by reflection.
        private class BeamAccess : IDataAccess
        {
            public IReadOnlyCollection<Property> List(IDataAccessContext context, DataType type)
                => type.Type.GetProperties().Select(p => new Property(p.Name)).ToList();

            public Func<IDataAccessContext, object, object> Get(Property property)
                => (c, o) => o.GetType().GetProperty(property.Name).GetValue(o);

            public Func<IDataAccessContext, object, object, SetResult> Set(Property property)
                => (c, o, v) => { o.GetType().GetProperty(property.Name).SetValue(o, v); return new SetResult(); };

            public Action OnSet(Property property) => null;
        }

        private static readonly Property Length = new Property("Length");
        private static readonly Group Geometry = new Group("Geometry");

        private static (Store, EventDispatcher) Grid()
        {
            var converter = new DataTypeConverterManager();
            var selectors = new DataAccessSelectorDispatcher();
            selectors.Register(t => t.Type == typeof(Beam), new BeamAccess());
            var metainfo = new MetainfoManager();
            metainfo.Register(Length, new PropertyDescriptor("Length", Geometry, typeof(double), PropertyParameters.Empty));
            var validators = new PropertyValidatorManager();
            validators.Register(Length, (c, v) => v is double d && d <= 0 ? PropertyValidation.Error("The length must be positive.") : PropertyValidation.Empty);
            var events = new EventDispatcher();
            var reducer = new Reducer(events, new DataAccessManager(selectors, converter), metainfo, new PropertyMutatorManager(), validators, converter);
            return (new Store(reducer.Invoke), events);
        }

        [Fact]
        public void ASelectionAndAValueSetAreReducedIntoNewStates()
        {
            var (store, events) = Grid();
            var beams = new[] { new Beam { Length = 4, Height = 0.3 }, new Beam { Length = 6, Height = 0.3 } };
            var changed = new List<string>();
            events.DataChanged += (c, properties) => changed.AddRange(properties.Select(p => p.Name));

            store.Dispatch(new SetObjectsAction(beams));
            State selected = store.State;
            Assert.Equal(new[] { "Height", "Length" }, selected.Properties.Keys.Select(p => p.Name).OrderBy(n => n));
            Assert.True(selected.Properties[Length].Value.IsMixed);
            Assert.Equal(0.3, selected.Properties[new Property("Height")].Value.Value);
            Assert.Contains(Geometry, selected.Groups.Keys);
            Assert.Contains(Group.NoGroup, selected.Groups.Keys);

            store.Dispatch(new PropertyValueChangedAction(Length, 5.0));
            Assert.All(beams, b => Assert.Equal(5.0, b.Length));
            Assert.Equal(5.0, store.State.Properties[Length].Value.Value);
            Assert.True(selected.Properties[Length].Value.IsMixed);
            Assert.Equal(new[] { "Length" }, changed);
        }

        [Fact]
        public void ARefusedValueChangesNoObjectAndACollapsedGroupHidesOnlyItsProperties()
        {
            var (store, events) = Grid();
            var beams = new[] { new Beam { Length = 4 }, new Beam { Length = 6 } };
            string refused = null;
            events.ValidationFailed += (c, failed) => refused = failed.Single().Item2.ToString();
            store.Dispatch(new SetObjectsAction(beams));

            store.Dispatch(new PropertyValueChangedAction(Length, -1.0));
            Assert.Equal("The length must be positive.", refused);
            Assert.Equal(new[] { 4.0, 6.0 }, beams.Select(b => b.Length));
            Assert.Throws<ArgumentException>(() => store.Dispatch(new PropertyValuesChangedAction(Length, new object[] { 1.0 })));

            var group = new GroupStore(store, Geometry);
            group.Actions.SetCollapsed(true);
            Assert.True(group.State.IsCollapsed);
            var visibility = store.State.Properties.ToDictionary(p => p.Key.Name, p => p.Value.Parameters.Get(PropertyParameter.Visibility, PGVisibilityHelper.Visible));
            Assert.Equal(PGVisibility.CollapsedByExpander, visibility["Length"]);
            Assert.Equal(PGVisibility.Visible, visibility["Height"]);

            store.Dispatch(new SetObjectsAction(Array.Empty<object>()));
            Assert.Empty(store.State.Properties);
        }
    }
}
