/*
 * Steps a comic through clips named "Animation0", "Animation1" and so on, with CurrentAnimation as
 * the index of the next clip. Each step sets LockControls for DelayTime seconds, and requests are
 * ignored while it is set. When GameStart is true, forward steps go to NewComicInputHandler
 * instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class ComicReadingScript : MonoBehaviour {
	
	public bool AnimatePage = false;
	public int CurrentAnimation;
	public bool LockControls;
	public float DelayTime;
	public bool GameStart;
	
	void Start () {
	
	}
	void Update () {
		
		if(CurrentAnimation < 0)//current animation cannot go bel0w 0
		{
			CurrentAnimation = 0;		
		}
		
	}
	
	public IEnumerator NextFrame(float Spd)
	{		
		//if controls arent locked!
		if (!LockControls)
		{
			//next clip!
			if(!GameStart)
			
			{
				animation["Animation" + CurrentAnimation].speed = Spd;
				animation.Play("Animation"+CurrentAnimation);
				LockControls = true;
				CurrentAnimation++;
				// While LockControls is true, FrameShiftButtons hides its buttons.
				yield return new WaitForSeconds(DelayTime);
				LockControls = false;
				}
			else if(GameStart)
			{
				// In game mode paging is handed to the waypoint handler.
				NewComicInputHandler.Instance.MoveToNext (5);
				NewComicInputHandler.Instance.MoveToNext (10);
			}
		}
		
		yield return null;
	}

	public IEnumerator PrevFrame (float Spd)
	{
		if(CurrentAnimation < 0)
		{
			CurrentAnimation = 0;
		}
			
		else if (CurrentAnimation > 0 && LockControls == false  && GameStart == false)
		{
			// Decrementing first replays the clip just played. Its time is set to its length, so a
			// negative Spd plays it from the end back to the start.
			CurrentAnimation--;
			animation["Animation" + CurrentAnimation].speed = Spd;
			animation["Animation"+(CurrentAnimation) ].time = animation["Animation"+(CurrentAnimation)].length;
			animation.Play("Animation"+(CurrentAnimation));
			LockControls = true;
			yield return new WaitForSeconds(DelayTime);
			LockControls = false;			
		}
		
		yield return null;
	}
	public IEnumerator IndexFrame (int Frame)
	{
		//if controls arent locked!
		if (!LockControls)
		{
			//next clip!
			if(!GameStart)
			{
				animation["Animation" + Frame].speed = 1;
				animation.Play("Animation"+Frame);
				LockControls = true;
				// Frame+1 follows NextFrame's post-increment convention: the index after the clip
				// now playing.
				CurrentAnimation = (Frame+1);
				yield return new WaitForSeconds(DelayTime);
				LockControls = false;
			}
			else if (GameStart)
			{
				NewComicInputHandler.Instance.MoveToNext (5);
				NewComicInputHandler.Instance.MoveToNext (10);
			}
		}
		
		yield return null;
	}
	public void StartGame()
	{
		if(GameStart == true)
		{
			GameStart = false;
		}
		else if (GameStart == false)
		{
			GameStart = true;
		}
	}



}
