using ConModeler.Data;
using SyneLin.Common;
using System.IO;
using CI.Common;
using GALVENO.Services.Common;

namespace PrideZa.ConnectionChecks.Service
{
    /// <summary>
    /// Load and save the IdeaConnection data contract
    /// </summary>
    public static class ConnectionDataContractStorage
    {
        /// <summary>
        /// The data file
        /// </summary>
        private const string dataFile = "Data.wsCon";

		/// <summary>
		/// Loads the data model from the input stream.
		/// </summary>
		/// <param name="connWorkingDir">The connection working dir.</param>
		/// <returns>ConDataContract.</returns>
		/// <exception cref="FileNotFoundException">Connection data contract file does not exist.</exception>
		public static ConDataContract Load(string connWorkingDir)
		{
			string fileName = GetDataPath(connWorkingDir);

			// Checked up front so the error names the missing path, rather than surfacing as a
			// deserializer failure.
			if (!File.Exists(fileName))
			{
				throw new FileNotFoundException("Connection data contract file does not exist.", fileName);
			}

			var data = DataSerializer<ConDataContract>.ReadXML(fileName);
			//  Call new version update - if the loaded data are older
			ConDataExtend.NewVersionUpdate(data);

			return data;
		}


		/// <summary>
		/// Saves the specified data.
		/// </summary>
		/// <param name="connWorkingDir">The connection working dir.</param>
		/// <param name="connectionData">The connection data.</param>
		public static void Save(string connWorkingDir, ConDataContract connectionData)
        {
            // Writes to the same path Load reads. A saved contract therefore goes back through
            // NewVersionUpdate when it is loaded.
            DataSerializer<ConDataContract>.WriteXML(GetDataPath(connWorkingDir), connectionData);
        }

		private static string GetDataPath(string connWorkingDir)
		{
			// Resolves to <connWorkingDir>/<ModelerDataDirectory>/Data.wsCon.
			// ConnectionProject.Open instead reads the fixed entry "ModelerData\Data.wsCon" from
			// project content.
			return Path.Combine(connWorkingDir, DefaultFileNames.ModelerDataDirectory, dataFile);
		}
	}
}
