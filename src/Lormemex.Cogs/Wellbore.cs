/*
 * Defines an entity for a wellbore. Its constructor creates transform, scene, mesh, mesh-render,
 * extrusion and material components, each exposed through a get-only property.
 */
namespace Lormemex.Cogs
{
	public class Wellbore : Entity
	{
		/// <summary>
		/// Same set as WellLog but with a plain MeshRenderComponent and no zip component. The
		/// properties keep the created instances and cannot be reassigned.
		/// </summary>
		public Wellbore()
		{
			TransformComponent = Components.Create<Components.TransformComponent>();
			SceneComponent = Components.Create<Components.SceneComponent>();
			MeshComponent = Components.Create<Components.MeshComponent>();
			MeshRenderComponent = Components.Create<Components.MeshRenderComponent>();
			ExtrusionComponent = Components.Create<Components.ExtrusionComponent>();
			MaterialComponent = Components.Create<Components.MaterialComponent>();
		}

		public Components.TransformComponent     TransformComponent     { get; }
		public Components.SceneComponent         SceneComponent         { get; }
		public Components.MeshComponent          MeshComponent          { get; }
		public Components.MeshRenderComponent    MeshRenderComponent    { get; }
		public Components.ExtrusionComponent     ExtrusionComponent     { get; }
		public Components.MaterialComponent      MaterialComponent      { get; }
	}
}
