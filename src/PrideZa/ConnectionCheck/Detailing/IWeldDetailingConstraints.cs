using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck.Detailing.Data;

namespace PrideZa.ConnectionCheck.Detailing
{
	/// <summary>
	/// Weld detailing limits per design code. For PJP welds the size refers to the effective throat
	/// rather than the leg.
	/// </summary>
	public interface IWeldDetailingConstraints
	{
		/// <summary>
		/// Returns minimum leg size of fillet weld or effective throat of PJP weld
		/// </summary>
		/// <param name="weldDetailingData"></param>
		/// <returns></returns>
		double GetWeldMinLegSize(IWeldDetailingData weldDetailingData);

		/// <summary>
		/// Returns maximum leg size of fillet weld or effective throat of PJP weld
		/// </summary>
		/// <param name="weldDetailingData"></param>
		/// <returns></returns>
		double GetWeldMaxLegSize(IWeldDetailingData weldDetailingData);

		/// <summary>
		/// Returns suitable maximum leg size of fillet weld (which is used in lap joint)
		/// </summary>
		/// <param name="weldDetailingData"></param>
		/// <returns></returns>
		double GetFilletWeldMaxLegSizeConsideringLapJoint(IWeldDetailingData weldDetailingData);

		/// <summary>
		/// Returns suitable minimum weld length
		/// </summary>
		/// <param name="weldDetailingData"></param>
		/// <returns></returns>
		double GetWeldMinLength(IWeldDetailingData weldDetailingData);

		/// <summary>
		/// Returns weld size (leg size of weld or effective throat size of PJP weld) to ensure the ductile behaviour of fillet weld
		/// </summary>
		/// <param name="weldDetailingData"></param>
		/// <returns></returns>
		double GetFilletWeldRecommendedMinThroatSize(IWeldDetailingData weldDetailingData);

		/// <summary>
		/// Returns min leg size of fillet weld or effective throat size of PJP weld to ensure the ductile behaviour of fillet weld
		/// </summary>
		/// <param name="weld"></param>
		/// <param name="connectedPart"></param>
		/// <param name="weldCheckResData"></param>
		/// <returns></returns>
		double GetFilletWeldMinThroatSizeConsideringDuctility(IOpenWeld weld, IWeldable connectedPart, IWeldFormulasContext weldCheckResData);

		/// <summary>
		/// Return minimal thickness of plate for welds 
		/// </summary>
		/// <returns></returns>
		double GetMinimumPlateThicknessForWelds(IWeldable connectedPart);
	}
}
