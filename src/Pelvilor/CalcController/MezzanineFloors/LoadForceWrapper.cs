/*
 * Holds one load in one of two modes: it either stores its own value, second value and distance,
 * or wraps a LoadForce and forwards to it. The wrap flag picks the source that Value, Value2 and
 * DistanceToPrevious read. The S-prefixed properties expose the raw fields, Force and the flag for
 * direct access.
 */
using System;
using Pelvilor.DataModel;
using Pelvilor.DataModel.MezzanineFloors;
using Pelvilor.DataModel.Purlins;

#nullable enable

namespace Pelvilor.CalcController.MezzanineFloors;

public class LoadForceWrapper
{
    private double value;
    private double value2;
    private double distance;

    /// <summary>
    /// True only when built from a LoadForce. While it is true, the getters below read Force and
    /// ignore value, value2 and distance.
    /// </summary>
    private bool wrap = false;

    private TypeOfLoadCase typeOfLoadCase;
    private LoadType type;

    public LoadForceWrapper()
    {

    }

    /// <summary>
    ///  Vytvoří wrapper pro účel výpočtu zatížení.
    /// </summary>
    /// <param name="value">Hodnota: Noprmálové zatížení nebo osamělá síla.</param>
    /// <param name="value2">Hodnota 2 (jen u trapézového zatížení</param>
    public LoadForceWrapper(LoadType type, LoadingArea loadingArea, double distance, double value, 
        double value2 = 0)
    {
        this.type = type;

        // Derives the load case category from the load type. A type with no case here leaves
        // typeOfLoadCase at its enum default.
        switch(this.type)
        {
            case LoadType.Force:
                typeOfLoadCase = TypeOfLoadCase.Force;
                break;
            case LoadType.Moment: 
                typeOfLoadCase = TypeOfLoadCase.Moment;
                break;
            case LoadType.SelfWeight: 
                typeOfLoadCase = TypeOfLoadCase.Dead;
                break;
            case LoadType.NormalLoading:
                typeOfLoadCase = TypeOfLoadCase.GroundLoad;
                // Normal loading starts as GroundLoad and is narrowed by the loading area, and an
                // unlisted area keeps GroundLoad. For example, TemporaryB gives
                // GroundLoad_TemporaryB.
                switch(loadingArea)
                {
                    case LoadingArea.Permanent:
                        typeOfLoadCase = TypeOfLoadCase.GroundLoad_Permanet;
                        break;
                    case LoadingArea.TemporaryA:
                        typeOfLoadCase = TypeOfLoadCase.GroundLoad_TemporaryA;
                        break;
                    case LoadingArea.TemporaryB:
                        typeOfLoadCase = TypeOfLoadCase.GroundLoad_TemporaryB;
                        break;
                }
				break;
        }

        this.value = value;
        this.value2 = value2;
        this.distance = distance;

        this.wrap = false;
    }

    public LoadForceWrapper(LoadType type, LoadForce f)
    {
        this.type = type;

        // typeOfLoadCase is not set here, so a wrapped load keeps the enum default until
        // TypeOfLoadCase is assigned.
        this.Force = f;

        this.wrap = true;
    }

    public LoadForce SForce { get => Force; set => Force = value; }

    public double SValue { get => this.value; set => this.value = value; }

    public double SValue2 { get => this.value2; set => this.value2 = value; }

    public double SDistance { get => this.distance; set => this.distance = value; }

    public bool SWrap { get => this.wrap; set => wrap = value; }

    public TypeOfLoadCase TypeOfLoadCase { get => this.typeOfLoadCase; set => this.typeOfLoadCase = value; }
    public LoadType Type { get => this.type; set => this.type = value; }
    /// <summary>
    /// When wrapped, this reads Force and throws NullReferenceException if Force is null, for
    /// example after SWrap is set true on a default-constructed instance.
    /// </summary>
    public double Value { get => wrap ? Force.Value : value; }

    public LoadForce Force { get; set; }

    public double Value2 { get => wrap ? Force.Value2 : value2; }

    public double DistanceToPrevious { get => wrap ? Force.DistanceToPrevious : distance; }

}
