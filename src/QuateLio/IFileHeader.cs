/*
 * Describes file header metadata: descriptive text, version and application names, a revision
 * number, thumbnail bytes and a refresh call.
 */
namespace QuateLio
{
	public interface IFileHeader
	{
		string Title { get; set; }
		string Author { get; set; }
		string Description { get; set; }
		string FileVersion { get; set; }
		string ApplicationName { get; set; }
		/// <summary>
		/// ApplicationVersion has no setter, so callers can only read it.
		/// </summary>
		string ApplicationVersion { get; }
		int Revision { get; set; }		
		byte[] Thumbnail { get; set; }
		void RefreshHeader();
	}
}
