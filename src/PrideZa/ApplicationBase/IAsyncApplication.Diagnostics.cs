/*
 * Extends the async application contract with diagnostics initialization, returning an IDisposable
 * the caller owns.
 */
namespace PrideZa.ApplicationBase;

using PrideZa.AppErrorHandler.Interfaces;
using PrideZa.Diagnostics;
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

public partial interface IAsyncApplication
{
	IDisposable InitializeIdeaDiagnostics();
}
