/*
 * Defines an entity for a variable extrusion. Its constructor creates transform, scene, mesh,
 * mesh-render, variable-extrusion and material components and exposes each one through a get-only
 * property.
 */
namespace Lormemex.Cogs
{
	public class VariableExtrusionShape : Entity
	{
		/// <summary>
		/// Because a SceneComponent is created here, GetChild, Find and FindAll on this entity can
		/// search its children. The properties keep the instances returned by Create and cannot be
		/// reassigned.
		/// </summary>
		public VariableExtrusionShape()
		{
			TransformComponent = Components.Create<Components.TransformComponent>();
			SceneComponent = Components.Create<Components.SceneComponent>();
			MeshComponent = Components.Create<Components.MeshComponent>();
			MeshRenderComponent = Components.Create<Components.MeshRenderComponent>();
			VariableExtrusionComponent = Components.Create<Components.VariableExtrusionComponent>();
			MaterialComponent = Components.Create<Components.MaterialComponent>();
		}

		public Components.TransformComponent           TransformComponent           { get; }
		public Components.SceneComponent               SceneComponent               { get; }
		public Components.MeshComponent                MeshComponent                { get; }
		public Components.MeshRenderComponent          MeshRenderComponent          { get; }
		public Components.VariableExtrusionComponent VariableExtrusionComponent { get; }
		public Components.MaterialComponent            MaterialComponent            { get; }
	}
}
