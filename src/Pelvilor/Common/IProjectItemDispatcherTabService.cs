/*
 * Registers tab services by product category and opens project items through them.
 */
namespace Pelvilor.Common
{
    public interface IProjectItemDispatcherTabService
    {
        void Open(IProjectItem projectItem);

        void RegisterModuleTabService(ProductCategory module, IProjectItemTabService tabService);
    }
}
