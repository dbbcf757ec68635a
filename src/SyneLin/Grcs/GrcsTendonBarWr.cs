/*
 * Adapts a GrcsTendonBar service object to the DiWrapper base so the rest of the program can read,
 * edit and duplicate tendon bars. The identity hooks and Copy let the base class work with raw bar
 * objects, while the properties act on the wrapped instance held in myValue. Every property setter
 * writes straight into that instance and then calls UpdateUi.
 */
namespace SyneLin.Grcs
{
    using Common;

    public class GrcsTendonBarWr:
        DiWrapper<WsLibCssService.Grcs.GrcsTendonBar>
    {
        /// <summary>
        /// Unity uses this constructor when resolving the wrapper; the container is passed on to
        /// the base class.
        /// </summary>
        [Unity.InjectionConstructor]
        public GrcsTendonBarWr(Unity.IUnityContainer unity) : base(unity)
        {
        }
        /// <summary>
        /// The ID is stored in the bar's m_iID field, so GetID and SetID read and write that one
        /// field.
        /// </summary>
        public override int GetID(WsLibCssService.Grcs.GrcsTendonBar from)
            => from.m_iID;
        public override void SetID(WsLibCssService.Grcs.GrcsTendonBar to, int id)
            => to.m_iID = id;
        /// <summary>
        /// Field-by-field copy that overwrites each listed member of the target with the source's
        /// value.
        /// </summary>
        public override void Copy(WsLibCssService.Grcs.GrcsTendonBar from,
            WsLibCssService.Grcs.GrcsTendonBar to)
        {
            to.m_iID = from.m_iID;
            to.Type = from.Type;
            to.CsehaID = from.CsehaID;
            to.LayerName = from.LayerName;
            to.m_iMaterialID = from.m_iMaterialID;
            // The center goes through Clone instead of a reference assignment, so a later X or Y
            // edit on one bar is not routed through the other bar's center.
            to.m_Center = from.m_Center.Clone();
            to.m_dR = from.m_dR;
            to.m_dThickness = from.m_dThickness;
            to.m_iNumStrandsInTendon = from.m_iNumStrandsInTendon;
            to.PrestressingOrder = from.PrestressingOrder;
            to.m_eDefType = from.m_eDefType;
            to.m_dInclinationXZ = from.m_dInclinationXZ;
            to.m_dInclinationXY = from.m_dInclinationXY;
            to.m_bPostTensioned = from.m_bPostTensioned;
            to.m_iLayerID = from.m_iLayerID;
        }
        #region Properties

        /// <summary>
        /// Setters do no validation or equality check, so assigning the current value still calls
        /// UpdateUi.
        /// </summary>
        public int MaterialId
        {
            get => myValue.m_iMaterialID;
            set
            {
                myValue.m_iMaterialID = value;
                UpdateUi();
            }
        }
        /// <summary>
        /// X and Y change the existing center object in place rather than replacing it.
        /// </summary>
        public double X
        {
            get => myValue.m_Center.X;
            set
            {
                myValue.m_Center.X = value;
                UpdateUi();
            }
        }
        public double Y
        {
            get => myValue.m_Center.Y;
            set
            {
                myValue.m_Center.Y = value;
                UpdateUi();
            }
        }
        public int NumStrandsInTendon
        {
            get => myValue.m_iNumStrandsInTendon;
            set
            {
                myValue.m_iNumStrandsInTendon = value;
                UpdateUi();
            }
        }
        public int PrestressingOrder
        {
            get => myValue.PrestressingOrder;
            set
            {
                myValue.PrestressingOrder = value;
                UpdateUi();
            }
        }
        public double InclinationXZ
        {
            get => myValue.m_dInclinationXZ;
            set
            {
                myValue.m_dInclinationXZ = value;
                UpdateUi();
            }
        }
        public double InclinationXY
        {
            get => myValue.m_dInclinationXY;
            set
            {
                myValue.m_dInclinationXY = value;
                UpdateUi();
            }
        }
        public bool IsPostTensioned
        {
            get => myValue.m_bPostTensioned;
            set
            {
                myValue.m_bPostTensioned = value;
                UpdateUi();
            }
        }

        /// <summary>
        /// Stored in m_iLayerID, which Copy also carries over alongside LayerName.
        /// </summary>
        public int LayerId
        {
            get => myValue.m_iLayerID;
            set
            {
                myValue.m_iLayerID = value;
                UpdateUi();
            }
        }

        #endregion
    }
}
