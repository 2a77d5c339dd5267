// Stand-in for Unity's Animator: no clips or art; every SetTrigger/SetBool/SetInteger starts a 0.5 s clip,
// and the state's normalizedTime is the time since then over 0.5 s.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        float m_start = -1000f;

        public void SetTrigger(string name) { m_start = Time.time; }
        public void SetBool(string name, bool value) { m_start = Time.time; }
        public void SetInteger(string name, int value) { m_start = Time.time; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo((Time.time - m_start) / 0.5f);
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime { get; }
        public AnimatorStateInfo(float t) { normalizedTime = t; }
        public bool IsName(string name) => false;
    }
}
