using System.Reflection;
using AnalysisModelCreatorConnection;
using CI.StructModel.CodeEditions;
using PrideZa.ConnectionBasicTypes.SharedSettings;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;

namespace ZalveVan.Tests.Part038
{
    /// <summary>What a check calculator is constructed with: the code bridge (which the calculators keep and do not call here), the code editions and the steel settings.</summary>
    internal static class CheckServices
    {
        public static ICodeBridge CodeBridge() => DispatchProxy.Create<ICodeBridge, UnusedBridge>();

        public static ICodeEditionData Editions() => new Editions();

        public class UnusedBridge : DispatchProxy
        {
            protected override object Invoke(MethodInfo targetMethod, object[] args) => throw new System.InvalidOperationException(targetMethod.Name);
        }

        public class Settings<TSteel> : ISteelSettingsProvider where TSteel : Steel, new()
        {
            public TSteel Steel { get; } = new TSteel();

            public T Get<T>() where T : Steel => (T)(Steel)Steel;
        }
    }

    internal class Editions : ICodeEditionData
    {
        public ConcreteCodeEdition ConcreteEdition => ConcreteCodeEdition.ACI318_19;
    }
}
