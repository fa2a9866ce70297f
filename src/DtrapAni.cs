/*
 * Wraps the legacy Animation component. AniStart switches to a new clip only when the current one
 * has stopped or an immediate switch is requested. ready queues the wait clip and plays it.
 */
using UnityEngine;

public class DtrapAni : MonoBehaviour {
	public string aniName;

	// Use this for initialization
	void Start ()
	{
	
	}

	void Awake() 
	{

	}

	// Update is called once per frame
	void  Update ()
	{
	
	}
	
	public void AniStart(string newAniName, bool bImmediately) {
		// While "swi_error" is the current clip, every new request interrupts it at once.
		if (aniName == "swi_error") {
			bImmediately = true;			
		}

		if (!animation.IsPlaying (aniName) || bImmediately) {
			if (bImmediately) {
				animation.Stop();
			}

			aniName = newAniName;
			animation.Play (aniName);
		}
	}

	public void StopAni() {
		animation.Stop ();
	}
	
	public bool isPlaying(string nowAniName) {
		return animation.IsPlaying (nowAniName);
	}

	public void ready(int kind) {
		if (kind == 0) {
			animation.PlayQueued("chr_sho_wait_01");		
		} 
		else {
			animation.PlayQueued("chr_sho_wait_01");
		}
		
		animation.Play ();
	}
}
