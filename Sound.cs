namespace SuperScooter
{
    using System.Linq;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Media;

    /// <summary>
    /// Stores all the sound for the Game. Play, Stop and Pause.
    /// </summary>
    public class Sound
    {
        #region Variables

        // background sound
        private Song backgroundMusic;
        private bool isPaused;
        private bool Effects;
        SoundEffect JumpSound;
        SoundEffect EnemySound;
        SoundEffect DeathSound;
        SoundEffect WinSound;
        #endregion;

        /// <summary>
        /// Constructing this starts the music at once, and game.Content must already be able to
        /// load.
        /// </summary>
        public Sound(Game game)
        {
            // Load Song
            // set as background sound
            // play it from start

            // Load Background Music
            backgroundMusic = game.Content.Load<Song>("Sound/backMusic2");

            // format the song so that it is looped
            MediaPlayer.Play(backgroundMusic);
            // Repeat is read when the song ends, so setting it just after Play still loops this
            // song.
            MediaPlayer.IsRepeating = true;
            isPaused = false;
            Effects = true;

            // Load Sound effects.
            JumpSound = game.Content.Load<SoundEffect>("Sound/Jump4");
            EnemySound = game.Content.Load<SoundEffect>("Sound/Jump3");
            DeathSound = game.Content.Load<SoundEffect>("Sound/Jump2");
            WinSound = game.Content.Load<SoundEffect>("Sound/Jump");
        }

        public void Update() { }

        /// <summary>
        /// Set the background music to full volume.
        /// </summary>
        public void FadeOut()
        {
            MediaPlayer.Volume = 1;
        }

        public void PlayJumpSound() {
            // Effects is set only in the constructor, so every effect plays. Each Play call starts
            // its own instance, so quick repeated jumps overlap.
            if(Effects)
                JumpSound.Play();
        }

        public void PlayEnemySound() {
            if(Effects)
                EnemySound.Play();
        }
        public void PlayDeathSound() {
            if(Effects)
                DeathSound.Play();
        }

        public void PlayWinSound() {
            if(Effects)
                WinSound.Play();
        }

        // Used to pause and unpause the background music.
        public void ToggleMusic()
        {
            // isPaused is the only state this toggle consults. MediaPlayer.State is not read, so
            // pausing or stopping the player elsewhere leaves the two out of step.
            if (!isPaused)
            {
                MediaPlayer.Pause();
                isPaused = true;
            }
            else
            {
                MediaPlayer.Resume();
                isPaused = false;
            }
        }
    }
}
