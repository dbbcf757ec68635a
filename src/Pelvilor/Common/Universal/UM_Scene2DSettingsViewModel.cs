/*
 * Copies nine layer flags from a UM_Scene2DSettings object into fields and back out through
 * GetData. Each flag property except NonConfirmStruts stores its value and then calls
 * InvokeChangedEvent, which notifies subscribers with no arguments. Build the object from saved
 * data first and subscribe afterwards; later assignments through the properties then notify the
 * view.
 */
using System;
using Pelvilor.DataModel.Universal;
using Pelvilor.Resources;

namespace Pelvilor.Common.Universal
{
    /// <summary>
    /// Holds the on/off state of the 2D diagram layers. Setters raise Scene2DSettingsChangedEvent,
    /// so the view redraws.
    /// </summary>
    public class UM_Scene2DSettingsViewModel
    {
        /// <summary>
        /// Defaults are used by the parameterless constructor. The data constructor replaces all of
        /// them.
        /// </summary>
        private bool _LoadWidth = true;
        private bool _Dimensions = true;
        private bool _Symbols = true;
        /// <summary>
        /// _LoadArea, _Connections, _Struts and _PointForce have no initializer, so they start
        /// false.
        /// </summary>
        private bool _LoadArea;
        private bool _Connections;
        private bool _ConnectionsRec = true;
        private bool _Struts;
        private bool _PointForce;

        /// <summary>
        /// Keeps the field defaults: LoadWidth, Dimensions, Symbols and ConnectionsRec on, the
        /// other four flags off, NonConfirmStruts false.
        /// </summary>
        public UM_Scene2DSettingsViewModel()
        {

        }
        public UM_Scene2DSettingsViewModel(UM_Scene2DSettings data)
        {
            // The fields are written directly, not through the setters, so loading saved data
            // raises no Scene2DSettingsChangedEvent. A null data argument throws
            // NullReferenceException here.
            _LoadWidth = data.LoadWidth;
            _Dimensions = data.Dimensions;
            _Symbols = data.Symbols;
            _LoadArea = data.LoadArea;
            _Connections = data.Connections;
            _ConnectionsRec = data.ConnectionsRec;
            _Struts = data.Struts;
            _PointForce = data.PointForce;
            // Assigned through its auto-property, which raises no event.
            NonConfirmStruts = data.NonConfirmStruts;
        }

        /// <summary>
        /// Returns a new settings object each time, so later edits do not change the returned copy.
        /// </summary>
        public UM_Scene2DSettings GetData()
        {
            // Reads through the getters, which return the backing fields unchanged.
            return new UM_Scene2DSettings()
            {
                LoadWidth = LoadWidth,
                Dimensions = Dimensions,
                Symbols = Symbols,
                LoadArea = LoadArea,
                Connections = Connections,
                ConnectionsRec=ConnectionsRec,
                Struts = Struts,
                PointForce = PointForce,
                NonConfirmStruts = NonConfirmStruts
            };
        }

        public bool Dimensions
        {
            get => _Dimensions;
            // No equality check: assigning the current value again still raises the event. The
            // same holds for every other notifying setter.
            set
            {
                _Dimensions = value;
                InvokeChangedEvent();
            }
        }
        public bool LoadArea
        {
            get => _LoadArea;
            set
            {
                _LoadArea = value;
                InvokeChangedEvent();
            }
        }
        public bool LoadWidth
        {
            get => _LoadWidth;
            set
            {
                _LoadWidth = value;
                InvokeChangedEvent();
            }
        }

        public bool Symbols
        {
            get => _Symbols;
            set
            {
                _Symbols = value;
                InvokeChangedEvent();
            }
        }

        public bool Connections
        {
            get => _Connections;
            set
            {
                _Connections = value;
                InvokeChangedEvent();
            }
        }
        public bool ConnectionsRec
        {
            get => _ConnectionsRec;
            set
            {
                _ConnectionsRec = value;
                InvokeChangedEvent();
            }
        }
        public bool Struts
        {
            get => _Struts;
            set
            {
                _Struts = value;
                InvokeChangedEvent();
            }
        }

        /// <summary>
        /// Plain auto-property: a change here raises no event.
        /// </summary>
        public bool NonConfirmStruts { get; set; }

        public bool PointForce
        {
            get => _PointForce;
            set
            {
                _PointForce = value;
                InvokeChangedEvent();
            }
        }

        /// <summary>
        /// The event carries no data, so a handler must read the properties it needs.
        /// </summary>
        public event Action Scene2DSettingsChangedEvent;
        /// <summary>
        /// internal, so code in the same assembly can raise a notification without changing a flag.
        /// </summary>
        internal void InvokeChangedEvent()
        {
            // The null-conditional call does nothing when no handler is attached, so a setter then
            // only stores its value.
            Scene2DSettingsChangedEvent?.Invoke();
        }
    }
}
