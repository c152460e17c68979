/*
 * Describes a pick: the entity hit, the hit's coordinates and measured depth, the screen location,
 * and the mouse button and modifier keys involved.
 */
using System;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs
{
	public class PickEventArgs : EventArgs
	{
		/// <summary>
		/// Form for picks without modifier information; Shift, Control and Alt are all false.
		/// </summary>
		public PickEventArgs(Entity entity, Vector3 coordinates, float measuredDepth, Vector2 location, bool rightClick)
		{
			Entity = entity;
			PickCoordinates = coordinates;
			MeasuredDepth = measuredDepth;
			Location = location;
			RightClick = rightClick;
			Shift = false;
			Control = false;
			Alt = false;
		}

		public PickEventArgs(Entity entity, Vector3 coordinates, float measuredDepth, Vector2 location, bool rightClick, bool shift, bool control, bool alt)
		{
			Entity = entity;
			PickCoordinates = coordinates;
			MeasuredDepth = measuredDepth;
			Location = location;
			RightClick = rightClick;
			Shift = shift;
			Control = control;
			Alt = alt;
		}

		/// <summary>
		/// Setters are private, so every value is fixed once the constructor returns.
		/// </summary>
		public Vector2 Location { get; private set; }
		public bool RightClick { get; private set; }
		public Entity Entity { get; private set; }
		public Vector3 PickCoordinates { get; private set; }
		public float MeasuredDepth { get; private set; }
		public bool Shift { get; private set; }
		public bool Control { get; private set; }
		public bool Alt { get; private set; }
	}
}
