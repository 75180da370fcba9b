/*
 * Keeps the volume slider: Bind finds it and writes each change to AudioListener.volume, Reset
 * loads the current volume without raising that change, and RefreshLocalizedText labels it from
 * the localization table. Bind must run before the other members.
 */
using Hellmets.Services;
using UnityEngine;
using UnityEngine.UIElements;

namespace Hellmets.UI.Screens
{
    public class SettingsPanel
    {
        private Slider _volumeSlider;

        public VisualElement DefaultFocusTarget => _volumeSlider;

        public void Bind(VisualElement root)
        {
            _volumeSlider = root.Q<Slider>("volumeSlider");
            _volumeSlider.RegisterValueChangedCallback(evt => AudioListener.volume = evt.newValue);
        }

        public void RefreshLocalizedText()
        {
            _volumeSlider.label = Localization.Get("settings.volume");
        }

        // Shows the settings as they are now, without writing them back.
        public void Reset()
        {
            _volumeSlider.SetValueWithoutNotify(AudioListener.volume);
        }
    }
}
