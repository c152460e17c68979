/*
 * Stores a font name string and a float font size through runtime.GetField and runtime.SetField.
 * They are addressed by extension 0, component 21 and field ids 0 and 1, with the backing field
 * passed by reference. The class extends DynamicComponent without overriding any hook.
 */
namespace Lormemex.Cogs.Components
{
   public class FontSelectorComponent : DynamicComponent
   {
      private static readonly int extensionId = 0;
      private static readonly int componentId = 21;
      private static readonly int fontNameId = 0;
      private static readonly int fontSizeId = 1;

      private string fontName;
      public string FontName
      {
         get => runtime.GetField<string>(container, extensionId, componentId, fontNameId, ref fontName);
         set => runtime.SetField<string>(container, extensionId, componentId, fontNameId, ref fontName, value);
      }

      /// <summary>
      /// No minimum is enforced, so zero or negative sizes are stored as given.
      /// </summary>
      private float fontSize;
      public float FontSize
      {
         get => runtime.GetField<float>(container, extensionId, componentId, fontSizeId, ref fontSize);
         set => runtime.SetField<float>(container, extensionId, componentId, fontSizeId, ref fontSize, value);
      }
      public override int GetComponentId()
      {
         return componentId;
      }

      public override int GetExtensionId()
      {
         return extensionId;
      }
   }
}
