/*
 * Turns property-grid actions into new immutable State values: Invoke picks a handler by the
 * action's runtime type, and each handler returns a new State or the one it was given. Selecting
 * objects rebuilds the property set, the values combined across objects, and the group tree, then
 * runs the initialize mutators. A value edit validates every incoming value, writes it through the
 * data access manager object by object, and re-reads the affected properties. It then runs
 * mutators, global validation and events in a fixed order. A DataAccessContext carries the state
 * between steps and is rebuilt with WithState after each one, so later steps see earlier results.
 */
using PrideZa.Diagnostics;
using PrideZa.PropertyGrid.Common;
using PrideZa.PropertyGrid.Core.DataAccess;
using PrideZa.PropertyGrid.Core.Mutators;
using PrideZa.PropertyGrid.Core.Validation;
using PrideZa.PropertyGrid.DataAccess;
using PrideZa.PropertyGrid.Events;
using PrideZa.PropertyGrid.Utils;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace PrideZa.PropertyGrid.Core
{
	internal partial class Reducer
	{
		/// <summary>
		/// Used only in SetValues, to record the user's own value change.
		/// </summary>
		private static readonly IIdeaLogger _logger = IdeaDiagnostics.GetLogger("pg.core.reducer");

		private readonly EventDispatcher _eventDispatcher;

		private readonly DataAccessManager _dataAccessManager;

		private readonly MetainfoManager _metainfoManager;

		private readonly PropertyMutatorManager _mutatorManager;

		private readonly PropertyValidatorManager _validatorManager;

		private readonly DataTypeConverterManager _dataTypeConverter;

		public Reducer(EventDispatcher eventDispatcher, DataAccessManager dataAccessManager, MetainfoManager metainfoManager, PropertyMutatorManager stateMutatorManager, PropertyValidatorManager propertyValidatorManager, DataTypeConverterManager dataTypeConverter)
		{
			_eventDispatcher = eventDispatcher;
			_dataAccessManager = dataAccessManager;
			_metainfoManager = metainfoManager;
			_mutatorManager = stateMutatorManager;
			_validatorManager = propertyValidatorManager;
			_dataTypeConverter = dataTypeConverter;
		}

		/// <summary>
		/// Checks run in a fixed order and the first matching type wins. A null or unrecognised
		/// action falls through every cast and returns the state unchanged.
		/// </summary>
		public State Invoke(State state, object action)
		{
			SetObjectsAction setObjectsAction = action as SetObjectsAction;
			if (setObjectsAction != null)
			{
				return InvokeSetObjects(state, setObjectsAction);
			}
			PropertyValueChangedAction propertyValueChangedAction = action as PropertyValueChangedAction;
			if (propertyValueChangedAction != null)
			{
				return InvokePropertyValueChanged(state, propertyValueChangedAction);
			}
			PropertyValuesChangedAction propertyValuesChangedAction = action as PropertyValuesChangedAction;
			if (propertyValuesChangedAction != null)
			{
				return InvokePropertyValuesChanged(state, propertyValuesChangedAction);
			}
			GroupCollapsedChangedAction groupCollapsedChangedAction = action as GroupCollapsedChangedAction;
			if (groupCollapsedChangedAction != null)
			{
				return InvokeGroupCollapsedChanged(state, groupCollapsedChangedAction);
			}
			SignalRaisedAction signalRaisedAction = action as SignalRaisedAction;
			if (signalRaisedAction != null)
			{
				return InvokeSignalRaised(state, signalRaisedAction);
			}
			PropertyValidatedAction propertyValidatedAction = action as PropertyValidatedAction;
			if (propertyValidatedAction != null)
			{
				return InvokePropertyValidated(state, propertyValidatedAction);
			}
			RefreshAction refreshAction = action as RefreshAction;
			if (refreshAction != null)
			{
				return InvokeRefresh(state, refreshAction);
			}
			return state;
		}

		private State InvokeSignalRaised(State state, SignalRaisedAction signalRaisedAction)
		{
			// Signals, data refreshes and value edits build the context with
			// includeNotActiveProperty false; only FullRefresh passes true.
			DataAccessContext dataAccessContext = DataAccessContext.Create(state, _dataAccessManager, includeNotActiveProperty: false);
			return _mutatorManager.MutateOnSignal(dataAccessContext, signalRaisedAction.Signal);
		}

		private State InvokeGroupCollapsedChanged(State state, GroupCollapsedChangedAction groupCollapsedChangedAction)
		{
			Group group = groupCollapsedChangedAction.Group;
			bool isCollapsed = groupCollapsedChangedAction.IsCollapsed;
			// A group not present in the state leaves everything unchanged, including property
			// visibility.
			if (!state.Groups.TryGetValue(group, out var groupState))
			{
				return state;
			}
			ImmutableDictionary<Property, PropertyState> properties = state.Properties;
			// Matching is by group Id, and a property with no group counts as NoGroup. Only
			// properties whose own group matches are touched, not those in child groups. The query
			// is materialised with ToList before the loop runs.
			foreach (var entry in (from e in state.Properties.Select((KeyValuePair<Property, PropertyState> e) => (Property: e.Key, State: e.Value, Descriptor: _metainfoManager.GetDescriptor(e.Key)))
									 where (e.Descriptor.Group ?? Group.NoGroup).Id == @group.Id
									 select (Property: e.Property, State: e.State)).ToList())
			{
				Property property = entry.Property;
				PropertyState propertyState = entry.State;
				PropertyParameters parameters = propertyState.Parameters;
				// A property with no visibility parameter is treated as visible. ChangeByExpander
				// derives the new visibility from the old one and the collapsed flag.
				PGVisibility visibility = parameters.Get(PropertyParameter.Visibility, PGVisibilityHelper.Visible);
				parameters = parameters.Set(PropertyParameter.Visibility, PGVisibilityHelper.ChangeByExpander(visibility, isCollapsed));
				properties = properties.SetItem(property, propertyState.WithParameters(parameters));
			}
			state = state.WithProperties(properties);
			groupState = groupState.WithCollapsed(isCollapsed);
			ImmutableDictionary<Group, GroupState> groups = state.Groups.SetItem(group, groupState);
			return state.WithGroups(groups);
		}

		private State InvokeSetObjects(State state, SetObjectsAction setObjectsAction)
		{
			// An empty selection resets to a blank State, dropping all properties, groups and
			// object data.
			if (setObjectsAction.Objects.Count == 0)
			{
				return new State();
			}
			IReadOnlyList<object> objects = setObjectsAction.Objects;
			// For the same objects, existing property states are kept and refreshed by the
			// requested mode. Different objects start from a fresh State, so no collapse flags,
			// parameters or validation carry over.
			if (AreObjectsEqual(state.Objects, objects))
			{
				return Refresh(state, setObjectsAction.RefreshMode);
			}
			return FullRefresh(new State().WithObjects(objects));
		}

		private State InvokeRefresh(State state, RefreshAction refreshAction)
		{
			return Refresh(state, refreshAction.RefreshMode);
		}

		private State Refresh(State state, RefreshMode refreshMode)
		{
			// An enum value outside the three handled modes throws NotImplementedException.
			return refreshMode switch
			{
				RefreshMode.No => state,
				RefreshMode.Data => DataRefresh(state),
				RefreshMode.Full => FullRefresh(state),
				_ => throw new NotImplementedException(),
			};
		}

		/// <summary>
		/// Keeps the existing property set, parameters and validation, and re-reads only the values
		/// from the current objects before enabling managers and running the initialize mutators.
		/// </summary>
		private State DataRefresh(State state)
		{
			DataAccessContext dataAccessContext = DataAccessContext.Create(state, _dataAccessManager, includeNotActiveProperty: false);
			ImmutableDictionary<Property, PropertyState> properties = state.Properties;
			foreach (KeyValuePair<Property, PropertyState> entry in state.Properties)
			{
				Property key = entry.Key;
				PropertyState propertyState = entry.Value;
				PropertyDescriptor descriptor = _metainfoManager.GetDescriptor(key);
				PropertyValue propertyValue = GetPropertyValue(dataAccessContext, key, descriptor, state.Objects);
				properties = properties.SetItem(key, propertyState.WithValue(propertyValue));
			}
			state = state.WithProperties(properties);
			// The context is rebuilt so mutators and validators see the re-read values, not the
			// ones the context was created with.
			dataAccessContext = dataAccessContext.WithState(state);
			_mutatorManager.EnsureEnabled(dataAccessContext);
			_validatorManager.EnsureEnabled(dataAccessContext);
			return _mutatorManager.MutateOnInitialize(dataAccessContext);
		}

		/// <summary>
		/// Performs full recalculate of state. It reinitializes metadata, recalcualtes properties, values and validity/
		/// </summary>
		/// <param name="state"></param>
		/// <returns></returns>
		private State FullRefresh(State state)
		{
			DataAccessContext dataAccessContext = DataAccessContext.Create(state, _dataAccessManager, includeNotActiveProperty: true);
			// Rebuilds properties from scratch, each with its descriptor's initial parameters and
			// empty validation.
			ImmutableDictionary<Property, PropertyState> properties = BuildProperties(dataAccessContext, state.Objects).ToImmutableDictionary(((Property, PropertyState) x) => x.Item1, ((Property, PropertyState) x) => x.Item2);
			// Groups come from the new property keys, with every ancestor of each property's group
			// included.
			ImmutableDictionary<Group, GroupState> groups = BuildGroups(properties.Keys).ToImmutableDictionary(((Group, GroupState) x) => x.Item1, ((Group, GroupState) x) => x.Item2);
			// Adds one fresh ObjectData per object, matching Objects in count and order.
			ImmutableList<ObjectData> objectData = state.Objects.Select((object _) => new ObjectData()).ToImmutableList();
			state = state.WithObjectData(objectData).WithProperties(properties).WithGroups(groups);
			dataAccessContext = dataAccessContext.WithState(state);
			_mutatorManager.EnsureEnabled(dataAccessContext);
			_validatorManager.EnsureEnabled(dataAccessContext);
			return _mutatorManager.MutateOnInitialize(dataAccessContext);
		}

		private IEnumerable<(Property, PropertyState)> BuildProperties(IDataAccessContext context, IReadOnlyCollection<object> objects)
		{
			List<PropertyDeclaration> propertiesInCommon = GetPropertiesInCommon(context, objects);
			foreach (PropertyDeclaration declaration in propertiesInCommon)
			{
				Property property = declaration.Property;
				PropertyDescriptor descriptor = declaration.Descriptor;
				// A new property starts with its value combined over all objects, its descriptor's
				// initial parameters and empty validation.
				PropertyState state = new PropertyState(GetPropertyValue(context, property, descriptor, objects), descriptor.InitialParameters, PropertyValidation.Empty);
				yield return (property, state);
			}
		}

		private List<PropertyDeclaration> GetPropertiesInCommon(IDataAccessContext context, IReadOnlyCollection<object> objects)
		{
			// Each object is mapped to a DataType and duplicates are removed. The query is
			// deferred, so it is evaluated again by Count and by SelectMany.
			IEnumerable<DataType> types = objects.Select(_dataTypeConverter.Convert).Distinct();
			IEnumerable<(DataType, PropertyDeclaration)> properties = types.SelectMany((DataType x) => GetProperties(context, x));
			// If any type lists no properties, the result is empty. For example, if type A lists
			// two properties and B lists none, there are 2 types but only 1 type with properties,
			// so nothing is shown. No objects gives 0 against 0 and falls through to the reduce.
			if (types.Count() > properties.Select<(DataType, PropertyDeclaration), DataType>(((DataType x, PropertyDeclaration e) s) => s.x).Distinct().Count())
			{
				return new List<PropertyDeclaration>();
			}
			return GetPropertiesInCommonReduce(properties).ToList();
		}

		/// <summary>
		/// Lazily pairs each property the data access manager lists for the type with its
		/// descriptor.
		/// </summary>
		private IEnumerable<(DataType, PropertyDeclaration)> GetProperties(IDataAccessContext context, DataType type)
		{
			foreach (Property property in _dataAccessManager.List(context, type))
			{
				PropertyDescriptor descriptor = _metainfoManager.GetDescriptor(property);
				yield return (type, new PropertyDeclaration(property, descriptor));
			}
		}

		/// <summary>
		/// This method will reduce properties which are in common for all types of selected objects.
		/// </summary>
		/// <param name="properties"></param>
		/// <returns></returns>
		private static IEnumerable<PropertyDeclaration> GetPropertiesInCommonReduce(IEnumerable<(DataType, PropertyDeclaration)> properties)
		{
			// Each pair adds one to its declaration's count. A declaration is kept only if its
			// count equals the number of distinct types seen. For example, A lists {p, q} and B
			// lists {p}: p counts 2, q counts 1, and with 2 types only p survives.
			Dictionary<PropertyDeclaration, int> counter = new Dictionary<PropertyDeclaration, int>();
			HashSet<DataType> types = new HashSet<DataType>();
			foreach (var (type, declaration) in properties)
			{
				types.Add(type);
				if (counter.TryGetValue(declaration, out var count))
				{
					counter[declaration] = count + 1;
				}
				else
				{
					counter.Add(declaration, 1);
				}
			}
			int numberOfTypes = types.Count;
			return from x in counter.Where((KeyValuePair<PropertyDeclaration, int> x) => x.Value == numberOfTypes)
				select x.Key;
		}

		private PropertyValue GetPropertyValue(IDataAccessContext context, Property property, PropertyDescriptor descriptor, IReadOnlyCollection<object> objects)
		{
			// Reads the property once per object, in object order. PropertyValue.Create combines
			// the reads using the descriptor's presented value type.
			var enumerable = objects.Select((object x) => _dataAccessManager.Get(context, x, property));
			return PropertyValue.Create(property, descriptor.PresentedValueType, enumerable);
		}

		private IEnumerable<(Group, GroupState)> BuildGroups(IEnumerable<Property> properties)
		{
			HashSet<Group> groups = GetGroups(properties);
			foreach (Group group in groups)
			{
				// Every group starts expanded, with its descriptor's initial metainfo and an
				// automation id derived from the group.
				GroupState state = new GroupState(_metainfoManager.GetDescriptor(group).InitialMetainfo, isCollapsed: false, CreateAutomationId(group));
				yield return (group, state);
			}
		}

		private HashSet<Group> GetGroups(IEnumerable<Property> properties)
		{
			// Ungrouped properties map to NoGroup. Each group is then expanded into its ancestor
			// chain, and the HashSet keeps shared ancestors once.
			return (from x in properties
				select _metainfoManager.GetDescriptor(x).Group ?? Group.NoGroup).SelectMany(FlattenGroupHierarchy).ToHashSet();
		}

		/// <summary>
		/// Yields the given group first, then each Parent up to the root. A null group yields
		/// nothing.
		/// </summary>
		private static IEnumerable<Group> FlattenGroupHierarchy(Group? group)
		{
			Group current = group;
			while ((object)current != null)
			{
				yield return current;
				current = current.Parent;
			}
		}

		private static string CreateAutomationId(Group group) => "pg_group_" + HashId.Encode(group);

		/// <summary>
		/// Stores the result only under the ValuePreview key of the property's validation and
		/// leaves the value alone. A property not in the state is ignored.
		/// </summary>
		private static State InvokePropertyValidated(State state, PropertyValidatedAction propertyValidatedAction)
		{
			Property property = propertyValidatedAction.Property;
			if (state.Properties.TryGetValue(property, out var propertyState))
			{
				PropertyValidation validation = propertyState.Validation.Set(PropertyValidation.ValuePreview, propertyValidatedAction.Validation);
				propertyState = propertyState.WithValidation(validation);
				ImmutableDictionary<Property, PropertyState> properties = state.Properties.SetItem(property, propertyState);
				return state.WithProperties(properties);
			}
			return state;
		}

		private State InvokePropertyValueChanged(State state, PropertyValueChangedAction propertyValueChangedAction)
		{
			Property property = propertyValueChangedAction.Property;
			// The single edited value is repeated once per selected object, so SetValues writes
			// the same value to each.
			object[] values = Enumerable.Repeat(propertyValueChangedAction.Value, state.Objects.Count).ToArray();
			return SetValues(state, property, values);
		}

		private State InvokePropertyValuesChanged(State state, PropertyValuesChangedAction propertyValuesChangedAction)
		{
			Property property = propertyValuesChangedAction.Property;
			object[] values = propertyValuesChangedAction.Values;
			return SetValues(state, property, values);
		}

		private State SetValues(State state, Property property, object[] values)
		{
			// A count mismatch throws before any event is raised or any object is touched.
			if (values.Length != state.Objects.Count)
			{
				throw new ArgumentException("Number of values must equal number of objects.", "values");
			}
			DataAccessContext context = DataAccessContext.Create(state, _dataAccessManager, includeNotActiveProperty: false);
			// PropertyChanging is raised before validation, so it fires even when a value is then
			// rejected.
			_eventDispatcher.RaisePropertyChanging(context, property, values);
			List<object> newObjects = new List<object>(state.Objects.Count);
			List<Property> changedProperties = new List<Property> { property };
			// All values are validated before any write. On the first invalid one,
			// DoPropertyValidation raises ValidationFailed, and the edited property's validation
			// is cleared with objects and values left as they were. The indexer requires the
			// property to be in the state.
			foreach (object value in values)
			{
				if (!DoPropertyValidation(context, property, value))
				{
					PropertyState propertyState = state.Properties[property].WithValidation(PropertyValidation.Empty);
					return state.WithProperties(state.Properties.SetItem(property, propertyState));
				}
			}
			// Becomes true when any set requests a full refresh or returns a different instance,
			// and stays true for the remaining objects.
			bool refreshAll = false;
			for (int i = 0; i < state.Objects.Count; i++)
			{
				object selectedObject = state.Objects[i];
				object newValue = values[i];
				SetResult setResult = _dataAccessManager.Set(context, selectedObject, property, newValue);
				refreshAll = refreshAll || setResult.RefreshAll;
				// A null Instance keeps the original object. A different instance takes its place
				// at the same index, so newObjects stays aligned with values.
				if (setResult.Instance != null)
				{
					object instance = setResult.Instance;
					if (instance != selectedObject)
					{
						_eventDispatcher.RaiseInstanceChanged(selectedObject, instance);
						refreshAll = true;
					}
					newObjects.Add(instance);
				}
				else
				{
					newObjects.Add(selectedObject);
				}
				// Side effects are collected only while no full refresh is pending. Any collected
				// earlier are discarded when refreshAll replaces the list.
				if (!refreshAll && setResult.SideEffects != null)
				{
					changedProperties.AddRange(setResult.SideEffects);
				}
			}
			// Called once per edit, after every object has been written.
			_dataAccessManager.OnSet(property);
			if (refreshAll)
			{
				// A full refresh re-reads every property in the state, including the edited one.
				changedProperties = state.Properties.Keys.ToList();
			}
			ImmutableDictionary<Property, PropertyState> properties = state.Properties;
			foreach (Property changedProperty in changedProperties)
			{
				// A side effect may name a property outside the common set; such a property has no
				// state to update and is skipped, while the rest of the update proceeds.
				if (!TryGetProperty(state, changedProperty, out var propertyState))
				{
					continue;
				}
				PropertyDescriptor descriptor = _metainfoManager.GetDescriptor(changedProperty);
				// Values are read from newObjects, so replaced instances are the ones read.
				PropertyValue propertyValue = GetPropertyValue(context, changedProperty, descriptor, newObjects);
				propertyState = propertyState.WithValue(propertyValue);
				// Side-effect properties are revalidated from their new value. The edited property
				// keeps its existing validation, such as a preview set by InvokePropertyValidated.
				if (property != changedProperty)
				{
					PropertyValidation validation = _validatorManager.ValidateValue(context, changedProperty, propertyValue);
					propertyState = propertyState.WithValidation(validation);
				}
				else
				{
					_logger.LogInformation($"User changed value of property '{descriptor.PropertyName}' to new value '{string.Join(", ", propertyValue.ObjectValues)}'.");
				}
				properties = properties.SetItem(changedProperty, propertyState);
			}
			// Objects are replaced only after every changed property has been recomputed from
			// newObjects.
			state = state.WithProperties(properties).WithObjects(newObjects);
			context = context.WithState(state);
			// Mutators run once per changed property, in list order, each seeing the state left by
			// the previous one.
			foreach (Property changedProperty in changedProperties)
			{
				state = _mutatorManager.MutateOnPropertyChanged(context, changedProperty);
				context = context.WithState(state);
			}
			// After per-property mutators come values-set mutators, then global validation, then
			// the validation-failed and data-changed events, in that order.
			state = _mutatorManager.MutateOnValuesSet(context);
			context = context.WithState(state);
			state = _validatorManager.ValidateGlobal(context);
			context = context.WithState(state);
			TryRaiseValidationFailed(context);
			_eventDispatcher.RaiseDataChanged(context, changedProperties);
			return context.State;
		}

		private bool DoPropertyValidation(DataAccessContext context, Property property, object value)
		{
			// The same per-value validator is used for side-effect properties in SetValues, so an
			// edited value and its side effects are judged alike.
			PropertyValidation propertyValidation = _validatorManager.ValidateValue(context, property, value);
			if (!propertyValidation.IsValid)
			{
				(Property, PropertyValidation)[] failedValidations = new(Property, PropertyValidation)[1] { (property, propertyValidation) };
				_eventDispatcher.RaiseValidationFailed(context, failedValidations);
				return false;
			}
			return true;
		}

		private void TryRaiseValidationFailed(PropertyServiceContext context)
		{
			// Collects every property that is invalid after global validation, not only those
			// changed by this edit.
			List<(Property, PropertyValidation)> failedValidations = (from x in context.State.Properties
															where !x.Value.Validation.IsValid
															select (x.Key, x.Value.Validation)).ToList();
			// The event is raised only when at least one property is invalid.
			if (failedValidations.Count != 0)
			{
				_eventDispatcher.RaiseValidationFailed(context, failedValidations);
			}
		}

		/// <summary>
		/// A thin wrapper over TryGetValue; on a miss, propertyState is left at its default.
		/// </summary>
		internal static bool TryGetProperty(State state, Property property, out PropertyState propertyState)
		{
			if (!state.Properties.TryGetValue(property, out propertyState))
			{
				return false;
			}
			return true;
		}
	}
}
