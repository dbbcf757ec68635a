/*
 * Picks the ICodeBridge implementation for a design code and fetches the matching steel-settings
 * type from the provider. Only the EN bridge receives the analysis check type, reduced to a
 * horizontal-tying flag. Only the AISC bridge receives code-edition data.
 */
using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes.SharedSettings;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using AnalysisModelCreatorConnection;
using CI.StructModel.CodeEditions;

namespace AnalysisModelCreatorConnection;

public static class CodeBridgeFactory
{
    /// <summary>
    /// DefaultEurope and Euro share the EN bridge. Any code not listed throws
    /// SwitchExpressionException carrying the code value.
    /// </summary>
    public static ICodeBridge CreateCodeBridge(CodeType designCode, ISteelSettingsProvider steelSettingsProvider, ICodeEditionData codeEditionData, int analysisCheckType) => designCode switch
    {
        CodeType.DefaultEurope or CodeType.Euro => new CodeBridgeEN(steelSettingsProvider.Get<SteelEN>(), IsHorizontalTying(analysisCheckType)),
        CodeType.USA => new CodeBridgeAISC(steelSettingsProvider.Get<SteelUS>(), codeEditionData),
        CodeType.Canada => new CodeBridgeCAN(steelSettingsProvider.Get<SteelCAN>()),
        CodeType.Australia => new CodeBridgeAUS(steelSettingsProvider.Get<SteelAUS>()),
        CodeType.India => new CodeBridgeIND(steelSettingsProvider.Get<SteelIND>()),
        CodeType.HongKong => new CodeBridgeHKG(steelSettingsProvider.Get<SteelHKG>()),
        CodeType.China => new CodeBridgeCHN(steelSettingsProvider.Get<SteelCHN>()),
        CodeType.Russia => new CodeBridgeRUS(steelSettingsProvider.Get<SteelRU>()),
        _ => throw new System.Runtime.CompilerServices.SwitchExpressionException(designCode),
    };

    /// <summary>
    /// Only the value 6 sets the flag, which makes CodeBridgeEN use gammaMu in place of gammaM2.
    /// </summary>
    private static bool IsHorizontalTying(int analysisCheckType)
    {
        return analysisCheckType == 6;
    }
}
