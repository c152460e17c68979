/*
 * Defines an entity for a well log. Its constructor creates transform, scene, mesh, sub-mesh
 * render, zip, extrusion and material components, each exposed through a get-only property.
 */
namespace Lormemex.Cogs
{
	public class WellLog : Entity
	{
		/// <summary>
		/// Rendering uses a SubMeshRenderComponent, not the MeshRenderComponent used by Wellbore.
		/// The SceneComponent lets child searches work on this entity.
		/// </summary>
		public WellLog()
		{
			TransformComponent = Components.Create<Components.TransformComponent>();
			SceneComponent = Components.Create<Components.SceneComponent>();
			MeshComponent = Components.Create<Components.MeshComponent>();
			SubMeshRenderComponent = Components.Create<Components.SubMeshRenderComponent>();
			ZipComponent = Components.Create<Components.ZipComponent>();
			ExtrusionComponent = Components.Create<Components.ExtrusionComponent>();
			MaterialComponent = Components.Create<Components.MaterialComponent>();
		}

		public Components.TransformComponent     TransformComponent     { get; }
		public Components.SceneComponent         SceneComponent         { get; }
		public Components.MeshComponent          MeshComponent          { get; }
		public Components.SubMeshRenderComponent SubMeshRenderComponent { get; }
		public Components.ZipComponent           ZipComponent           { get; }
		public Components.ExtrusionComponent     ExtrusionComponent     { get; }
		public Components.MaterialComponent      MaterialComponent      { get; }
	}
}
