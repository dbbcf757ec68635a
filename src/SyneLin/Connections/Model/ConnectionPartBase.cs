/*
 * Holds the identity and analysis state of a connection part. Once Parameters is set to an object
 * implementing IConnectionPartData, OperationId reads and writes go to that object and Name can
 * fall back to its name. Every other value lives in local fields. The IModelItem and IComparable
 * members throw NotSupportedException, except the IModelItem.Id getter, which derives its value
 * from GetModelItemTag.
 */
using CI.DataModel;
using SyneLin.Connections.Data;
using System;
using System.Diagnostics;

namespace SyneLin.Connections.Model
{
    [DebuggerDisplay("{Name}")]
    public class ConnectionPartBase : IConnectionPart, IModelItem, IComparable
    {
        private object _parameters;
        private IConnectionPartData _data;
        private int _operationSubId;
        private bool _isValidForAnalysis;
        private int _operationId;
        private string _name;
        private int _uniqueId;
        private int _id;

        /// <summary>
        /// A new part is valid for analysis until a caller sets IsValidForAnalysis to false.
        /// </summary>
        protected ConnectionPartBase()
        {
            _isValidForAnalysis = true;
        }

        public bool IsValidForAnalysis
        {
            get
            {
                return _isValidForAnalysis;
            }
            set
            {
                _isValidForAnalysis = value;
            }
        }

        /// <summary>
        /// The backing store depends on whether data is attached. A value set before Parameters
        /// holds IConnectionPartData stays in _operationId and is hidden once data is attached. For
        /// example, set 5, attach data whose OperationId is 2, and the getter returns 2.
        /// </summary>
        public int OperationId
        {
            get
            {
                if (_data != null)
                {
                    return _data.OperationId;
                }
                else
                {
                    return _operationId;
                }
            }
            internal set
            {
                if (_data != null)
                {
                    _data.OperationId = value;
                }
                else
                {
                    _operationId = value;
                }
            }
        }

        /// <summary>
        /// Unlike OperationId, the sub-id is always kept locally and never read from the attached
        /// data.
        /// </summary>
        public int OperationSubId
        {
            get
            {
                return _operationSubId;
            }
            internal set
            {
                _operationSubId = value;
            }
        }

        public int UniqueId
        {
            get
            {
                return _uniqueId;
            }
            set
            {
                _uniqueId = value;
            }
        }

        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        /// <summary>
        /// Setting Parameters also re-caches _data. A null value, or one that does not implement
        /// IConnectionPartData, clears _data, so OperationId and Name revert to their local fields.
        /// </summary>
        public object Parameters
        {
            get { return _parameters; }
            set
            {
                _parameters = value;
                _data = _parameters as IConnectionPartData;
            }
        }

        /// <summary>
        /// An explicit name wins, then the attached data's name, then an empty string. Setting null
        /// restores the fallback.
        /// </summary>
        public virtual string Name
        {
            get
            {
                if (_name != null) return _name;
                else if (_data != null) return _data.Name;
                return string.Empty;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// These explicit IModelItem members are not supported and throw when called through the
        /// interface.
        /// </summary>
        Guid IModelItem.ContainerID => throw new System.NotSupportedException();

        int IModelItem.Id
        {
            get => this.GetModelItemTag();
            set => throw new System.NotSupportedException();
        }

        void IModelItem.Modify()
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Extension point with base empty functionality.
        /// </summary>
        public void NotifyAllChanges()
        {
        }

        /// <summary>
        /// Calling CompareTo through IComparable, as a non-generic sort does, throws
        /// NotSupportedException.
        /// </summary>
        int System.IComparable.CompareTo(object obj)
        {
            throw new System.NotSupportedException();
        }
    }
}
