namespace Pelvilor.Universal
{
    /// <summary>
    /// Идентификаторы программных модулей
    /// </summary>
    public enum Modules
    {
        /// <summary>
        /// ПК "Нащельник"
        /// </summary>
        Trimmer,

        /// <summary>
        /// ПК "Прогон"
        /// </summary>
        StiffeningMember,

        /// <summary>
        /// ПК "Колонна"
        /// </summary>
        Column,
        
        /// <summary>
        /// ПК "Фасад"
        /// </summary>
        Facade,      
    }
}
