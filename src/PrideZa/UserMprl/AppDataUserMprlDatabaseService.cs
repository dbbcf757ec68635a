/*
 * Creates one database context through the factory and passes that same context to the two query
 * services and three repositories. All five share its state. Disposing this service disposes the
 * context once.
 */
using System;
using PrideZa.UserMprl.Data;
using PrideZa.UserMprl.Infrastructure;

namespace PrideZa.UserMprl;

public sealed class AppDataUserMprlDatabaseService: IUserMprlDatabaseService
{
	private bool _disposed;
	private readonly UserMprlContext _dbContext;

	public IUserMprlCssQueryService CssQueryService { get; }
	public IUserMprlGcssQueryService GcssQueryService { get; }
	public IUserMprlRepository<Infrastructure.Entities.Table> TableRepository { get; }
	public IUserMprlRepository<Infrastructure.Entities.CrossSection> CssRepository { get; }
	public IUserMprlRepository<Infrastructure.Entities.GeneralCrossSection> GcssRepository { get; }

	public AppDataUserMprlDatabaseService()
	{
		// The parameterless factory is not read-only. Its CreateDbContext() runs the manual file
		// migrations and then the EF migrations before returning.
		_dbContext = new UserMprlContextFactory().CreateDbContext();

		CssQueryService = new UserMprlCssQueryService(_dbContext);
		GcssQueryService = new UserMprlGcssQueryService(_dbContext);
		TableRepository = new UserMprlRepository<Infrastructure.Entities.Table>(_dbContext, _dbContext.Tables);
		CssRepository = new UserMprlRepository<Infrastructure.Entities.CrossSection>(_dbContext, _dbContext.CrossSections);
		GcssRepository = new UserMprlRepository<Infrastructure.Entities.GeneralCrossSection>(_dbContext, _dbContext.GeneralCrossSections);
	}

	public void Dispose()
	{
		if (_disposed)
		{
			return;
		}

		_dbContext.Dispose();

		GC.SuppressFinalize(this);
		// The flag is set only after the context is disposed, so later Dispose calls return early
		// and skip a second disposal.
		_disposed = true;
	}
}
