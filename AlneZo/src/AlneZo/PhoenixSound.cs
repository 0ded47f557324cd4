/*
 * Plays looping background music on AudioSource and short effects on OtherAudioSource, loading the
 * clips from Resources when the component starts. Start loads the clips, applies the saved music
 * setting as a mute state, then starts Background. Effects check the saved sound flag on each
 * call. A per-Sound counter caps how many plays of one effect overlap and divides their volume.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AlneZo
{
    public class PhoenixSound : Singleton<PhoenixSound>
    {
        /// <summary>
        /// Pairs a clip with a count of its plays still treated as active; only CRPlaySound changes
        /// the count, and it is hidden from the inspector.
        /// </summary>
        [System.Serializable]
        public class Sound
        {
            public AudioClip clip;
            [HideInInspector]
            public int simultaneousPlayCount;
        }

        public Sound Background;
        public Sound ButtonSound;
        public Sound PlayerTapSound;
        public Sound PowerUpSound;
        public Sound RocketSound;
        public Sound GameoverSound;
        public Sound CoinSound;
        public Sound CoinCollectSound;
        public Sound RewardSound;
        public Sound VideoCoinSound;
        public AudioSource AudioSource;
        public AudioSource OtherAudioSource;
        /// <summary>
        /// The cap applies to each Sound separately, not to all effects together; the eleventh
        /// overlapping request for the same Sound is dropped.
        /// </summary>
        private int maxSimultaneousSounds = 10;

        private void Start()
        {
            // Clips must be loaded before PlayMusic, which reads music.clip.name.
            SetSoundConfig();
            // The saved music flag is passed as the mute flag, so true from GetMusic means muted;
            // ToggleMusic keeps the stored flag and the mute state equal.
            SetMusic(PhoenixUtilityModel.GetMusic());
            PlayMusic(Background);
        }

        public void SetSoundConfig()
        {
            Background.clip = Resources.Load<AudioClip>(StringTable.噇);
            ButtonSound.clip = Resources.Load<AudioClip>(StringTable.噈);
            PlayerTapSound.clip = Resources.Load<AudioClip>(StringTable.噉);
            PowerUpSound.clip = Resources.Load<AudioClip>(StringTable.噊);
            RocketSound.clip = Resources.Load<AudioClip>(StringTable.噋);
            GameoverSound.clip = Resources.Load<AudioClip>(StringTable.噌);
            CoinSound.clip = Resources.Load<AudioClip>(StringTable.噍);
            CoinCollectSound.clip = Resources.Load<AudioClip>(StringTable.噎);
            RewardSound.clip = Resources.Load<AudioClip>(StringTable.噏);
            VideoCoinSound.clip = Resources.Load<AudioClip>(StringTable.噐);
        }

        public void PlaySound(Sound sound, bool autoScaleVolume = true, float maxVolumeScale = 1f)
        {
            // Effects play only while the saved sound flag is true; requests made while it is
            // false are dropped, not queued.
            if (PhoenixUtilityModel.GetSound() == false)
            {
                return;
            }
            StartCoroutine(CRPlaySound(sound, autoScaleVolume, maxVolumeScale));
        }

        public void PlayClockSound(Sound sound, bool isLoop = false)
        {
            if (PhoenixUtilityModel.GetSound() == false)
            {
                return;
            }
            // This uses the same source as the effects and replaces its clip, so a looping clock
            // keeps repeating until StopClockSound.
            OtherAudioSource.loop = isLoop;
            OtherAudioSource.clip = sound.clip;
            OtherAudioSource.Play();
        }

        public void StopClockSound()
        {
            OtherAudioSource.Stop();
        }

        private IEnumerator CRPlaySound(Sound sound, bool autoScaleVolume = true, float maxVolumeScale = 1f)
        {
            if (sound.simultaneousPlayCount >= maxSimultaneousSounds)
            {
                yield break;
            }
            sound.simultaneousPlayCount++;

            // Scale the volume based on the number of sounds that are playing.
            float vol = maxVolumeScale;
            // The count is always positive after the increment. With maxVolumeScale 1, a third
            // overlapping play of one Sound gets volume 1/3.
            if (autoScaleVolume && sound.simultaneousPlayCount > 0)
            {
                vol /= sound.simultaneousPlayCount;
            }

            OtherAudioSource.PlayOneShot(sound.clip, vol);

            // Wait to decrement the number of simultaneous instances because it is used for determining how much to scale the volume
            float delay = sound.clip.length * 0.7f;
            yield return new WaitForSeconds(delay);
            sound.simultaneousPlayCount--;
        }

        public void PlayMusic(Sound music, bool loop = true)
        {
            // Music is matched by clip name, so asking again for the track that is already set
            // leaves it playing without restarting.
            if (AudioSource.clip != null && AudioSource.clip.name == music.clip.name)
            {
                return; //If alrready play
            }
            AudioSource.clip = music.clip;
            AudioSource.loop = loop;
            AudioSource.Play();
        }

        public void SetMixer(bool isSet)
        {
        }

        public void ToggleSound()
        {
            bool value = PhoenixUtilityModel.GetSound();
            PhoenixUtilityModel.SetSound(!value);
        }

        /// <summary>
        /// Flips the stored flag and applies it at once; unmuting calls Play, which starts the
        /// current clip again from the beginning.
        /// </summary>
        public void ToggleMusic()
        {
            bool value = PhoenixUtilityModel.GetMusic();
            PhoenixUtilityModel.SetMusic(!value);
            SetMusic(!value);
        }

        private void SetMusic(bool isMuted)
        {
            AudioSource.mute = isMuted;
            if (isMuted == false)
            {
                AudioSource.Play();
            }
        }

        public void ButtonClickSound()
        {
            PlaySound(ButtonSound);
        }
        public void PlayerTapsound()
        {
            PlaySound(PlayerTapSound);
        }
        public void PowerUpsound()
        {
            PlaySound(PowerUpSound);
        }
        public void Rocketsound()
        {
            PlaySound(RocketSound);
        }
        public void Gameoversound()
        {
            PlaySound(GameoverSound);
        }
        public void Coinsound()
        {
            PlaySound(CoinSound);
        }
        public void CoinCollectsound()
        {
            PlaySound(CoinCollectSound);
        }
        public void Rewardsound()
        {
            PlaySound(RewardSound);
        }
        public void VideoCoinsound()
        {
            PlaySound(VideoCoinSound);
        }
        /// <summary>
        /// Both sources get the same volume. One-shot effects are further scaled by the volume that
        /// CRPlaySound passes.
        /// </summary>
        public void SetVolume(float highvol = 1)
        {
            AudioSource.volume = highvol;
            OtherAudioSource.volume = highvol;
        }
    }
}
