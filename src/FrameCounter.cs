/*
 * A debug overlay that shows frames per second, refreshed every fifth frame, and the number of
 * slow frames recorded in the last minute.
 */
using System.Collections.Generic;
using UnityEngine;

public class FrameCounter : MonoBehaviour {
    public UILabel fps;
    public UILabel drops;

	List<float> stamps;
	int fpsCounter;
	float fps_now;
	float last_frame;
	float reset;
	float shownFps;

	void Start()
	{
		fpsCounter = 0;

		stamps = new List<float>();
	}

	void Update ()
	{
		fpsCounter--;

		fps_now =  1f / ( Time.timeSinceLevelLoad - last_frame);
		
		if (fpsCounter <= 0)
		{
		shownFps = fps_now;	
		fpsCounter = 5;
		}

		fps.text = shownFps.ToString("F0") + " fps\n";



		drops.text = stamps.Count + " drops\n ";
		
		float current = Time.timeSinceLevelLoad;
		
		// A drop is a frame below 30% of the target rate; with GameType's target of 60, that means
		// under 18 fps. Timestamps older than 60 seconds are pruned in the loop below.
		if (fps_now < Application.targetFrameRate * .3f)
			stamps.Add(current);
		
		last_frame = Time.timeSinceLevelLoad;
		
		for (int i = 0; i < stamps.Count; i++)
		{	
			if (stamps[i] < Time.timeSinceLevelLoad - 60)
				{
					stamps.RemoveAt(i);
				}
			
		}	
	}
}
