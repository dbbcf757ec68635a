using CommonServiceLocator;

namespace Pelvilor.Common
{
    /// <summary>
    /// The program's container, reached through the service locator that the application sets at
    /// its start; an unregistered class is built with its registered dependencies.
    /// </summary>
    public static class DIContainer
    {
        public static T GetObject<T>() => ServiceLocator.Current.GetInstance<T>();
    }
}
