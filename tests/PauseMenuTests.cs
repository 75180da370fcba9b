/*
 * Builds a PauseMenu over a ConfirmationBox and a SettingsPanel on the shipped view, and logs its
 * open and leave events into a string in firing order. Panels count as shown when their display is
 * Flex. Focus that the menu schedules lands only after one Update of the document. Toggle undoes
 * the innermost layer first: the confirmation box, then the settings panel, and only then the menu
 * itself.
 */
using Hellmets.UI.Screens;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;

namespace Hellmets.Tests
{
    public class PauseMenuTests
    {
        private readonly UIDocument _document = ShippedView.Load();
        /// <summary>
        /// Event log, checked as a whole to prove both which events fired and their order.
        /// </summary>
        private string _events = "";
        private readonly PauseMenu _menu;

        public PauseMenuTests()
        {
            ConfirmationBox confirmationBox = new ConfirmationBox();
            // The box is bound to the view before the menu that uses it is bound.
            confirmationBox.Bind(Root);
            _menu = new PauseMenu(confirmationBox, new SettingsPanel());
            _menu.Bind(Root);
            _menu.OpenStateChanged += open => _events += open ? "opened " : "closed ";
            _menu.LeaveConfirmed += () => _events += "left";
        }

        private VisualElement Root => _document.rootVisualElement;

        private void Submit(string button) => Root.Q<Button>(button).Submit();

        private bool Shows(string name) => Root.Q<VisualElement>(name).style.display == DisplayStyle.Flex;

        // One frame: the document runs the focus scheduled before it.
        private string FocusAfterFrame()
        {
            // The Update message stands in for the frame in which the scheduled focus runs.
            _document.gameObject.SendMessage("Update");
            return Root.focusController.focusedElement?.name;
        }

        [Fact]
        public void ToggleOpensOnContinueAndCloses()
        {
            Assert.False(Shows("pauseMenu"));
            _menu.Toggle();
            Assert.True(_menu.IsOpen && Shows("pauseMenu") && Shows("pauseMainPanel") && !Shows("pauseSettingsPanel"));
            Assert.Equal("continueButton", FocusAfterFrame());
            Assert.Equal("Leave game", Root.Q<Button>("leaveGameButton").text);
            _menu.Toggle();
            Assert.False(_menu.IsOpen || Shows("pauseMenu"));
            Assert.Equal("opened closed ", _events);
        }

        [Fact]
        public void SettingsShowTheVolumeAndGoBackToTheMainPanel()
        {
            // The slider should pick this up when the settings open.
            AudioListener.volume = 0.4f;
            _menu.Open();
            Submit("pauseSettingsButton");
            Slider slider = Root.Q<Slider>("volumeSlider");
            Assert.True(Shows("pauseSettingsPanel") && !Shows("pauseMainPanel"));
            Assert.Equal((0.4f, "Volume"), (slider.value, slider.label));
            Assert.Equal("volumeSlider", FocusAfterFrame());
            slider.value = 0.7f;
            // Moving the slider writes straight through to the global volume.
            Assert.Equal(0.7f, AudioListener.volume);

            // Toggle from the settings returns to the main panel instead of closing the menu.
            _menu.Toggle();
            Assert.True(_menu.IsOpen && Shows("pauseMainPanel") && !Shows("pauseSettingsPanel"));
            Assert.Equal("pauseSettingsButton", FocusAfterFrame());
            Submit("pauseSettingsButton");
            Submit("closePauseSettingsButton");
            Assert.True(Shows("pauseMainPanel") && !Shows("pauseSettingsPanel"));
            Assert.Equal("pauseSettingsButton", FocusAfterFrame());
            // The volume is engine-wide state shared with the other tests, so it is reset.
            AudioListener.volume = 1f;
        }

        [Fact]
        public void LeavingAsksFirstAndClosesBeforeLeaving()
        {
            _menu.Open();
            Submit("leaveGameButton");
            Assert.True(Shows("confirmationBox") && Root.Q<VisualElement>("confirmationBox").ClassListContains("confirmation-warning"));
            Assert.Equal(("Leave the match?", "Cancel"), (Root.Q<Label>("confirmationTitle").text, Root.Q<Button>("confirmationCancelButton").text));
            // The cancel button gets focus at once, without waiting a frame.
            Assert.Equal("confirmationCancelButton", Root.focusController.focusedElement.name);

            // The toggle only dismisses the box.
            _menu.Toggle();
            Assert.True(_menu.IsOpen && !Shows("confirmationBox"));
            Assert.Equal("leaveGameButton", FocusAfterFrame());

            Submit("leaveGameButton");
            Submit("confirmationConfirmButton");
            Assert.False(Shows("confirmationBox"));
            // The menu reports closing before the leave is confirmed.
            Assert.Equal("opened closed left", _events);
        }
    }
}
