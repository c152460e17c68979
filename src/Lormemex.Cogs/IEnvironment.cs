/*
 * Fog and lighting settings: fog color, distance and amount; three named lights (head, fill and
 * directional); and ambient intensity and color. Colors are Vector4 and directions are Vector3.
 */
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs
{
    public interface IEnvironment
    {
        // Fog Control
        bool FogEnabled { get; set; }

        Vector4 FogColor { get; set; }

        float FogDistance { get; set; }

        float FogAmount { get; set; }

        // Lights
        Light HeadLight { get; }

        bool HeadlightEnabled { get; set; }

        Vector4 HeadlightColor { get; set; }

        float HeadlightIntensity { get; set; }

        Vector3 HeadlightDirection { get; set; }

        Light FillLight { get; }

        bool FillLightEnabled { get; set; }

        Vector4 FillLightColor { get; set; }

        float FillLightIntensity { get; set; }

        Vector3 FillLightDirection { get; set; }

        /// <summary>
        /// Each light exposes a read-only Light object beside flat enabled, color, intensity and
        /// direction properties. Only the directional light has a shadow switch.
        /// </summary>
        Light DirectionalLight { get; }

        bool DirectionalLightEnabled { get; set; }

        bool DirectionalLightCastShadows { get; set; }

        Vector4 DirectionalLightColor { get; set; }

        float DirectionalLightIntensity { get; set; }

        Vector3 DirectionalLightDirection { get; set; }

        // Ambient Light
        float AmbientLightIntensity { get; set; }

        Vector4 AmbientLightColor { get; set; }
    }
}
