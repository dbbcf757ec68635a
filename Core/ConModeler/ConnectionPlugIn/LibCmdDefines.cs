using System;
using CI.StructModel.Structure;
using ConModeler.Properties;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The choices the library commands' properties offer.
    /// </summary>
    public static class LibCmdDefines
    {
        /// <summary>A member, or a plate of a member.</summary>
        public static RequiredPartTypeDescritionArray BeamPlateLst => new RequiredPartTypeDescritionArray
        {
            Items = new[]
            {
                new RequiredPartTypeDescrition(RequiredPartType.Beam, Resources.PartType_Beam),
                new RequiredPartTypeDescrition(RequiredPartType.PlateOfBeam, Resources.PartType_PlateOfBeam),
            },
        };

        /// <summary>The kinds of a lateral-torsional restraint.</summary>
        public static RestraintType[] LTRestraintTypeDefine => Enum.GetValues<RestraintType>();

        /// <summary>The kinds of support in one direction (each once).</summary>
        public static SupportTypeInDirrection[] LTRSupportTypeDirectionDefine => new[] { SupportTypeInDirrection.Free, SupportTypeInDirrection.Rigid, SupportTypeInDirrection.Flexible };

        /// <summary>The shapes of a negative volume.</summary>
        public static SyneLin.Connections.Data.NvolType[] NegativeVolumeTypeDefine => Enum.GetValues<SyneLin.Connections.Data.NvolType>();
    }
}
