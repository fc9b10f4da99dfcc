namespace TorraTia.Licensing
{
	/// <summary>
	/// Settings passed to custom key generation.
	/// </summary>
	public class CustomGeneratorData
	{
		/// <summary>
		/// The product info, initialized to null.
		/// </summary>
		public string ProductInfo;

		/// <summary>
		/// Comments to be left in the license.  The comments may include any party-specific
		/// license information.
		/// </summary>
		public string Comments;

		/// <summary>
		/// Set to false to cancel the license generation.
		/// </summary>
		public bool Cancel;

	}
}
