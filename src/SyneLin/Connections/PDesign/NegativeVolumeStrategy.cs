/*
 * Sets the cutting and gap values for a solid cut during pre-design. Design wraps GetCmdData and
 * returns null if it throws. GetCmdData caches the connected beam and the body to intersect from
 * the solid parameters. For the Predesign type it then runs only CalculatePreDesignEquations,
 * which returns its input unchanged; otherwise it runs CalculateInitDesignEquations first.
 */
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using System;
using CI.ApplicationSettings.PreDesign;

namespace SyneLin.Connections.PDesign
{
  public class NegativeVolumeStrategy : PDStrategyBase
  {
    private readonly IPDSettings pDSettings;
    private readonly double _stepSize;
    private readonly double _minStepSize;
    private readonly double _stepSizeRoot;
    private readonly double _minStepSizeRoot;

    private ISolidParam _negativeVolumeParam;
    private IConnectedBeam _connectedBeam;
    private IConnectionPart _connectionPart;

    /// <summary>
    /// Step sizes are copied once at construction, so later changes to the settings object are not
    /// seen.
    /// </summary>
    public NegativeVolumeStrategy(IPDSettings pDSettings)
    {
      this.pDSettings = pDSettings;
      _stepSize = pDSettings.GetStepSize_in();
      _minStepSize = pDSettings.GetMinSize_in();
      _stepSizeRoot = pDSettings.GetStepSize_mm();
      _minStepSizeRoot = pDSettings.GetMinSize_mm();
    }

    public override IPDDesignData Design(IPDInput pDInput, PreDesignType preDesignType)
    {
      // Null when GetCmdData throws, such as when the parameters are not an ISolidParam.
      PDDesignData pdDesignData = null;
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
      _negativeVolumeParam = pDInput.FindOrCreateParameters() as ISolidParam;
      if (_negativeVolumeParam == null)
      {
        throw new ArgumentException(string.Format("{0}, {1}", preDesignType, SyneLin.OpenModel.Localizer.Localizer.GetString($"Exception_{nameof(ArgumentException)}")));
      }

      _connectedBeam = _negativeVolumeParam.GetConnectedBeam();
      _connectionPart = _negativeVolumeParam.GetBodyToIntersect();

      SolidData solidData = null;
      // Parameters that do not carry SolidData give null. An exception also gives null, unless the
      // init step had already assigned solidData.
      if (_negativeVolumeParam is ICommandData<SolidData> commandData)
      {
        try
        {
          if (preDesignType == PreDesignType.Predesign)
          {
            solidData = CalculatePreDesignEquations(commandData.CommandData, pDInput);
          }
          else
          {
            solidData = CalculateInitDesignEquations(commandData.CommandData, pDInput);
            solidData = CalculatePreDesignEquations(solidData, pDInput);
          }
        }
        catch (Exception)
        {
        }
      }

      return solidData;
    }

    public SolidData CalculateInitDesignEquations(SolidData newSolidData, IPDInput pDInput)
    {
      double mmToFt = 0.0254;
      // Cutting and gap share one value: 4 * 0.0254 = 0.1016 in English rounding, and 0.1
      // otherwise.
      double cutting = pDSettings.GetPreferedRounding() == PreferredRounding.English
        ? 4 * mmToFt
        : 0.1;
      newSolidData.SetCutting(cutting);
      newSolidData.SetGap(cutting);

      return newSolidData;
    }

    public SolidData CalculatePreDesignEquations(SolidData newSolidData, IPDInput pDInput)
    {
      // No pre-design equations apply, so the data passes through as given and the Predesign type
      // leaves it untouched.
      return newSolidData;
    }
  }
}
