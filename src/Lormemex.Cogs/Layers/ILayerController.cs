using System.Collections.Generic;

namespace Lormemex.Cogs.Layers
{
    /// <summary>
    /// Contract describing layer/entity'ies functionality.
    /// </summary>
    public interface ILayerController
    {
        /// <summary>
        /// All the layer objects this controller holds.
        /// </summary>
        IEnumerable<Layer> Layers { get; }

        /// <summary>
        /// Adds a layer to this controller.
        /// </summary>
        /// <param name="key">Unique key, representing this layer.</param>
        /// <param name="layer">Layer to be added.</param>
        void AddLayer(string key, Layer layer);

        /// <summary>
        /// Adds an entity to this controller.
        /// </summary>
        /// <param name="key">Unique key, representing the layer this entity's being added to.</param>
        /// <param name="entity">Entity to be added.</param>
        void AddEntity(string key, Entity entity);

        /// <summary>
        /// Removes an entity from this controller.
        /// </summary>
        /// <param name="entity">Entity to be removed.</param>
        void RemoveEntity(Entity entity);

        /// <summary>
        /// Sets the visibility of an entity in this controller.
        /// </summary>
        /// <param name="entity">Entity to set visibility for.</param>
        /// <param name="visible">Bool determining visibility, where true means visible.</param>
        void SetEntityVisibility(Entity entity, bool visible);

        /// <summary>
        /// Check on an entity in this controller's visibility.
        /// </summary>
        /// <param name="entity">Entity to check visibility for.</param>
        /// <returns>Bool value representing visibility.</returns>
        bool GetEntityVisibility(Entity entity);

        /// <summary>
        /// Sets the visibility of a layer in this controller.
        /// </summary>
        /// <param name="layer">Layer to set visibility for.</param>
        /// <param name="visible">Bool determining visibility, where true means visible.</param>
        void SetLayerVisibility(Layer layer, bool visible);

        /// <summary>
        /// Sets the visibility of a layer in this controller.
        /// </summary>
        /// <param name="key">Unique key representing the layer, whose visibility should be changed.</param>
        /// <param name="visible">Bool determining visibility, where true means visible.</param>
        void SetLayerVisibility(string key, bool visible);

        /// <summary>
        /// Array accessor. Gives access to specific layer.
        /// </summary>
        /// <param name="key">Unique key representing the layer.</param>
        /// <returns>Layer associated with the key.</returns>
        Layer this[string key] { get; }
    }
}
