/*
 * Base for connectors placed either by two grid lines or by explicit coordinates; the constructor
 * used decides which source PositionInGrid reads. Operation ids, length, identity and analysis
 * validity are plain settable state. The interface members adapt this state: Properties is exposed
 * as ConnectorProperties, and the 2D position is lifted to 3D. Clone makes a shallow copy, so
 * clones share the grid line and property objects.
 */
using System.Windows;

using CI.Geometry2D;

using System.Windows.Media.Media3D;

namespace SyneLin.Connections.Model
{
    public abstract class ConnectorBase : IConnector
    {
        #region Attributes
        private IConnectorGridLine _line1;
        private IConnectorGridLine _line2;
        private double _x;
        private double _y;
        private bool _isValidForAnalysis;

        private int _operationId;
        private int _operationSubId;
        private double _length;
        #endregion

        #region Constructors

        protected ConnectorBase(IConnectorProperties connectorProperties, IConnectorGridLine line1, IConnectorGridLine line2)
        {
            Properties = connectorProperties;
            _line1 = line1;
            _line2 = line2;
            _isValidForAnalysis = true;
        }

        protected ConnectorBase(IConnectorProperties connectorProperties, double x, double y)
        {
            Properties = connectorProperties;
            _x = x;
            _y = y;
            _isValidForAnalysis = true;
        }
        #endregion

        #region IConnectorInternal
        public int OperationId
        {
            get { return _operationId; }
            set { _operationId = value; }
        }

        public int OperationSubId
        {
            get { return _operationSubId; }
            set { _operationSubId = value; }
        }

        public double Length
        {
            get { return _length; }
            set
            {
                _length = value;
            }
        }
        #endregion

        #region IConnector - interface
        /// <summary>
        /// Gets the position in the grid (Y, Z).
        /// </summary>
        public Point PositionInGrid
        {
            get
            {
                // Only _line1 selects grid-line placement. The horizontal value is the X of
                // _line2's curve point and the vertical value is the Y of _line1's. For example, a
                // _line2 curve at (0.3, 0.9) and a _line1 curve at (0.1, 0.5) give (0.3, 0.5).
                if (_line1 != null)
                {
                    IdaComPoint2D tmp1 = _line2.GetCurve();
                    double y = tmp1.X;
                    IdaComPoint2D tmp2 = _line1.GetCurve();
                    return new Point(y, tmp2.Y);
                }
                else
                {
                    // This branch holds the coordinates passed to the second constructor. The
                    // grid-line constructor leaves them at zero.
                    return new Point(_x, _y);
                }
            }
        }

        public IConnectorProperties Properties { get; set; }

        /// <summary>
        /// Returns null when Properties is some other IConnectorProperties implementation.
        /// </summary>
        ConnectorProperties IConnector.Properties => Properties as ConnectorProperties;

        /// <summary>
        /// The third coordinate is always zero, and PositionInGrid is evaluated once per axis.
        /// </summary>
        CI.Geometry3D.IPoint3D IConnector.PositionInGrid => new CI.Geometry3D.Point3D(PositionInGrid.X, PositionInGrid.Y, 0.0);

        /// <summary>
        /// MemberwiseClone copies references, so the grid lines and Properties are shared with the
        /// original.
        /// </summary>
        public virtual IConnector Clone() => (IConnector)MemberwiseClone();

        /// <summary>
        /// Returns no slotted hole and a size factor of 1.0 unless overridden.
        /// </summary>
        public virtual ISlottedHoleProperties GetSlottedHoleByPlateId(int plateId) => null;

        public virtual double GetMaxSlottedHoleSizeFactor() => 1.0;
        #endregion

        #region IConnectionPart - interface
        public int UniqueId { get; set; }
        public int Id { get; set; }

        public object Parameters { get; set; }

        public string Name { get; set; }

        public bool IsValidForAnalysis { get => _isValidForAnalysis; set => _isValidForAnalysis = value; }

        #endregion
    }
}
