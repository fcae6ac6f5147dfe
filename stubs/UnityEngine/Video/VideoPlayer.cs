// Stand-in for UnityEngine.Video: a VideoPlayer shows no frames; preparing succeeds at once and it keeps whether it plays.
namespace UnityEngine.Video
{
	public class VideoPlayer : Behaviour
	{
		bool prepared;
		bool playing;

		public bool isPrepared { get { return prepared; } }
		public void Prepare() { prepared = true; }
		public void Play() { prepared = true; playing = true; }
		public void Stop() { prepared = false; playing = false; }
	}
}
