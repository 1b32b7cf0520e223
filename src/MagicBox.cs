/*
 * Mystery box. Its first hit from the superSphere, while the spinning script is running and
 * accepts boxes, picks one of six random effects and shows its sign material and info text. It
 * then rotates and lifts the box before playing its animation. Timed effects run as coroutines
 * that block further boxes through setMagicBoxBlocked and undo their change when they end.
 * restart, registered with the game manager, resets the box.
 */
using UnityEngine;
using System.Collections;

public class MagicBox : MonoBehaviour {
		
	public float energyGain = 25;
	
	public GameObject sign;
	
	public Material[] signs;
	
	/// <summary>
	/// Used by usedAnimation: one and a half turns and one unit of lift, spread over about one
	/// second.
	/// </summary>
	private const float tmpRotate = 360 + 180;
	private const float tmpUp = 1;
	private const float tmpAnimationTime = 1;
	
	private bool used;
	private Transform selfTransform;
	private Animation selfAnimation;
	private Spinning spinningScript;
	private AudioSource myAudio;
	
	private int tmpEffect;
	
	private float tmpRotated;
	private float tmpUpped;
	private float tmpLastTime;
	private float tmpDeltaTime;
	private float tmpDeltaRotate;
	private float tmpDeltaUp;
	private float tmpTimeScale;
	private float tmpLightLevel;
	
	new void Start() 
	{
		selfTransform = transform;
		selfAnimation = animation;
		spinningScript = StaticManager.spinningScript;
		myAudio = audio;
		
		StaticManager.gameManagerScript.addRestart(restart);
		setUsed(false);
		
	}

	void OnCollisionEnter (Collision collisionInfo) 
	{	
		// canUseMagicBox is checked so the spinning script can refuse boxes; the timed effects
		// below toggle setMagicBoxBlocked on it.
		if (!used && collisionInfo.contacts[0].otherCollider.tag == "superSphere" && spinningScript.isRunning() && spinningScript.canUseMagicBox())		
			setUsed(true);
	}

	public void setUsed(bool used)
	{
		this.used = used;
		
		if(used)
		{
			// The integer overload excludes the upper bound, giving 0 to 5, one per branch; signs
			// must hold at least six materials.
			tmpEffect = Random.Range(0, 6);
			myAudio.Play();
			
			if(tmpEffect <= 0)
			{
				sign.renderer.material = signs[0];
				StartCoroutine(crazyModeCoroutine(10));
				StaticManager.gameManagerScript.showInfoPanel("Crazy Movement");
			}
			else if(tmpEffect <= 1)
			{
				sign.renderer.material = signs[1];
				StartCoroutine(invencibleCoroutine(10));
				StaticManager.gameManagerScript.showInfoPanel("Invencible");
			}
			else if(tmpEffect <= 2)
			{
				sign.renderer.material = signs[2];
				StartCoroutine(velocityCoroutine(2, 10));
				StaticManager.gameManagerScript.showInfoPanel("2 X Velocity");
			}
			else if(tmpEffect <= 3)
			{
				sign.renderer.material = signs[3];
				// The energy and eyebird effects are instant; they only show their sign for three
				// seconds and do not block other boxes.
				spinningScript.AddEnergy(energyGain);
				StartCoroutine(showSignCoroutine(MagicBoxEffects.EnergyGain, 3));
			}
			else if(tmpEffect <= 4)
			{
				sign.renderer.material = signs[4];
				StartCoroutine(blindCoroutine(10));
				StaticManager.gameManagerScript.showInfoPanel("Blind");
			}
			else if(tmpEffect <= 5)
			{
				sign.renderer.material = signs[5];
				StaticManager.gameManagerScript.reloadBirdView();
				StaticManager.gameManagerScript.showInfoPanel("Eyebird Reloaded");
				StartCoroutine(showSignCoroutine(MagicBoxEffects.EyeBird, 3));
			}
			
			StartCoroutine(usedAnimation());
		}
		else
		{
			// Resetting stops the animation and every coroutine on this component, then samples
			// the clip's first frame to pose the box.
			if(selfAnimation.isPlaying)
				selfAnimation.Stop();
			StopAllCoroutines();
				
			gameObject.SampleAnimation(selfAnimation.clip, 0); 
		}
	}
	
	public void restart()
	{
		setUsed(false);
	}
	
