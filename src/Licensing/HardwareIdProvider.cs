/*
 * Produces a short, repeatable machine identifier for licensing. The constructor starts the whole
 * computation on the thread pool and stores the task. GetHardwareIdAsync only awaits that stored
 * task, so the work runs once per instance and every caller gets the same string or the same
 * exception. ComputeHardwareIdAsync queries two WMI classes in parallel through
 * QueryWmiPropertiesAsync, adds the Windows user name, joins everything into one text and hashes
 * it. When WMI fails with one particular HResult, a random GUID kept in the current user's
 * registry takes the place of that class's values.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Threading.Tasks;
using PrideZa.Diagnostics;
using PrideZa.License.Tools;
using PrideZa.Common.Tools;

namespace Licensing
{
	internal class HardwareIdProvider : IHardwareIdGetter
	{
		private readonly IUserInformationGetter _userInfoGetter;
		private readonly IWindowsRegistry _winRegistry;
		internal Task<string> hardwareIdTask;

		public HardwareIdProvider(IUserInformationGetter userInfoGetter, IWindowsRegistry winRegistry)
		{
			_logger.Debug(ResourceStrings.Get(7389));
			_userInfoGetter = userInfoGetter;
			_winRegistry = winRegistry;
			// Starting the task here means the work is already under way, and possibly finished,
			// when GetHardwareIdAsync is first awaited; no other call has to come first.
			hardwareIdTask = Task.Run(() => _getHardwareIdAsync());
			_logger.Debug(ResourceStrings.Get(7416));
		}

		private static IIdeaLogger _logger = LoggerManager.CreateDebugLogger(ResourceStrings.Get(7441), LoggerCreationOptions.NoDuplicates);

		private static readonly string WIN32_PROCESSOR_PROCESSORID = "ProcessorId";
		private static readonly string WIN32_PROCESSOR_SECOND_PROPERTY = ResourceStrings.Get(7513);
		private static readonly string WIN32_PROCESSOR_THIRD_PROPERTY = ResourceStrings.Get(7522);
		private static readonly string WIN32_BASEBOARD_SERIAL_NUMBER = "SerialNumber";
		private static readonly string WIN32_BASEBOARD_SECOND_PROPERTY = ResourceStrings.Get(7574);

		public async Task<string> GetHardwareIdAsync()
		{
			Stopwatch sw = Stopwatch.StartNew();
			// The measured time covers only the wait on the task started in the constructor, so it
			// is near zero once that task has finished.
			string hwid = await hardwareIdTask;
			sw.Stop();
			_logger.InfoFormat(ResourceStrings.Get(28312) + hwid + ResourceStrings.Get(7340), sw.Elapsed);
			return hwid;
		}

		private async Task<string> _getHardwareIdAsync()
		{
			try
			{
				_logger.Debug("Getting hardware id.");
				string hwid = await ComputeHardwareIdAsync();
				_logger.Debug("Hardware id calculated: " + hwid + ResourceStrings.Get(6765));
				return hwid;
			}
			catch (Exception ex)
			{
				_logger.Error(ResourceStrings.Get(28195), ex);
				// Rethrowing faults hardwareIdTask, so every await of it in GetHardwareIdAsync
				// raises this exception again.
				throw;
			}
		}

		/// <summary>
		/// Retrieves preselected WMI class fields and returns them as a dictionary.
		/// </summary>
		internal Task<Dictionary<string, string>> QueryWmiPropertiesAsync(ManagementClass managementClass, string nameForLogging, string[] wmiClassProperties)
		{
			// The method runs synchronously on the calling thread and returns an already completed
			// task; the parallelism comes from the Task.Run calls in ComputeHardwareIdAsync.
			Dictionary<string, string> propertyValuePairs = new Dictionary<string, string>();

			// Holds the requested properties that still have no value; it shrinks after each
			// instance and drives both the early exit and the NOT FOUND log.
			List<string> wmiClassPropertiesNotSetToParam = wmiClassProperties.ToList<string>();

			Stopwatch sw = Stopwatch.StartNew();

			_logger.Debug("Licensing: WMI class pairs: " + nameForLogging + " properties: " + "{ " + string.Join(", ", wmiClassProperties) + " }");

			ManagementObjectCollection wmiClassAll = null;
			try
			{
				wmiClassAll = managementClass.GetInstances();
				_logger.Debug("Licensing: ManagementClass.GetInstances end: " + nameForLogging + " }");
				foreach (ManagementObject obj in wmiClassAll)
				{
					foreach (var managementClassPropName in wmiClassProperties)
					{
						try
						{
							object wmiClassPropValue = obj[managementClassPropName];
							if (wmiClassPropValue != null)
							{
								// Across several instances the first non-null value of a property
								// wins, and later instances never overwrite it.
								if (!propertyValuePairs.ContainsKey(managementClassPropName))
								{
									string wmiClassPropValueToString = wmiClassPropValue.ToString();
									_logger.Debug("Licensing: WMI class pairs: " + nameForLogging + " properties: " + "[" + managementClassPropName + "]" + ": " + wmiClassPropValueToString + ResourceStrings.Get(6765));

									propertyValuePairs[managementClassPropName] = wmiClassPropValueToString;
								}
							}
						}
						catch (Exception ex)
						{
							// A property that cannot be read on one instance is only logged, so a
							// later instance can still supply it.
							_logger.Warning(ResourceStrings.Get(6770) + managementClassPropName + ResourceStrings.Get(6813) + nameForLogging + ResourceStrings.Get(534), ex);
						}

					}

					// Continue WMI retrieving only the missing properties - remove the ones
					// - already set
					wmiClassPropertiesNotSetToParam = wmiClassPropertiesNotSetToParam.Where(wmiClassPropName => !propertyValuePairs.ContainsKey(wmiClassPropName)).ToList<string>();

					// Example: asking for A, B and C, if the first instance yields A and B only C
					// is left; if the second yields C the list empties and the remaining instances
					// are not read.
					if (!wmiClassPropertiesNotSetToParam.Any())
					{
						break;
					}
				}
			}
			catch (ManagementException wmiClassAllEx)
			{
				// Only this one HResult is handled; any other ManagementException propagates to
				// ComputeHardwareIdAsync and faults the id task.
				if (wmiClassAllEx.HResult == -2146233087)
				{
					IWindowsRegistryKey storedVersionsKey =
                                        _winRegistry.CurrentUser.
                                            CreateSubKey(ResourceStrings.Get(6838)).
                                                CreateSubKey(ResourceStrings.Get(6855)).
                                                    CreateSubKey(ResourceStrings.Get(6896));

					object storedVersion = storedVersionsKey.GetValue(nameForLogging);
					// The GUID is created on the first such failure and saved under the class
					// name, so later runs under the same Windows user reuse it and the id stays
					// the same.
					if (storedVersion == null)
					{
						storedVersion = Guid.NewGuid().ToString();
						storedVersionsKey.SetValue(nameForLogging, storedVersion);
						_logger.Debug(ResourceStrings.Get(6919) + nameForLogging + ResourceStrings.Get(6765));
					}

					string value = (string)storedVersion;
					// Every requested property gets the same stored value, replacing anything
					// already collected before the failure.
					foreach (var managementClassPropName in wmiClassProperties)
					{
						propertyValuePairs[managementClassPropName] = value;
					}

					_logger.DebugFormat(ResourceStrings.Get(6992) + value + nameForLogging + wmiClassAllEx.HResult, wmiClassAllEx.Message);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Disposing in finally releases the WMI collection on success, on the handled
				// fallback and on rethrow alike.
				if (wmiClassAll != null)
				{
					wmiClassAll.Dispose();
					wmiClassAll = null;
				}
			}

			foreach (var wmiClassPropName in wmiClassPropertiesNotSetToParam)
			{
				_logger.Debug("Licensing: WMI class pairs: " + nameForLogging + " properties: " + "[" + wmiClassPropName + "]" + " NOT FOUND");
			}

			sw.Stop();
			_logger.DebugFormat(ResourceStrings.Get(7227) + nameForLogging + " properties: " + "{ " + string.Join(", ", wmiClassProperties) + ResourceStrings.Get(7340), sw.Elapsed);

			return Task.FromResult(propertyValuePairs);
		}

		/// <summary>
		/// Returns a device identifier hashed from WMI hardware properties and the Windows user name.
		/// </summary>
		internal async Task<string> ComputeHardwareIdAsync()
		{
            _logger.Debug("Getting hardware id parameters");
            Stopwatch sw = Stopwatch.StartNew();
			string hardwareIdSource = string.Empty;

			using (ManagementClass processorClass = new ManagementClass(ResourceStrings.Get(28250)))
			using (ManagementClass baseBoardClass = new ManagementClass(ResourceStrings.Get(28281)))
			{
				Task<Dictionary<string, string>> wmi_Win32_Processor_task = Task.Run(() => QueryWmiPropertiesAsync(
						   processorClass,
						   ResourceStrings.Get(28250),
						   new string[] {
								WIN32_PROCESSOR_PROCESSORID,
								WIN32_PROCESSOR_SECOND_PROPERTY,
								WIN32_PROCESSOR_THIRD_PROPERTY,
						   }));

				Task<Dictionary<string, string>> wmi_Win32_BaseBoard_task = Task.Run(() => QueryWmiPropertiesAsync(
						   baseBoardClass,
						   ResourceStrings.Get(28281),
						   new string[] {
								WIN32_BASEBOARD_SERIAL_NUMBER,
								WIN32_BASEBOARD_SECOND_PROPERTY,
						   }));

				// Both queries were started before either await, so they run at the same time;
				// awaiting the processor first only fixes the order in which results are read.
				Dictionary<string, string> processorInfo = await wmi_Win32_Processor_task;
				Dictionary<string, string> baseBoardInfo = await wmi_Win32_BaseBoard_task;

				// A missing property leaves its variable null, and the concatenations below treat
				// null as empty text, so absent values still produce an id.
				processorInfo.TryGetValue(WIN32_PROCESSOR_PROCESSORID, out string processorId);
				processorInfo.TryGetValue(WIN32_PROCESSOR_SECOND_PROPERTY, out string processorSecond);
				processorInfo.TryGetValue(WIN32_PROCESSOR_THIRD_PROPERTY, out string processorThird);
				baseBoardInfo.TryGetValue(WIN32_BASEBOARD_SERIAL_NUMBER, out string baseBoardSerial);
				baseBoardInfo.TryGetValue(WIN32_BASEBOARD_SECOND_PROPERTY, out string baseBoardSecond);

				string userName = string.Empty;
				try
				{
					// If the user name cannot be read it stays empty and is still hashed, which
					// gives a different id than a successful read would.
					userName = _userInfoGetter.GetWindowsUserName();
				}
				catch (Exception ex)
				{
					_logger.Warning(ResourceStrings.Get(28414), ex);
				}

				string header = ResourceStrings.Get(28467);
				string processorPart = ResourceStrings.Get(28498) + processorSecond + ResourceStrings.Get(28525) + processorId + ResourceStrings.Get(28544) + processorThird;
				string baseBoardPart = ResourceStrings.Get(28567) + baseBoardSerial + ResourceStrings.Get(28614) + baseBoardSecond + ResourceStrings.Get(8544);
				string userPart = ResourceStrings.Get(28641) + userName + ResourceStrings.Get(8544);
				// Any change to a fragment, separator or the order here changes every resulting
				// id.
				hardwareIdSource = header + ", " + processorPart + ", " + baseBoardPart + ", " + userPart;

				// Twenty Base64 characters encode exactly the first 15 bytes of the hash.
				string hardwareIdResult = Convert.ToBase64String(HashHelper.ComputeHash(hardwareIdSource)).Substring(0, 20);

				sw.Stop();

				Console.WriteLine(ResourceStrings.Get(28668), hardwareIdResult);
				_logger.DebugFormat(ResourceStrings.Get(28707) + hardwareIdResult + ResourceStrings.Get(28752) + hardwareIdSource + ResourceStrings.Get(28769), sw.Elapsed);

				return hardwareIdResult;
			}
		}
	}
}
