using System.Runtime.InteropServices;

namespace Lormemex.Cogs
{
	/// <summary>
	/// Entry points of the 64-bit NVIDIA driver API.
	/// </summary>
	internal static class NvAPI64
	{
		/// <summary>
		/// The DLL is loaded on the first call; without it the call throws DllNotFoundException.
		/// </summary>
		[DllImport("nvapi64.dll")]
		public static extern int NvAPI_Initialize();
	}
}
