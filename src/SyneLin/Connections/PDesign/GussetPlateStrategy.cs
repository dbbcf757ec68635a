/*
 * Sizes the welds and sets the cut geometry of a gusset plate connection during pre-design. Design
 * wraps GetCmdData and turns any exception into a null result. GetCmdData reads the gusset
 * parameters from the input and caches the connected beam, gusset plate and cut plate in fields.
 * It then runs the equations: for the Predesign type only CalculatePreDesignEquations, otherwise
 * CalculateInitDesignEquations first and then CalculatePreDesignEquations on its output. Both
 * calculation methods read those cached fields, so they depend on GetCmdData having run first on
 * this instance.
 */
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using System;
using System.Linq;
using CI.ApplicationSettings.PreDesign;
using CI.StructModel.Libraries.Material;

namespace SyneLin.Connections.PDesign
{
  public class GussetPlateStrategy : PDStrategyBase
  {
    private readonly IPDSettings pDSettings;
    private readonly double _stepSize;
    private readonly double _minStepSize;
    private readonly double _stepSizeRoot;
    private readonly double _minStepSizeRoot;

    /// <summary>
    /// Set by GetCmdData on each call and read by both calculation methods, so one instance used by
    /// overlapping calls would mix these values.
    /// </summary>
    private IGussetParam _gussetParam;
    private IConnectedBeam _connectedBeam;
    private IConnectionPart _connectionPart;
    private IConnectionPart connectionPart2;

    /// <summary>
    /// Step sizes are copied once here, so later changes to the settings object are not seen by
    /// this instance.
    /// </summary>
    public GussetPlateStrategy(IPDSettings pDSettings)
    {
      this.pDSettings = pDSettings;
      _stepSize = pDSettings.GetStepSize_in();
      _minStepSize = pDSettings.GetMinSize_in();
      _stepSizeRoot = pDSettings.GetStepSize_mm();
      _minStepSizeRoot = pDSettings.GetMinSize_mm();
    }

    public override IPDDesignData Design(IPDInput pDInput, PreDesignType preDesignType)
    {
      // Stays null when GetCmdData throws, for example when the input's parameters are not gusset
      // parameters.
      IPDDesignData pdDesignData = null;
      try
      {
        IConnectionCmdData preDesignResult = GetCmdData(pDInput, preDesignType);
        PDDesignData pDDesignData = new PDDesignData();
        pDDesignData.SetListCmdData(preDesignResult);
        pdDesignData = pDDesignData;
      }
      catch (Exception)
      {
      }

      return pdDesignData;
    }

    public IConnectionCmdData GetCmdData(IPDInput pDInput, PreDesignType preDesignType)
    {
      _gussetParam = pDInput.FindOrCreateParameters() as IGussetParam;
      if (_gussetParam == null)
      {
        // The message is the design type followed by a localized text, and Design catches this
        // exception and returns null.
        throw new ArgumentException(string.Format("{0}, {1}", preDesignType, SyneLin.OpenModel.Localizer.Localizer.GetString($"Exception_{nameof(ArgumentException)}")));
      }

      _connectedBeam = _gussetParam.GetConnectedBeam();
      _connectionPart = _gussetParam.GetGussetPlate();
      connectionPart2 = _gussetParam.GetGussetCutPlate();

      GussetData gussetData = null;
      // If the parameters do not carry GussetData, or the init step throws, null is returned. If
      // only the pre-design step throws, gussetData still holds the init result.
      if (_gussetParam is ICommandData<GussetData> commandData)
      {
        try
        {
          if (preDesignType == PreDesignType.Predesign)
          {
            gussetData = CalculatePreDesignEquations(commandData.GetSet(), pDInput);
          }
          else
          {
            gussetData = CalculateInitDesignEquations(commandData.GetSet(), pDInput);
            gussetData = CalculatePreDesignEquations(gussetData, pDInput);
          }
        }
        catch (Exception)
        {
        }
      }

      return gussetData;
    }

    public GussetData CalculateInitDesignEquations(GussetData newGussetData, IPDInput pDInput)
    {
      double mmToFt = 0.0254;
      bool isEnglishUnit = pDSettings.GetPreferedRounding() == PreferredRounding.English;
      // In English rounding each cut size is a multiple of 0.0254: the top length is 8 * 0.0254 =
      // 0.2032, against 0.2 otherwise.
      newGussetData.SetCutTopLength(isEnglishUnit ? 8 * mmToFt : 0.2);
      newGussetData.SetCutBottom(isEnglishUnit ? 6 * mmToFt : 0.15);
      newGussetData.SetCutCornerRadius(isEnglishUnit ? mmToFt : 0.02);
      // A weld to a column web in either orientation gets Type1A, and every other case gets Type2.
      if (_connectedBeam.IsColumnWebHorizontal() || _connectedBeam.IsColumnWebVertical())
      {
        newGussetData.GetFilletWeld()
          .SetWeldTypeCode(WeldTypeCode.Type1A);
      }
      else
      {
        newGussetData.GetFilletWeld()
          .SetWeldTypeCode(WeldTypeCode.Type2);
      }

      newGussetData.GetDoubleFilletWeld()
        .SetWeldTypeCode(WeldTypeCode.Type2);

      return newGussetData;
    }

