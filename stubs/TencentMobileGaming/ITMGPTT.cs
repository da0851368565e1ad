// Stand-in of the Tencent GME voice SDK: push-to-talk messages, which need the voice service and so always fail here.
namespace TencentMobileGaming
{
	public delegate void QAVUploadFileCompleteCallback(int code, string filepath, string fileid);
	public delegate void QAVDownloadFileCompleteCallback(int code, string filepath, string fileid);
	public delegate void QAVSpeechToTextCallback(int code, string fileid, string result);

	public class ITMGPTT
	{
		/// <summary>
		/// Recording, file and speech-to-text calls fail with NoService and never raise these
		/// events, which the SDK raises when such a call completes.
		/// </summary>
		public event QAVUploadFileCompleteCallback OnUploadFileComplete;
		public event QAVSpeechToTextCallback OnSpeechToTextComplete;
		public event QAVDownloadFileCompleteCallback OnDownloadFileComplete;

		public int ApplyPTTAuthbuffer(byte[] authBuffer)
		{
			return authBuffer == null || authBuffer.Length == 0 ? QAVError.NoService : QAVError.OK;
		}

		public int SetMaxMessageLength(int msTime)
		{
			return QAVError.OK;
		}

		public int StartRecording(string fileDir)
		{
			return QAVError.NoService;
		}

		public int StopRecording()
		{
			return QAVError.NoService;
		}

		public int UploadRecordedFile(string filePath)
		{
			return QAVError.NoService;
		}

		public int DownloadRecordedFile(string fileID, string downloadFilePath)
		{
			return QAVError.NoService;
		}

		public int PlayRecordedFile(string downloadFilePath)
		{
			return QAVError.NoService;
		}

		public int StopPlayFile()
		{
			return QAVError.OK;
		}

		public int SpeechToText(string fileID, string language)
		{
			return QAVError.NoService;
		}
	}
}
