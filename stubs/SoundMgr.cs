// Stand-in for the audio device: records what would be played.
using System.Collections.Generic;

namespace com.game.sound
{
    public class SoundMgr
    {
        public static SoundMgr Instance = new SoundMgr();
        public List<string> Played = new List<string>();

        public void PlaySpeakAudio(string soundId, int delay, bool loop, bool stopOthers)
        {
            Played.Add(soundId);
        }
    }
}
