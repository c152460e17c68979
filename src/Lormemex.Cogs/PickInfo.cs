using Lormemex.Cogs.Math;
using System.Linq;

namespace Lormemex.Cogs
{
  /// <summary>
  /// Pickinfo contains the information about the point in the 3d world that is picked. 
  /// </summary>
  public class PickInfo
  {
    /// <summary>
    /// Entity of the node that was picked from the rendered scene
    /// </summary>
    public Cogs.Entity Entity { get; internal set; }

    /// <summary>
    /// Entity of the root of the node that was picked from the rendered scene
    /// </summary>
    public Cogs.Entity Root { get; internal set; }

    /// <summary>
    /// The picked point in the 3d world
    /// </summary>
    public Vector3 Position { get; internal set; }

    /// <summary>
    /// The pick data gotten from the texture that was sent in to PickMultiple or RenderPickMultiple
    /// </summary>
    public Vector2? TextureId { get; internal set; }

    /// <summary>
    /// The pick data gotten from the custom pick shader.
    /// </summary>
    public int? Id { get; internal set; }
  }
}
