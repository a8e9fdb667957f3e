/*
 * Wraps an XACT audio engine, wave bank and sound bank in static fields so any screen can start
 * and stop cues and set volumes. Initialize must run before any other member, and Update should be
 * called regularly so the engine can advance. Shutdown releases the banks and then the engine.
 * Play remembers the last cue it started so PlayWithCutoff can silence it before starting the
 * next.
 */
using Microsoft.Xna.Framework.Audio;

namespace Old_Space
{
    /// <summary>
    ///  Manage all games playing of music and sounds
    /// </summary>
    public static class MusicManager
    {

        #region Variables


        private static AudioEngine engine;
        private static WaveBank waveBank;
        private static SoundBank soundBank;
        private static Cue noteCue;
        private static Cue musicCue;
        private static AudioCategory musiccategory;
        private static AudioCategory soundfxcategory;

        #endregion



        #region Global Methods

        public static void UpdateMusicVolume(float volume)
        {
            // The volume is passed straight through; OptionsScreen clamps it to 0-1 before
            // calling.
            musiccategory.SetVolume(volume);
        }


        public static void UpdateSoundFXVolume(float volume)
        {
            soundfxcategory.SetVolume(volume);
        }


        /// <summary>
        /// Plays a cue
        /// </summary>
        public static Cue Play(string name)
        {
            Cue cue = soundBank.GetCue(name);
                       
            cue.Play();        
                    
            // Only the newest cue is kept; an earlier one that is still playing is no longer
            // tracked.
            noteCue = cue;
            return cue;
        }


        public static Cue PlayMusic(string name)
        {
            // Music cues are held in their own field, so PlayWithCutoff never stops them.
            musicCue = soundBank.GetCue(name);

            musicCue.Play();
            return musicCue;
        }

        public static Cue PlayWithCutoff(string name)
        {
            // Stop old songs
            if (noteCue != null)
                noteCue.Stop(AudioStopOptions.Immediate);

            return Play(name);
        }



        /// <summary>
        /// Stops a cue
        /// </summary>
        public static void Stop(Cue cue)
        {
            cue.Stop(AudioStopOptions.Immediate);
        }


        public static void Initialize()
        {
            engine = new AudioEngine(@"Content/Audio/oldspace.xgs");
            waveBank = new WaveBank(engine, @"Content/Audio/gameWavs.xwb");
            soundBank = new SoundBank(engine, @"Content/Audio/gameSounds.xsb");
            musiccategory = engine.GetCategory("Music");
            soundfxcategory = engine.GetCategory("Default");
        }

        public static void Update()
        {
            engine.Update();
        }

        public static void Shutdown()
        {
            // The banks are disposed before the engine they were created from.
            soundBank.Dispose();
            waveBank.Dispose();
            engine.Dispose();
        }
        #endregion

    }
}
