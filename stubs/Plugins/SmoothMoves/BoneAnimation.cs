// Stand-in for the SmoothMoves plug-in's BoneAnimation. This is this project's own code, written
// from the game's calls; it is not SmoothMoves' code. Nothing is drawn: the named clips run over
// game time on the Animation component of the same object, whose clip names and lengths the
// prefab sets.
using UnityEngine;

namespace SmoothMoves
{
    /// <summary>
    /// A bone-animated sprite; plays its clips through the object's Animation component.
    /// </summary>
    public class BoneAnimation : MonoBehaviour
    {
        public void Play(string animationName)
        {
            animation.Play(animationName);
        }

        public void Stop(string animationName)
        {
            animation.Stop(animationName);
        }

        public bool IsPlaying(string animationName)
        {
            return animation.IsPlaying(animationName);
        }

        /// <summary>
        /// True while any clip plays.
        /// </summary>
        public bool isPlaying
        {
            get { return animation.isPlaying; }
        }
    }
}
