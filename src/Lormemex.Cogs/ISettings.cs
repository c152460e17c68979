/*
 * Renderer settings: typed toggles and values such as transparency, shadows, tight bounds and GUI
 * display, plus a string-keyed variable store with its own setter and getter for string, bool,
 * int, float and double.
 */
using System;
namespace Lormemex.Cogs
{
    public interface ISettings
    {
        bool OrderIndependentTransparency { get; set; }

        /// <summary>
        /// The transparency on/off switch and its mode are separate properties.
        /// </summary>
        OrderIndependentTransparencyMode OrderIndependentTransparencyMode { get; set; }

        bool ShadowsEnabled { get; set; }

        bool TightBounds { get; set; }

        bool ShowGui { get; set; }

        float BeersScaleCoefficient { get; set; }

        float MinIdleRenderAmount { get; set; }

        [Obsolete("SetVariable is deprecated, please use SetStringVariable instead.")]
        void SetVariable(string key, string value);

        void SetStringVariable(string key, string value);

        void SetBoolVariable(string key, bool value);

        void SetIntVariable(string key, int value);

        void SetFloatVariable(string key, float value);

        void SetDoubleVariable(string key, double value);

        string GetStringVariable(string key);

        bool GetBoolVariable(string key);

        int GetIntVariable(string key);

        float GetFloatVariable(string key);

        double GetDoubleVariable(string key);
    }
}
