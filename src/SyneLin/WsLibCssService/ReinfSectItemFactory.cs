/*
 * Maps fixed Guid identifiers to concrete reinforced-section item classes and builds a fresh
 * instance from an identifier. The static constructor fills one private dictionary once, before
 * the class is first used, and Create afterwards only reads it: it looks up the Type for a Guid
 * and instantiates it through its parameterless constructor. Unknown identifiers give null rather
 * than an exception, so callers must check the result. IsColumnTeplate does not touch the
 * dictionary and classifies an item that already exists by its base type.
 */
using System;
using System.Collections.Generic;
using SyneLin.WsBasicTypes;
using SyneLin.WsBaseCore;
using SyneLin.WsLibCssService.ReinforcedSection.Lib;

namespace SyneLin.WsLibCssService
{
    /// <summary>
    /// Static registry with no instances; its dictionary lives as long as the application domain
    /// that loaded it.
    /// </summary>
    public static class ReinfSectItemFactory 
    {
        /// <summary>
        /// Keyed by each item class's static ID, with the class to instantiate as the value. It is
        /// written only in the static constructor, so every later access is a read.
        /// </summary>
        private static Dictionary<Guid, Type> myDict;
        /// <summary>
        /// The runtime runs this once, before Create or IsColumnTeplate first executes.
        /// Dictionary.Add throws ArgumentException on a repeated key, so two classes sharing one ID
        /// would make type initialization fail, and every later use of this class would then throw
        /// TypeInitializationException.
        /// </summary>
        static ReinfSectItemFactory()
        {
            myDict = new Dictionary<Guid, Type>();
            // Each entry pairs a class's static ID with that same class. A section class can only
            // be produced by Create once a line like this exists for it, and pairing an ID with a
            // different class would make Create build that other class.
            myDict.Add(RectBeam2Cut.ID, typeof(RectBeam2Cut));
            myDict.Add(RectBeam4Cut.ID, typeof(RectBeam4Cut));
            myDict.Add(RectHollow2Cut.ID, typeof(RectHollow2Cut));
            myDict.Add(RectColumn2Cut.ID, typeof(RectColumn2Cut));
            myDict.Add(RectColumn2CutDist.ID, typeof(RectColumn2CutDist));
            myDict.Add(RectColumn2CutNearCorner.ID, typeof(RectColumn2CutNearCorner));

            // The order of registration has no effect on lookup. The blank-line groups only keep
            // related variants next to each other.
            myDict.Add(RectBeam2CutNonUniform.ID, typeof(RectBeam2CutNonUniform));
            myDict.Add(RectBeam4CutNonUniform.ID, typeof(RectBeam4CutNonUniform));
            // ZDown variants carry their own IDs and are separate keys from the classes without
            // that suffix, so each form must be registered on its own to be creatable.
            myDict.Add(RectBeam2CutZDown.ID, typeof(RectBeam2CutZDown));
            myDict.Add(RectBeam4CutZDown.ID, typeof(RectBeam4CutZDown));
            myDict.Add(RectHollow2CutZDown.ID, typeof(RectHollow2CutZDown));
            myDict.Add(RectColumn2CutZDown.ID, typeof(RectColumn2CutZDown));
            myDict.Add(RectColumn2CutDistZDown.ID, typeof(RectColumn2CutDistZDown));
            myDict.Add(RectColumn2CutNearCornerZDown.ID, typeof(RectColumn2CutNearCornerZDown));

            myDict.Add(RectBeam2CutNonUniformZDown.ID, typeof(RectBeam2CutNonUniformZDown));
            myDict.Add(RectBeam4CutNonUniformZDown.ID, typeof(RectBeam4CutNonUniformZDown));

            // The slab-related classes follow the same one-ID-per-class pattern, each paired with
            // its ZDown counterpart.
            myDict.Add(RectBeamSlabDist.ID, typeof(RectBeamSlabDist));
            myDict.Add(RectBeamSlabDistZDown.ID, typeof(RectBeamSlabDistZDown));

            myDict.Add(RectBeamSlabNumber.ID, typeof(RectBeamSlabNumber));
            myDict.Add(RectBeamSlabNumberZDown.ID, typeof(RectBeamSlabNumberZDown));

            myDict.Add(RectBeamSlabDistWithAdd.ID, typeof(RectBeamSlabDistWithAdd));
            myDict.Add(RectBeamSlabDistWithAddZDown.ID, typeof(RectBeamSlabDistWithAddZDown));

            // The trapezoid-sheet slab classes form four separate keys, so a stored ID for any one
            // of them maps back to exactly that class.
            myDict.Add(ReinfSectSlabOnTrapezoidSheet.ID, typeof(ReinfSectSlabOnTrapezoidSheet));
            myDict.Add(ReinfSectSlabOnTrapezoidSheetZDown.ID, typeof(ReinfSectSlabOnTrapezoidSheetZDown));
            myDict.Add(ReinfSectSlabOnTrapezoidSheetNeg.ID, typeof(ReinfSectSlabOnTrapezoidSheetNeg));
            myDict.Add(ReinfSectSlabOnTrapezoidSheetNegZDown.ID, typeof(ReinfSectSlabOnTrapezoidSheetNegZDown));

          

            // I-section classes are registered in the same way; if any of them shared an ID with a
            // rectangular class above, type initialization would fail at this point.
            myDict.Add(ISect2Cut.ID, typeof(ISect2Cut));
            myDict.Add(ISect4Cut.ID, typeof(ISect4Cut));
            myDict.Add(ISectHaunchFlange2Cut.ID, typeof(ISectHaunchFlange2Cut));

            myDict.Add(ISect2CutZDown.ID, typeof(ISect2CutZDown));
            myDict.Add(ISect4CutZDown.ID, typeof(ISect4CutZDown));
            myDict.Add(ISectHaunchFlange2CutZDown.ID, typeof(ISectHaunchFlange2CutZDown));

            myDict.Add(ISect2CutNonUniform.ID, typeof(ISect2CutNonUniform));
            myDict.Add(ISect4CutNonUniform.ID, typeof(ISect4CutNonUniform));
            myDict.Add(ISectHaunchFlange2CutNonUniform.ID, typeof(ISectHaunchFlange2CutNonUniform));

            myDict.Add(ISect2CutNonUniformZDown.ID, typeof(ISect2CutNonUniformZDown));
            myDict.Add(ISect4CutNonUniformZDown.ID, typeof(ISect4CutNonUniformZDown));
            myDict.Add(ISectHaunchFlange2CutNonUniformZDown.ID, typeof(ISectHaunchFlange2CutNonUniformZDown));


            // T-section entries are grouped by suffix rather than one class at a time. Only the ID
            // matters for lookup, not where the line sits.
            myDict.Add(TSectSimple.ID, typeof(TSectSimple));
            myDict.Add(TSect4Cut.ID, typeof(TSect4Cut));
            myDict.Add(TSectHaunchFlange2Cut.ID, typeof(TSectHaunchFlange2Cut));
            myDict.Add(TSectHaunchWall2Cut.ID, typeof(TSectHaunchWall2Cut));

            myDict.Add(TSectSimpleZDown.ID, typeof(TSectSimpleZDown));
            myDict.Add(TSect4CutZDown.ID, typeof(TSect4CutZDown));
            myDict.Add(TSect2CutNonUniformZDown.ID, typeof(TSect2CutNonUniformZDown));
            myDict.Add(TSect4CutNonUniformZDown.ID, typeof(TSect4CutNonUniformZDown));

            myDict.Add(TSect2CutNonUniform.ID, typeof(TSect2CutNonUniform));
            myDict.Add(TSect4CutNonUniform.ID, typeof(TSect4CutNonUniform));
            myDict.Add(TSectHaunchFlange2CutNonUniform.ID, typeof(TSectHaunchFlange2CutNonUniform));
            myDict.Add(TSectHaunchWall2CutNonUniform.ID, typeof(TSectHaunchWall2CutNonUniform));

            myDict.Add(TSectHaunchFlange2CutZDown.ID, typeof(TSectHaunchFlange2CutZDown));
            myDict.Add(TSectHaunchFlange2CutNonUniformZDown.ID, typeof(TSectHaunchFlange2CutNonUniformZDown));
            myDict.Add(TSectHaunchWall2CutZDown.ID, typeof(TSectHaunchWall2CutZDown));
            myDict.Add(TSectHaunchWall2CutNonUniformZDown.ID, typeof(TSectHaunchWall2CutNonUniformZDown));


            // The TSectRev classes are distinct keys from the TSect classes above, so an ID for
            // one never yields the other.
            myDict.Add(TSectRev2Cut.ID, typeof(TSectRev2Cut));
            myDict.Add(TSectRev4Cut.ID, typeof(TSectRev4Cut));
            myDict.Add(TSectRevHaunchFlange2Cut.ID, typeof(TSectRevHaunchFlange2Cut));
            myDict.Add(TSectRevHaunchWall2Cut.ID, typeof(TSectRevHaunchWall2Cut));

            myDict.Add(TSectRev2CutZDown.ID, typeof(TSectRev2CutZDown));
            myDict.Add(TSectRev4CutZDown.ID, typeof(TSectRev4CutZDown));
            myDict.Add(TSectRevHaunchFlange2CutZDown.ID, typeof(TSectRevHaunchFlange2CutZDown));
            myDict.Add(TSectRevHaunchWall2CutZDown.ID, typeof(TSectRevHaunchWall2CutZDown));

            myDict.Add(TSectRev2CutNonUniform.ID, typeof(TSectRev2CutNonUniform));
            myDict.Add(TSectRev4CutNonUniform.ID, typeof(TSectRev4CutNonUniform));
            myDict.Add(TSectRevHaunchFlange2CutNonUniform.ID, typeof(TSectRevHaunchFlange2CutNonUniform));
            myDict.Add(TSectRevHaunchWall2CutNonUniform.ID, typeof(TSectRevHaunchWall2CutNonUniform));

            myDict.Add(TSectRev2CutNonUniformZDown.ID, typeof(TSectRev2CutNonUniformZDown));
            myDict.Add(TSectRev4CutNonUniformZDown.ID, typeof(TSectRev4CutNonUniformZDown));
            myDict.Add(TSectRevHaunchFlange2CutNonUniformZDown.ID, typeof(TSectRevHaunchFlange2CutNonUniformZDown));
            myDict.Add(TSectRevHaunchWall2CutNonUniformZDown.ID, typeof(TSectRevHaunchWall2CutNonUniformZDown));

            // Chamfer variants, including the VarB forms, are each registered on their own; there
            // is no fallback from one variant to another.
            myDict.Add(TChamfer1Sect2Cut.ID, typeof(TChamfer1Sect2Cut));
            myDict.Add(TChamfer1Sect2CutVarB.ID, typeof(TChamfer1Sect2CutVarB));
            myDict.Add(TChamfer1Sect2CutNonUniform.ID, typeof(TChamfer1Sect2CutNonUniform));
            myDict.Add(TChamfer1Sect2CutVarBNonUniform.ID, typeof(TChamfer1Sect2CutVarBNonUniform));
            myDict.Add(TChamfer1Sect2CutZDown.ID, typeof(TChamfer1Sect2CutZDown));
            myDict.Add(TChamfer1Sect2CutVarBZDown.ID, typeof(TChamfer1Sect2CutVarBZDown));
            myDict.Add(TChamfer1Sect2CutNonUniformZDown.ID, typeof(TChamfer1Sect2CutNonUniformZDown));
            myDict.Add(TChamfer1Sect2CutVarBNonUniformZDown.ID, typeof(TChamfer1Sect2CutVarBNonUniformZDown));


            myDict.Add(TChamfer2Sect2Cut.ID, typeof(TChamfer2Sect2Cut));
            myDict.Add(TChamfer2Sect2CutNonUniform.ID, typeof(TChamfer2Sect2CutNonUniform));
            myDict.Add(TChamfer2Sect2CutZDown.ID, typeof(TChamfer2Sect2CutZDown));
            myDict.Add(TChamfer2Sect2CutNonUniformZDown.ID, typeof(TChamfer2Sect2CutNonUniformZDown));

            myDict.Add(TTSect4Cut.ID, typeof(TTSect4Cut));
            myDict.Add(TTSect4CutNonUniform.ID, typeof(TTSect4CutNonUniform));
            myDict.Add(TTSect4CutZDown.ID, typeof(TTSect4CutZDown));
            myDict.Add(TTSect4CutNonUniformZDown.ID, typeof(TTSect4CutNonUniformZDown));
            


            // Circular and oval column classes are registered the same way as the others.
            myDict.Add(OShapeColumn2Cut.ID, typeof(OShapeColumn2Cut));
            myDict.Add(OHollowShapeColumn2Cut.ID, typeof(OHollowShapeColumn2Cut));

            myDict.Add(OShapeColumn2CutZDown.ID, typeof(OShapeColumn2CutZDown));
            myDict.Add(OHollowShapeColumn2CutZDown.ID, typeof(OHollowShapeColumn2CutZDown));
            
            myDict.Add(OvalShapeColumn2Cut.ID, typeof(OvalShapeColumn2Cut));
            myDict.Add(OvalShapeColumn2CutZDown.ID, typeof(OvalShapeColumn2CutZDown));
          


            

            // L-shape classes come in Right/Left and Down/Up forms. Each combination needs its own
            // line, because the lookup matches exact IDs only.
            myDict.Add(LShapeRightDown2Cut.ID, typeof(LShapeRightDown2Cut));
            myDict.Add(LShapeRightUp2Cut.ID, typeof(LShapeRightUp2Cut));
            myDict.Add(LShapeRightDown2CutNonUniform.ID, typeof(LShapeRightDown2CutNonUniform));
            myDict.Add(LShapeRightUp2CutNonUniform.ID, typeof(LShapeRightUp2CutNonUniform));

            myDict.Add(LShapeRightDown2CutZDown.ID, typeof(LShapeRightDown2CutZDown));
            myDict.Add(LShapeRightUp2CutZDown.ID, typeof(LShapeRightUp2CutZDown));
            myDict.Add(LShapeRightDown2CutNonUniformZDown.ID, typeof(LShapeRightDown2CutNonUniformZDown));
            myDict.Add(LShapeRightUp2CutNonUniformZDown.ID, typeof(LShapeRightUp2CutNonUniformZDown));



            myDict.Add(LShapeLeftDown2Cut.ID, typeof(LShapeLeftDown2Cut));
            myDict.Add(LShapeLeftUp2Cut.ID, typeof(LShapeLeftUp2Cut));
            myDict.Add(LShapeLeftDown2CutNonUniform.ID, typeof(LShapeLeftDown2CutNonUniform));
            myDict.Add(LShapeLeftUp2CutNonUniform.ID, typeof(LShapeLeftUp2CutNonUniform));

            myDict.Add(LShapeLeftDown2CutZDown.ID, typeof(LShapeLeftDown2CutZDown));
            myDict.Add(LShapeLeftUp2CutZDown.ID, typeof(LShapeLeftUp2CutZDown));
            myDict.Add(LShapeLeftDown2CutNonUniformZDown.ID, typeof(LShapeLeftDown2CutNonUniformZDown));
            myDict.Add(LShapeLeftUp2CutNonUniformZDown.ID, typeof(LShapeLeftUp2CutNonUniformZDown));
            

            // The trapezoid, S, Z and U shape groups below also pair every class with its own ID.
            myDict.Add(TrapezoidShape2Cut.ID, typeof(TrapezoidShape2Cut));
            myDict.Add(TrapezoidShape2CutNonUniform.ID, typeof(TrapezoidShape2CutNonUniform));
            myDict.Add(TrapezoidShape2CutZDown.ID, typeof(TrapezoidShape2CutZDown));
            myDict.Add(TrapezoidShape2CutNonUniformZDown.ID, typeof(TrapezoidShape2CutNonUniformZDown));

            myDict.Add(SShape2Cut.ID, typeof(SShape2Cut));
            myDict.Add(SShape2CutNonUniform.ID, typeof(SShape2CutNonUniform));
            myDict.Add(SShape2CutZDown.ID, typeof(SShape2CutZDown));
            myDict.Add(SShape2CutNonUniformZDown.ID, typeof(SShape2CutNonUniformZDown));



            myDict.Add(ZShape2Cut.ID, typeof(ZShape2Cut));
            myDict.Add(ZShape2CutNonUniform.ID, typeof(ZShape2CutNonUniform));
            myDict.Add(ZShape2CutZDown.ID, typeof(ZShape2CutZDown));
            myDict.Add(ZShape2CutNonUniformZDown.ID, typeof(ZShape2CutNonUniformZDown));

            // This is the last group registered. After the constructor returns, no further entries
            // are added anywhere in this class.
            myDict.Add(UShape4Cut.ID, typeof(UShape4Cut));
            myDict.Add(UShape4CutNonUniform.ID, typeof(UShape4CutNonUniform));
            myDict.Add(UShape4CutZDown.ID, typeof(UShape4CutZDown));
            myDict.Add(UShape4CutNonUniformZDown.ID, typeof(UShape4CutNonUniformZDown));
        }

        /// <summary>
        /// Returns a new object on every call; nothing is cached or shared between callers. A null
        /// result means either that the ID is not registered or that the registered type is not a
        /// ReinfSectItemBase.
        /// </summary>
        public static IReinfSectItem Create(Guid idItem)
        {
            Type oType;
            // TryGetValue avoids the KeyNotFoundException that the indexer would throw, so any ID
            // not added in the static constructor simply gives null here.
            if (myDict.TryGetValue(idItem, out oType) == false)
                return null;
            // Activator.CreateInstance needs a public parameterless constructor on the registered
            // type and throws MissingMethodException otherwise. The as cast gives null instead of
            // throwing when the created object does not derive from ReinfSectItemBase, so such a
            // type also reaches the caller as null.
            return Activator.CreateInstance(oType) as ReinfSectItemBase;
        }

        /// <summary>
        /// Works on any IReinfSectItem, whether or not it came from Create, because it checks only
        /// the runtime type.
        /// </summary>
        public static bool IsColumnTeplate(IReinfSectItem template)
        {
            // The is test also matches subclasses of ReinfSectColumnItemBase and is false for
            // null, so a null template is reported as not a column.
            return template is ReinfSectColumnItemBase;
        }
    }
}
