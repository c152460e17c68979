/*
 * Wraps the engine's per-context camera entity and answers scene queries against the context
 * pointer. Camera properties read and write the camera's transform and camera components, and
 * every setter funnels into OnCameraChanged. That method either raises CameraChanged with a
 * snapshot of all camera values and asks the runtime for an update, or, inside a
 * BeginCameraUpdate/EndCameraUpdate batch, only marks a change to report once at the outermost
 * end. Picking turns a screen point, or a position and orientation, into a ray, lets the engine
 * fill hit arrays, and wraps the hit ids as entities. View and ViewAll hand entity sets to
 * CameraState and apply the result in one batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lormemex.Cogs.Animation;
using Lormemex.Cogs.Interop;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs.Runtime
{
  /// <summary>
  /// The scene of a context: its camera, picking, bounds and measurements.
  /// </summary>
  internal class CogsScene : IScene
  {
    private IntPtr context;
    private GenericRuntime runtime;
    private EntityCollection sceneCollection;
    /// <summary>
    /// Nesting depth of BeginCameraUpdate calls; zero means changes notify at once.
    /// </summary>
    private int updateDepth;
    /// <summary>
    /// Set when a change happens inside a batch, to be reported at the outermost EndCameraUpdate.
    /// </summary>
    private bool cameraChanged;

    public CogsScene(IntPtr context, GenericRuntime runtime)
    {
      this.context = context;
      this.runtime = runtime;
      Initialize();
    }

    /// <summary>
    /// Wraps the camera that the engine creates with each context.
    /// </summary>
    public void Initialize()
    {
      // Initialize is public, so a repeat call replaces both the collection and the Camera
      // wrapper.
      sceneCollection = runtime.CreateEntityCollection("Scene");
      Camera = sceneCollection.GetEntityWrapper<Camera>("Camera", false);
    }

    public event EventHandler<CameraChangedEventArgs> CameraChanged;

    public Camera Camera { get; private set; }

    public Vector3d Origin { get; set; }

    public bool Animating { get; set; }

    /// <summary>
    /// Starts a batch of camera changes; <see cref="CameraChanged"/> is raised once at the matching <see cref="EndCameraUpdate"/>.
    /// </summary>
    public void BeginCameraUpdate()
    {
      updateDepth++;
    }

    public void EndCameraUpdate()
    {
      // Unmatched calls leave the depth at zero. Begin, Begin, set position, End, End raises one
      // event, at the second End; a batch with no change raises none.
      if (updateDepth > 0 && --updateDepth == 0 && cameraChanged)
      {
        OnCameraChanged();
      }
    }

    private void OnCameraChanged()
    {
      if (updateDepth > 0)
      {
        cameraChanged = true;
        return;
      }
      cameraChanged = false;
      // The arguments are read back through the getters, so a batch reports the final values of
      // all its changes.
      CameraChanged?.Invoke(this, new CameraChangedEventArgs(CameraPosition, CameraOrientation, CameraFocalDistance, Origin, CameraFieldOfView, CameraViewportHeight));
      runtime.TriggerUpdate();
    }

    public Vector3 CameraPosition
    {
      get => Camera.TransformComponent.Position;
      // Outside a batch, each setter raises its own CameraChanged.
      set { Camera.TransformComponent.Position = value; OnCameraChanged(); }
    }

    public Quaternion CameraOrientation
    {
      get => Camera.TransformComponent.Rotation;
      set { Camera.TransformComponent.Rotation = value; OnCameraChanged(); }
    }

    public float CameraFocalDistance
    {
      get => Camera.CameraComponent.FocalDistance;
      set { Camera.CameraComponent.FocalDistance = value; OnCameraChanged(); }
    }

    public float CameraViewportHeight
    {
      get => Camera.CameraComponent.OrthoHeight;
      set { Camera.CameraComponent.OrthoHeight = value; OnCameraChanged(); }
    }

    public float CameraFieldOfView
    {
      get => Camera.CameraComponent.FieldOfView;
      set { Camera.CameraComponent.FieldOfView = value; OnCameraChanged(); }
    }

    public ProjectionMode ProjectionMode
    {
      get => Camera.CameraComponent.ProjectionMode;
      set { Camera.CameraComponent.ProjectionMode = value; OnCameraChanged(); }
    }

    public bool EnableAutomaticClippingPlaneAdjustment
    {
      get => Camera.CameraComponent.EnableClippingPlaneAdjustment;
      set { Camera.CameraComponent.EnableClippingPlaneAdjustment = value; OnCameraChanged(); }
    }

    public float CameraNearDistance
    {
      get => Camera.CameraComponent.NearDistance;
      set { Camera.CameraComponent.NearDistance = value; OnCameraChanged(); }
    }

    public float CameraFarDistance
    {
      get => Camera.CameraComponent.FarDistance;
      set { Camera.CameraComponent.FarDistance = value; OnCameraChanged(); }
    }

    public float CameraNearPlaneLimit
    {
      get => Camera.CameraComponent.NearPlaneLimit;
      set { Camera.CameraComponent.NearPlaneLimit = value; OnCameraChanged(); }
    }

    /// <summary>
    /// Turns the camera towards <paramref name="position"/>, keeping <paramref name="upVector"/> up, and focuses on it.
    /// </summary>
    public void SetCameraTarget(Vector3 position, Vector3 upVector)
    {
      var forward = position - CameraPosition;
      float distance = forward.Length;
      // A target at the camera position gives no direction, so the camera is left unchanged.
      if (distance <= 0)
      {
        return;
      }
      // Batched so that orientation and focal distance raise a single event.
      BeginCameraUpdate();
      CameraOrientation = LookRotation(forward, upVector);
      CameraFocalDistance = distance;
      EndCameraUpdate();
    }

    /// <summary>
    /// The orientation whose -Z axis points along <paramref name="forward"/> and whose Y axis is as near <paramref name="up"/> as it can be.
    /// </summary>
    private static Quaternion LookRotation(Vector3 forward, Vector3 up)
    {
      // The camera looks along -Z, so its z axis points away from the target.
      var z = -forward;
      z.Normalize();
      var x = Vector3.Cross(up, z);
      // An up vector parallel to forward gives no x axis, so world Z is used instead, or Y when z
      // itself is near vertical.
      if (x.Length < 1e-6f)
      {
        x = Vector3.Cross(System.Math.Abs(z.Z) < 0.9f ? Vector3.UnitZ : new Vector3(0, 1, 0), z);
      }
      x.Normalize();
      // z and x are orthonormal, so y needs no normalizing.
      var y = Vector3.Cross(z, x);

      // Rotation matrix with columns x, y, z to quaternion.
      float trace = x.X + y.Y + z.Z;
      Quaternion q;
      // Each branch divides by an s taken from a positive trace or the largest diagonal term,
      // which keeps s away from zero. Forward (0, 0, -1) with up (0, 1, 0) gives the unit axes as
      // x, y and z, a trace of 3, s = 4 and the identity.
      if (trace > 0)
      {
        float s = (float)System.Math.Sqrt(trace + 1) * 2;
        q = new Quaternion((y.Z - z.Y) / s, (z.X - x.Z) / s, (x.Y - y.X) / s, s / 4);
      }
      else if (x.X > y.Y && x.X > z.Z)
      {
        float s = (float)System.Math.Sqrt(1 + x.X - y.Y - z.Z) * 2;
        q = new Quaternion(s / 4, (y.X + x.Y) / s, (z.X + x.Z) / s, (y.Z - z.Y) / s);
      }
      else if (y.Y > z.Z)
      {
        float s = (float)System.Math.Sqrt(1 + y.Y - x.X - z.Z) * 2;
        q = new Quaternion((y.X + x.Y) / s, s / 4, (z.Y + y.Z) / s, (z.X - x.Z) / s);
      }
      else
      {
        float s = (float)System.Math.Sqrt(1 + z.Z - x.X - y.Y) * 2;
        q = new Quaternion((z.X + x.Z) / s, (z.Y + y.Z) / s, s / 4, (x.Y - y.X) / s);
      }
      return q;
    }

    private Entity Wrap(UIntPtr id)
    {
      // Prefers an entity the runtime already knows; otherwise a wrapper is taken from the scene
      // collection.
      return runtime.GetEntityFromId(id) ?? sceneCollection.GetEntityWrapper<Entity>(id);
    }

    private IEnumerable<PickInfo> Pick(Vector3 origin, Vector3 direction, float length, float radius, PickingFlags pickingFlags)
    {
      // A first-hit request needs one slot; otherwise up to 256 hits fit in the arrays.
      int capacity = pickingFlags.HasFlag(PickingFlags.ReturnFirstHit) ? 1 : 256;
      var ids = new UIntPtr[capacity];
      var positions = new Vector3[capacity];
      // ids and positions are parallel arrays: hit i pairs ids[i] with positions[i].
      int count = SceneFunctions.PickRay(context, ref origin, ref direction, length, radius, ids, positions, capacity);
      for (int index = 0; index < count; index++)
      {
        var entity = Wrap(ids[index]);
        var root = entity;
        // Climbs the parent chain so that Root is the topmost ancestor, or the entity itself.
        while (root.Parent != null)
        {
          root = root.Parent;
        }
        // Pick is an iterator, so the engine query runs only when it is enumerated. Callers use
        // ToList to run it once, at call time.
        yield return new PickInfo { Entity = entity, Root = root, Position = positions[index] };
      }
    }

    private IEnumerable<PickInfo> PickAt(Vector2 location, PickingFlags pickingFlags)
    {
      SceneFunctions.GetScreenRay(context, Camera.InternalId, location.X, location.Y, out var origin, out var direction);
      return Pick(origin, direction, 0, 0, pickingFlags).ToList();
    }

    public Vector3 GetProjectedCoordinates(Vector3 normal, Vector3 position, Vector2 point)
    {
      // The success flag is dropped, so a failed projection returns Vector3.Zero.
      GetProjectedCoordinates(normal, position, point, out var coordinates);
      return coordinates;
    }

    /// <summary>
    /// Gets the point under the screen point on the plane through <paramref name="position"/> with <paramref name="normal"/>;
    /// false when the plane is parallel to, or behind, the ray.
    /// </summary>
    public bool GetProjectedCoordinates(Vector3 normal, Vector3 position, Vector2 point, out Vector3 coordinates)
    {
      // Intersects the screen ray with the plane using t = n·(p - o) / n·d. A ray from (0, 0, 10)
      // along (0, 0, -1) and the plane z = 0 give t = 10 and the point (0, 0, 0).
      SceneFunctions.GetScreenRay(context, Camera.InternalId, point.X, point.Y, out var origin, out var direction);
      coordinates = Vector3.Zero;
      float denominator = Vector3.Dot(normal, direction);
      if (System.Math.Abs(denominator) < 1e-9f)
      {
        return false;
      }
      float t = Vector3.Dot(normal, position - origin) / denominator;
      // A negative t puts the plane behind the ray origin; coordinates stay zero.
      if (t < 0)
      {
        return false;
      }
      coordinates = origin + direction * t;
      return true;
    }

    public PickInfo GetPickInfo(Vector2 location, PickingFlags pickingFlags)
    {
      // Returns null when nothing is hit.
      return PickAt(location, pickingFlags).FirstOrDefault();
    }

    public IEnumerable<PickInfo> GetPickInfoAll(Vector2 location, PickingFlags pickingFlags)
    {
      return PickAt(location, pickingFlags);
    }

    public PickInfo GetPickInfoFromRay(Vector3 position, Quaternion orientation, float rayLength, float radius, PickingFlags pickingFlags)
    {
      return GetPickInfoAllFromRay(position, orientation, rayLength, radius, pickingFlags).FirstOrDefault();
    }

    public IEnumerable<PickInfo> GetPickInfoAllFromRay(Vector3 position, Quaternion orientation, float rayLength, float radius, PickingFlags pickingFlags)
    {
      // The ray runs along the orientation's -Z axis, matching the camera convention.
      return Pick(position, Vector3.Transform(-Vector3.UnitZ, orientation), rayLength, radius, pickingFlags).ToList();
    }

    public Entity GetPickedEntity(Vector2 location)
    {
      return GetPickInfo(location, PickingFlags.None)?.Entity;
    }

    public Entity GetPickedEntity(Vector2 location, Type type)
    {
      var coordinates = Vector3.Zero;
      // The picked coordinates are discarded.
      return GetPickedEntity(location, type, ref coordinates);
    }

    public Entity GetPickedEntity(Vector2 location, ref Vector3 coordinates)
    {
      return GetPickedEntity(location, typeof(Entity), ref coordinates);
    }

    public Entity GetPickedEntityFull(Vector2 location, ref Vector3 coordinates)
    {
      int embeddedId = -1;
      return GetPickedEntityFull(location, ref coordinates, ref embeddedId);
    }

    public Entity GetPickedEntityFull(Vector2 location, ref Vector3 coordinates, ref int embeddedId)
    {
      var hit = GetPickInfo(location, PickingFlags.None);
      if (hit == null)
      {
        return null;
      }
      coordinates = hit.Position;
      // A hit without an Id reports -1.
      embeddedId = hit.Id ?? -1;
      return hit.Entity;
    }

    public T GetPickedEntity<T>(Vector2 location, ref Vector3 coordinates) where T : Entity
    {
      return GetPickedEntity(location, typeof(T), ref coordinates) as T;
    }

    public Entity GetPickedEntity(Vector2 location, Type type, ref Vector3 coordinates)
    {
      return GetPickedEntity(location, ref coordinates, new[] { type });
    }

    /// <summary>
    /// Gets the nearest picked entity of one of <paramref name="types"/>, and its picked coordinates.
    /// </summary>
    public Entity GetPickedEntity(Vector2 location, ref Vector3 coordinates, IEnumerable<Type> types)
    {
      // Filters all hits, not only the first, and keeps the first whose entity is an instance of
      // any listed type.
      var hit = PickAt(location, PickingFlags.None).FirstOrDefault(pick => types.Any(type => type.IsInstanceOfType(pick.Entity)));
      if (hit == null)
      {
        return null;
      }
      coordinates = hit.Position;
      return hit.Entity;
    }

    public float GetTrajectoryDepthAtPosition(Entity entity, Vector3 coordinates)
    {
      return SceneFunctions.GetTrajectoryDepth(context, entity.InternalId, ref coordinates);
    }

    public float GetClosestPoints(Entity entityA, Entity entityB, ref Vector3 positionA, ref Vector3 positionB)
    {
      return SceneFunctions.GetClosestPoints(context, entityA.InternalId, entityB.InternalId, ref positionA, ref positionB);
    }

    /// <summary>
    /// An inverted box, so the first real box taken into a Min/Max union replaces it entirely.
    /// </summary>
    private static BoundingBox Empty => new BoundingBox
    {
      Min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue),
      Max = new Vector3(float.MinValue, float.MinValue, float.MinValue)
    };

    /// <summary>
    /// Gets the world box of the entity and its children; empty when the entity is not in the engine.
    /// </summary>
    public BoundingBox CalculateBoundingBox(Entity entity)
    {
      var box = new BoundingBox();
      return SceneFunctions.GetBoundingBox(context, entity.InternalId, ref box) ? box : Empty;
    }

    /// <summary>
    /// Gets the box around the entities, grown by <paramref name="margins"/> on each side.
    /// </summary>
    public BoundingBox CalculateBoundingBox(IEnumerable<Entity> entities, Vector3 margins)
    {
      var box = Union(entities);
      if (!box.IsEmpty())
      {
        // Margins are absolute: box (0, 0, 0)-(10, 10, 10) with margins (1, 1, 1) becomes (-1, -1,
        // -1)-(11, 11, 11).
        box.Min = box.Min - margins;
        box.Max = box.Max + margins;
      }
      return box;
    }

    /// <summary>
    /// Gets the box around the entities, grown on each side by <paramref name="margins"/> as fractions of its size.
    /// </summary>
    public BoundingBox CalculateAdjustedBoundingBox(IEnumerable<Entity> entities, Vector3 margins)
    {
      var box = Union(entities);
      if (!box.IsEmpty())
      {
        var size = box.Size;
        // Margins scale with the size on each axis. Size (10, 20, 0) with 0.1 on each axis grows
        // by (1, 2, 0) on each side, so a flat axis stays flat.
        var grow = new Vector3(size.X * margins.X, size.Y * margins.Y, size.Z * margins.Z);
        box.Min = box.Min - grow;
        box.Max = box.Max + grow;
      }
      return box;
    }

    private BoundingBox Union(IEnumerable<Entity> entities)
    {
      var union = Empty;
      // Entities without an engine id, and those whose box is empty, add nothing to the union.
      foreach (var entity in entities.Where(entity => entity.InternalId != Entity.NoInternalId))
      {
        var box = CalculateBoundingBox(entity);
        if (box.IsEmpty())
        {
          continue;
        }
        union.Min = new Vector3(System.Math.Min(union.Min.X, box.Min.X), System.Math.Min(union.Min.Y, box.Min.Y), System.Math.Min(union.Min.Z, box.Min.Z));
        union.Max = new Vector3(System.Math.Max(union.Max.X, box.Max.X), System.Math.Max(union.Max.Y, box.Max.Y), System.Math.Max(union.Max.Z, box.Max.Z));
      }
      return union;
    }

    /// <summary>
    /// Places the camera so that every entity of the scene, but the camera and the environment, is in view.
    /// </summary>
    public void ViewAll()
    {
      // Leaves out the collection holding the camera and the one named "Environment".
      View(runtime.EntityCollections.OfType<EntityCollection>()
        .Where(collection => collection != sceneCollection && collection.Name != "Environment")
        .SelectMany(collection => collection));
    }

    /// <summary>
    /// Places the camera, keeping its orientation, so that the entities are in view; in orthographic
    /// projection it also sets the viewport height to frame them.
    /// </summary>
    public void View(IEnumerable<Entity> entities)
    {
      // CameraState works on a snapshot of the camera and is applied back inside a batch, so at
      // most one CameraChanged is raised.
      var state = CameraState.FromCurrentCamera(this);
      if (ProjectionMode == ProjectionMode.Orthographic)
      {
        state.ViewOrthographic(this, entities, runtime.Width, runtime.Height);
      }
      else
      {
        state.View(this, entities, runtime.Width, runtime.Height);
      }
      BeginCameraUpdate();
      state.SetCurrentCamera(this);
      EndCameraUpdate();
    }
  }
}
