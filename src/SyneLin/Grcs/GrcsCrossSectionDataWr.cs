/*
 * Adapts GrcsCrossSectionData to the DiWrapper base by using its __internalid as the ID, copying
 * five of its fields between instances, and exposing the scene's centre of gravity as Cgx and Cgy.
 */
using System.Linq;
using System.Linq.Expressions;
using SyneLin.WsLibCssService.Grcs;
using SyneLin.WsLibCssService.SceneDrw2D.Base;
using SyneLin.WsLibCssService.SceneDrw2D.Geometries2D;
using Unity;

namespace SyneLin.Grcs
{
    public class GrcsCrossSectionDataWr : Common.DiWrapper< GrcsCrossSectionData >
    {
        [InjectionConstructor]
        public GrcsCrossSectionDataWr(IUnityContainer unity) : base(unity)
        {
        }
        public override int GetID(GrcsCrossSectionData from) => (from.__internalid);
        public override void SetID(GrcsCrossSectionData to, int id) => (to.__internalid) = id;
        /// <summary>
        /// Copy also carries __internalid across, so the target ends up with the same ID the source
        /// reports through GetID.
        /// </summary>
        public override void Copy(GrcsCrossSectionData from, GrcsCrossSectionData to)
        {
            (to.ExposedConcrete) = (from.ExposedConcrete);
            (to.RebarElements) = (from.RebarElements);
            (to.ReinforType) = (from.ReinforType);
            (to.Scene) = (from.Scene);
            (to.__internalid) = (from.__internalid);
        }
        /// <summary>
        /// Cgx and Cgy go through Value and its Scene on every access, so they follow whatever
        /// scene is wrapped at that moment.
        /// </summary>
        public double Cgx => Value.Scene.CenterOfGravity.X;
        public double Cgy => Value.Scene.CenterOfGravity.Y;
    }
}
