using System;
using Microsoft.Data.Sqlite;

namespace PrideZa.UserMprl.Infrastructure;

/// <summary>
/// Helper class for using in using operator which release the SQLite connection pool properly
/// </summary>
internal class SaferSQLiteConnection : SqliteConnection
{
	/// <summary>
	/// Meant to be used in a using block so the file is released when the block ends.
	/// </summary>
	public SaferSQLiteConnection(string connectionString) : base(connectionString)
	{
	}


	protected override void Dispose(bool disposing)
	{
		Close();
		// The SQLitePCLRaw.lib.e_sqlite3 releases the SQLite connection pool
		// when some link for some object that holds it when the object gets destroyed.
		// There is no publicly exposed function for closing the connection directly.
		// So, trigger the pool release explicitly.
		// https://github.com/dotnet/efcore/issues/27188#issuecomment-1135650494
		base.Dispose(disposing);
		GC.SuppressFinalize(this);
		// The pool is only released once nothing holds the native handle, so pools are cleared and
		// a collection with finalizers is forced after the base dispose.
		ClearAllPools();
		GC.Collect();
		GC.WaitForPendingFinalizers();
	}
}
