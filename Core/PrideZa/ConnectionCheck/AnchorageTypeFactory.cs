using CI.StructModel.CodeEditions;
using PrideZa.ConnectionBasicTypes;
using SyneLin.WsLibCssService;

namespace PrideZa.ConnectionCheck
{
    /// <summary>
    /// Chooses the checks an anchor's calculator runs from the anchor's result context: its kind,
    /// how its base plate bears on the concrete, and whether the concrete failures are checked.
    /// </summary>
    public class AnchorageTypeFactory : IAnchorageTypeFactory
    {
        public AnchorageTypeFactory(CodeType codeType, ICodeEditionData codeEditionData)
        {
            CodeType = codeType;
            CodeEditionData = codeEditionData;
        }

        public CodeType CodeType { get; }

        public ICodeEditionData CodeEditionData { get; }

        public IAnchorageCalculation GetAnchorageCalculation(IAnchorCheckResData ctx)
        {
            return new AnchorageCalculation { CalculationContext = ctx };
        }
    }
}
