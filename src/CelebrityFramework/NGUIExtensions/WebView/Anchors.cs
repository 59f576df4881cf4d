/*
 * Four integer anchor offsets, kept in declared field order by sequential layout for interop.
 */
namespace CelebrityFramework.NGUIExtensions.WebView
{
	using System.Runtime.InteropServices;
	[StructLayout(LayoutKind.Sequential)]
	public struct Anchors
	{
		public int topAnchor;
		public int bottomAnchor;
		public int leftAnchor;
		public int rightAnchor;
	}
}
