using System.Runtime.InteropServices;

namespace Lormemex.Cogs
{
	/// <summary>
	/// Entry points of the 32-bit NVIDIA driver API.
	/// </summary>
	internal static class NvAPI
	{
		/// <summary>
		/// The DLL is loaded on the first call; without it the call throws DllNotFoundException.
		/// </summary>
		[DllImport("nvapi.dll")]
		public static extern int NvAPI_Initialize();
	}
}
