/*
 * Carries a position and an orientation. ReferenceFrame raises it after each update with its
 * converted coordinates and final orientation.
 */
using System;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs
{
	public class PositionAndOrientationEventArgs : EventArgs
	{
		public PositionAndOrientationEventArgs(Vector3d position, Quaternion orientation)
		{
			Position = position;
			Orientation = orientation;
		}

		public Vector3d Position { get; private set; }
		public Quaternion  Orientation { get; private set; }
	}
}
