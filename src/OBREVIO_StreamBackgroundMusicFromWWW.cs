/*
 * Streams one of the listed music tracks into the required AudioSource and plays it once it can
 * start. SetCurrentTrack or StartDownload first stops and destroys any previous clip and disposes
 * of its download, then starts a new WWW download. Update plays each downloaded clip once, when it
 * is ready; after StopMusic or the clip's end it stays stopped.
 */
using UnityEngine;

[RequireComponent (typeof(AudioSource))]
public class OBREVIO_StreamBackgroundMusicFromWWW : MonoBehaviour 
{
	public int nCurrentTrack = 0;
	private WWW download;
	private AudioSource musicAudioSource;
	private bool bPlayWhenReady;
	
	public string[] sAudioTrackURLs = {"http://media.example/projects/common/music/Windswept.ogg",
										"http://media.example/projects/common/music/Deliberate%20Thought.ogg",
										"http://media.example/projects/common/music/Cold%20Funk.ogg"};
	
	public bool bAutoPlay = true;
	
	// Use this for initialization
	void Start () 
	{
		musicAudioSource = GetComponent<AudioSource>();
		if(bAutoPlay)
		{
			StartDownload();
		}
	}
	
	public void SetCurrentTrack(int track)
	{
		nCurrentTrack = track;
		
		StartDownload();
	}
	
	public void StartDownload()
	{
		if(musicAudioSource.clip != null)
		{
			StopMusic();
			DestroyImmediate(musicAudioSource.clip);
			musicAudioSource.clip = null;
		}
		if(download != null)
		{
			download.Dispose();
		}
		// nCurrentTrack must be a valid index into sAudioTrackURLs.
		download = new WWW (sAudioTrackURLs[nCurrentTrack]);
		musicAudioSource.clip = download.audioClip;
		bPlayWhenReady = true;
	}
	
	
	void Update()
	{
		if(bPlayWhenReady && musicAudioSource.clip != null && !musicAudioSource.isPlaying && musicAudioSource.clip.isReadyToPlay)
		{
			bPlayWhenReady = false;
			musicAudioSource.Play();
		}
	}
	
	
	
	public void PlayMusic()
	{
		musicAudioSource.Play();
	}
	
	public void StopMusic()
	{
		bPlayWhenReady = false;
		musicAudioSource.Stop();
	}
}
