/*
 * Collects log entries as text, numbers, number lists or coordinate matrices, with settable
 * AnchorId and SegIndex, and SaveOutput writes them to a given directory and file name.
 */
using System.Collections.Generic;
using CI.Geometry3D;

namespace PrideZa.ConnectionCheck.GeometricCalculations.CalculationLogger
{
	public interface IAnchorageCalcLogger
	{
		int AnchorId { get; set; }

		int SegIndex { get; set; }

		void Log(string message);

		void Log(string header, string body);

		void Log(string header, double value, bool condition = true);

		void Log(string header, IEnumerable<double> list, bool condition = true);

		void Log(string header, IMatrix44 lcs);

		void SaveOutput(string dirPath, string filename);
	}
}
