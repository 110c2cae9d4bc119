// Stand-in for the DragonBones animation runtime: an armature only records what it is asked to play.
namespace DragonBones
{
    public class UnityArmatureComponent : UnityEngine.MonoBehaviour
    {
        public string lastAnimation = "";
        public int playCount;

        /// <summary>The armature's animation player; the stand-in plays on itself.</summary>
        public UnityArmatureComponent animation { get { return this; } }

        public void Play(string animationName, int playTimes)
        {
            lastAnimation = animationName;
            playCount++;
        }
    }
}
