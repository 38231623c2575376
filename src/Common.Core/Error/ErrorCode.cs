/*
 * Lists error codes, each named after an exception kind, ending with a catch-all UnknownException.
 */
namespace PELDEBEX.ServerCluster.Common
{

	public enum ErrorCode
	{
		/// <summary>
		/// As the first member, NoError is zero and so the default of an unset ErrorCode.
		/// </summary>
		NoError,
		IOException,
		ArgumentNullException,
		ArgumentException,
		UnauthorizedAccessException,
		FileNotFoundException,
		PathTooLongException,
		DirectoryNotFoundException,
		NotSupportedException,
		InvalidItemException,
		CannotRemoveDepotRootException,
		IdNotFoundException,
		UnknownException
	}
}
