/*
 * Assembles an entity that carries text: its constructor creates a transform, scene, text, font
 * selector and sprite render component through Components.Create and keeps each in a property.
 */
using Lormemex.Cogs.Components;
namespace Lormemex.Cogs
{
    public class Annotation : Entity
    {
        public Annotation()
        {
            TransformComponent = Components.Create<TransformComponent>();
            SceneComponent = Components.Create<SceneComponent>();
            TextComponent = Components.Create<TextComponent>();
            FontSelectorComponent = Components.Create<FontSelectorComponent>();
            SpriteRenderComponent = Components.Create<SpriteRenderComponent>();
        }

        /// <summary>
        /// These properties are get-only, so each is set once in the constructor and never replaced
        /// afterwards.
        /// </summary>
        public TransformComponent TransformComponent { get; }

        public SceneComponent SceneComponent { get; }

        public TextComponent TextComponent { get; }

        public FontSelectorComponent FontSelectorComponent { get; }

        public SpriteRenderComponent SpriteRenderComponent { get; }
    }
}
