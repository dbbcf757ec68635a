using System;
using System.Threading.Tasks;

namespace PrideZa.License.Tools
{
    /// <summary>
    /// Loads the licence client's settings and saves a change of them.
    /// </summary>
    public interface IConfigurationStorage
    {
        IConfigurationOptions LoadConfigurationOptions();

        bool AnyFeauresSelected();

        Task SaveConfigurationAsync(Func<IConfigurationOptions, Task> optionsActionAsync);

        void SaveConfigurationAsyncAction(Action<IConfigurationOptions> optionsActionAsync);
    }
}
