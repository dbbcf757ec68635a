/*
 * Derives the weld measurements that detailing constraints and checks read, from one weld and its
 * check result. Every property is recomputed from the weld on each read, so nothing is cached.
 * Several of them index the first two connected parts, so the weld needs at least two.
 */
using CI.Geometry3D;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using System;
using System.Linq;

namespace PrideZa.ConnectionCheck.Detailing.Data
{
    public class WeldDetailingData : IWeldDetailingData
    {
        private IOpenWeld Weld { get; }

        private IBaseCheckResData BaseCheckResData { get; }

        public WeldDetailingData(IOpenWeld weld, IBaseCheckResData baseCheckResData)
        {
            Weld = weld;
            BaseCheckResData = baseCheckResData;
        }

        public double ThroatSize
        {
            get
            {
                // Non-PJP welds return Size as the throat. PJP welds scale it by √2; for example,
                // 0.005 gives about 0.00707.
                if (!Weld.WeldType.IsPJP())
                {
                    return Weld.Size;
                }
                else
                {
                    return Weld.Size * Math.Sqrt(2);
                }
            }
        }
        public double LegSize
        {
            get
            {
                // Always Size times √2, whatever the weld type.
                return Weld.Size * Math.Sqrt(2);
            }
        }

        public double ConnPartsMinThickness
        {
            get
            {
                return GetConnectedPartsMinThickness();
            }
        }

        public double ConnPartsMaxThickness 
        { 
            get 
            {
                return GetConnectedPartsMaxThickness();
            }
        }

        public double WeldLength
        {
            get
            {
                return GetWeldLength();
            }
        }

        public double ThicknessOfPlateConnectedByEdge
        {
            get
            {
                return GetThicknessOfPlateConnectedByEdge();
            }
        }

        public bool IsWeldUsedInLapJoint
        {
            get
            {
                return GetInformationIfWeldIsUsedInLapJoint();
            }
        }

        public bool IsWeldCircular
        {
            get
            {
                return GetInformationIfWeldIsCircular();
            }
        }

        public WeldTypeCode WeldTypeCode
        {
            get
            {
                return Weld.WeldType;
            }
        }

        /// <summary>
        /// Get thickness of thinest connected part
        /// </summary>
        private double GetConnectedPartsMinThickness()
        {
            // Min here, and Max below, throw InvalidOperationException when the weld has no
            // connected parts.
            return Weld.ConnectedParts.Min(p => p.Thickness);
        }

        /// <summary>
        /// Get thickness of thickest connected part
        /// </summary>
        private double GetConnectedPartsMaxThickness()
        {
            return Weld.ConnectedParts.Max(p => p.Thickness);
        }

        /// <summary>
        /// Check if weld  is used in lap joint
        /// </summary>
        private bool GetInformationIfWeldIsUsedInLapJoint()
        {
            // Welds flagged CopedFlatBar are never treated as lap joints.
            if (!Weld.WeldType.HasFlag(WeldTypeCode.CopedFlatBar))
            {
                // Both of the first two connected parts must be plates; otherwise the result is
                // false.
                if(Weld.ConnectedParts[0] is IPlate plateConnection && Weld.ConnectedParts[1] is IPlate plate)
                {
                    // A second plate whose assembly is a hollow-section beam is excluded, even if
                    // the plates are parallel.
                    if(plate.Assembly is IConnectedBeam beam && beam.IsHollowSection())
                    {
                        return false;
                    }
                    // It is a lap joint when the two plates' local Z axes are collinear within
                    // 0.001.
                    return GeomOperation.IsCollinear(plateConnection.LCS.AxisZ, plate.LCS.AxisZ, 0.001);
                }
            }

            return false;
        }

        /// <summary>
        /// Get thickness of the plate that is connected by the edge (edge welded plate)
        /// </summary>
        private double GetThicknessOfPlateConnectedByEdge()
        {
            // Relies on connected-part order: index 1 is taken as the edge-welded plate.
            return Weld.ConnectedParts[1].Thickness;
        }

        private double GetWeldLength()
        {
            // Throws InvalidCastException if the check result is not an IWeldCheckResData.
            var weldCheckResData = (IWeldCheckResData) BaseCheckResData;
            return weldCheckResData.Length;
        }

        private bool GetInformationIfWeldIsCircular()
        {
            // True if any connected part is a plate whose PartType is Circular.
            return Weld.ConnectedParts.Any(p =>
                p is IPlate plate && plate.PartType == PartType.Circular);
        }
    }
}
