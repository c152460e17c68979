using System;

namespace Lormemex.Cogs.Components
{
   /// <summary>
   /// DynamicComponent is a .NET specific component type that will enable the possibility to create components using code.
   /// </summary>
   public class DynamicComponent : Component
   {
      /// <summary>
      /// Internal, so only code in this assembly can read or set it; it is held as a plain object.
      /// The lifecycle hooks below have empty bodies, so an override need not call the base method.
      /// </summary>
      internal object messageCallbackReference;

      /// <summary>
      /// Initialize is called on a dynamic component when the component instance is ready to be initialized.
      /// </summary>
      public virtual void Initialize()
      {
      }

      /// <summary>
      /// Update is called on a dynamic component during the update stage (per frame).
      /// </summary>
      public virtual void Update()
      {
      }

      /// <summary>
      /// PostUpdate is called on a dynamic component during the post update stage (per frame).
      /// </summary>
      public virtual void PostUpdate()
      {
      }

      /// <summary>
      /// Cleanup is called on a dynamic component when the component instance is being destroyed.
      /// </summary>
      public virtual void Cleanup()
      {
      }

      /// <summary>
      /// EntityCreated is called on a dynamic component when any entity is created in the world the component instance is a part of.
      /// </summary>
      public virtual void EntityCreated(UIntPtr id)
      {
      }

      /// <summary>
      /// EntityDestroyed is called on a dynamic component when any entity is destroyed in the world the component instance is a part of.
      /// </summary>
      public virtual void EntityDestroyed(UIntPtr id)
      {
      }
   }
}
