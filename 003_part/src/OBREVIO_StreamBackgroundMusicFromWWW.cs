/*
 * Streams one of the listed music tracks into the required AudioSource and plays it once it can
 * start. SetCurrentTrack or StartDownload first stops and destroys any previous clip, then starts
 * a new WWW download. Update checks every frame and plays the clip when it is ready and not
 * already playing.
 */
using UnityEngine;

[RequireComponent (typeof(AudioSource))]
public class OBREVIO_StreamBackgroundMusicFromWWW : MonoBehaviour 
{
	public int nCurrentTrack = 0;
	private WWW download;
	private AudioSource musicAudioSource;
	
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
		// nCurrentTrack must be a valid index into sAudioTrackURLs.
		download = new WWW (sAudioTrackURLs[nCurrentTrack]);
		musicAudioSource.clip = download.audioClip;
	}
	
	
	void Update()
	{
		if(musicAudioSource.clip != null && !musicAudioSource.isPlaying && musicAudioSource.clip.isReadyToPlay)
		{
			musicAudioSource.Play();
		}
	}
	
	
	
	public void PlayMusic()
	{
		musicAudioSource.Play();
	}
	
	public void StopMusic()
	{
		musicAudioSource.Stop();
	}
}
