// Stand-in of the Tencent GME voice SDK: the audio device switches (blank) and the speaker volume (kept).
namespace TencentMobileGaming
{
	public class ITMGAudioCtrl
	{
		int m_SpeakerVolume = 100;

		public int EnableSpeaker(bool isEnabled)
		{
			return QAVError.OK;
		}

		public int EnableMic(bool isEnabled)
		{
			return QAVError.OK;
		}

		public int GetSpeakerVolume()
		{
			return m_SpeakerVolume;
		}

		public int SetSpeakerVolume(int volume)
		{
			m_SpeakerVolume = volume;
			return QAVError.OK;
		}
	}
}
