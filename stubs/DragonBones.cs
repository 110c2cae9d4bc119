// Stand-in for the DragonBones animation runtime: an armature plays nothing.
namespace DragonBones
{
    public class UnityArmatureComponent : UnityEngine.MonoBehaviour
    {
        /// <summary>The armature's animation player; the stand-in plays on itself.</summary>
        public UnityArmatureComponent animation { get { return this; } }

        public void Play(string animationName, int playTimes) { }
    }
}
