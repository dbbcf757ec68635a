/*
 * Gathers the query services and the table, cross-section and general-cross-section repositories
 * behind one access point for the user database.
 */
using PrideZa.UserMprl.Data;
using PrideZa.UserMprl.Infrastructure.Entities;

namespace PrideZa.UserMprl
{
    public interface IUserMprlDatabaseService
    {
        IUserMprlCssQueryService CssQueryService { get; }
        IUserMprlGcssQueryService GcssQueryService { get; }
        IUserMprlRepository<Table> TableRepository { get; }
        IUserMprlRepository<CrossSection> CssRepository { get; }
        IUserMprlRepository<GeneralCrossSection> GcssRepository { get; }
    }
}
