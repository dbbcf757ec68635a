/*
 * Fills the model's lengthwise and crosswise lists of zone results, where each entry is a region
 * tag, a length, and a pressure and suction pair read as the W10 value of a RegionResults entry.
 * Both lists are emptied and replaced first. A WindZoneGeometry built from the same model then
 * supplies every length. One switch on the selected lengthwise zone and one on the selected
 * crosswise zone append entries in a fixed order, running from one edge across the roof. Lengths
 * are differences of the geometry values, some clamped at zero and some not, and a missing key
 * stops the method part way.
 */
namespace Pelvilor.CalcController.Wind.BR
{
    using Pelvilor.DataModel.Wind;
    using PurlinChecks;

    public partial class WindCalcMonopitch : WindCalcBase
    {
        /// <summary>
        /// This rebuilds both result lists of model.Evlatra from model.RegionResults for the selected
        /// lengthwise and crosswise zones. Every key read from RegionResults must exist, or the
        /// dictionary lookup throws.
        /// </summary>
        public override void CalulateEvlatra(ref WindLoad model)
        {
            // Resetování hodnot
            model.Evlatra.LongitudinalWind?.Clear();
            // Clear runs on the old list before it is replaced, so any other code still holding
            // that list also sees it empty. The ?. skips the call when the list is null. The new
            // list means entries from an earlier call never remain in the result.
            model.Evlatra.LongitudinalWind = new System.Collections.Generic.List<EvlatraZoneResult>();

            // The crosswise list gets the same reset. From here both lists start empty, and a zone
            // value that no case below matches leaves its list empty rather than holding old
            // entries.
            model.Evlatra.CrossWind?.Clear();
            model.Evlatra.CrossWind = new System.Collections.Generic.List<EvlatraZoneResult>();

            // Built once, before either switch. Both switches read only its MinEdgeDistance,
            // HeightAtWall, HalfSpanA and HalfWidth values, so every entry length depends on the
            // model only through this object.
            WindZoneGeometry wind = new WindZoneGeometry(model);

            // Eight lengthwise zones are handled, and any other value adds nothing. Zones A, D, E
            // and H add six entries, and zones B, C, F and G add four. In every case the second
            // half repeats the first half's lengths in reverse order. Entries are added one at a
            // time, so if a RegionResults key is missing, the exception leaves the entries added
            // so far in the list.
            switch (model.SelectedZoneLongitudinal)
            {
                // For zone A with MinEdgeDistance = 3, HeightAtWall = 12 and HalfSpanA = 30, the
                // six lengths are 3, 9, 18, 18, 9 and 3. Each half sums to HalfSpanA (30) only
                // while HeightAtWall lies between MinEdgeDistance and HalfSpanA. With HeightAtWall
                // = 35, a half is 3 + 32 + 0 = 35.
                case ZoneTypes.ZoneA:
                    // Zone is copied from the selected lengthwise zone. Pressure and Sucction are
                    // both the W10 member of the matching RegionResults entry, and no other member
                    // of a region result is read anywhere in this method.
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.H19_,
                        Length = wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.H20_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.H20_Sucction].W10
                    });
                    // This is the stretch between the edge strip and the HeightAtWall mark.
                    // With HeightAtWall = 12 and MinEdgeDistance = 3 it is 9. It is not
                    // clamped, so it goes negative if MinEdgeDistance exceeds
                    // HeightAtWall.
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion._17_,
                        Length = wind.HeightAtWall - wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.F17_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.F17_Sucction].W10
                    });
                    // When the HeightAtWall length reaches or exceeds the HalfSpanA
                    // length, this middle region gets length 0 rather than a negative value. With
                    // HeightAtWall = 12 and HalfSpanA = 30 it is 18. With 35 and 30
                    // it is 0. The entry is still added, so the list always keeps six items for
                    // this zone.
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion._18_,
                        Length = wind.HeightAtWall >= wind.HalfSpanA ? 0d : wind.HalfSpanA - wind.HeightAtWall,
                        Pressure = model.RegionResults[TypeRegion.D18_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.D18_Sucction].W10
                    });
                    // From here the entries mirror the first three in reverse order. The middle
                    // region appears twice in a row, and zone A's list is symmetric about its
                    // centre in tags, lengths and keys.
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion._18_,
                        Length = wind.HeightAtWall >= wind.HalfSpanA ? 0d : wind.HalfSpanA - wind.HeightAtWall,
                        Pressure = model.RegionResults[TypeRegion.D18_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.D18_Sucction].W10
                    });
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion._17_,
                        Length = wind.HeightAtWall - wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.F17_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.F17_Sucction].W10
                    });
                    // The closing edge entry has the same tag, length and RegionResults keys as
                    // the first one.
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.H19_,
                        Length = wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.H20_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.H20_Sucction].W10
                    });
                    break;
                // Zone D has the same six lengths as zone A and differs only in tags and keys. The
                // edges read the H21 pair, the wall stretches read the F20 pair and the middle
                // reads the E19 pair.
                case ZoneTypes.ZoneD:
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.H20_,
                        Length = wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.H21_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.H21_Sucction].W10
                    });
                    // This wall stretch has no clamp. HeightAtWall = 12 with MinEdgeDistance = 3
                    // gives 9, while HeightAtWall = 2 gives -1, and the mirrored entry repeats
                    // that value.
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.F20_,
                        Length = wind.HeightAtWall - wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.F20_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.F20_Sucction].W10
                    });
                    // The middle uses the same clamp as zone A. With HeightAtWall = 20 and
                    // HalfSpanA = 15 it is 0, while the wall stretch before it stays at
                    // HeightAtWall - MinEdgeDistance.
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.E19_,
                        Length = wind.HeightAtWall >= wind.HalfSpanA ? 0d : wind.HalfSpanA - wind.HeightAtWall,
                        Pressure = model.RegionResults[TypeRegion.E19_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.E19_Sucction].W10
                    });
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.E19_,
                        Length = wind.HeightAtWall >= wind.HalfSpanA ? 0d : wind.HalfSpanA - wind.HeightAtWall,
                        Pressure = model.RegionResults[TypeRegion.E19_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.E19_Sucction].W10
                    });
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.F20_,
                        Length = wind.HeightAtWall - wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.F20_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.F20_Sucction].W10
                    });
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.H20_,
                        Length = wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.H21_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.H21_Sucction].W10
                    });
                    break;
                // Zone B uses the four-entry layout. With MinEdgeDistance = 3 and HalfSpanA = 30
                // the lengths are 3, 27, 27 and 3, which add up to 60, twice HalfSpanA.
                // HeightAtWall is not read in this case, so a change in wall height has no effect
                // on these entries.
                case ZoneTypes.ZoneB:
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.H19_,
                        Length = wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.H20_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.H20_Sucction].W10
                    });
                    // Zones B, C, F and G have no HeightAtWall split. Each half is an edge
                    // strip plus the rest of the HalfSpanA length, so this list has four
                    // entries, not six. With HalfSpanA = 30 and MinEdgeDistance = 3 this
                    // gives 27. It is not clamped.
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion._16_,
                        Length = wind.HalfSpanA - wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.D16_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.D16_Sucction].W10
                    });
                    // The second middle entry starts the mirrored half. It has the same length and
                    // D16 keys as the one before it.
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion._16_,
                        Length = wind.HalfSpanA - wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.D16_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.D16_Sucction].W10
                    });
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.H19_,
                        Length = wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.H20_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.H20_Sucction].W10
                    });
                    break;
                // Zone C has the same four lengths as zone B. Its edges read the H21 pair and its
                // middle reads the E21 pair.
                case ZoneTypes.ZoneC:
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.H20_,
                        Length = wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.H21_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.H21_Sucction].W10
                    });
                    // The middle length is not clamped here either. HalfSpanA = 2 with
                    // MinEdgeDistance = 3 gives -1, and that value is written to both middle
                    // entries.
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.E21_,
                        Length = wind.HalfSpanA - wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.E21_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.E21_Sucction].W10
                    });
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.E21_,
                        Length = wind.HalfSpanA - wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.E21_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.E21_Sucction].W10
                    });
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.H20_,
                        Length = wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.H21_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.H21_Sucction].W10
                    });
                    break;
                // This is the six-part layout. The end entries carry different region tags even
                // though they share the edge length.
                case ZoneTypes.ZoneE:
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.H19_,
                        Length = wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.E26_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.E26_Sucction].W10
                    });
                    // Zone E's wall stretches read the E23 pair and its middle reads the D19 pair.
                    // The middle is clamped at 0 as in zone A, while this stretch is not, so
                    // MinEdgeDistance = 3 with HeightAtWall = 2 gives -1.
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.E23_,
                        Length = wind.HeightAtWall - wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.E23_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.E23_Sucction].W10
                    });
                    // With HeightAtWall = 12 and HalfSpanA = 30 both middle entries are 18. Both
                    // read the D19 pair, so the two halves get the same middle values.
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion._19_,
                        Length = wind.HeightAtWall >= wind.HalfSpanA ? 0d : wind.HalfSpanA - wind.HeightAtWall,
                        Pressure = model.RegionResults[TypeRegion.D19_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.D19_Sucction].W10
                    });
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion._19_,
                        Length = wind.HeightAtWall >= wind.HalfSpanA ? 0d : wind.HalfSpanA - wind.HeightAtWall,
                        Pressure = model.RegionResults[TypeRegion.D19_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.D19_Sucction].W10
                    });
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.E23_,
                        Length = wind.HeightAtWall - wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.E23_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.E23_Sucction].W10
                    });
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.E26_,
                        Length = wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.E26_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.E26_Sucction].W10
                    });
                    break;
                // Zone H uses the six-entry layout, and here every tag matches the prefix of the
                // keys it reads: E27 at the edges, E24 for the wall stretches and E25 for the
                // middle. With the zone A numbers the lengths are again 3, 9, 18, 18, 9 and 3.
                case ZoneTypes.ZoneH:
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.E27_,
                        Length = wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.E27_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.E27_Sucction].W10
                    });
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.E24_,
                        Length = wind.HeightAtWall - wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.E24_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.E24_Sucction].W10
                    });
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.E25_,
                        Length = wind.HeightAtWall >= wind.HalfSpanA ? 0d : wind.HalfSpanA - wind.HeightAtWall,
                        Pressure = model.RegionResults[TypeRegion.E25_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.E25_Sucction].W10
                    });
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.E25_,
                        Length = wind.HeightAtWall >= wind.HalfSpanA ? 0d : wind.HalfSpanA - wind.HeightAtWall,
                        Pressure = model.RegionResults[TypeRegion.E25_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.E25_Sucction].W10
                    });
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.E24_,
                        Length = wind.HeightAtWall - wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.E24_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.E24_Sucction].W10
                    });
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.E27_,
                        Length = wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.E27_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.E27_Sucction].W10
                    });
                break;
                // Zone F uses the four-entry layout. Its two middle entries read the D20 pair,
                // each with length HalfSpanA - MinEdgeDistance.
                case ZoneTypes.ZoneF:
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.E26_,
                        Length = wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.E26_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.E26_Sucction].W10
                    });
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion._20_,
                        Length = wind.HalfSpanA - wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.D20_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.D20_Sucction].W10
                    });
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion._20_,
                        Length = wind.HalfSpanA - wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.D20_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.D20_Sucction].W10
                    });
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.H19_,
                        Length = wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.H19_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.H19_Sucction].W10
                    });
                break;
                // Zone G uses the four-entry layout with E27 at both edges and E22 in the middle.
                // With MinEdgeDistance = 3 and HalfSpanA = 30 the lengths read 3, 27, 27 and 3.
                case ZoneTypes.ZoneG:
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.E27_,
                        Length = wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.E27_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.E27_Sucction].W10
                    });
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.E22_,
                        Length = wind.HalfSpanA - wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.E22_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.E22_Sucction].W10
                    });
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.E22_,
                        Length = wind.HalfSpanA - wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.E22_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.E22_Sucction].W10
                    });
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.E27_,
                        Length = wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.E27_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.E27_Sucction].W10
                    });
                break;
            }

            // Only zones A, B, C and D are handled crosswise, paired as A with D and B with C, and
            // any other value leaves CrossWind empty. Each pair adds four entries in the order
            // edge, second stretch, middle, then a full HalfSpanA entry, with no mirrored half as
            // in the lengthwise layouts.
            switch (model.SelectedZoneCross)
            {
                case ZoneTypes.ZoneA:
                case ZoneTypes.ZoneD:
                    // The flag only picks region tags. The RegionResults keys in this case are the
                    // same for zone A and zone D, so both zones get identical pressure and suction
                    // values and differ only in how their entries are labelled.
                    bool isZoneA = model.SelectedZoneCross == ZoneTypes.ZoneA;
                    // With MinEdgeDistance = 3, HeightAtWall = 12 and HalfSpanA = 30 this case
                    // gives 3, 9, 18 and 30. The first three add up to HalfSpanA and the fourth
                    // repeats it.
                    model.Evlatra.CrossWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneCross,
                        Region = isZoneA ? TypeRegion.H19_ : TypeRegion.H20_,
                        Length = wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.H19_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.H19_Sucction].W10
                    });
                    // This stretch is not clamped, unlike the middle entry after it, so a
                    // HeightAtWall below MinEdgeDistance gives a negative length.
                    model.Evlatra.CrossWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneCross,
                        Region = isZoneA ? TypeRegion._17_ : TypeRegion.F20_,
                        Length = wind.HeightAtWall - wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.F19_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.F19_Sucction].W10
                    });
                    // The middle length uses the same clamp as in the lengthwise case. A wall
                    // longer than the HalfSpanA length gives 0 here, not a negative
                    // length.
                    model.Evlatra.CrossWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneCross,
                        Region = isZoneA ? TypeRegion._18_ : TypeRegion.E19_,
                        Length = wind.HeightAtWall >= wind.HalfSpanA ? 0d : wind.HalfSpanA - wind.HeightAtWall,
                        Pressure = model.RegionResults[TypeRegion.E18_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.E18_Sucction].W10
                    });
                    // This last region spans the whole HalfSpanA length rather than the
                    // remainder. Its length is therefore not part of the edge/middle split of the
                    // first three entries.
                    model.Evlatra.CrossWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneCross,
                        Region = isZoneA ? TypeRegion._9_ : TypeRegion._29_,
                        Length = wind.HalfSpanA,
                        Pressure = model.RegionResults[TypeRegion.H9_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.H9_Sucction].W10
                    });
                break;
                case ZoneTypes.ZoneB:
                case ZoneTypes.ZoneC:
                    // As in the A/D case, this flag selects only the tags. Both zones read the
                    // H19, A13, A15 and H9 pairs.
                    bool isZoneB = model.SelectedZoneCross == ZoneTypes.ZoneB;
                    model.Evlatra.CrossWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneCross,
                        Region = isZoneB ? TypeRegion.H19_ : TypeRegion.H20_,
                        Length = wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.H19_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.H19_Sucction].W10
                    });
                    // Zones B and C split the roof at the HalfWidth length instead of the
                    // HeightAtWall length. With HalfWidth = 10, MinEdgeDistance =
                    // 3 and HalfSpanA = 30, the three lengths are 3, 7 and 20, which add
                    // up to 30. There is no clamp here, so a negative length results whenever
                    // HalfWidth is below MinEdgeDistance.
                    model.Evlatra.CrossWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneCross,
                        Region = isZoneB ? TypeRegion.A13_ : TypeRegion.A14_,
                        Length = wind.HalfWidth - wind.MinEdgeDistance,
                        Pressure = model.RegionResults[TypeRegion.A13_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.A13_Sucction].W10
                    });
                    // This length is the rest of the HalfSpanA length after the
                    // HalfWidth part. It is not clamped at zero.
                    model.Evlatra.CrossWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneCross,
                        Region = isZoneB ? TypeRegion.A15_ : TypeRegion.A16_,
                        Length = wind.HalfSpanA - wind.HalfWidth,
                        Pressure = model.RegionResults[TypeRegion.A15_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.A15_Sucction].W10
                    });
                    // The final entry again spans the whole HalfSpanA. With MinEdgeDistance = 3,
                    // HalfWidth = 10 and HalfSpanA = 30 the list reads 3, 7, 20 and 30, and with
                    // HalfWidth = 32 the third length becomes -2.
                    model.Evlatra.CrossWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneCross,
                        Region = isZoneB ? TypeRegion._9_ : TypeRegion._29_,
                        Length = wind.HalfSpanA,
                        Pressure = model.RegionResults[TypeRegion.H9_Pressure].W10,
                        Sucction = model.RegionResults[TypeRegion.H9_Sucction].W10
                    });
                    break;
            }
        }
    }
}
