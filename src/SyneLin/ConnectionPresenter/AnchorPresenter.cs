/*
 * Supplies the drawing parameters for an anchor, all taken from the anchor grid of the wrapped
 * AnchorVM. The anchor type chooses whether a head washer is drawn, what shape it has and its
 * half-size, and the bolt head itself is never drawn. A jam nut is added for grouted base plates,
 * and a hook for hooked studs. The fastener coordinate system is the grid LCS with every axis
 * reversed.
 */
using CI.Geometry3D;
using CI.GraphicModel.Strategy.PointStrategy;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace SyneLin.ConnectionPresenter
{
    public class AnchorPresenter : ConnectorPresenter, IAnchorAssemblyDrawStrategyData, IFastenerDrawStrategyData
    {
        private readonly AnchorVM anchorVM;

        public AnchorPresenter(IConnectionPresenterSetup connectionPresentSetup, AnchorVM anchor) : base(connectionPresentSetup, anchor)
        {
            // The same view model is also passed to the base, and this typed copy gives access to
            // the anchor grid.
            anchorVM = anchor;
        }

        /// <summary>
        /// Only cast-in washers, welded washers and headed studs get a head washer, so a hooked
        /// stud draws none.
        /// </summary>
        public override bool DrawHeadWasher
            => anchorVM.AnchorGrid.AnchorTypeData == AnchorType.CastInWasher
            || anchorVM.AnchorGrid.AnchorTypeData == AnchorType.WeldedWasher
            || anchorVM.AnchorGrid.AnchorTypeData == AnchorType.HeadedStud;

        public override bool DrawHead => false;

        /// <summary>
        /// Only welded washers are round, and headed studs and cast-in washers fall to Square.
        /// </summary>
        public override WasherShape HeadWasherShape =>
            anchorVM.AnchorGrid.AnchorTypeData == AnchorType.WeldedWasher ? WasherShape.Round : WasherShape.Square;

        public override double HeadWasherThickness => anchorVM.AnchorGrid.WasherPlateThickness;

        /// <summary>
        /// The value is half a size: the head diameter for headed studs, the plate size for washer
        /// types, otherwise the connector's washer diameter. For example, a 0.1 plate gives 0.05.
        /// </summary>
        public override double HeadWasherDimension
        {
            get
            {
                double perpWasherDimension;
                switch (anchorVM.AnchorGrid.AnchorTypeData)
                {
                    case AnchorType.HeadedStud:
                        perpWasherDimension = 0.5 * anchorVM.AnchorGrid.HeadedStudHeadDiameter;
                        break;
                    case AnchorType.CastInWasher:
                        perpWasherDimension = 0.5 * anchorVM.AnchorGrid.AnchorWasherPlateSize;
                        break;
                    case AnchorType.WeldedWasher:
                        // Half the plate size is used here, as for cast-in washers.
                        perpWasherDimension = 0.5 * anchorVM.AnchorGrid.AnchorWasherPlateSize;
                        break;
                    default:
                        perpWasherDimension = 0.5 * ConnectorVM.Connector.Properties.WasherDiameter;
                        break;
                }

                return perpWasherDimension;
            }
        }

        /// <summary>
        /// A jam nut needs a base plate with a grout contact, and headed studs never get one.
        /// </summary>
        public bool DrawJamNut => anchorVM.AnchorGrid.BasePlate != null
                                  && anchorVM.AnchorGrid.BasePlateContact != null
                                  && anchorVM.AnchorGrid.BasePlateContact.Type == BasePlateContactType.Grout
                                  && anchorVM.AnchorGrid.AnchorTypeData != AnchorType.HeadedStud;

        /// <summary>
        /// The nut sits at connector length plus grout thickness minus nut thickness, e.g. 0.3 +
        /// 0.03 - 0.02 = 0.31. It is 0 when there is no contact.
        /// </summary>
        public double JamNutPosition => anchorVM.AnchorGrid.BasePlateContact != null
            ? ConnectorVM.Connector.Length + anchorVM.AnchorGrid.BasePlateContact.Thickness - NutThickness
            : 0;

        public bool DrawHook => anchorVM.AnchorGrid.AnchorTypeData == AnchorType.HeadedHookedStud;

        public double AnchorHookLength => anchorVM.AnchorGrid.AnchorHookLength;

        public override IMatrix44 FastenerLCS
        {
            get
            {
                var contactLcs = ConnectorVM.Grid.LCS;
                //Change orientation - negative direction of all axes
                return new Matrix44(contactLcs.Origin, contactLcs.AxisX * -1, contactLcs.AxisY * -1, contactLcs.AxisZ * -1);

            }
        }

        /// <summary>
        /// The view model's inner shank length is added to the connector length.
        /// </summary>
        public override double InnerLengthOfShank => ConnectorVM.Connector.Length + ConnectorVM.InnerLengthOfShank;

        public double MandrelDiameter => anchorVM.AnchorGrid.ReinforcementMandrelDiameter;

        public double HookRotation
        {
            get
            {
                // The rotation is read only from properties that implement IHookProperties, and
                // other anchors report 0.
                if (anchorVM.Anchor.Properties is IHookProperties hookProperties)
                {
                    return hookProperties.HookRotation;
                }

                return 0;
            }
        }

    }
}
