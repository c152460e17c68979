/*
 * Detects whether the machine has both an NVIDIA and an Intel GPU and, if so, initializes NVAPI
 * through the binding that matches the process bitness. Vendor ids come from WMI
 * Win32_VideoController entries, parsed from the four-hex-digit VEN_ field of each PNP device ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;
using Lormemex.Cogs.Logging;

namespace Lormemex.Cogs
{
	public static class OptimusControl
	{
		public const uint NVIDIA_VENDORID = 0x10DE;
		public const uint INTEL_VENDORID = 0x8086;

		private static ILog log = LogManager.GetLogger(typeof(OptimusControl));

		public static bool SupportsOptimus()
		{
			// GetGPUVendors is a lazy iterator, so each Any call below runs the WMI query again.
			var vendors = GetGPUVendors();
			return vendors.Any(v => v == NVIDIA_VENDORID) && vendors.Any(v => v == INTEL_VENDORID);
		}

		public static void PreferNvidia()
		{
			if (!SupportsOptimus())
			{
				log.Info($"System does not support optimus");
				return;
			}

			log.Info("Found both intel and nVidia cards, attempting to force Optimus to use nvidia card...");
			// Any exception from initialization is discarded, so a failed attempt does not reach
			// the caller.
			try
			{
				if (Environment.Is64BitProcess)
				{
					NvAPI64.NvAPI_Initialize();
				}
				else
				{
					NvAPI.NvAPI_Initialize();
				}
			}
			catch
			{
			}
		}

		public static IEnumerable<uint> GetGPUVendors()
		{
			// For a device ID containing VEN_10DE the match yields 10DE, which is converted from
			// base 16 to 0x10DE. Entries with no PNPDeviceID string, or no match, are skipped.
			var hardwareIdRegex = new Regex(@"VEN_(?<vendorId>[0-9A-F]{4})", RegexOptions.IgnoreCase);
			using ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from Win32_VideoController");
			using ManagementObjectCollection objects = searcher.Get();

			foreach (ManagementObject obj in objects)
			{
				if (obj.Properties["PNPDeviceID"]?.Value is string deviceId)
				{
					var match = hardwareIdRegex.Match(deviceId);
					if (match.Success)
					{
						yield return Convert.ToUInt32(match.Groups["vendorId"].Value, 16);
					}
				}
			}
		}
	}
}
