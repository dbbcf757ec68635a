// Stand-in for the maker's activation (sign-in) module that the program's start asks to add its
// services before the UI language is set. The sign-in service is not rebuilt here: it adds no
// service, so nothing the program resolves comes from it. Only the member the start calls.
using Microsoft.Extensions.DependencyInjection;

namespace Activation
{
    public static class InitActivationModule
    {
        public static class DiContainerInicialization
        {
            public static void ConfigureServices(IServiceCollection services)
            {
            }
        }
    }
}