    public GussetData CalculatePreDesignEquations(GussetData newGussetData, IPDInput pDInput)
    {
      double fyConnectedBeam;
      IMatSteel gussetSteelMaterial;
      // The yield strength comes from the member itself when it is a plate member, otherwise from
      // its first plate. A missing or non-steel material returns the data unchanged.
      IPlate beamPlate = _connectedBeam.GetParts().GetPlates().FirstOrDefault();
      if (_connectedBeam.IsPlateMember())
      {
        if ((_connectedBeam as IWeldable)?.GetMaterial() is IMatSteel steelMatBeam)
        {
          fyConnectedBeam = steelMatBeam.GetYieldStrength();
        }
        else
        {
          return newGussetData;
        }
      }
      else if (beamPlate?.GetMaterial() is IMatSteel steelMatBeamPlate)
      {
        fyConnectedBeam = steelMatBeamPlate.GetYieldStrength();
      }
      else
      {
        return newGussetData;
      }

      double areaConnectedBeam = _connectedBeam.GetCrossSection().GetCharacteristics().GetArea();

      double thicknessConnectedBeam = _connectedBeam.GetWebPlate().GetThickness();

      // Without a gusset part nothing is sized.
      if (_connectionPart == null)
      {
        return newGussetData;
      }

      IPlate gussetPlate = null;
      if (_connectionPart is IConnectedBeam gussetBeam)
      {
        gussetPlate = gussetBeam.GetParts().GetPlates().FirstOrDefault();
      }
      else if (_connectionPart is IPlate plate)
      {
        gussetPlate = plate;
      }

      if (!(gussetPlate?.GetMaterial() is IMatSteel))
      {
        return newGussetData;
      }

      // The gusset yield strength used below comes from the connection plate whose name matches
      // the cut-plate name, not from gussetPlate, which is only checked for being steel.
      IPlate memberPlate = pDInput.GetConnectionData().GetParts().GetPlates()
        .FirstOrDefault(m => m.GetName() == _gussetParam.GetGussetCutPlateName());

      if (memberPlate?.GetMaterial() is IMatSteel steelMat)
      {
        newGussetData.SetConnectingPart(string.Format("Material: {0}", steelMat.GetName()));

        gussetSteelMaterial = steelMat;
      }
      else
      {
        return newGussetData;
      }

      // Example: area 0.005, fy 355e6 and GussetIws 1 give Vweld 1.775e6. With web thickness 0.01
      // and gusset fy 355e6, length = 1.775e6 / (0.01 * 1.5 * 355e6) ≈ 0.333, which is then
      // formatted with the millimetre step size.
      double Vweld = areaConnectedBeam * fyConnectedBeam * pDSettings.GetGussetIws();
      var length = Vweld / (thicknessConnectedBeam * 1.5 * gussetSteelMaterial.GetYieldStrength());
      newGussetData.SetWeld(DataLibrary.FormatValue(length, _stepSizeRoot, ""));

      var group = pDInput.GetConnectionData().GetWelds();
      var welds = group?.Where(w => w.GetWeldParam() == _gussetParam?.GetDoubleFilletWeldParam()).ToList();

      // Only the first matching weld is sized, and if GetWeld returns no value the current size is
      // kept.
      if (welds?.Count > 0)
      {
        var weldData = GetWeld(welds[0], pDSettings, pDInput.GetCodeType(), WeldDesignApproach.WP, WeldLoadType.Stress, Vweld);
        newGussetData.GetDoubleFilletWeld()
          .SetSize(weldData.HasValue ? weldData.Value : newGussetData.GetDoubleFilletWeld()
            .GetSize());
      }

      var group2 = pDInput.GetConnectionData().GetWelds();
      var welds2 = group2?.Where(w => w.GetWeldParam() == _gussetParam?.GetFilletWeldParam()).ToList();

      // The single fillet weld is sized the same way against the same Vweld.
      if (welds2?.Count > 0)
      {
        var weldData2 = GetWeld(welds2[0], pDSettings, pDInput.GetCodeType(), WeldDesignApproach.WP, WeldLoadType.Stress, Vweld);
        newGussetData.GetFilletWeld()
          .SetSize(weldData2.HasValue ? weldData2.Value : newGussetData.GetFilletWeld()
            .GetSize());
      }
      return newGussetData;
    }
  }
}
