/*
 * Holds a local position and orientation relative to an optional parent, and composes them into a
 * final transform that is pushed to attached entities and child frames. Setting Position,
 * Orientation or Parent runs Update. Update recomputes the final transform from the parent's
 * cached final values, writes it to each entity's TransformComponent through the
 * coordinate-conversion function, recurses into child frames, then raises Updated. Calling
 * BeginUpdate before several changes and EndUpdate after them makes the work run once at the end.
 */
using System;
using System.Linq;
using Lormemex.Cogs.Components;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs
{
	public class ReferenceFrame
	{
		#region Public events
		public event EventHandler<PositionAndOrientationEventArgs> Updated;
		#endregion

		private ReferenceFrame parent;
		private Vector3d       position = Vector3d.Zero;
		private Quaternion     orientation = Quaternion.Identity;
		/// <summary>
		/// AddEntity, AddFrame, Clear and Detach replace these arrays rather than changing them,
		/// and Entities and Frames expose the current array.
		/// </summary>
		private Entity[]       entities = new Entity[0];
		private ReferenceFrame[]  frames = new ReferenceFrame[0];
		private bool           skipUpdate;
		private Func<Vector3d,Vector3d> coordinateCreator;
		protected Vector3d      finalPosition = Vector3d.Zero;
		protected Quaternion    finalOrientation = Quaternion.Identity;

		#region Constructor
		public ReferenceFrame(Func<Vector3d,Vector3d> coordinateCreator) : this(coordinateCreator, null)
		{
		}

		/// <summary>
		/// A parent passed here does not list this frame among its children; only AddFrame on the
		/// parent does that.
		/// </summary>
		public ReferenceFrame(Func<Vector3d,Vector3d> coordinateCreator, ReferenceFrame parent)
		{
			this.parent = parent;
			this.coordinateCreator = coordinateCreator ?? DefaultCoordinateCreator;
		}
		#endregion

		#region Public properties
		public string Name { get; set; }

		public Vector3d Position
		{
			get { return position; }
			set
			{
				position = value;
				Update();
			}
		}

		public Quaternion Orientation
		{
			get { return orientation; }
			set
			{
				orientation = value;
				Update();
			}
		}

		public System.Collections.Generic.IEnumerable<Entity> Entities
		{
			get { return entities; }
		}

		public System.Collections.Generic.IEnumerable<ReferenceFrame> Frames
		{
			get { return frames; }
		}

		public ReferenceFrame Parent
		{
			get { return parent; }
			// Does not touch either parent's Frames list, so the new parent's updates reach this
			// frame only if AddFrame is also called.
			set
			{
				parent = value;
				Update();
			}
		}
		#endregion

		#region Public methods
		public void AddFrame(ReferenceFrame frame)
		{
			frames = frames.Concat(new[]{frame}).ToArray();
		}

		public void AddEntity(Entity entity)
		{
			entities = entities.Concat(new[]{entity}).ToArray();
		}

		public void Clear()
		{
			frames = new ReferenceFrame[0];
			entities = new Entity[0];
		}

		public void BeginUpdate()
		{
			skipUpdate = true;
		}

		public void Update()
		{
			if (skipUpdate)
				return;

			UpdateParentTransform();

			Vector3d coordinates = coordinateCreator(finalPosition);
			for (int i = 0; i < entities.Length; ++i)
			{
				// Every attached entity must have a TransformComponent; otherwise tc is null and
				// the assignment throws.
				var tc = entities[i].GetComponent<TransformComponent>();
				tc.Coordinates = coordinates;
				tc.Rotation = finalOrientation;
			}

			for (int i = 0; i < frames.Length; ++i)
			{
				// Children run after this frame's final values are set, because each child
				// composes with its parent's cached finalPosition and finalOrientation.
				frames[i].Update();
			}

			OnUpdated(new PositionAndOrientationEventArgs(coordinates, finalOrientation));
		}

		public void EndUpdate()
		{
			skipUpdate = false;
			// Always recomputes, even if nothing changed between BeginUpdate and EndUpdate.
			Update();
		}

		public void SetCoordinateCreator(Func<Vector3d,Vector3d> coordinateCreator)
		{
			this.coordinateCreator = coordinateCreator;
		}

		public void Detach()
		{
			// A root frame has no parent list to leave, so detaching it does nothing. A detached
			// frame is not updated, so its entities keep their last transform.
			if(parent != null)
			{
				parent.frames = parent.frames.Where(f => f != this).ToArray();
				parent = null;
			}
		}
		#endregion

		#region Private methods
		private void UpdateParentTransform()
		{
			if (parent != null)
			{
				// The local position is rotated by the parent's final orientation and then offset
				// by the parent's final position. For example, a parent at (10,0,0) turned 90°
				// about Z maps a local (1,0,0) to (0,1,0), giving (10,1,0). The orientation is
				// parent times local.
				Vector3d.Transform(ref position, ref parent.finalOrientation, out finalPosition);
				Vector3d.Add(ref finalPosition, ref parent.finalPosition, out finalPosition);
				Quaternion.Multiply(ref parent.finalOrientation, ref orientation, out finalOrientation);
			}
			else
			{
				finalPosition = position;
				finalOrientation = orientation;
			}
		}

		private Vector3d DefaultCoordinateCreator(Vector3d position)
		{
			return position;
		}

		private void OnUpdated(PositionAndOrientationEventArgs e)
		{
			Updated?.Invoke(this, e);
		}
		#endregion
	}
}
