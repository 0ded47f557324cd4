/*
 * Drives the game through a Play host with text commands and checks the settings panel. The sound
 * switch flips its knob sprite, plays its toggle animation and stops one-shot effects, and the
 * music switch mutes the main audio source. Both choices survive a restart that reuses the first
 * run's data folder. A second test checks that settings opened from the pause panel close back to
 * pause rather than to the home panel.
 */
using System.Linq;
using AlneZo;
using UnityEngine;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void SoundAndMusicSwitchesToggleAnimatePersistAndSilenceTheGame()
    {
        // Declared outside the first using block so the second host can start on the same saved
        // data.
        string data;
        using (var host = Play.Start(offline: true))
        {
            data = host.DataFolder;
            PhoenixSound sound = Singleton<PhoenixSound>.Instance;
            Assert.NotNull(sound.AudioSource.clip);
            Assert.NotNull(sound.VideoCoinSound.clip);
            Assert.False(sound.AudioSource.mute);

            host.Run("click HomeScript.Setting", "frames 1");
            Assert.Contains("panel SettingPanel", host.Run("state"));
            Assert.Equal("KnobOn", Play.Obj("SettingPanel/SoundSwitch/Knob").GetComponent<UnityEngine.UI.Image>().sprite.name);

            // Counts the one-shot sounds played so far; once sound is switched off, the store
            // click must leave this count unchanged.
            int played = sound.OtherAudioSource.OneShots.Count;
            host.Run("click SettingScript.SFXButtons True", "frames 20");
            // After switching off, the SoundSwitch animator is expected to be in the state named
            // by the toggle constant with 0 appended.
            Assert.Equal(Constants.ANIMATION_TOGGLE + "0", sound.gameObject != null ? Play.Find<Animator>("SoundSwitch").CurrentState : null);
            Assert.Equal("KnobOff", Play.Obj("SettingPanel/SoundSwitch/Knob").GetComponent<UnityEngine.UI.Image>().sprite.name);
            host.Run("click HomeScript.StoreButton");
            Assert.Equal(played, sound.OtherAudioSource.OneShots.Count);

            host.Run("click SettingScript.MusicButtons True", "frames 20");
            Assert.True(sound.AudioSource.mute);
            host.Run("click SettingScript.CloseSettingUI");
            Assert.Contains("panel HomePanel", host.Run("state"));
        }
        // Restarting on the first run's data folder checks persistence: the music mute and the
        // sound setting are read back from saved data.
        using (var host = Play.Start(offline: true, dataFolder: data))
        {
            Assert.True(Singleton<PhoenixSound>.Instance.AudioSource.mute);
            Assert.False(PhoenixUtilityModel.GetSound());
            host.Run("click HomeScript.Setting", "frames 1");
            Assert.Equal("KnobOff", Play.Obj("SettingPanel/MusicSwitch/Knob").GetComponent<UnityEngine.UI.Image>().sprite.name);
        }
    }

    [Fact]
    public void SettingsOpenedFromPauseCloseBackToPause()
    {
        using (var host = Play.Start(offline: true))
        {
            host.Run("click HomeScript.PlayButton", "click UImanager.startButtonClicked", "click PlayingScirpt.PauseButton", "click PauseScript.SettingButton");
            // Opening settings from pause hides the pause panel, so closing has to bring it back
            // and must not fall through to the home panel.
            Assert.DoesNotContain("PausePanel", host.Run("state"));
            host.Run("click SettingScript.CloseSettingUI");
            string state = host.Run("state");
            Assert.Contains("panel PausePanel", state);
            Assert.DoesNotContain("HomePanel", state);
        }
    }
}
