/*
 * Common check result fields; with nullable enabled, Name, LoadCase and Form are declared
 * non-nullable strings.
 */
#nullable enable
namespace PrideZa.ConnectionBasicTypes;

public interface IBaseCheckResData
{
		int Id { get; set; }
		string Name { get; set; }
		bool CheckStatus { get; set; }
		bool LimitCheckStatus { get; set; }
		int LoadCaseId { get; set; }
		string LoadCase { get; set; }
		double MaxUnityCheck { get; set; }
		string Form { get; set; }
}
