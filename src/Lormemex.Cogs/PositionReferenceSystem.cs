/*
 * Builds a tree of reference frames under one root, giving each new frame the current
 * coordinate-conversion function. A frame is added under a parent, optionally with an entity whose
 * transform it will drive, and is removed by detaching it from its parent.
 */
using System;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs
{
	public class PositionReferenceSystem : IPositionReferenceSystem
	{
		private ReferenceFrame origin;
		private Func<Vector3d,Vector3d> coordinateCreator;

		#region Constructor
		public PositionReferenceSystem() : this(null)
		{
		}

		public PositionReferenceSystem(Func<Vector3d,Vector3d> coordinateCreator)
		{
			SetCoordinateCreator(coordinateCreator);
			// The origin keeps the creator passed here. A later SetCoordinateCreator affects only
			// frames added after it, and a null creator gives frames the identity conversion.
			origin = new ReferenceFrame(coordinateCreator);
		}
		#endregion

		#region Public properties
		public ReferenceFrame Origin { get { return origin; } }
		#endregion

		#region Public methods
		public ReferenceFrame AddReferenceFrame(ReferenceFrame parentFrame)
		{
			var frame = new ReferenceFrame(coordinateCreator, parentFrame);
			// parentFrame must not be null. The new frame is not updated here, so an attached
			// entity gets its transform only on that frame's next Update.
			parentFrame.AddFrame(frame);
			return frame;
		}

		public ReferenceFrame AddReferenceFrame(Entity entity, ReferenceFrame parentFrame)
		{
			var frame = AddReferenceFrame(parentFrame);
			if (entity != null)
			{
				frame.AddEntity(entity);
			}
			return frame;
		}

		public void RemoveReferenceFrame(ReferenceFrame frame)
		{
			frame.Detach();
		}

		public void SetCoordinateCreator(Func<Vector3d,Vector3d> coordinateCreator)
		{
			this.coordinateCreator = coordinateCreator;
		}
		#endregion
	}
}