	IEnumerator usedAnimation ()
	{
		tmpRotated = 0;
		tmpUpped = 0;
		tmpLastTime = Time.time;
		
		// Each frame adds a share of the totals in proportion to elapsed time, clamped to what
		// remains so neither overshoots; a 0.02 s frame adds 10.8 degrees and 0.02 units.
		while(tmpRotated < tmpRotate || tmpUpped < tmpUp)
		{
			tmpDeltaTime = Time.time - tmpLastTime;
			tmpLastTime = Time.time;
			
			if(tmpRotated < tmpRotate)
			{
				tmpDeltaRotate = Mathf.Min(tmpRotate * tmpDeltaTime / tmpAnimationTime, tmpRotate - tmpRotated);
				tmpRotated += tmpDeltaRotate;
				selfTransform.Rotate(Vector3.up * tmpDeltaRotate);
			}
			
			if(tmpUpped < tmpUp)
			{
				tmpDeltaUp = Mathf.Min(tmpUp * tmpDeltaTime / tmpAnimationTime, tmpUp - tmpUpped);
				tmpUpped += tmpDeltaUp;
				selfTransform.Translate(Vector3.up * tmpDeltaUp);
			}
			
			yield return null;
		}
		
		selfAnimation.Play();
	}
	
	IEnumerator crazyModeCoroutine(float duration)
	{
		spinningScript.setMagicBoxBlocked(true);
		
		StaticManager.gameManagerScript.showSign(MagicBoxEffects.CrazyMode);
		spinningScript.setCrazyMode(true);
		yield return(new WaitForSeconds(duration));
		spinningScript.setCrazyMode(false);
		StaticManager.gameManagerScript.hideSign(MagicBoxEffects.CrazyMode);
		
		spinningScript.setMagicBoxBlocked(false);
	}
	
	IEnumerator invencibleCoroutine(float duration)
	{
		spinningScript.setMagicBoxBlocked(true);
		
		StaticManager.gameManagerScript.showSign(MagicBoxEffects.Invencible);
		spinningScript.setInvencible(true);
		
		// The blink loop below waits 0.04 * (10 + 9 + ... + 1) = 2.2 seconds, so the whole effect
		// lasts exactly duration.
		yield return(new WaitForSeconds(duration - 2.2f));
		
		int transCount = 10;
		
		while(transCount > 0)
		{
			spinningScript.setTransparent(true);
			yield return (new WaitForSeconds(0.02f*transCount));
			spinningScript.setTransparent(false);
			yield return (new WaitForSeconds(0.02f*transCount));
			transCount--;
		}
		
		spinningScript.setInvencible(false);
		
		StaticManager.gameManagerScript.hideSign(MagicBoxEffects.Invencible);
		
		spinningScript.setMagicBoxBlocked(false);
	}
	
	IEnumerator velocityCoroutine(float timeScale, float duration)
	{
		spinningScript.setMagicBoxBlocked(true);
		
		StaticManager.gameManagerScript.showSign(MagicBoxEffects.Velocity);
		// The previous time scale is saved and restored rather than reset to 1.
		tmpTimeScale = Time.timeScale;
		Time.timeScale = timeScale;
		// WaitForSeconds runs on scaled time, so at scale 2 a 20-second wait takes the intended 10
		// real seconds.
		yield return (new WaitForSeconds(duration * timeScale));
		Time.timeScale = tmpTimeScale;
		StaticManager.gameManagerScript.hideSign(MagicBoxEffects.Velocity);
		
		spinningScript.setMagicBoxBlocked(false);
	}
	
	IEnumerator showSignCoroutine(MagicBoxEffects effect, float duration)
	{
		StaticManager.gameManagerScript.showSign(effect);
		yield return (new WaitForSeconds(duration));
		StaticManager.gameManagerScript.hideSign(effect);
	}
	
	IEnumerator blindCoroutine(float duration)
	{
		spinningScript.setMagicBoxBlocked(true);
		
		StaticManager.gameManagerScript.showSign(MagicBoxEffects.Blind);
		// The light's intensity is saved so the exact previous level returns after the blackout.
		tmpLightLevel = StaticManager.gameLight.intensity;
		StaticManager.gameLight.intensity = 0;
		yield return(new WaitForSeconds(duration));
		StaticManager.gameLight.intensity = tmpLightLevel;
		StaticManager.gameManagerScript.hideSign(MagicBoxEffects.Blind);
		
		spinningScript.setMagicBoxBlocked(false);
	}
	
	void OnDestroy() {
		StaticManager.gameManagerScript.removeRestart(restart);
	}
	
}
