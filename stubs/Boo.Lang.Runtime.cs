// Stand-in for Boo.Lang's runtime, which NuGet does not serve here: the one member that the scripts call.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>The part of s from begin up to, not including, end.</summary>
		public static string Mid(string s, int begin, int end)
		{
			return s.Substring(begin, end - begin);
		}
	}
}
