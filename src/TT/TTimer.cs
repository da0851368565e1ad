
namespace TT {
    /// <summary>
    /// A countdown stepped by hand: Update adds the frame time, isReady tells the set time is
    /// reached, Reset starts it over.
    /// </summary>
    public class TTimer {
        public float curtime = 0;
        float m_fTime = 0;

        public TTimer() {
        }

        public TTimer(float fTime) {
            m_fTime = fTime;
        }

        public void SetTime(float fTime) {
            m_fTime = fTime;
        }

        public void Reset() {
            curtime = 0;
        }

        public void Update(float fDelta) {
            curtime += fDelta;
        }

        public bool isReady() {
            return curtime >= m_fTime;
        }
    }
}
