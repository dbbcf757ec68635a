namespace Licensing
{
	/// <summary>
	///   <para>Describes current license status and capabilities of current session.</para>
	/// </summary>
	internal interface IFeatureSource
	{
		/// <summary>
		///   <para>List of features, which are enabled in current session.</para>
		/// </summary>
		global::System.Collections.Generic.List<global::PrideZa.License.Seat.IFeature> GetFeatures();

		/// <summary>
		///   <para>Sets the list of features, which are enabled in current session.</para>
		/// </summary>
		void SetFeatures(global::System.Collections.Generic.List<global::PrideZa.License.Seat.IFeature> features);
	}
}
